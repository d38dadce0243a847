/*
 * Quit confirmation panel. Closing it pops the top panel from PanelManager and clears
 * MainMenu.isOpenQuit so the back key can open it again; QuitGame exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckQuit : MonoBehaviour {
    MainMenu mainMenu;
    PanelManager manager;
	// Use this for initialization
	void Awake () {
         mainMenu = GameObject.FindObjectOfType<MainMenu>();

	}
	
    public void DestroyObj()
    {
        manager = GameObject.FindObjectOfType<PanelManager>();
        manager.destroyPanel();
        mainMenu.isOpenQuit = false;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

}
