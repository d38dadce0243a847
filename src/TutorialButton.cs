/*
 * Tutorial buttons that create, replace and close tutorial notice panels, advance the tutorial
 * state and send tutorial rewards. Most handlers do nothing once the state is TUTORIAL_END. Each
 * handler looks up PanelManager or MainMenuManager in the scene when pressed and takes the panel
 * prefabs from MainMenuManager. The right-bottom button steps through a fixed panel sequence with
 * a per-instance counter. Rewards set today's date on the serialized PresentData before handing it
 * to PresentStock. TutorialEndButton also stores the end flag through SaveManager before going to
 * the LoginBonus scene.
 */
using UnityEngine;
using System;

//チュートリアル用のボタン
public class TutorialButton : MonoBehaviour
{
	[SerializeField]
	private GameObject tutorialPanelPrefab;
	[SerializeField]
	private GameObject tutorialCloseObject;
	[SerializeField]
	private GameManager.TUTORIAL_STATE setTutorialState;		//チュートリアルステート管理用
	[SerializeField]
	private PresentData presentData;							//プレゼントデータ

	private PanelManager panelManager;                          //パネルを作る

	/// <summary>
	/// No script reads this constant.
	/// </summary>
	public const int DONYATUBOU_PRESENT_NUM  = 3;

	/// <summary>
	/// Counts right-bottom presses on this instance during the EQUIPMENT step; it starts at 0 and
	/// stops at 2.
	/// </summary>
	private int rightBottomButtonCount;

	//=========================
	//public function
	//=========================
	private void Start()
	{
		
	}

	//プレハブから通常通知パネルを作る
	public void MakeTutorialNormalPanel()
	{
		// PanelManager is looked up on every call and stored in the shared field, which the other
		// handlers overwrite as well.
		if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			panelManager = FindObjectOfType<PanelManager>();
			panelManager.MakePanel(tutorialPanelPrefab);
		}
	}
		
	//プレハブからお知らせパネルを作る
	public void MakeTutorialNorticePanel()
	{
		if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			panelManager = FindObjectOfType<PanelManager>();
			panelManager.MakeNoticePanel(tutorialPanelPrefab);
		}
	}

	//チュートリアル通知パネルを消す
	public void DestroyTutorialPanel()
	{
		if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			panelManager = FindObjectOfType<PanelManager>();
			panelManager.destroyPanel();
		}
	}

	//==============================
	//チュートリアル用
	//==============================
	//各チュートリアルの左上ボタンを押した際にそのチュートリアルを飛ばすコードを書いた場所.
	public void TutorialLeftTopButtonPush()
	{
		if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			switch (GameManager.instance.tutorialState)
			{

			// Only MAIN_PRESENT and EQUIPMENT are handled; in any other state the press does
			// nothing.
			case GameManager.TUTORIAL_STATE.MAIN_PRESENT:
				//　#7通知（プレゼントBOXについて）
				DestroyTutorialPanel();
				panelManager = FindObjectOfType<PanelManager>();
				panelManager.MakeNoticePanel(FindObjectOfType<MainMenuManager>().tutorialPanel7Prefab);
				break;

			case GameManager.TUTORIAL_STATE.EQUIPMENT:
				//　#7.2 通知（装備に関する補足）
				DestroyTutorialPanel();
				panelManager = FindObjectOfType<PanelManager>();
				panelManager.MakeNoticePanel(FindObjectOfType<MainMenuManager>().tutorialEquipmentPanelPrefab6_7);
				break;
			}
		}
	}

	//右下ボタン用各チュートリアル用
	public void TutorialRightBottomButtonPush()
	{
		if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.EQUIPMENT)
		{
			// Every press in EQUIPMENT closes the current panel first, then the counter picks the
			// next step: 0 shows the recommended-equipment notice, 1 the equipment supplement, and
			// 2 moves the state to FREERUN_END. That last change leaves EQUIPMENT, so later
			// presses on this button do nothing.
			DestroyTutorialPanel();

			switch (rightBottomButtonCount)
			{
			case 0:
				//　#5通知（おすすめ装備の見方について）
				panelManager = FindObjectOfType<PanelManager>();
				panelManager.MakeNoticePanel(FindObjectOfType<MainMenuManager>().tutorialEquipmentPanelPrefab5);

				rightBottomButtonCount++;
				break;
			case 1:
				//　#7.2 通知（装備に関する補足）
				panelManager = FindObjectOfType<PanelManager>();
				panelManager.MakeNoticePanel(FindObjectOfType<MainMenuManager>().tutorialEquipmentPanelPrefab6_7);

				rightBottomButtonCount++;
				break;
			case 2:
				//チュートリアルステートを飛ばす
				GameManager.instance.tutorialState = GameManager.TUTORIAL_STATE.FREERUN_END;
				break;
			}


		}
	}

	//下のショボン顔ボタンを押された時にやる処理
	public void PushTutorialNagayaButton()
	{
		// Unlike the other handlers, this one makes the #9 notice through MainMenuManager's own
		// method rather than through PanelManager directly.
		if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			//チュートリアルパネルを破棄
			DestroyTutorialPanel();

			//メイン画面でのショボンを押した時に出てくるお知らせ#9
			FindObjectOfType<MainMenuManager>().MakeTutorialNorticePanel(FindObjectOfType<MainMenuManager>().tutorialPanel9Prefab);
		}
	}

	public void TutorialEquipmentButtonPush()
	{
		if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			DestroyTutorialPanel();

			panelManager = FindObjectOfType<PanelManager>();
			panelManager.MakeNoticePanel(FindObjectOfType<MainMenuManager>().tutorialEquipmentPanelPrefab3);
		}
	}

	public void TutorialPresentButtonPush()
	{
		if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			GameObject mainSceneManager = GameObject.Find("MainSceneManager");
			MainMenuManager mainMenuManager = mainSceneManager.GetComponent<MainMenuManager>();
		}
	}

	//ステートを変更する
	public void SetTutorialState()
	{
		if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			// Once the tutorial has ended, this button cannot move the state back into a tutorial
			// step.
			GameManager.instance.tutorialState = this.setTutorialState;
		}
	}

	//リンゴがくるゲームを無くす
	public void TutorialObjectClose()
	{
		if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			tutorialCloseObject.SetActive (false);
		}
	}

	//チュートリアル「5つリンゴが落ちてきたら」ゲームの終了後、一日分の報酬を送る
	public void SendPresentButton()
	{
		//日付だけ今日の日付に変更する
		presentData.presentDate = DateTime.Today;
		//報酬を送る
		PresentStock.instance.AddPresent (presentData);
	}

	//チュートリアル終了
	public void TutorialEndButton()
	{
		//チュートリアル終了状態へ
		GameManager.instance.tutorialState = GameManager.TUTORIAL_STATE.TUTORIAL_END;

		//日付だけ今日の日付に変更する
		presentData.presentDate = DateTime.Today;
		//報酬を送る
		PresentStock.instance.AddPresent (presentData);

		//チュートリアル終了フラグを立てておく
		SaveManager.Instance.SetInt("TutorialState",1,false);

		//ログインボーナス画面を経由してメイン画面へ
		GameManager.instance.LoadScene ("LoginBonus", 0.6f);
	}
}
