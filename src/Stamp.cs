/*
 * Stamp effect whose only IEffect behaviour is playing the sound named in seName through
 * AudioManager.
 */
using UnityEngine;

public class Stamp : MonoBehaviour, IEffect
{
	// 再生するSE名
	[SerializeField]
	private string seName = "07_landing";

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
}
