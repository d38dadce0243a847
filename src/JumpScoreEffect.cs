/*
 * Builds the score from SpriteRenderers on the Front sorting layer, as children of this object,
 * and plays its sound effect. Fading uses the base class coroutines over the renderers list.
 */
using UnityEngine;

public class JumpScoreEffect : MakeNumModule,IEffect {
	[SerializeField]
	private string seName = "13_cut_in";

	public void Destroy(int duration)
	{
	}

	public void PlayBGM()
	{
	}

	public void PlaySE()
	{
        AudioManager.instance.PlaySE(seName);

    }

	public void StopBGM()
	{
	}

	public void StopSE()
	{
	}

    protected override void CreateSpriteObject()
    {
        //プラス記号のぶん足している
        int spriteObjectNum = scoreDigit + 1;
        int center = spriteObjectNum;

        for (int i = 0; i < spriteObjectNum; i++)
        {
            float half = 0;
            if (center % 2 == 0)
            {
                half = (center / 2) - 0.5f;
            }
            else
            {
                half = center / 2;
            }
            GameObject obj = new GameObject("number" + i);
            SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();

            renderer.sortingLayerName = "Front";
            obj.transform.SetParent(transform);
            obj.transform.localScale = Vector3.one;

            // Unlike ArriveDistanceEffect, the plus takes the last index. Example: a score of 25
            // gives digits [5, 2] and three objects with half = 1; with a positive
            // displayBetweenX, 5 sits at x = displayBetweenX, 2 at 0 and the plus at
            // -displayBetweenX, so the row reads +25.
            obj.transform.localPosition = new Vector3(-displayBetweenX * ((i % center) - half), 0);

            //プラスの描画
            if (i != scoreDigit)
            {
                renderer.sprite = numberSprite[scoreValueOneDegit[i]];
            }
            else
            {
                renderer.sprite = numberSprite[plusSpriteID];
            }
            //レンダラーの登録
            renderers.Add(renderer);
        }
    }
}
