/*
 * Passes playback speed and bool parameter changes through to the Animator on the assigned sprite
 * object.
 */
using UnityEngine;

public class NekoAnimaState : MonoBehaviour
{

    Animator animator;
    Animator animatorSub;

    //表示するスプライトがアタッチされているGameObject
    public GameObject nekoSprite;

    private void Start()
    {
        // Start must run before SetAnimaSpeed or SetBool, since both use this Animator.
        animator = nekoSprite.GetComponent<Animator>();
    }


    public void SetAnimaSpeed(float speed)
    {
        animator.speed = speed;
    }

    public void SetBool(string paramName, bool value)
    {
        animator.SetBool(paramName, value);
    }
}
