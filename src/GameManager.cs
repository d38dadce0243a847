/*
 * Persistent singleton that starts the application and survives scene loads. The first instance
 * creates the asset bundle, fade, save, currency, fish and stamina managers, and any later copy
 * destroys itself. At startup it reads the unlock flags and tutorial completion from SaveManager.
 * Scene changes go through a fade whose callback does the load. When the app pauses or quits, it
 * wipes all PlayerPrefs unless tutorialState is TUTORIAL_END. Other classes read tutorialState
 * through the static instance to choose panels and to decide whether to save.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲームの情報を管理するを管理するクラス
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// チュートリアル状態のセーブキー
    /// </summary>
    public const string TUTORIAL_KEY = "TutorialState";

    private const string versionKey = "NowVersion";

    /// <summary>
    /// A mode counts as unlocked when its key holds any value other than -1.
    /// </summary>
    private const string FREERUN_KEY = "FreeRunIsOpend";
    private const string GALLARY_KEY = "GallaryIsOpend";

    /// <summary>
    /// AssetBundleを管理するクラス
    /// </summary>
    AssetBundleManager assetBundleManager;

    /// <summary>
    /// ユーザーIDを管理するクラス
    /// </summary>
    UserIDManager userIdManager;

    ApplicationData applicationData;

    #region Unity側から取得して参照する値

    /// <summary>
    /// ゲームを起動したバージョン
    /// </summary>
    [SerializeField]
    string applicationVersion = "0.0.0";

    /// <summary>
    /// ゲーム起動中に上書きされない起動したバージョン
    /// </summary>
    [SerializeField]
    string beforeApplicationVersion = "0.0.0";

    #endregion

    /// <summary>
    /// 次に読み込むシーンの名前
    /// </summary>
    string nextSceneName = string.Empty;

	/// <summary>
	/// フレームレートの設定
	/// </summary>
	[SerializeField] int targetFrameRate = 60;

	/// <summary>
	/// 長屋からメインメニューへ戻るときのモード管理
	/// </summary>
	public enum RETURN_MAIN_MODE
	{
		/// <summary>
		/// GACHA_TO_EQUIPMENT below is also 0, so it compares equal to NAGAYA_TO_MAIN and the two
		/// cannot be told apart at runtime.
		/// </summary>
		NAGAYA_TO_MAIN = 0,
		NAGAYA_TO_SETUP,
		MAIN,
		// カプセルトイから装備画面へ戻る（長屋からの戻りと同じ）
		GACHA_TO_EQUIPMENT = NAGAYA_TO_MAIN,
	}

	/// <summary>
	/// どのモードで戻るかを管理する 
	/// インスペクターで管理
	/// </summary>
	public RETURN_MAIN_MODE returnMainMode = RETURN_MAIN_MODE.MAIN;

	/// <summary>
	/// チュートリアル状態を表す列挙値
	/// </summary>
	public enum TUTORIAL_STATE
	{
		/// <summary>
		/// A new component's tutorialState is OPENING (0) unless the inspector sets it. Only
		/// TUTORIAL_END turns on present saving and turns off the wipe on pause or quit.
		/// </summary>
		OPENING = 0,
		TUTORIAL_RUN_GAME,
		MAIN_PRESENT,
		CAPSULE_TOY_START,
		CAPSULE_TOY_END,
		EQUIPMENT,
		FREERUN_END,
		TUTORIAL_END,
		NONE,
	}

	/// <summary>
	/// チュートリアルの状態を管理する
	/// </summary>
	public TUTORIAL_STATE tutorialState;

    /// <summary>
    /// シングルトン
    /// </summary>
    static GameManager _instance = null;

    /// <summary>
    /// シングルトン
    /// </summary>
    public static GameManager instance
    {
        get
        {
            return _instance;
        }
    }

    #region Unity側から取得して参照する値のプロパティ

    public string ApplicationVersion { get { return applicationVersion; } set { applicationVersion = value; } }
    public string BeforeApplicationVersion { get { return beforeApplicationVersion; } set { beforeApplicationVersion = value; } }

    #endregion

    /// <summary>
    /// These and userID dereference objects made in InitApplication, so they are valid only after
    /// Awake of the surviving instance.
    /// </summary>
    public DateTime firstStartUpDate { get { return applicationData.firstStartUpDate; } }
    public DateTime latestStartUpDate { get { return applicationData.latestStartUpDate; } }

    /// <summary>
    /// 次に遷移するシーン名
    /// </summary>
    public string NextSceneName { get { return nextSceneName; } }

    public bool isFreeRunOpen { get; private set; }
    public bool isGallaryOpen { get; private set; }

    public uint userID
    {
        get
        {
            return userIdManager.userID;
        }
    }

    void Awake()
    {
        // The first GameManager to wake becomes the instance and is kept across loads. A later
        // one, for example from reloading a scene that holds it, destroys itself, so the managers
        // are created only once.
        if(_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);

            InitApplication();

        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// 初期化
    /// </summary>
    void InitApplication()
    {
        //格納用のゲームオブジェクト生成
        GameObject bundle = new GameObject("AssetBundleManager", new Type[] { typeof(AssetBundleManager) });
        // Components passed to the GameObject constructor are attached immediately, so
        // GetComponent finds this one at once.
        assetBundleManager = bundle.GetComponent<AssetBundleManager>();

        //フェードを生成
        GameObject fade = new GameObject("FadeManager",new Type[]{typeof(FadeManager)});

        //セーブマネージャーの初期化
        GameObject save = new GameObject("SaveManager", new Type[] { typeof(Rijndael), typeof(SaveManager) });
        userIdManager = new UserIDManager();
        applicationData = new ApplicationData();

		Application.targetFrameRate = targetFrameRate;

        // Read after the SaveManager object above is created. A missing key returns the -1 default
        // and leaves the mode locked.
        isFreeRunOpen = SaveManager.Instance.GetInt(FREERUN_KEY,-1,false) != -1 ? true : false;
        isGallaryOpen = SaveManager.Instance.GetInt(GALLARY_KEY,-1,false) != -1 ? true : false;

        //課金通貨の初期化
        GameObject purchaseCurrency = new GameObject("PurchaseCurrencyManager", new Type[] { typeof(PurchasableCurrencyManager) });
        //魚通貨の初期化
        GameObject fishManager = new GameObject("FishManager", new Type[] { typeof(FishManager) });
        //ハートの初期化
        GameObject staminaManager = new GameObject("StaminaManager", new Type[] { typeof(StaminaManager) });

        //チュートリアル終了の確認
        CheckTutorialEnd();
    }

    /// <summary>
    /// Records the target scene and starts a fade, and FadeManager calls LoadNextScene when the
    /// fade completes. A null or empty name, or a call made while a fade runs, is dropped without
    /// being queued.
    /// </summary>
    public void LoadScene(string sceneName, float fadeTime)
    {
        if (string.IsNullOrEmpty(sceneName))
        {
            return;
        }

        //フェードアウト中に画面遷移を受け付けない
        if (FadeManager.instance.isFading)
        {
            return;
        }

        // Kept in a field because the fade callback takes no arguments and reads the name later.
        nextSceneName = sceneName;

        FadeManager.instance.StartFade(fadeTime, LoadNextScene);

    }

    void LoadNextScene()
    {
        Debug.Log(nextSceneName+"を読み込みます");

        // A single-mode load replaces every open scene, and this object survives only through
        // DontDestroyOnLoad. UnloadUnusedAssets then frees what the old scene held.
        SceneManager.LoadScene(nextSceneName);
        Resources.UnloadUnusedAssets();	
    }

    public void LoadSceneAddAsync(string sceneName)
    {
        // An additive load keeps the current scenes and skips the fade and busy check.
        SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
    }

    public void OpenFreeRun()
    {
        if(!isFreeRunOpen)
        {
            isFreeRunOpen = true;
            // Writes 1 and flushes PlayerPrefs at once so the unlock survives an abrupt exit. Once
            // the mode is open, repeat calls do nothing.
            SaveManager.Instance.SetInt(FREERUN_KEY, 1,false);
            PlayerPrefs.Save();
        }
    }

    public void OpenGallary()
    {
        if(!isGallaryOpen)
        {
            isGallaryOpen = true;
            SaveManager.Instance.SetInt(GALLARY_KEY, 1,false);
            PlayerPrefs.Save();
        }
    }

	/// <summary>
	/// チュートリアル状態をセットする
	/// </summary>
	/// <param name="state"></param>
	public void SetTutorialState(TUTORIAL_STATE state)
	{
		tutorialState = state;
	}

	/// <summary>
	/// チュートリアルが終わっているかチェックする
	/// </summary>
	public void CheckTutorialEnd()
	{ 
		// Only a stored value of exactly 1 marks completion. Any other value, including the -1
		// default for a missing key, leaves tutorialState unchanged.
		if(SaveManager.Instance.GetInt(TUTORIAL_KEY,-1,false) == 1)
		{
			tutorialState = TUTORIAL_STATE.TUTORIAL_END;
		}
	}

    public void CreateID(UserIDManager.IDNumber num)
    {
        userIdManager.CreateID(num);
    }

    void OnApplicationPause( bool pauseStatus )
    {
        if(pauseStatus)
        {
            DeleteAllData();
        }
    }

    void OnApplicationQuit()
    {
        DeleteAllData();
    }

    void DeleteAllData()
    {
        // While the tutorial is unfinished, every PlayerPrefs key is deleted, including presents,
        // unlock flags and TUTORIAL_KEY. So nothing saved before completion reaches the next
        // launch.
        if(instance.tutorialState != TUTORIAL_STATE.TUTORIAL_END)
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("全てのセーブデータを消去しました");
        }
    }
}
