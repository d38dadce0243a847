/*
 * Hides an icon while a fixed world point is inside the target camera's view, and shows it while
 * that point is off screen. CheckEnableGroundIcon does this test on each call. Start first works
 * out a canvas rectangle that is shrunk by the icon's size.
 */
using UnityEngine;

public class GroundIconFactory : MonoBehaviour
{
    [SerializeField]
    private Camera targetCamera;
    [SerializeField]
    private GameObject icon;
    private Rect canvasRect;
    private Rect viewportRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
    [SerializeField]
    private Vector2 checkGround;

    /// <summary>
    /// グラウンド上のアイコン表示チェック
    /// </summary>
    public void CheckEnableGroundIcon()
    {
        Vector3 viewportPosition = targetCamera.WorldToViewportPoint(checkGround);
        if (viewportRect.Contains(viewportPosition)) //地面が描画範囲内であればアイコンはもう不要
        {
            icon.SetActive(false);
        }
        else //描画範囲外なので、アイコンを端っこにはりつける
        {
            icon.SetActive(true);
            viewportPosition.y = Mathf.Clamp01(viewportPosition.y);
            RectTransform rectTransform = icon.GetComponent<RectTransform>();
        }
    }


    private void Start()
    {
        Canvas canvas = icon.GetComponentInParent<Canvas>();
        RectTransform rectTransform = icon.GetComponent<RectTransform>();
        canvasRect = ((RectTransform)canvas.transform).rect;
        // Insets the canvas rect by half the icon on each side, so an 800-wide canvas at x = -400
        // with a 100-wide icon becomes x = -350, width 700.
        canvasRect.Set(canvasRect.x + rectTransform.rect.width * 0.5f, canvasRect.y + rectTransform.rect.height * 0.5f, canvasRect.width - rectTransform.rect.width, canvasRect.height - rectTransform.rect.height);
    }
}
