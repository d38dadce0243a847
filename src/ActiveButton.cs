/*
 * Handles UI button events. The open methods activate menuObject, and the close methods deactivate
 * closeObject, or menuObject when closeObject is unset. Most of them first play a click sound
 * picked by seKind. The bool overloads also show or hide banner 0 through AdfurikunManager.
 * AnimationOn and AnimationOff set bool parameters on the Animator cached in Start, so Start must
 * have run on an object that has an Animator.
 */
using UnityEngine;

/// <summary>
/// ボタンを押すとAnimatorで指定したオブジェクトをActiveにし、
/// 違うボタンを押すと指定したオブジェクトをNonActiveにする
/// </summary>
public class ActiveButton : MonoBehaviour {
	
	public GameObject menuObject;
	public GameObject closeObject;

	private Animator cacheAnimator;

	public string OnAnimetionFlag;
	public string OffAnimetionFlag;

	private enum SE_KIND{
		DECIDE,
		DECIDE_2,
		CHANCEL,
		NONE,
	}
	[SerializeField]
	private SE_KIND seKind;

	// Use this for initialization
	void Start () {
		cacheAnimator = GetComponent<Animator> ();
	}

	/// <summary>
	/// 指定したオブジェクトをActiveにする
	/// </summary>
	public void OpenButton(){
		PlayButtonSe ();
		Debug.Log ("開きます");
		menuObject.SetActive (true);
	}

	/// <summary>
	/// True also sets canShowBanner before showing banner 0; false clears it before hiding the
	/// banner.
	/// </summary>
	public void OpenButton( bool CanBanner ){
		PlayButtonSe ();
		Debug.Log ("開きます");
		menuObject.SetActive (true);

		if (CanBanner) {
			AdfurikunManager.instance.canShowBanner = true;
			AdfurikunManager.instance.ShowBannerAd ( 0 );
		} else {
			AdfurikunManager.instance.canShowBanner = false;
			AdfurikunManager.instance.HideBannerAd ( 0 );
		}
	}

	/// <summary>
	/// 指定したオブジェクトをNonActiveにする
	/// </summary>
	public void CloseButton(){
		PlayButtonSe ();
		Debug.Log ("閉じます");
		if (closeObject == null) {
			menuObject.SetActive (false);
		} else {
			closeObject.SetActive (false);
		}
	}

	/// <summary>
	/// Unlike the parameterless overload, the sound plays only when closeObject is null, and
	/// canShowBanner is left as it was.
	/// </summary>
	public void CloseButton( bool CanBanner ){
		Debug.Log ("閉じます");
		if (closeObject == null) {
			PlayButtonSe ();
			menuObject.SetActive (false);
		} else {
			closeObject.SetActive (false);
		}

		if (CanBanner) {
			AdfurikunManager.instance.ShowBannerAd ( 0 );
		} else {
			AdfurikunManager.instance.HideBannerAd ( 0 );
		}
	}

	/// <summary>
	/// オン時のAnimetionを行う
	/// </summary>
	public void AnimationOn(){
		Debug.Log (OnAnimetionFlag + "をオンします");
		cacheAnimator.SetBool( OnAnimetionFlag, true );
	}


	/// <summary>
	/// オフ時のAnimetionを行う
	/// </summary>
	public void AnimationOff(){
		Debug.Log (OffAnimetionFlag + "をオフします");
		cacheAnimator.SetBool( OffAnimetionFlag, false );
	}

	/// <summary>
	/// NONE matches no branch, so no sound plays.
	/// </summary>
	private void PlayButtonSe(){

		if (seKind == SE_KIND.DECIDE) {
			AudioManager.instance.PlaySE( "01_decide_1", false );
		}

		if (seKind == SE_KIND.DECIDE_2) {
			AudioManager.instance.PlaySE( "02_decide_2", false );
		}

		if (seKind == SE_KIND.CHANCEL) {
			AudioManager.instance.PlaySE( "03_cancel", false );
		}

	}

}
