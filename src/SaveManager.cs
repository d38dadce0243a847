using UnityEngine;

/// <summary>
/// Singleton that stores values in PlayerPrefs as encrypted strings, using the Rijndael component
/// on the same GameObject. Disk writes are batched to the end of the frame.
/// </summary>
public class SaveManager : MonoBehaviour
{

	#region メンバー関数

	private bool saveFlag;
	public bool logFlag;		// true ログを表示

	#endregion


	#region プロパティ

	private Rijndael rijndael = null;

	string sKey = "YOUR_32_BYTE_ENCRYPTION_KEY_HERE"; //32バイト英数
	string sIV = "YOUR_32_BYTE_INITIAL_VECTOR_HERE"; //32バイト英数

	#endregion

	#region メソッド

	/// <summary>
	/// シングルトンインスタンスを作ります。
	/// </summary>
public static SaveManager Instance = null;

/// <summary>
/// The first instance wins and survives scene loads. Later copies destroy their whole GameObject,
/// so nothing else should be attached to it.
/// </summary>
private void Awake()
{
if (Instance != null)
{
Destroy(this.gameObject);
return;
}

Instance = this;
        DontDestroyOnLoad(this.gameObject);
		// Rijndael must sit on this same GameObject, because every Set and Get call uses it.
		rijndael = this.gameObject.GetComponent<Rijndael>();
	}

	/// <summary>
	/// LateUpdate関数.(フレームの終わりに呼ばれる) 
	/// </summary>
	private void LateUpdate()
	{
		// 保存が必要か確認
		if (saveFlag) {
			// 保存
			PlayerPrefs.Save ();
			// Clearing the flag after the write means several Save() calls in one frame cause only
			// one PlayerPrefs.Save.
			saveFlag = false;
		}
	}


	/// <summary>
	/// PlayerPrefsクラスのSetIntメソッドのかき換えメソッド.
	/// </summary>
	/// <param name="key">キー</param>
	/// <param name="value">値</param>
	public void SetInt(string key, int value, bool backup = false) 
	{
		// 暗号化
		string encrypt = rijndael.Encrypt (sKey, sIV, string.Empty + value);
		// 保存
		PlayerPrefs.SetString (key, encrypt);
		// The backup holds the same ciphertext under key + "Backup". The getters read it only when
		// the main key is empty and backup is requested.
		if (backup) {
			PlayerPrefs.SetString (key + "Backup", encrypt);
		}
	}

	/// <summary>
	/// PlayerPrefsクラスのGetIntメソッドのかき換えメソッド
	/// </summary>
	/// <returns>指定したキーと関連付けられている整数値。指定したキーに、整数値と関連付けられていない場合は0。</returns>
	/// <param name="key">整数値を取得するキー。</param>
	/// <param name="initialize">初期化値</param>
	public int GetInt(string key, int initialize = 0, bool backup = false) 
	{
		string decrypt;
		// GetString で保存されている暗号化された文字列を取得し復号化し数値に変換
		string encrypt = PlayerPrefs.GetString (key, string.Empty);
		if (encrypt == string.Empty && backup) {
			// ファイル名が存在しない時バックアップファイルを表示する
			encrypt = PlayerPrefs.GetString (key + "Backup", string.Empty);		
		}

		if (encrypt != string.Empty) {
			decrypt = rijndael.Decrypt (sKey, sIV, encrypt);
		}
		else {
			// The default goes through the same parse, so initialize 5 becomes "5" and then 5
			// again.
			decrypt = string.Empty + initialize;
		}

		// int.Parse throws if the decrypted text is not an integer, for example a value written
		// with SetString under the same key.
		return int.Parse (decrypt);
	}

	/// <summary>
	/// PlayerPrefsクラスのSetStringメソッドのかき換えメソッド.
	/// </summary>
	/// <param name="key">キー</param>
	/// @param str 文字列
	public void SetString(string key, string str, bool backup = false) 
	{
		// 暗号化
		string encrypt = rijndael.Encrypt (sKey, sIV, str);
		// 保存
		PlayerPrefs.SetString (key, encrypt);
		if (backup) {
			PlayerPrefs.SetString (key + "Backup", encrypt);
		}
	}
		
	/// <summary>
	///  PlayerPrefsクラスのGetStringメソッドのかき換えメソッド
	/// </summary>
	/// <returns>指定したキーと関連付けされている文字列。指定したキーと関連付されていない場合はstr</returns>
	/// <param name="key">文字列を取得するキー</param>
	/// <param name="str">デフォルトの文字列</param>
	public string GetString(string key, string str, bool backup = false)
	{
		string decrypt;
		// GetString で保存されている暗号化された文字列を取得し復号化
		string encrypt = PlayerPrefs.GetString (key, string.Empty);
		if (encrypt == string.Empty && backup) {
			// ファイル名が存在しない時バックアップファイルを表示する
			encrypt = PlayerPrefs.GetString (key + "Backup", string.Empty);		
		}

		if (encrypt != string.Empty) {
			decrypt = rijndael.Decrypt (sKey, sIV, encrypt);
		}
		else {
			decrypt = str;
		}

		return decrypt; 
	}

	/// <summary>
	/// 暗号化時に変更されていないデータをログに表示する.
	/// </summary>
	/// <returns>なし</returns>
	/// <param name="key">キー</param>
	/// <param name="data">データ</param>
	private void EncryptLogPrint(string key, string data, string encrypt)
	{
		string log = string.Empty;

		log += "キー　 = " + key + "\n";
		log += "データ = " + data + "\n";
		log += "暗号化 = " + encrypt + "\n";

		Debug.Log (log);
	}

	/// <summary>
	/// データぼ復号化をログに表示する
	/// </summary>
	/// <returns>なし</returns>
	/// <param name="key">キー</param>
	/// <param name="data">データ</param>
	/// <param name="decrypt">復号化</param>
	private void DecryptLogPrint(string key, string data, string decrypt)
	{
		string log = string.Empty;

		log += "キー　 = " + key + "\n";
		log += "復号化 = " + data + "\n";
		log += "データ = " + decrypt + "\n";

		Debug.Log (log);
	}

	/// <summary>
	/// セーブフラグをオンにする。
	/// </summary>
	public void Save()
	{
		// This only marks the data. PlayerPrefs.Save runs in LateUpdate of this same frame.
		saveFlag = true;
	}

	#endregion
}
