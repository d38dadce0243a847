/*
 * Plays one of three fixed menu sound effects through the AudioManager singleton, picked by the
 * serialized kind; NONE plays nothing.
 */
using UnityEngine;

public class PlaySoundButton :MonoBehaviour
{
	#region 定数

	private enum SE_KIND
	{
		DECIDE,		// 決定音
		DECIDE_2,	// 決定音２
		CHANCEL,	// キャンセル音
		NONE,		// 何も入らない
	}
	#endregion

	#region メンバー関数

	[SerializeField]
	private SE_KIND seKind = SE_KIND.NONE;
	#endregion

	#region	メソッド

	// Use this for initialization
	private void Start ()
	{

	}

	// publicにつけないと、呼び出せない
	public void PlaySe()
	{
		// These keys must match clip names AudioManager registered under its SE child, or PlaySE
		// logs an error and returns.
		switch (seKind) {
		case SE_KIND.DECIDE:
			AudioManager.instance.PlaySE ("01_decide_1", false);
			break;
		case SE_KIND.DECIDE_2:
			AudioManager.instance.PlaySE ("02_decide_2", false);
			break;
		case SE_KIND.CHANCEL:
			AudioManager.instance.PlaySE ("03_cancel", false);
			break;
        
		}
	}

	#endregion
}
