/*
 * Thin wrapper that forwards playback speed and bool parameter changes to the Animator on the same
 * GameObject.
 */
using UnityEngine;

/****************************
 * アニメーション
 * **************************/
public class AnimationManager : MonoBehaviour
{
    Animator animator;                      //アニメータ

    public GameObject Sprite;

    void Start()
    {
        //アニメータコンポーネントを取得
        animator = GetComponent<Animator>();
    }

	/// <summary>
	/// Start must have run first, because animator is assigned there.
	/// </summary>
	public void SetAnimaSpeed(float speed) 
	{
		animator.speed = speed;
	}

    public void SetBool(string paramName, bool value)
    {
        animator.SetBool(paramName, value);
    }
}
