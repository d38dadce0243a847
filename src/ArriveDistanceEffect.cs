/*
 * Shows a score as UI Images with a plus sign, fades them in and out, and plays a sound effect.
 * Awake points the parent Canvas at the FreeRunMainCamera, collects the prefab's own child Images
 * and sets the silhouette to the current equipment's running sprite. The inherited CreateEffect
 * then calls CreateSpriteObject, which appends one Image per digit plus the sign to the same list,
 * so each fade drives all of them together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArriveDistanceEffect : MakeNumModule, IEffect
{
	[SerializeField]
	GameObject NumImage;  //ナンバーの親
	[SerializeField]
	Image NekoImage;  //シルエット

	[SerializeField]
	private string seName;
	protected List<Image> images = new List<Image>();

	void Awake()
	{
		Canvas canvas = GetComponentInParent<Canvas>();
		Camera camera =  GameObject.Find("FreeRunMainCamera").GetComponent<Camera>();
		canvas.worldCamera = camera;	
		SetUpBackGroundImage();
	}

	void SetUpBackGroundImage()
	{
		Image[] childImages = GetComponentsInChildren<Image>();
		foreach(Image img in childImages){
			images.Add(img);
		}

		EquipmentData eqData = EquipmentDataManager.Instance.GetNowEquipmentData();
		NekoImage.sprite = eqData.RunSprite;
	}

	protected override void CreateSpriteObject()
	{
		//プラス記号のぶん足している
		int spriteObjectNum = scoreDigit+1;
		int center = spriteObjectNum;

		for(int i = 0; i < spriteObjectNum; i++)
		{
            float half = 0;
            // For n objects, half comes out as (n-1)/2, which centres the row on x = 0. Example: a
            // score of 25 gives n = 3 and half = 1; with a positive displayBetweenX the plus sits
            // at x = displayBetweenX, digit 5 at 0 and digit 2 at -displayBetweenX, so the row
            // reads 25+.
            if(center %2 == 0){
                half = (center/2) - 0.5f;
            }
            else
            {
                half = center/2;
            }
			GameObject obj = new GameObject("number" + i);
			Image renderer = obj.AddComponent<Image>();
			obj.transform.SetParent(NumImage.transform);
			obj.transform.localScale = Vector3.one;
              
			obj.transform.localPosition = new Vector3(-displayBetweenX * ((i % center) - half), 0);
			obj.GetComponent<RectTransform>().sizeDelta = new Vector2(24,48);

			//プラスの描画
			if(i != 0)
			{
				renderer.sprite = numberSprite[scoreValueOneDegit[i-1]];
			}
			else
			{
				renderer.sprite = numberSprite[plusSpriteID];
			}
			//レンダラーの登録
			images.Add(renderer);
		}
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator FadeInSprite()
	{
		for (float fadeCount = 0; fadeCount <= 1; fadeCount += 0.1f)
		{
			foreach (var image in images)
			{
				var color = image.color;
				color.a = fadeCount;
				image.color = color;
			}
			yield return null;
		}
		// Adding 0.1 again and again drifts in float, so after the loop every image is set to
		// exactly opaque.
		foreach (var image in images)
		{
			var color = image.color;
			color.a = 1;
			image.color = color;
		}
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator FadeOutSprite()
	{
		for (float fadeCount = 1; fadeCount >= 0; fadeCount -= 0.1f)
		{
			foreach (var image in images)
			{
				var color = image.color;
				color.a = fadeCount;
				image.color = color;
			}
			yield return null;
		}
		// Destroys the root object, so the whole effect goes, not only this component's object.
		Destroy( this.transform.root.gameObject );
	}

	public void Destroy(int duration)
	{

	}

	public void PlaySE()
	{
        AudioManager.instance.PlaySE(seName);
	}

	public void PlayBGM()
	{

	}

	public void StopSE()
	{

	}

	public void StopBGM()
	{

	}
}
