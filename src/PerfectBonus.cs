/*
 * Perfect effect that plays its sound on request. ActiveOff hides the object rather than
 * destroying it, so it can be shown again.
 */
using UnityEngine;

public class PerfectBonus : MonoBehaviour,IEffect {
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
	/// Perfect表示
	/// </summary>
	public void ActiveOff()
	{
		this.gameObject.SetActive(false);
	}
}
