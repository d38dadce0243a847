/*
 * Holds the ranking's top-score text and submits this run's score when it beats that score. One
 * instance is kept, and its Awake downloads the previous top into rankingString. CheckIsTopScore
 * downloads the current top and reads its first line as a number. It compares that number with the
 * result score and, if the result is higher, posts score, user ID and platform as a form. Both
 * downloads go through GetTopScore, which leaves rankingString unchanged on error or timeout.
 */
using UnityEngine;
using System.Collections;

public class SNSRankng : MonoBehaviour
{

    private static SNSRankng _instance = null;
    public static SNSRankng instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// awakeで初期化を行い、前回の１位のスコアを取得する
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;

            string prevTopUrl = string.Empty;
            prevTopUrl += textPrevTopUrl;
            StartCoroutine(GetTopScore(prevTopUrl));
        }
        else
        {
            // Destroy(this) removes only this component from a duplicate, leaving its GameObject
            // in place.
            Destroy(this);
        }
    }

    /// <summary>
    /// スコアを送信するためのURL
    /// </summary>

    [SerializeField]
    private string url = "http://ranking.example/Tamarun/php/test2.php";

    [SerializeField]
    private string textNowTopUrl = "http://ranking.example/Tamarun/php/Ranking.txt";

    [SerializeField]
    private string textPrevTopUrl = "http://ranking.example/Tamarun/php/PrevTop.txt";

    /// <summary>
    /// Starts as "0" and is overwritten by each successful download, so it holds whichever
    /// top-score text arrived last, previous or current.
    /// </summary>
    private string rankingString = "0";
    public string RankingString
    {
        get
        {
            return rankingString;
        }
    }
   
    public void CheckIsTopScore()
    {
        StartCoroutine(CheckIsTopScoreAfterDownload());
    }

    //今の１位のダウンロードが終わってから比べる
    private IEnumerator CheckIsTopScoreAfterDownload()
    {
        string nowTopUrl = string.Empty;
        nowTopUrl += textNowTopUrl;

        // Waits for the download coroutine to end. After a timeout or error the comparison still
        // runs, against text left by an earlier download.
        yield return StartCoroutine(GetTopScore(nowTopUrl));

        Debug.Log(rankingString);
        if (IsTopScore(rankingString))
        {
            StartCoroutine(SetTopScore());
        }
    }

    public IEnumerator GetTopScore(string textUrl)
    {
        Debug.Log(textUrl + "からダウンロードします");

        using (WWW www = new WWW(textUrl))
        {
            // The deadline is in real time, independent of timeScale, and is checked before each
            // wait. A timeout ends the coroutine without showing the error canvas.
            float endTime = Time.realtimeSinceStartup + 10.0f;

            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("タイムアウトしました");
                    yield break;
                }
                Debug.Log(Mathf.CeilToInt(www.progress * 100.0f));
                yield return www;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                //エラー表示Panelを表示する
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
            }
            else
            {
                Debug.Log(textUrl + "からのダウンロードに成功しました");
                rankingString = www.text;
            }
        }
    }

    /// <summary>
    /// ランキングの１位のスコアとセーブデータを比べ、１位以上のスコアだったらサーバー側に送信
    /// </summary>
    /// <param name="topScoreText"></param>
    /// <returns></returns>
    private bool IsTopScore(string topScoreText)
    {
        int pos = 0;
        string topScoreNum = "0";

        // Only text before the first CRLF is read, so "1200\r\n..." gives 1200. Text with no CRLF
        // leaves "0", so any positive score counts as a new top. long.Parse throws if that line is
        // not an integer.
        if (topScoreText.IndexOf("\r\n") != -1)
        {
            topScoreNum = topScoreText.Substring(pos, topScoreText.IndexOf("\r\n"));
        }
        Debug.Log("topScore :" + topScoreNum);

        long topScore = long.Parse(topScoreNum);

        ResultManager result = FindObjectOfType<ResultManager>();

        Debug.Log("nowScore :" + result.score);

        // Strictly greater, so equalling the top score does not count.
        if (topScore < result.score)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private IEnumerator SetTopScore()
    {
        WWWForm form = new WWWForm();

        // The submitted score comes from ScoreManager, while IsTopScore compared
        // ResultManager.score.
        long score = ScoreManager.instance.score;
        uint userID = GameManager.instance.userID;
        string platform = string.Empty;

        //ランキングで要求されている項目だけを記入しています。(現在は走ったねこなどは要求されていない)
        form.AddField("score", score.ToString());
        Debug.Log("スコア:" + score + "点を送信します");

        form.AddField("userID", userID.ToString());
        Debug.Log("userID:" + userID + "を送信します");

        platform = "Android";
        form.AddField("platform", platform);
        Debug.Log("platform:" + platform + "を送信します");

        using (WWW www = new WWW(url, form))
        {
            float endTime = Time.realtimeSinceStartup + 10.0f;

            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("タイムアウトしました");
                    yield break;
                }
                Debug.Log(Mathf.CeilToInt(www.progress * 100.0f));
                yield return www;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                //エラー表示Panelを表示する
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
            }
            else
            {
                Debug.Log(www.text);
            }
        }
    }

}
