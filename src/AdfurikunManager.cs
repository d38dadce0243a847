using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Single instance kept across scenes. It turns the EventSystem off while an interstitial or wall
/// ad is open, and the close callbacks turn it back on.
/// </summary>
public class AdfurikunManager : MonoBehaviour {

	private static AdfurikunManager _instance = null;

	private const float targetScreenWidth	= 1280f;
	private const float targetScreenHeight	= 720f;

	private AdfurikunUtility adfurikun = null;

	[SerializeField]
	private string _androidAppID = string.Empty;
	[SerializeField]
	private AdfurikunBannerAd.AndroidTransition _transrationType;
	[SerializeField]
	private Vector2 _adOffsetPos;
	[SerializeField]
	private Vector2 _adSize;

	[SerializeField]
	private float _durationCheckBanner = 1f;	// バナーをチェックするタイミング
	[SerializeField]
	private float _durationCheckInters = 2f;	// インタースティシャルをチェックするタイミング

	private EventSystem system = null;			// イベントシステム

	/// <summary>
	/// インタースティシャル広告が既定の回数を超えたかを示すフラグ
	/// </summary>
	public bool canShowInters = false;

	/// <summary>
	/// すでにバナーが表示されているかを示すフラグ
	/// </summary>
	private bool isShowBanner = false;

	/// <summary>
	/// すでにインタースティシャル広告が表示されているかを示すフラグ
	/// </summary>
	private bool isShowInters = false;

	/// <summary>
	/// バナーを表示するかをを示すフラグ
	/// </summary>
	public bool canShowBanner = true;

	public static AdfurikunManager instance {
		get{ return _instance; }
	}

	public string androidAppID {
		get{ return _androidAppID; }
	}

	public AdfurikunBannerAd.AndroidTransition transrationType {
		get{ return _transrationType; }
	}

	public Vector2 adOffsetPos {
		get{ return _adOffsetPos; }
	}

	public Vector2 adSize {
		get{ return _adSize; }
	}

	public float durationCheckBanner {
		get{ return _durationCheckBanner; }
	}

	public float durationCheckInters {
		get{ return _durationCheckInters; }
	}

	// Use this for initialization
	void Awake () {

		// A later copy, for example from reloading a scene, destroys itself. Only the first
		// instance is kept; the EventSystem is looked up again when an ad opens.
		if( _instance != null ){
			Destroy(this.gameObject);
			return;
		}

		_instance = this;
		GameObject.DontDestroyOnLoad(this.gameObject);

		// EventSystemのインスタンスを探す
		system = FindObjectOfType<EventSystem>();

	}

	void Start(){
		// ユーティリティスクリプトが格納されているGameObjectを探す
		GameObject utilityObject = GameObject.Find( "AdfurikunUtility" );
		// Without this object, adfurikun stays null, and Update, the banner show and hide calls and
		// the interstitial and wall ad calls do nothing.
		if( utilityObject == null ){
			return;
		}
		// ユーティリティスクリプトを取得
		adfurikun = utilityObject.GetComponent< AdfurikunUtility >();

		InitAd();
	}
	
	// Update is called once per frame
	void Update () {

		if( adfurikun == null ){
			return;
		}

		// フェード中はバナーを非表示にする
		if (FadeManager.instance.isFading) {
			// This runs every frame while fading. HideBannerAd also clears isShowBanner, so
			// CheckOpenBanner can show the banner again after the fade.
			HideBannerAd (0);
		}
	}

	void OnDestroy(){
		if (adfurikun != null) {
			HideBannerAd(0);
		}
	}

	void OnDisable(){
		if (adfurikun != null) {
		}
	}

	void OnEnable(){
		if (adfurikun != null) {
		}
	}

	/// <summary>
	/// 広告データを初期化
	/// </summary>
	private void InitAd(){

		// バナー位置を計算
		Vector2 pos = GetAdPos( adOffsetPos );
		// バナーを初期化
		adfurikun.addCustomSizeAd(
			androidAppID,
			pos.x, pos.y,
			adSize.x, adSize.y,
			transrationType, false );

	}

	/// <summary>
	/// バナー広告を表示する
	/// </summary>
	/// <param name="index">Index.</param>
	public void ShowBannerAd( int index ){
		if (adfurikun == null) {
			return;
		}
		adfurikun.showBannerAd ( index );
	}

	/// <summary>
	/// バナー広告を非表示にする
	/// </summary>
	/// <param name="index">Index.</param>
	public void HideBannerAd( int index ){
		if (adfurikun == null) {
			return;
		}
		adfurikun.hideBannerAd ( index );

		isShowBanner = false;
	}

	/// <summary>
	/// インタースティシャル広告を表示する
	/// </summary>
	/// <param name="index">Index.</param>
	public void ShowIntersAd( int index ){
		if (adfurikun == null) {
			return;
		}
		// Input stays off until AdfurikunIntersAdClose, AdfurikunIntersAdCustomClose or
		// AdfurikunIntersAdNotDisplayed turns the EventSystem back on.
		system = FindObjectOfType<EventSystem>();
		system.enabled = false;
		adfurikun.showIntersAd( this.gameObject, index );
	}

	/// <summary>
	/// ウォール広告を表示する
	/// </summary>
	public void ShowWallAd(){
		if (adfurikun == null) {
			return;
		}
		system = FindObjectOfType<EventSystem>();
		system.enabled = false;
		Debug.Log ("ウォール広告を開きました");
		adfurikun.showWallAd( this.gameObject );
	}

	public void CheckOpenBanner(){
		if (!isShowBanner) {
			ShowBannerAd (0);

			isShowBanner = true;
		}
	}

	public void CheckOpenInters(){
		// Both close callbacks clear canShowInters, so it has to be set again before each
		// interstitial.
		if (canShowInters && !isShowInters) {
			ShowIntersAd (0);

			isShowInters = true;
		}
	}

	/// <summary>
	/// 広告を配置する座標を求める
	/// </summary>
	/// <returns>The pos.</returns>
	/// <param name="offset">Offset.</param>
	private Vector2 GetAdPos( Vector2 offset ){

		// 画面外から描画を開始するために画面サイズの半分を代入
		Vector2 pos = new Vector2( Screen.width * 0.5f, Screen.height * 0.5f );

		// targetScreenWidthから今の画面の横幅を除算し、その比率を出す
		float rateW = Screen.width/targetScreenWidth;
		// Example: a 1920x1080 screen gives rates of 1.5 and 1.5. With offset (100, -50) and a
		// full camera rect, pos = (960+150, 540-75) = (1110, 465).
		float rateH = Screen.height/targetScreenHeight;

		// Offsetに比率を乗算
		pos.x += offset.x * rateW * Camera.main.rect.width;
		pos.y += offset.y * rateH * Camera.main.rect.height;

		return pos;

	}

	/// <summary>
	/// インタースティシャル広告の閉じイベント(カスタム)
	/// </summary>
	/// <param name="index">Index.</param>
	public void AdfurikunIntersAdCustomClose(int index) {
		// Both close callbacks reset the same three pieces of state, so keep them in step.
		Debug.Log ("インタースティシャル広告が閉じます(カスタム)");
		system.enabled = true;

		// 閉じイベント
		canShowInters = false;
		isShowInters = false;

	}

	/// <summary>
	/// インタースティシャル広告の閉じイベント
	/// </summary>
	public void AdfurikunIntersAdClose() {
		Debug.Log ("インタースティシャル広告が閉じます");
		system.enabled = true;

		// 閉じイベント
		canShowInters = false;
		isShowInters = false;
	}

	/// <summary>
	/// インタースティシャル広告の非表示イベント
	/// </summary>
	/// <param name="index">Index.</param>
	public void AdfurikunIntersAdNotDisplayed(int index) {
		Debug.Log ("インタースティシャル広告が表示できませんでした");
		Debug.Log ("（最大表示回数オーバー・表示頻度等）");
		system.enabled = true;
		isShowInters = false;
	}

	/// <summary>
	/// ウォール広告の閉じイベント
	/// </summary>
	private void AdfurikunWallAdClose(){
		Debug.Log ("ウォール広告を閉じました");
		system.enabled = true;
	}

	/// <summary>
	/// ウォール広告の非表示イベント
	/// </summary>
	private void AdfurikunWallAdNotDisplayed(){
		Debug.Log ("ウォール広告が表示できませんでした");
		system.enabled = true;
	}

}
