/*
 * Singleton MonoBehaviour that initializes Unity Ads when the network is reachable, shows ads from
 * either a skippable default or the "rewardedVideo" placement, and keeps a persisted play count
 * capped by a serialized maximum. The count is read from SaveManager in Awake and written back on
 * every increment or reset, and also on pause or quit once the tutorial has ended. Callers should
 * check OKToPlayMovie before showing and call IncreaseCountPlayMovie themselves, because showing
 * an ad never changes the count.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class AdvertisementMovieManager : MonoBehaviour
{

    private static AdvertisementMovieManager _instance = null;
    public static AdvertisementMovieManager instance { get { return _instance; } }

    [SerializeField]
    private int _maxCanPlayMovie = 3;
	public int maxCanPlayMovie { get { return _maxCanPlayMovie; } }

    public int countPlayMovie { get; private set; }

    private string keyOfCountPlayMovie = "CountPlayMovie";

    public bool isInitializeSuccess { get { return Advertisement.isInitialized; } }

    void Awake()
    {
        // The first instance is kept across scene loads, and any later duplicate destroys itself,
        // so only the kept instance loads the count.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            // With a maximum of 3 and a saved count of 3, OKToPlayMovie returns false until
            // ZeroCountPlayMovie runs.
            countPlayMovie = SaveManager.Instance.GetInt(keyOfCountPlayMovie, 0, false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        InitUnityAds();
    }

    //広告再生
    public void ShowAdvertisementMovie(Action<ShowResult> callback, bool canSkip)
    {
        ShowOptions option = new ShowOptions();
        // The caller's callback is passed straight to Unity Ads to receive the result.
        option.resultCallback = callback;
        Debug.Log("動画を再生します");

        if (canSkip)
        {
            //第１引数がnullだとスキップできるタイプ。"rewardedVideo"を渡すとスキップ不可能なタイプ。
            Advertisement.Show(null, option);
        }
        else
        {
            Advertisement.Show("rewardedVideo", option);
        }
        
    }

    public bool IsReady(bool canSkip)
    {
        if (canSkip)
        {
            return Advertisement.IsReady();
        }
        else
        {
            return Advertisement.IsReady("rewardedVideo");
        }
    }

    /// <summary>
    /// Readiness is checked only on the non-skippable rewarded placement. With a maximum of 3, a
    /// count of 2 passes and a count of 3 fails.
    /// </summary>
    public bool OKToPlayMovie()
    {
        if (!this.IsReady(false))
            return false;

        if (this.countPlayMovie >= maxCanPlayMovie)
            return false;

        return true;
    }
    
    //unityAds初期化
    public void InitUnityAds()
    {
        // With no reachability, Initialize is not called and isInitializeSuccess stays false.
        // Nothing in this class retries later.
        if (Application.internetReachability != NetworkReachability.NotReachable)//ネットにつながっていたら
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            Debug.Log("UnityAdsを初期化しました");
        }
        else
        {
            Debug.Log("ネットワークにつながっていません");
        }
    }

    //広告再生回数を増やす
    public void IncreaseCountPlayMovie()
    {
        this.countPlayMovie += 1;

        SaveManager.Instance.SetInt(keyOfCountPlayMovie, this.countPlayMovie, false);
        SaveManager.Instance.Save();
    }

    //広告再生回数をリセットする
    public void ZeroCountPlayMovie()
    {
        this.countPlayMovie = 0;

        SaveManager.Instance.SetInt(keyOfCountPlayMovie, this.countPlayMovie, false);
        SaveManager.Instance.Save();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        //アプリが切り替わったとき（広告化面に以降した瞬間に呼び出される）
        if (pauseStatus == true)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    private void Save()
    {
        // Pause and quit save only after the tutorial has ended, while the increment and reset
        // methods save at once in every state.
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            SaveManager.Instance.SetInt(keyOfCountPlayMovie, countPlayMovie, false);
            SaveManager.Instance.Save();
        }
    }
}
