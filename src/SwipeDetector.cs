/*
 * Turns the first touch into per-frame click and flick flags. InputUpdate clears both on each call
 * and sets click on the frame a touch begins. It sets flick and a direction once the touch is
 * flickDistance pixels from its start.
 */
using UnityEngine;
using SwipeDirection;

/// <summary>
/// タッチ入力からクリック（タップ）とフリックを判定するクラス
/// ねこが毎フレーム InputUpdate で呼び出し、使った入力は Off で消す
/// </summary>
public class SwipeDetector : MonoBehaviour
{
	//フリックとみなす移動量（ピクセル）
	[SerializeField]
	private float flickDistance = 50.0f;

	//フリックの方向
	public SWIPE_DIR direction = SWIPE_DIR.DIRECT_NEUTRAL;

	private bool isClick;
	private bool isFlick;

	//今のタッチでフリック済みか
	private bool isFlicked;
	private int flickFrame = -1;
	private Vector2 startPosition;

	/// <summary>
	/// このフレームの入力を読む。タッチした瞬間がクリック、一定以上動かすとフリック（一回のタッチで一度）
	/// </summary>
	public void InputUpdate()
	{
		isClick = false;
		isFlick = false;
		if (Input.touchCount == 0)
		{
			return;
		}

		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			startPosition = touch.position;
			isFlicked = false;
			isClick = true;
			return;
		}

		// 同じフレームに二匹目のねこが呼んでも同じ結果になる
		if (isFlicked && flickFrame != Time.frameCount)
		{
			return;
		}
		Vector2 move = touch.position - startPosition;
		if (move.magnitude < flickDistance)
		{
			return;
		}
		isFlick = true;
		isFlicked = true;
		flickFrame = Time.frameCount;
		// Ties count as vertical: a move of (60, 60) is up.
		if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
		{
			direction = move.x > 0 ? SWIPE_DIR.DIRECT_RIGHT : SWIPE_DIR.DIRECT_LEFT;
		}
		else
		{
			direction = move.y > 0 ? SWIPE_DIR.DIRECT_UP : SWIPE_DIR.DIRECT_DOWN;
		}
	}

	public bool IsClick()
	{
		return isClick;
	}

	public bool IsFlick()
	{
		return isFlick;
	}

	public void ClickOff()
	{
		isClick = false;
	}

	public void FlickOff()
	{
		isFlick = false;
	}
}
