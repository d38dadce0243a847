/*
 * Points the parent Canvas at the FreeRunMainCamera on Awake and plays its sound effect on
 * request. Destroy removes the whole root object after the given number of seconds.
 */
using UnityEngine;

public class CoutionEffect : MonoBehaviour, IEffect {
    // 再生するSE名
    [SerializeField]
    private string seName = "12_cut_in";

	void Awake()
	{
		Canvas canvas = GetComponentInParent<Canvas>();
		GameObject camera =  GameObject.Find("FreeRunMainCamera");
		canvas.worldCamera = camera.GetComponent<Camera>();
	}

	public void Destroy(int duration)
	{
		Destroy(this.transform.root.gameObject, duration);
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
