/*
 * Gallery screen buttons: one returns to the Main scene with a sound and clears the gallery cat
 * animation shortly after, the other plays a random one of three cat animations, never the same
 * one twice in a row.
 */
using UnityEngine;

public class GalleryButton : MonoBehaviour {

    [SerializeField]
    private string seName = "01_decide_1";

    private int playAnimNumber = -1;

    //ギャラリー画面からメインにもどる時
    public void EndGalleryButton() {
        //フェード中なら何もしない
        if(FadeManager.instance.isFading) { return; }
        // NekoAnimInit is called by name through Invoke, so renaming the method stops this call
        // without a compile error.
        Invoke("NekoAnimInit", 0.2f );
        AudioManager.instance.PlaySE( seName, false );
        GameManager.instance.LoadScene("Main", 0.3f );
    }//EndGalleryButton

    //ネコ画像のアニメ初期化
    public void NekoAnimInit() {
        EquipmentManager.instance.DestroySubAnimator();
        EquipmentManager.instance.SetActiveAnimator(EquipmentManager.EQUIPSTATE.EQUIP_GALLERY, false );
    }//NekoAnimInit

    public void NekoRandomAnimationButton() {
        Animator animator = EquipmentManager.instance.galleryAnim.GetComponentInChildren<Animator>();
        int selectNum = Random.Range(0, 3);
        // Redraws until the pick differs from the last one; the first press accepts any value
        // because playAnimNumber starts at -1.
        while(playAnimNumber == selectNum) { selectNum = Random.Range(0, 3); }
        playAnimNumber = selectNum;

        Debug.Log(selectNum + "のアニメだよ"); 

        animator.SetBool("IsGlide", false);
        animator.SetBool("IsAirJamp", false);
        // GetComponentInChildren checks the object itself first, so this returns AnimGallery's own
        // Transform.
        Transform animGalleryTransform = GameObject.Find("AnimGallery").GetComponentInChildren<Transform>();
        animGalleryTransform.rotation = Quaternion.identity;

        switch(selectNum) {
            case 0:
                animator.SetBool("IsDead", false);
                animator.Play("Run");
                break;
            case 1:
                animator.SetBool("IsDead", false);
                animator.SetBool("IsGlide", true );
                animator.Play("Tmanojou@Glide");
                break;
            case 2:
                animator.SetBool("IsDead", true);
                animator.Play("Tamanojou@Dead");
                break;
        }
    }//NekoRandomAnimationButton

}//class
