using UnityEngine;

/// <summary>
/// Two sprites leapfrog. When one leaves every camera's view, it is placed directly to the right of
/// its partner _other.
/// </summary>
public class ScrollBackground : MonoBehaviour 
{
	private Transform cacheTrans;

	private SpriteRenderer rend;

	#region メンバー関数

	/// <summary>
	/// スクロールするスピード
	/// </summary>
	[SerializeField]
	private float _scrollSpeed;
		
	/// <summary>
	/// スクロールする方向
	/// </summary>
	[SerializeField]
	private Vector2 _scrollDirection;
	
	/// <summary>
	/// 入れ替わりで移動するオブジェクト
	/// </summary>
	[SerializeField]
	private ScrollBackground _other;

	#endregion

	#region プロパティ

	/// <summary>
	/// スクロールするスピードを取得または、設定します。
	/// </summary>
	/// <value>The scroll speed.</value>
	public float scrollSpeed {
		get {
			return _scrollSpeed;
		}
		set {
			_scrollSpeed = value;
		}
	}

	/// <summary>
	/// スクロールする方向を取得または設定します。
	/// </summary>
	/// <value>The scroll direction.</value>
	public Vector2 scrollDirection {
		get {
			return _scrollDirection;
		}
		set {
			_scrollDirection = value;
		}
	}

	/// <summary>
	/// 入れ替わるオブジェクトを取得または設定します。
	/// </summary>
	/// <value>The other.</value>
	public ScrollBackground other {
		get {
			return _other;
		}
		set {
			_other = value;
		}
	}

	#endregion


	#region メソッド

	// Use this for initialization
	void Start () {
		cacheTrans = transform;
		rend = GetComponent<SpriteRenderer> ();

	}
	
	// Update is called once per frame
	void Update () {
		// There is no deltaTime here, so scrollSpeed is in units per frame.
		cacheTrans.position += new Vector3 (scrollDirection.x * scrollSpeed, scrollDirection.y * scrollSpeed,0);
	}

	void OnBecameInvisible()
	{
		var otherTransform = other.transform;
		// The offset is the sprite width in world units times the partner's x scale. Example: 1024
		// px at 100 pixels per unit and scale 1 gives 10.24 units.
		var newPosition = otherTransform.position + new Vector3(this.rend.sprite.texture.width / this.rend.sprite.pixelsPerUnit * otherTransform.localScale.x,0,0);
		this.cacheTrans.position = newPosition;
	}
	
	#endregion

}
