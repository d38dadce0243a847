/*
 * Panel for claiming one present. SetPresentData stores the PresentObject and shows its amount as
 * "x N" with its image. GivePresent forwards to that object, so presentObject must be set first.
 */
using UnityEngine;
using UnityEngine.UI;


public class OneGetExplainPanel : MonoBehaviour
{

    public PresentObject presentObject;

    [SerializeField]
    Text AmountText;

    [SerializeField]
    Image itemImage;


    public void GivePresent()
    {
        presentObject.GivePresent();
    }


    public void SetPresentData(PresentObject obj)
    {
        presentObject = obj;

        PresentData data = presentObject.dat;
        AmountText.text = "x " + data.presentNum;

        itemImage.sprite = presentObject.GetPresentimage();
    }

}
