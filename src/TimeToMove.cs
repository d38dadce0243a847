/*
 * Gives linear motion over time. The first LarpValue call after enabling records the start value
 * and zeroes the clock, Update advances the clock, and later calls return the blend toward target.
 */
using UnityEngine;

/// <summary>
/// 値を決めた秒数で目標値まで動かす。有効になってから最初に呼ばれた時から時間を計る
/// </summary>
public class TimeToMove : MonoBehaviour {

	//動き始めてからの時間
	private float elapsedTime = 0.0f;
	//動き始めの値
	private float startValue;
	private bool isMoving = false;

	//有効にし直したら最初から動かす
	void OnEnable () {
		isMoving = false;
	}

	void Update () {
		elapsedTime += Time.deltaTime;
	}

	/// <summary>
	/// currentからtargetへtime秒かけてまっすぐ動かした今の値を返す。time秒たったらtargetのまま
	/// </summary>
	public float LarpValue(float current, float time, float target)
	{
		//最初の呼び出しの値から動かす
		if (!isMoving) {
			isMoving = true;
			startValue = current;
			elapsedTime = 0.0f;
		}

		if (time <= 0.0f) {
			return target;
		}
		return Mathf.Lerp (startValue, target, elapsedTime / time);
	}
}
