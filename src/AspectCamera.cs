/*
 * Letterboxes or pillarboxes every camera in the scene so the rendered area keeps a fixed target
 * aspect ratio on any screen. The first instance becomes a persistent singleton and applies the
 * viewport in Awake. Later duplicates destroy themselves, and the surviving instance reapplies the
 * viewport after each scene load. CalcAspect turns the target size and the current Screen size
 * into one normalized viewport Rect, and SetAspect assigns that same Rect to every camera it
 * finds.
 */
using UnityEngine;

//全てのカメラに適用
public class AspectCamera : MonoBehaviour
{
    [SerializeField]
    private bool portrate;
    [SerializeField]
    private float targetWidth = 720;
    [SerializeField]
    private float targetHeight = 1080;

    //インスタンス
    private static AspectCamera instance = null;

    void Awake()
    {
        //存在してなかったら自身をインスタンス化
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            //どのシーンに何枚あるか分からないので実行回数も不明なのでシーン遷移で毎回やるように変更
            SetAspect();
        }
        //するしてたら破棄
        else
        {
            Destroy(gameObject);
        }
    }

    //カメラをディスプレイに合わせる
    private void SetAspect()
    {
        //横長に固定
        float screenWidth = portrate ? targetWidth : targetHeight;
        //縦長に固定
        float screenHeight = portrate ? targetHeight : targetWidth;

        //全てのカメラを取得、Mainカメラでは見つけれないので・・・
        var cameras = FindObjectsOfType<Camera>();
        //かめらは一台以上なので何台あってもメイン以外は変えて問題ないのでnullのときのみやらないように
        if (cameras != null)
        {
            //計算
            Rect rect = CalcAspect(screenWidth, screenHeight);

            //カメラをいじる
            foreach (var camera in cameras)
            {
                // Cameras in a newly loaded scene keep their own rect until this loop runs again
                // from OnLevelWasLoaded.
                camera.rect = rect;
            }
        }
    }

    //カメラを調整
    private Rect CalcAspect(float width, float height)
    {
        //仮想スクリーンの比率
        float targetAspect = width / height;

        //目的のスクリーンの比に合わせて調整
        //目的のスクリーン
        float windowAspect = (float)Screen.width / (float)Screen.height;

        //目的のスクリーンと仮想スクリーンの比の比率
        float scaleHeight = windowAspect / targetAspect;

        //カメラのrectパラメータを設定する。
        Rect rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

        //横に大きいとき
        if (1.0f > scaleHeight)
        {
            // The screen is relatively taller than the target, so the viewport keeps full width
            // and its height shrinks, centred vertically. E.g. portrate with 720x1080 (0.667) on a
            // 1080x1920 screen (0.5625) gives scaleHeight 0.84375, so y = 0.078 and height =
            // 0.844.
            rect.x = 0;
            rect.width = 1.0f;
            rect.y = (1.0f - scaleHeight) * 0.5f;
            rect.height = scaleHeight;
        }
        //縦に大きいとき
        else
        {
            //左右に黒帯を追加して調整
            float scaleWidth = 1.0f / scaleHeight;
            // E.g. a 1536x2048 screen (0.75) against 0.667 gives scaleHeight 1.125, so width =
            // 0.889 and x = 0.056, leaving equal bars left and right.
            rect.x = (1.0f - scaleWidth) * 0.5f;
            rect.width = scaleWidth;

            rect.y = 0;
            rect.height = 1;
        }

        //計算を返信
        return rect;
    }

    private void OnLevelWasLoaded()
    {
        SetAspect();
    }
}
