using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PresentAmountRender : MakeNumModule
{
    //數字を出す場所
    [SerializeField]
    private GameObject NumImage;

    [SerializeField]
    private Vector2 fontSize;

    protected List<Image> images = new List<Image>();

    /// <summary>
    /// Lays digits out right to left with one extra cell after the highest digit.
    /// </summary>
    protected override void CreateSpriteObject()
    {

        //桁数ー位置
        int cellCount = scoreDigit + 1;

        for (int i = 0; i < cellCount; i++)
        {

            GameObject imageNum = new GameObject("number" + i);
            Image image = imageNum.AddComponent<Image>();

            imageNum.transform.SetParent(NumImage.transform);
            imageNum.transform.localScale = Vector3.one;

            // Each cell is placed displayBetweenX further left.
            imageNum.transform.localPosition = new Vector3(-displayBetweenX * i, 0, 0);
            imageNum.GetComponent<RectTransform>().sizeDelta = fontSize;

            if (i != scoreDigit)
            {
                image.sprite = numberSprite[scoreValueOneDegit[i]];
            }
            else
            {
                // plusSpriteID comes after the ten digit sprites and is drawn in the extra cell.
                image.sprite = numberSprite[plusSpriteID];
            }

            images.Add(image);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
