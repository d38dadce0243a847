using UnityEngine;

public class ScrollTest : MonoBehaviour {

	//スプライトの大きさ
	Vector3 spriteSize;

	//スクロールの速度
	[Range(0, 10)]
	public float speed = 10f;

	//スクロールのスプライト数
	public int spriteCount = 3;

	// Use this for initialization
	void Start () {
		//スプライトの大きさを補完
		spriteSize = GetComponent<SpriteRenderer>().bounds.size;
	}
	
	// Update is called once per frame
	void Update () {
		//スプライトを移動
		transform.position += Vector3.left * speed * Time.deltaTime;
	}

	/// <summary>
	/// Off screen, the sprite jumps right by spriteCount widths. Example: 3 sprites of width 10
	/// move it 30 units, behind the last sprite of the chain.
	/// </summary>
	void OnBecameInvisible() {
		//スプライトの大きさを取得
		var size = GetComponent<SpriteRenderer>().bounds.size.x;
		
		//左端に行ったスプライトを右隣に移動
		transform.position += Vector3.right * size * spriteCount;
	}
}
