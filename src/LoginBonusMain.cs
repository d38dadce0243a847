/*
 * Runs the daily login-bonus screen. On Start it reads the saved consecutive-login count, advances
 * it, lays out the stamp card, grants that day's present, and saves the new count and date along
 * with the daily resets. Update then waits StampWaitTime before playing the stamp and flipping the
 * checker's flag, and afterwards waits StartWaitTime before enabling the start button. Both waits
 * share one timer that is never reset between them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LoginBonusMain : MonoBehaviour
{

    private float timer;

    int countContinueLogin;
    PresentData[] bonus;
    LoginStampChecker checker;

    [SerializeField]
    private GameObject StartButton;
    [SerializeField]
    private GameObject StampButton;

    [SerializeField]
    private int maxCountLogin = 7;
    [SerializeField]
    private float StampWaitTime = 1.0f;
    [SerializeField]
    private float StartWaitTime = 1.0f;

    // Use this for initialization
    void Start()
    {
        checker = FindObjectOfType<LoginStampChecker>();

        SetUpBonus();
        ProcessLoginBonus();

    }

    // Update is called once per frame
    void Update()
    {

        //スタンプを押し終わったら動く
        if (checker.isPushLoginStamp)
        {

            // The timer already passed StampWaitTime in the first phase, so with both waits at 1.0
            // the start button becomes interactable on the first frame after the stamp.
            if (timer <= StartWaitTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                Button button = StartButton.GetComponent<Button>();
                button.interactable = true;
            }

        }
        else
        {
            if (timer <= StampWaitTime)
            {
                timer += Time.deltaTime;
            }
            else
            {
                StampButton stampButton = FindObjectOfType<StampButton>();
                stampButton.PushStamp();

                // Flipping the flag ends the stamp phase, so PushStamp runs only once if the flag
                // started false.
                checker.isPushLoginStamp = !checker.isPushLoginStamp;
            }
        }
    }

    void SetUpBonus()
    {
        //検索して割り当て
        bonus = GetComponentsInChildren<PresentData>();

    }

    void ProcessLoginBonus()
    {

        countContinueLogin = PlayerDataManager.Instance.countContinueLogin;
        // A stored count of 0 becomes day 1, which grants bonus[0].
        countContinueLogin++;
        checker.SetUp(countContinueLogin, bonus);
        Debug.Log("連続ログイン数:" + countContinueLogin);
        GetLoginBonus();


        // The reset comes after the grant: with maxCountLogin 7, day 7 grants bonus[6] and saves
        // 0, so the next login is day 1 again.
        if (countContinueLogin >= maxCountLogin)
        {
            Debug.Log("最大ログイン数まで到達したので初期化");
            countContinueLogin = 0;
        }

        //今日の日付を再設定
        PlayerPrefs.SetString("LOGINDAY", DateTime.Today.ToString());
        PlayerPrefs.Save();
        PlayerDataManager.Instance.SetCountContinueLogin(countContinueLogin);


        //一日一回の動画ミッションをもう一度１０回（数値は動画ミッションマネージャから読み込み）見れるようにリセット
        AdvertisementMovieManager.instance.ZeroCountPlayMovie();

        //つまみ食いリセット
        PlayerDataManager.Instance.SetIsTweet(0);

        //日替わりミッションのための関数
        DailyMissionManager.instance.InitDailyMission();
    }

    //ログインボーナスプレゼントを手に入れる
    private void GetLoginBonus()
    {


        // Day n takes the nth PresentData child, so there must be at least as many children as the
        // day number.
        PresentData gotPresent = bonus[countContinueLogin - 1];
        // Stamped with the current time before it is handed to PresentStock.
        gotPresent.presentDate = DateTime.Now;
        PresentStock.instance.AddPresent(gotPresent);

    }
}
