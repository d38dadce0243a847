using UnityEngine;
using UnityEngine.UI;

public class StageNum : MonoBehaviour {

	Image image;
	public Sprite[] StandbySprite;
	public int spriteNum;

	// Use this for initialization
	void Start () {
		image = this.gameObject.GetComponent<Image>();

		// spriteNum must be a valid index into StandbySprite. The sprite is set only once, at
		// Start.
		image.sprite = StandbySprite [spriteNum];
	}

	void ChangeStateToHold() {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
