/*
 * Relays animation events to the scene's MainSceneManager, found at Start, to toggle the buttons
 * or to slide the item and neko panels with "isIn" or "isOut".
 */
using UnityEngine;

public class MainModeChangeAnimation : MonoBehaviour {

    MainSceneManager manager;

	// Use this for initialization
	void Start () {
        manager = FindObjectOfType<MainSceneManager>();
	}

    //ほかページに行くときにボタンを押出すときの回想
    public void ButtonChange()
    {
        manager.SwitchButtonActive();
    }

    //アイテム屯所がスクロールする演出
    public void ItemPanelInAnimation()
    {
        manager.ItemPanelIn("isIn");
    }
    //アイテム屯所がスクロールする演出
    public void ItemPanelOutAnimation()
    {
        manager.ItemPanelIn("isOut");
    }

    public void NekoPanelInAnimation()
    {
        manager.NekoPanelMoveStart("isIn");
    }
    public void NekoPanelOutAnimation()
    {
        manager.NekoPanelMoveStart("isOut");
    }

}
