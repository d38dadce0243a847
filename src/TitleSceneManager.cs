/*
 * Keeps a frame counter that climbs to 180 and restarts from 1, and caches the scene's StartScene
 * and GameManager at Start.
 */
using UnityEngine;

public class TitleSceneManager : MonoBehaviour
{

	#region メンバー関数

	const int titleEndCount = 180;	// うごきがそろうまで

	int modeCount;

	StartScene startScene;

	GameManager gameManager;

	#endregion

	void Start () 
	{
		startScene = FindObjectOfType<StartScene> ();
		gameManager = FindObjectOfType<GameManager> ();
	}

	void Update () 
	{
		// 一定カウントで初期化
		if (modeCount == titleEndCount) {
			modeCount = 0;
		}
		modeCount++;
	}


}
