/*
 * Speed-up effect that plays its sound on request and can hide itself, remove itself or remove its
 * parent.
 */
using UnityEngine;

public class SpeedUpEffect : MonoBehaviour, IEffect {
	//使用するSE名
	[SerializeField]
	string seName;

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

	public void Destroy(int duration)
	{
	}

	/// <summary>
	/// スピードアップ表示
	/// </summary>
	public void ActiveOff()
	{
		this.gameObject.SetActive(false);
	}

	private void NonActive()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 親のオブジェクトを削除
	/// </summary>
	public void ParentDestroy()
	{
		// Destroying the parent also removes this object, because it is a child of that parent.
		Destroy(this.transform.parent.gameObject);
	}

	/// <summary>
	/// 自身を削除
	/// </summary>
	private void isDestroy()
	{
		Destroy(this.gameObject);
	}
}
