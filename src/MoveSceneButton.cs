/*
 * Loads a configured scene with a fade after a sound effect and ignores presses during a fade.
 * Moving to FreeRun costs one stamina and is refused at zero stamina. Moving to Main after the
 * tutorial has ended also passes through the login-date check, which itself requests LoginBonus or
 * Main depending on whether this is the first login today.
 */
using UnityEngine;
using UnityEngine.UI;

//ボタンがクリック後、指定したシーンに遷移する
public class MoveSceneButton : MonoBehaviour
{
    //シーン名を指定する.
    [SerializeField]
    private string moveSceenName = string.Empty;

    //SEを指定する.
    [SerializeField]
    private string seName = "01_decide_1";

    //フェードさせる時間
    [SerializeField]
    private float fadeTime;

    //クリック時に呼ばれる.
    public void MoveScene()
    {
		Debug.Log("Button Push !!");

        //フェード中だったら何もできん
        if (FadeManager.instance.isFading)
        {
            return;
        }

        //フリーランへの遷移ボタンの場合
        if(moveSceenName == "FreeRun")
        {
            //スタミナが足りていなかったら
            if (StaminaManager.instance.staminaCount <= 0)
            {
                return;
            }
            //スタミナ減らしていく
            StaminaManager.instance.AddStamina(-1);
        }

		CheckLoginBonus();

        //SE再生
        AudioManager.instance.PlaySE(seName,false);

        //シーン遷移
        GameManager.instance.LoadScene(moveSceenName, fadeTime);
    }

	//ログインボーナスについて
	private void CheckLoginBonus()
	{
		if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
		{
			//メインメニューに遷移する際にログイン日時を更新する
			if (moveSceenName == "Main")
			{
				//まだ出していない今日のお知らせはメインで出す
				bool isNoticeLeft = PlayerDataManager.Instance.isTodayLoginFirst;
				//ログイン日時を更新する
				PlayerDataManager.Instance.UpdateloginDate();
				//ログインボーナスパネルを出すかどうか
				if (PlayerDataManager.Instance.isTodayLoginFirst)
				{
					//ログインボーナス
					GameManager.instance.LoadScene("LoginBonus", 0.6f);
				}
				else
				{
					//ログインボーナスをスルーしながらメインパネルに戻る
					PlayerDataManager.Instance.isTodayLoginFirst = isNoticeLeft;
					// If the date update left the first-login flag false, the value read before
					// the update is restored, so a notice still pending is shown on Main.
					GameManager.instance.LoadScene("Main", 0.6f);
				}
			}
		}
	}

}
