/*
 * Handles the miscellaneous settings screen: showing the player ID, opening configured web pages,
 * switching all sound on and off, and clearing cached assets. Start finds the AudioManager and
 * fills the ID text, and the sound toggle depends on that lookup having run. The toggle changes
 * BGM and SE together, records the choice in PlayerPrefs and saves through SaveManager. Cache
 * clearing unloads assets and bundles, then restarts from the Caution scene.
 */
using UnityEngine;
using UnityEngine.UI;

//=========================
//その他画面
//=========================
public class EtcPanel : MonoBehaviour
{
	private const int VOLUMU_ON = 0;
	private const int VOLUMU_OFF = 1;

	private EtcManager etcManager;

	/// <summary>
	/// プレイヤーIDのテキスト表示用
	/// </summary>
	[SerializeField]
	private Text IDText;

    // 公式ホームページのURL.
    [SerializeField]
    public string homePageURL = string.Empty;

    // 問い合わせページのURL.
    [SerializeField]
    public string questionURL = string.Empty;

	//ツイッターのURL
	public string twetterURL = string.Empty;

    //============================
    //音量調節関連
    //============================
    private AudioManager audioManager;
    [SerializeField]
    private Sprite[] volumuSwitchSprite;
    [SerializeField]
    private Button volumuButton;

	private void Start()
	{
		audioManager = FindObjectOfType<AudioManager> ();
	    SetIDText();
	}

	//プレイヤーIDをテキストに登録する
	private void SetIDText()	
	{
		if(GameManager.instance)
		{
			// Concatenating with an empty string converts userID to its string form; without a
			// GameManager a fixed placeholder is shown instead.
			IDText.text = "" + GameManager.instance.userID;
		}
		else
		{
			//デバッグ用
			IDText.text = "0000";
		}
	}

	/// <summary>
	///  お知らせ
	/// </summary>
	public void OpenNotice()
	{
		Debug.Log("おしらせを開きます");
	}

	/// <summary>
	/// 公式ホームページ
	/// </summary>
	public void OpenHomePage()
	{
		Debug.Log("公式ホームページを開きます");
		Application.OpenURL(this.homePageURL);
	}

	/// <summary>
	/// 問い合わせページ
	/// </summary>
	public void OpenQuestionPage()
	{
		Debug.Log("問い合わせページを開きます");
		Application.OpenURL(this.questionURL);
	}

	/// <summary>
	/// ツイッターページを開きます
	/// </summary>
	public void OpenTwetterPage()
	{
		Debug.Log("公式ツイッターを開きます");
		Application.OpenURL(this.twetterURL);
	}

	/// <summary>
	///	特定商取引法による表記 
	/// </summary>
	public void OpenLegalText()
	{
		Debug.Log("特定商取引法による表記を開きます");
	}
	//--------------------------------
	//音量調節ボタンが押された時の処理
	//--------------------------------
	public void AudioControl()
    {
        // Only the BGM volume decides the direction. Sprite index 1 is shown when sound is
        // switched on and index 0 when it is switched off, so the array needs at least two
        // entries.
        Image nowImage = volumuButton.GetComponent<Image>();

        //BGMが0だったら音量ON
        if (audioManager.allBGMVolume == 0)
        {
            nowImage.sprite = volumuSwitchSprite[1];
            audioManager.SetAllBGMVolume(1.0f);
            audioManager.SetAllSEVolume(1.0f);

            // The stored flag records only ON or OFF; the volumes themselves are set to 1.0 or 0.0
            // just above.
            PlayerPrefs.SetString("AudioControlFlag", "ON");
        }
        //BGMが0じゃなかったら音量OFF
        else
        {
            nowImage.sprite = volumuSwitchSprite[0];
            audioManager.SetAllBGMVolume(0.0f);
            audioManager.SetAllSEVolume(0.0f);

			PlayerPrefs.SetString ("AudioControlFlag", "OFF");
        }

        //セーブ
        SaveManager.Instance.Save();
    }

	//キャッシュ消去
	public void ClearCache()
	{
		// Assets and bundles are unloaded before Caching.CleanCache runs, so the cached bundle
		// files are no longer held when the cache is cleaned.
		Resources.UnloadUnusedAssets ();

		AssetBundleManager.instance.UnloadAllAssetBundle();

		Caching.CleanCache ();

		Debug.Log ("キャッシュを消去しました");

		//ゲームを再起動
		GameManager.instance.LoadScene ("Caution", 0.6f);
	}

	public void PlayEtcMenuButtonSE()
	{
		AudioManager.instance.PlaySE ("01_decide_1", false);
	}
}
