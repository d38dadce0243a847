/*
 * Run-game camera driven by a three-state machine. It first follows the cat with an upward offset.
 * After startCameraMoveTime, a coroutine switches to CAMERA_RETURN and enables TimeToMove, which
 * eases the orthographic size toward defaultCamerasize. In RUN_GAME the camera stays at x 0 and z
 * -10, rising and zooming out only while the cat is above moveStartYPosition.
 */
using UnityEngine;
using System.Collections;

public class RunGameCamera : MonoBehaviour 
{
	public enum CAMERA_STATE
	{
		ZOOM_NEKO,		//ネコへのズーム
		CAMERA_RETURN,	//カメラを戻す
		RUN_GAME,		//ランゲーム
	}

	public CAMERA_STATE state;

	[SerializeField]
	private float defaultYPosition;
	[SerializeField]
	private float moveStartYPosition;
	[SerializeField]
	private float zoomCameraOffsetY;
		
	private Camera _camera;
	private Neko neko;
	private Transform cacheTransform;

	TimeToMove timeToMove;

	[SerializeField]
	private float limitY = 1.0f;

	[Space(15f)]
	[SerializeField]
	private float defaultCamerasize = 4.0f;
	[SerializeField]
	private float startCameraMoveTime = 2.0f;

	[SerializeField]
	private float groundY = -4.3f;

	private void Start()
	{
		_camera = GetComponent<Camera> ();
		// The cat is located by its GameObject name, so renaming that object breaks this lookup.
		neko = GameObject.Find ("TamanojouVer4").GetComponent<Neko> ();
		cacheTransform = GetComponent<Transform> ();

		timeToMove = GetComponent<TimeToMove> ();

		//最初はネコを見るから一定時間後に処理開始
		StartCoroutine ("CameraReturn");
	}

	private void Update()
	{	
		switch(state)
		{
		case CAMERA_STATE.ZOOM_NEKO:
			transform.position = new Vector3 (
				neko.transform.position.x,
				neko.transform.position.y + zoomCameraOffsetY,
				transform.position.z);
			break;

		case CAMERA_STATE.CAMERA_RETURN:
			//カメラをぐっと遠くに戻す
			_camera.orthographicSize = timeToMove.LarpValue(_camera.orthographicSize,2.5f,defaultCamerasize);
			break;

		//プレイ開始でRunGameManagerが切り替える
		case CAMERA_STATE.RUN_GAME:
			RunCameraUpdate ();			
			break;

		}
	}

	private void RunCameraUpdate()
	{
		// A cat exactly at moveStartYPosition matches neither branch and leaves the camera as it
		// was.
		if(moveStartYPosition < neko.transform.position.y)
		{
			// Camera height follows the cat's rise past moveStartYPosition, and the view widens by
			// one unit for every five units of rise. E.g. with moveStartYPosition 0,
			// defaultYPosition 0, limitY 1 and defaultCamerasize 4, a cat at y 2.5 gives size 4.5
			// and a height of 2.5 clamped to 1; the size itself is not clamped.
			cacheTransform.position = new Vector3(0.0f,defaultYPosition + (neko.transform.position.y - moveStartYPosition),-10);

			float distance = neko.transform.position.y - moveStartYPosition;
			//横サイズ
			_camera.orthographicSize = defaultCamerasize + distance / 5;

			//上限より上にはいかない
			if (cacheTransform.position.y > limitY)
			{
				cacheTransform.position = new Vector3 (0.0f, limitY, -10);
			}
		} 
		else if(moveStartYPosition > neko.transform.position.y)
		{
			cacheTransform.position = new Vector3(0.0f,defaultYPosition,-10);

			//横サイズ
			_camera.orthographicSize = defaultCamerasize;
		}
	}

	//一定時間後にカメラを戻す処理を開始する
	private IEnumerator CameraReturn()
	{
		yield return new WaitForSeconds (startCameraMoveTime);

		state = CAMERA_STATE.CAMERA_RETURN;
		timeToMove.enabled = true;
	}
}
