/*
 * Base class for effects that draw a number from per-digit sprites. CreateEffect splits the score
 * into digits and hands them to the subclass's CreateSpriteObject, which builds the display.
 * FadeIn and FadeOut start the fade coroutines by name, so a subclass override of either one runs
 * in place of the base version.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MakeNumModule : MonoBehaviour{
	//プラス記号の番号
	protected const int plusSpriteID = 10;

	[SerializeField]
	protected float displayBetweenX;
	[SerializeField]
	protected Sprite[] numberSprite;
	[SerializeField]
	protected long drawScoreValue;
    //桁数
    protected int scoreDigit;
    //表示させるスコア
    protected int[] scoreValueOneDegit;

    protected abstract void CreateSpriteObject();

	/// <summary>
	/// 数字を描画する
	/// </summary>
	/// <param name="score">Score.</param>
	public void CreateEffect(long score = 0)
	{
        scoreDigit = 0;
		drawScoreValue = score;
		long value = drawScoreValue;

		string numString = drawScoreValue.ToString();
		scoreDigit = numString.Length;
		scoreValueOneDegit = new int[scoreDigit];

		//scoreDigit分だけ10で割って求めていく
		value = drawScoreValue;
		// Digits are stored ones place first: 305 has length 3 and gives [5, 0, 3], and a score of
		// 0 gives [0].
		for(int i = 0; i < scoreDigit; i++)
		{
			scoreValueOneDegit[i] = (int)(value % 10);
			value /= 10;
		}
		CreateSpriteObject();
	}

	/// <summary>
	/// 演出関係の記述
	/// </summary>

	protected List<SpriteRenderer> renderers = new List<SpriteRenderer>();

	/// <summary>
	/// フェードイン
	/// </summary>
	public void FadeIn()
	{
		StartCoroutine("FadeInSprite");
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	public void FadeOut()
	{
		StartCoroutine("FadeOutSprite");
	}

	protected virtual IEnumerator FadeInSprite()
	{
		// Counting in integers makes alpha step exactly from 0 to 1 over eleven frames.
		for(int fadeCount = 0; fadeCount <= 10; fadeCount++)
		{
			foreach(var renderer in renderers)
			{
				var color = renderer.material.color;
				color.a = fadeCount / 10f;
				renderer.material.color = color;
			}
			yield return null;
		}
	}

	protected virtual IEnumerator FadeOutSprite()
	{
		for(float fadeCount = 1; fadeCount >= 0; fadeCount -= 0.1f)
		{
			foreach(var renderer in renderers)
			{
				var color = renderer.material.color;
				color.a = fadeCount;
				renderer.material.color = color;
			}
			yield return null;
		}
		Destroy( this.gameObject );
	}
}
