using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// パーフェクトボーナスの数字１桁。PerFectBonusMakerが桁の数だけ生成する
/// </summary>
public class NumberImage : MonoBehaviour {

	//0～9の数字画像
	[SerializeField]
	private Sprite[] numberSprite;

	/// <summary>
	/// scoreのplaceValueの位（1,10,100…）の数字の画像をdigitObjectにセットする
	/// </summary>
	public void NumberImageInstanceUpadte(int score, int placeValue, GameObject digitObject)
	{
		// e.g. 305 with placeValue 10 gives 0.
		int digit = (score / placeValue) % 10;

		digitObject.GetComponent<Image>().sprite = numberSprite[digit];
	}
}
