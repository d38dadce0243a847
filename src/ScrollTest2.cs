/*
 * Scrolls its object left at the StageManager's nowSpeed plus addSpeed units per second; once x
 * reaches endPosition it jumps back by the start-to-end distance and sends OnScrollEnd to its own
 * components.
 */
using UnityEngine;

public class ScrollTest2 : MonoBehaviour
{
    // 画像の位置
    public float startPositiomn;
    public float endPosition;
    
	StageManager stageManager;

    // Transform キャッシュ 
    private Transform cacheTransform;

    // 移動するスピード
    public float addSpeed = 1.0f;

    void Start()
    {
		stageManager = FindObjectOfType<StageManager>();
        cacheTransform = transform;
    }

    void Update()
    {

		transform.Translate(-1.0f * (stageManager.nowSpeed + addSpeed) * Time.deltaTime, 0, 0);

        // もし画像が特定の位置にきたら
        if (transform.position.x <= endPosition)
        {
            // このメソッドが走る
            ScrollEnd();
        }

    }

    void ScrollEnd()
    {
       transform.Translate(-1.0f * (endPosition - startPositiomn), 0, 0);

        // DontRequireReceiver means no error when no component handles OnScrollEnd.
        SendMessage("OnScrollEnd", SendMessageOptions.DontRequireReceiver);
    }
}
