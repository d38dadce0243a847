/*
 * Sets an Animator's IsStock flag every frame from whether the PresentStock singleton, cached in
 * Start, holds presents.
 */
using UnityEngine;

public class PresentButton : MonoBehaviour
{
	private PresentStock stock;

	void Start ()
	{
		stock = PresentStock.instance;
	}

	void Update ()
	{		
		Animator animator = GetComponent<Animator> ();
		if (stock.hasPresent) 
		{
			animator.SetBool ("IsStock", true);
		} 
		else 
		{
			animator.SetBool ("IsStock", false);
		} 
	}

	private void AnimationUpdate()
	{
		Animator animator = GetComponent<Animator> ();
		if (stock.hasPresent) 
		{
			animator.SetBool ("IsStock", true);
		} 
		else 
		{
			animator.SetBool ("IsStock", false);
		}
	}
}
