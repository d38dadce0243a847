/*
 * Claims every pending present at once. It finds the PresentButtonMaker object, applies each
 * child's PresentObject, removes the matching stock entries and then destroys the maker.
 * PushButton is the public entry point.
 */
using UnityEngine;

public class AllGetPresentButton : MonoBehaviour {

    private PresentObjectMaker objectMaker;


    public void PushButton()
    {
        AllGetPresent();

    }

    private void AllGetPresent()
    {
        GameObject PresentButtonMakerObj = GameObject.Find("PresentButtonMaker");
        objectMaker = PresentButtonMakerObj.GetComponent<PresentObjectMaker>();

        Transform trans = objectMaker.transform;

        #region プレゼントを受け取る
        // Children and stock entries are paired by index. The second loop removes stock entries
        // childCount-1 down to 0, so if removing an entry shifts later ones, the lower indices
        // still to be visited stay valid.
        for (int i = 0; i < trans.childCount; i++)
        {
            // プレゼントの取得処理
            PresentObject present = trans.GetChild(i).GetComponent<PresentObject>();
            present.ReflectPresent();
        }

        // プレゼントをストックから消去
        for (int i = trans.childCount - 1; 0 <= i; i--)
        {
            // ストックを消す
            PresentStock.instance.DestroyPresent(i);
        }
        #endregion

        objectMaker.Destroy();
        
    }
}
