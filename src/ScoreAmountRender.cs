/*
 * Lays out one Image per score digit under NumImage and centers the row on it. The digit values
 * and sprites come from the MakeNumModule base class, and the images are removed on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScoreAmountRender : MakeNumModule
{
	//桁区切りのカンマ画像を入れてください
	[SerializeField] GameObject NumImage;

	[SerializeField] Vector2 fontSize;

	protected List<Image> images = new List<Image>();

	//ゲームオブジェクトへの割り当てとPrefabにはいらない文を削ったもの
	protected override void CreateSpriteObject ()
	{
		int digitCount = scoreDigit;

		for(int i = 0; i < scoreDigit; i++)
		{
			float linePos = 0;
			// With 4 digits linePos is 1.5, so x runs from +1.5 to -1.5 times displayBetweenX.
			// With 3 digits it is 1, giving +1, 0, -1. Element 0 sits furthest right.
			if (digitCount % 2 == 0)
			{
				linePos = digitCount/ 2 - 0.5f;
			}
			else
			{
				linePos = digitCount/ 2;
			}
			GameObject obj = new GameObject("number" + i);
			
			Image image = obj.AddComponent<Image>(); 
			
			obj.transform.SetParent(NumImage.transform);
			
			obj.transform.localScale = Vector3.one;

			obj.transform.localPosition = new Vector3(-displayBetweenX * (i % digitCount - linePos), 0);
			
			RectTransform rect = obj.GetComponent<RectTransform>();

			rect.sizeDelta = new Vector2(fontSize.x, fontSize.y);

			image.sprite = numberSprite[scoreValueOneDegit[i]];
			
			images.Add(image);
		}
	}

	void OnDisable()
	{
		foreach(Image image in images)
		{
			Destroy(image.gameObject);


		}
		// Clearing lets the next CreateSpriteObject start without destroyed images.
		images.Clear();
	}

}
