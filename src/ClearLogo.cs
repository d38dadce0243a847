/*
 * Caches its Animator at Start; SetClearLogoActive sets the "IsClear" Animator bool, so it must
 * run after Start.
 */
using UnityEngine;

public class ClearLogo : MonoBehaviour
{
	RunGameManager gameManager;

	public AudioClip seGingle;
	public AudioClip seGingle2;

	AnimationManager animaState;

	Animator animator;

	void Start()
	{
		gameManager = FindObjectOfType<RunGameManager>();

		animaState = GetComponent<AnimationManager>();

		animator = GetComponent<Animator>();
	}

	public void FlyStar()
	{
	}
		
	public void AcceptInput()
	{
		
	}

	void PlaySE()
	{
	}

	public void SetClearLogoActive()
	{
		animator.SetBool("IsClear", true);
	}
}
