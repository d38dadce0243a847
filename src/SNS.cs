/*
 * Shares a screenshot of the results with a message to Twitter or Facebook. Share hides the banner
 * ad and starts a coroutine that deletes the old image, requests a capture and polls for the file
 * for up to five seconds. It then posts a message naming the cat and its clothing. The isSharing
 * flag blocks a second share while one is pending. The first share that gets past the capture
 * grants stamina once, and a Twitter share also starts a top-score check.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class SNS : MonoBehaviour
{
    public enum SNS_TYPE
    {
        SNS_TWITTER,
        SNS_FACEBOOK,
        SNS_NONE
    }

    private const string SCREEN_SHOT_NAME = "image.png";

    [SerializeField]
    private string urlForiOS = string.Empty;
    [SerializeField]
    private string urlForAndroid = string.Empty;

    [SerializeField]
    private string text = "お出かけ結果!";

    [SerializeField]
    private SNS_TYPE type = SNS_TYPE.SNS_NONE;

    [SerializeField]
    private int addStaminaCount = 5;

    private bool isSharing;

    private string imagePath
    {
        get
        {
            // The coroutine polls this path to detect that the capture finished, so it must match
            // where CaptureScreenshot writes the bare file name.
            return Application.persistentDataPath + "/" + SCREEN_SHOT_NAME;
        }
    }

    public void Share()
    {
        if (isSharing)
        {
            return;
        }

        //広告を消してから撮影しないと広告がスクリーンショットに写るため
        AdfurikunManager.instance.HideBannerAd(0);
        AdfurikunManager.instance.canShowBanner = false;

        StartCoroutine(ShareWithScreenShot());

        ResultManager result = FindObjectOfType<ResultManager>();
        // Runs as soon as the coroutine reaches its first yield, so the bonus check does not wait
        // for the screenshot or the post.
        result.CheckGetSNSBonus();
    }

    private IEnumerator ShareWithScreenShot()
    {

        isSharing = true;

        //画像の撮影
        Debug.Log("スクリーンショットを撮影します");
        //前回の画像が残っていると撮影前に投稿してしまうため消しておく
        File.Delete(imagePath);
        Application.CaptureScreenshot(SCREEN_SHOT_NAME);

        float time = 0f;

        while (!File.Exists(imagePath))
        {
            yield return null;
            Debug.Log("まだファイルがありません");

            time += Time.deltaTime;
            // Time is summed from scaled frame deltas. On timeout nothing is posted, no stamina is
            // given and isSharing is cleared.
            if (time >= 5f)
            {
                Debug.LogError("スクリーンショットの撮影に失敗しました");
                isSharing = false;
                yield break;
            }
        }

        Debug.Log("スクリーンショットの撮影が完了しました");

        // リンクの情報
        string url = string.Empty;

        url = urlForAndroid;

        NekoData.NekoId neko = PlayerDataManager.Instance.nekoId;

        NekoData NekoDat = NekoDataManager.Instance.GetNekoData(neko);
        EquipmentData EquipDat = EquipmentDataManager.Instance.GetNowEquipmentData();

        text = "お出かけ結果!\r\n";
        text = text + "走ったねこ:" + NekoDat.Name + "、着ている服:"
            + EquipDat.EquipName + "。\r\n#" + "たまかけ";

        switch (type)
        {
            case SNS_TYPE.SNS_TWITTER:
                SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, text, url, imagePath);
                break;

            case SNS_TYPE.SNS_FACEBOOK:
                SocialConnector.PostMessage(SocialConnector.ServiceType.Facebook, text, url, imagePath);
                break;
            // SNS_NONE posts nothing but still reaches the stamina and flag handling below.
            default:
                break;
        }

        isSharing = false;
        text = string.Empty;

        // isTweet works as a once-only flag: 0 grants addStaminaCount stamina and becomes 1, so
        // later shares give none.
        if (PlayerDataManager.Instance.isTweet == 0)
        {
            StaminaManager.instance.AddStamina(addStaminaCount);
            PlayerDataManager.Instance.SetIsTweet(1);
        }

        if (type == SNS_TYPE.SNS_TWITTER)
        {
            FindObjectOfType<ResultManager>().CheckIsTopScore();
        }
    }
}
