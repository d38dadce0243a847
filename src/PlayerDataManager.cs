/*
 * Keeps one PlayerDataManager alive across scenes holding the player's bests, selected neko,
 * per-neko equip keys, per-neko use counts and login streak. SetUp loads these once from
 * SaveManager and PlayerPrefs, and most getters depend on it having run. Setters write their value
 * to storage at once, while Save rewrites the main fields on pause or quit after setup and only
 * once the tutorial has ended. Equip keys live in PlayerPrefs and most other values in
 * SaveManager, so both stores are written and flushed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerDataManager : MonoBehaviour {

	/// <summary>
	/// These strings are the storage keys; renaming one leaves the previously saved value unread.
	/// </summary>
	public const string SCORE_UPDATE_KEY = "IS_SCORE_UPDATE";
	public const string HISCORE_KEY = "HI_SCORE";
	public const string HISCORE_SELECT_NEKO = "HI_SCORE_SELECT_NEKO";
	public const string HISCORE_SELECT_EQUIP = "HI_SCORE_SELECT_EQUIP";
	public const string HIFISH_KEY = "HI_FISH";
	public const string HIDISTANCE_KEY = "HI_DISTANCE";
	public const string SELECT_NEKO_KEY = "NOW_NEKO";
	public const string SELECT_EQUIP_KEY = "NOW_EQUIP";
	public const string COUNT_CONTINUE_LOGIN = "CONTINUE_LOGIN";
	public const string IS_TWEET_IN_A_DAY = "TWEET_IN_A_DAY";

	private bool isSetUp;

	private bool _isTodayLoginFirst;
	private long _hiScore;				//ハイスコア
	private NekoData.NekoId _hiScoreNekoId;	//ハイスコア時のネコ
	private string _hiScoreEquipKey;	//ハイスコア時の装備
	private int _hiFish;				//ハイ魚
	private int _hiDistance;			//ハイ距離
	private bool _isScoreUpdate;			//スコアが更新されたかどうか。
	private NekoData.NekoId _nekoId;				//選択ネコ
	private Dictionary<NekoData.NekoId,string> _equipKey;	//装備キー
	private int _countContinueLogin;	//ログインカウント
	private int _isTweet;	//トゥイートした日
	/// <summary>
	/// Indexed by (int)NekoId, sized ID_MAX, and null until SetUp runs.
	/// </summary>
	private int [] _useCountNeko;


	private static PlayerDataManager instance = null;
	public static PlayerDataManager Instance{ 
		get{
			return instance;
		}
	}


	public bool isTodayLoginFirst{
		get{ return _isTodayLoginFirst;}
		set{ _isTodayLoginFirst = value;}
	}
	public long hiScore{
		get{ return _hiScore;}
	}
	public NekoData.NekoId hiScoreNekoId{
		get{ return _hiScoreNekoId;}
	}
	public string hiScoreEquipKey{
		get{ return _hiScoreEquipKey;}
	}
	public int hiFish{
		get{ return _hiFish;}
	}
	public int hiDistance{
		get{ return _hiDistance;}
	}
	public bool isScoreUpdate{
		get{ return _isScoreUpdate;}
	}
	public NekoData.NekoId nekoId{
		get{ return _nekoId;}
	}
	public string equipKey{
		// Throws KeyNotFoundException until SetUp has filled _equipKey.
		get{ return _equipKey[nekoId];}
	}
	public int countContinueLogin{
		get{ return _countContinueLogin;}
	}
	public int isTweet{
		get{ return _isTweet; }
		set{ _isTweet = value;}
	}

	public int GetUseCountNeko(NekoData.NekoId id){
		return _useCountNeko [(int)id];
	}

	/// <summary>
	/// Sums the per-neko use counts; e.g. counts {2, 0, 5} give 7.
	/// </summary>
	public int GetplayCount(){
		int playCount = 0;
		foreach (int useCount in _useCountNeko) {
			playCount += useCount;
		}
		return playCount;
	}

	void Awake(){
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		_equipKey = new Dictionary<NekoData.NekoId, string> ();
		instance = this;		
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// UpdateloginDate runs on every call, while the loading below happens only on the first.
	/// </summary>
	public void SetUp(){

		UpdateloginDate ();


		//セットアップ
		if (!isSetUp) {
			//データの取得
			string scoreStr = SaveManager.Instance.GetString (HISCORE_KEY,"0");
			// The high score is a long, so it is stored as a string and parsed back; long.Parse
			// throws if the stored text is not a number.
			_hiScore = long.Parse (scoreStr);
			_hiScoreNekoId = (NekoData.NekoId)SaveManager.Instance.GetInt (HISCORE_SELECT_NEKO,0);
			// Read through PlayerPrefs because SetHiScoreSelectEquip writes it there.
			_hiScoreEquipKey = PlayerPrefs.GetString(HISCORE_SELECT_EQUIP, string.Empty);
			_hiFish = SaveManager.Instance.GetInt (HIFISH_KEY, 0);
			_hiDistance = SaveManager.Instance.GetInt (HIDISTANCE_KEY,0);
			_nekoId = (NekoData.NekoId)SaveManager.Instance.GetInt (SELECT_NEKO_KEY,0);
			_isTweet = SaveManager.Instance.GetInt (IS_TWEET_IN_A_DAY, 0);

			// Any stored nonzero value counts as true, matching the 1 or 0 written by
			// SetIsScoreUpdate.
			_isScoreUpdate = SaveManager.Instance.GetInt(SCORE_UPDATE_KEY,0) == 0 ? false : true;

			//装備キーの取得
			SetEquipKey();

			SetUpUseCountNeko();

			isSetUp = true;
		}
	}

	//日付が変わっているかどうか、(デイリースタート時に呼び出す)
	public void UpdateloginDate(){
		isTodayLoginFirst = SetTodayLoginDate ();
	}

	private void SetUpUseCountNeko(){
		// Assumes NekoId values run contiguously from 0 to ID_MAX - 1.
		_useCountNeko = new int[(int)NekoData.NekoId.ID_MAX];

		for (int i = 0; i < (int)NekoData.NekoId.ID_MAX; i++) {
			_useCountNeko [i] = SaveManager.Instance.GetInt ("NekoUseCount[" + i + "]");
			Debug.Log ("SelectUsecount[" + i + "]:" + _useCountNeko [i]);
		}
	}

	//装備キーの初期化
	private void SetEquipKey(){

		// Add throws on a repeated key, so this must run once; the isSetUp guard in SetUp ensures
		// that. When "Equip" plus the index is absent, the neko's default key is used.
		for (int i = 0; i < (int)NekoData.NekoId.ID_MAX; i++) {
			//初期キーの生成
			string defaultKey = CreateDefaultKey((NekoData.NekoId)i);

			//固有キーの取得
			string saveEquipKey = PlayerPrefs.GetString("Equip"+i,defaultKey);	
			Debug.Log("Equip" + i + ":" +saveEquipKey);


			//装備キー初期化
			_equipKey.Add((NekoData.NekoId)i,saveEquipKey);
		}
	}


	//初期装備キーの生成
	private string CreateDefaultKey(NekoData.NekoId id){
		// Any id not listed logs a message and gets string.Empty as its key.
		switch (id) {
		case NekoData.NekoId.ID_TAMANOJOU:
			return "tama000";
		case NekoData.NekoId.ID_MIKOGAMI:
			return "miko000";
		case NekoData.NekoId.ID_LU_AND_CY:
			return "lucy000";
		case NekoData.NekoId.ID_TORA:
			return "tora000";
		case NekoData.NekoId.ID_MONAKA:
			return "mona000";
		default:
			Debug.Log("IDバグ文の領域です");
			return string.Empty;
		}
	} 

	//今日の新しいログインかどうか、falseなら連続ログインではない。
	private bool SetTodayLoginDate(){
		// The streak count is only written here when it is reset.
		_countContinueLogin = SaveManager.Instance.GetInt (COUNT_CONTINUE_LOGIN);
		
		//最終ログイン日を取得
		string loginDay = PlayerPrefs.GetString ("LOGINDAY", "1/1/2015 00:00:00 AM");
		DateTime lastLoginDay;
		// If the stored date fails to parse, lastLoginDay stays DateTime.MinValue, so the streak resets and
		// the day counts as a new login.
		DateTime.TryParse (loginDay, out lastLoginDay);
	
		DateTime today = DateTime.Today;

		// today is midnight, so a login earlier today leaves today > lastLoginDay false. If the last login
		// was on the 3rd and today is the 4th, the gap is 1 day and the streak is kept; on the 5th
		// the gap is 2 and the streak resets to 0.
		if (today > lastLoginDay) {

			//リセット
			if((today - lastLoginDay.Date).Days >= 2){
				SetCountContinueLogin(0);
			}
			return true;
		}
		return false;
	}
	 
	/// <summary>
	/// Stores the neko id through SaveManager and mirrors that neko's equip key to
	/// SELECT_EQUIP_KEY, so _equipKey must already be loaded.
	/// </summary>
	public void SetSelectNeko(NekoData.NekoId id){
		_nekoId = id;

		SaveManager.Instance.SetInt(SELECT_NEKO_KEY, (int)nekoId);

		PlayerPrefs.SetString (SELECT_EQUIP_KEY, _equipKey [nekoId]);

		PlayerPrefs.Save ();

	}

	/// <summary>
	/// Replaces the current neko's entry and writes it under "Equip" plus the neko id, the key
	/// SetEquipKey reads at setup.
	/// </summary>
	public void SetSelectEquipKey(string equipKey){

		_equipKey [nekoId] = equipKey;
		Debug.Log (equipKey + "にセーブ");
		PlayerPrefs.SetString (SELECT_EQUIP_KEY, _equipKey [nekoId]);

		PlayerPrefs.SetString("Equip" + (int)nekoId,equipKey);


		PlayerPrefs.Save ();
		

	}

	/// <summary>
	/// Sets the high score.
	/// </summary>
	/// <param name="score">Score.</param>
	public void SetHiScore(long score){
		// Overwrites without comparing, so the caller decides whether score is a new best.
		_hiScore = score;		

		SaveManager.Instance.SetString(HISCORE_KEY,hiScore.ToString());
		SaveManager.Instance.Save ();

	}

	/// <summary>
	/// ハイスコアをたたき出した時の、ネコのIDをセット
	/// </summary>
	public void SetHiScoreSelectNeko(){
		// Copies the current selection, so it must be called while the neko used for the run is
		// still selected.
		_hiScoreNekoId = _nekoId;
		SaveManager.Instance.SetInt(HISCORE_SELECT_NEKO, (int)_nekoId);
		SaveManager.Instance.Save ();
	}

	/// <summary>
	/// ハイスコアをたたき出した時の、装備キーをセット
	/// </summary>
	public void SetHiScoreSelectEquip(){
		// Reads equipKey for the currently selected neko, so the same timing as
		// SetHiScoreSelectNeko applies.
		_hiScoreEquipKey = equipKey;

		PlayerPrefs.SetString (HISCORE_SELECT_EQUIP,equipKey);
		PlayerPrefs.Save ();
	}


	/// <summary>
	/// Sets the high fish.
	/// </summary>
	/// <param name="score">Score.</param>
	public void SetHiFish(int score){
		_hiFish = score;		

		SaveManager.Instance.SetInt (HIFISH_KEY, hiFish);
		SaveManager.Instance.Save ();
	}

	/// <summary>
	/// Sets the high distance.
	/// </summary>
	/// <param name="score">Score.</param>
	public void SetHiDistance(int score){
		_hiDistance = score;		

		SaveManager.Instance.SetInt (HIDISTANCE_KEY, hiDistance);
		SaveManager.Instance.Save ();
	}

	/// <summary>
	/// Sets the best score.
	/// </summary>
	/// <param name="scoreKind">Score kind.</param>
	/// <param name="newScore">New score.</param>
	public void SetBestScore(int scoreKind, int newScore ,string key){
		scoreKind = newScore;


		SaveManager.Instance.SetInt(key, scoreKind);
		SaveManager.Instance.Save ();
	}

	/// <summary>
	/// Sets the count continue login.
	/// </summary>
	/// <param name="loginCount">Login count.</param>
	public void SetCountContinueLogin(int loginCount){
		_countContinueLogin = loginCount;		

		SaveManager.Instance.SetInt (COUNT_CONTINUE_LOGIN, countContinueLogin);
		SaveManager.Instance.Save ();
	}

	public void SetIsTweet(int isTweet){
		_isTweet = isTweet;

		SaveManager.Instance.SetInt (IS_TWEET_IN_A_DAY, _isTweet);
		SaveManager.Instance.Save();
	}

	/// <summary>
	/// Sets if heigh score update.
	/// </summary>
	/// <param name="isUpdate">bool value</param>
	public void SetIsScoreUpdate(bool isUpdate){
		// Stored as 1 or 0 because the value goes through SetInt.
		_isScoreUpdate = isUpdate;

		int storedValue = 0;
		if (isUpdate)
			storedValue = 1;

		SaveManager.Instance.SetInt(SCORE_UPDATE_KEY,storedValue);
		SaveManager.Instance.Save ();
	}


	private void Save(){

		// Without this guard, pausing before SetUp would overwrite saved values with default zeros
		// and empty fields.
		if (isSetUp) {
			Debug.Log ("アプリ終了");



			if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END) {


				SaveManager.Instance.SetInt (COUNT_CONTINUE_LOGIN, _countContinueLogin);
				SaveManager.Instance.SetString (HISCORE_KEY, _hiScore.ToString ());
				SaveManager.Instance.SetInt (HIFISH_KEY, _hiFish);
				SaveManager.Instance.SetInt (HIDISTANCE_KEY, _hiDistance);
				SaveManager.Instance.SetInt (SELECT_NEKO_KEY, (int)_nekoId);



				for (int i = 0; i < (int)NekoData.NekoId.ID_MAX; i++) {
					// Relies on every NekoId from 0 to ID_MAX - 1 having an entry, as SetEquipKey
					// adds.
					PlayerPrefs.SetString ("Equip" + i, _equipKey [(NekoData.NekoId)i]);
				}

				for (int i = 0; i < (int)NekoData.NekoId.ID_MAX; i++) {

					Debug.Log ("SelectUseCount[" + i + "]:" + _useCountNeko [i]);
					SaveManager.Instance.SetInt ("NekoUseCount[" + i + "]" , _useCountNeko[i]);
				}
				// Equip keys went to PlayerPrefs and the rest to SaveManager, so both are flushed.
				PlayerPrefs.Save ();
				SaveManager.Instance.Save ();


			}
		}		
	}

	
	/// <summary>
	/// Saves only when the app goes into the background, not when it resumes.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			Save();
		}
	}
	

	void  OnApplicationQuit(){
		Save ();
	}

	public void AddUseCountNeko(){
		// Increments the count for the currently selected neko and saves it at once rather than
		// waiting for Save.
		_useCountNeko[(int)_nekoId] ++;
		Debug.Log (_nekoId + "UseCount:" + _useCountNeko[(int)_nekoId]);

		SaveManager.Instance.SetInt ("NekoUseCount[" + (int)nekoId + "]", _useCountNeko[(int)nekoId]);
		SaveManager.Instance.Save ();
	}

}
