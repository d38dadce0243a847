/*
 * Each PushStamp call spawns one stamp effect as a child at this object's position and resets its
 * local scale to one.
 */
using UnityEngine;

public class StampButton : MonoBehaviour
{
	[SerializeField]
	private GameObject stampEffectObj;
	[SerializeField]
	private GameObject handEffect;

	//ボタン押されたからやる演出
	public void PushStamp() {
		GameObject stampObj = Instantiate(stampEffectObj, transform.position, Quaternion.identity);//最初に持たせるなど先に仕込んだ方がいいかも
		stampObj.transform.parent = transform;
		stampObj.transform.localScale = new Vector3(1, 1, 1);
	}
}
