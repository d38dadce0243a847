/*
 * Drives the start screen: it disables every Button found at Start, begins an asset bundle
 * download and fills the gauge image with its progress. Once the download is done and no fade is
 * running, it re-enables the buttons and hides the loading object. While waiting, it checks each
 * frame whether the music bundle has arrived; if no AudioManager exists yet, it instantiates the
 * audio and sound-change prefabs and starts the main menu music. It also asks GameManager for both
 * ID halves and shows the version text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartScene : MonoBehaviour
{
    public Transform gauge;
    
    private Button[] buttons;

	[SerializeField]
	private GameObject LoadingObject = null;
	[SerializeField]
	private string strMusicAssetBundleName = null;
	[SerializeField]
	private GameObject AudioManagerPrefab;
	[SerializeField]
	private GameObject SoundChangeManagerPrefab;

	[SerializeField] Text VersionText = null;


    // Use this for initialization
    void Start ()
    {
		// Buttons are collected only here, so buttons created later are not toggled by
		// SetButtonInteractable.
		buttons = FindObjectsOfType(typeof(Button)) as Button[];

		SetButtonInteractable (false);

        StartCoroutine(CheckDownloading());

		GameManager.instance.CreateID (UserIDManager.IDNumber.ID1);
		GameManager.instance.CreateID (UserIDManager.IDNumber.ID2);

		VersionText.text = GameManager.instance.ApplicationVersion;
    }

    IEnumerator CheckDownloading()
    {
		AssetBundleDownloader downloader = FindObjectOfType<AssetBundleDownloader>();
		downloader.DownloadAssetBundle ();

		Image img = gauge.GetComponent<Image>();

		while (!downloader.isCompletedDownload || FadeManager.instance.isFading) {

			img.fillAmount = downloader.getProgressLoading;


			ProcessDownLoadedAssetBundleMusicManager ();

			yield return null;
		}
		img.fillAmount = 1.0f;

		SetButtonInteractable (true);

		LoadingObject.SetActive (false);
    }

	public void SetButtonInteractable(bool setInteractable)
	{
		// ボタンが反応しなくなる
		foreach (var buttonInstance in buttons) 
		{
			buttonInstance.interactable = setInteractable;
		}
	}

	public void PushStartButton()
	{
		GameManager.instance.LoadScene ("Init", 0.6f);
	}


	public void PushCacheClearButton()
	{
		AudioManager.instance.PlaySE ("01_decide_1", false);
		ClearCache ();
	}
	

	void ProcessDownLoadedAssetBundleMusicManager()
	{
		string downloadError = string.Empty;
		DownloadedAssetBundle downloadedAssetBundle = AssetBundleManager.instance.GetDownloadedAssetBundle (this.strMusicAssetBundleName, out downloadError);
		// The AudioManager.instance null check keeps later frames from creating the managers
		// again.
		if (downloadedAssetBundle != null && AudioManager.instance == null) {
			Instantiate (AudioManagerPrefab);
			Instantiate (SoundChangeManagerPrefab);

			// Instantiate runs Awake on an active prefab right away, so Instance can already be
			// set here.
			if (SoundChangeManager.Instance) {
				SoundChangeManager.Instance.ChangeBGM (SoundChangeManager.BGM_KIND.MAIN_MENU);
			}
		}
	}

	public void ClearCache()
	{
		Resources.UnloadUnusedAssets();
		AssetBundleManager.instance.UnloadAllAssetBundle ();

		Caching.CleanCache ();


		Debug.Log ("キャッシュを消去しました");

		GameManager.instance.LoadScene ("Caution", 0.6f);
	}


}
