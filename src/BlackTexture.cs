/*
 * Gives the SpriteRenderer a centred 32 by 32 sprite from a texture created in Awake.
 */
using UnityEngine;

public class BlackTexture : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Texture2D tex = new Texture2D(32, 32, TextureFormat.RGBA32, false);

		SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
		sr.sprite = Sprite.Create (tex, new Rect(0, 0, 32, 32), new Vector2(0.5f, 0.5f));
	}
}
