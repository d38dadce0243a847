/*
 * Parent of the countdown logos: Start hides every child, StartCount shows and rewinds the child
 * named "Count3" and sets the count flag, CountLogo.GameStart clears it via FinishCount, and Init
 * hides the three named logos again.
 */
using UnityEngine;

public class StartCountController : MonoBehaviour
{
	GameManager gameManager;

	/// <summary>
	/// Starts true, so IsCount reports true until the first FinishCount.
	/// </summary>
	bool isCount = true;
	Animator animator;

	public bool IsCount()
	{
		return isCount;
	}
		

	// Use this for initialization
	void Start ()
	{
		gameManager = FindObjectOfType<GameManager>();

		for (int i = 0; i < transform.childCount ; ++ i)
		{
			Transform tr = transform.GetChild(i);

			//カウントしてないためfalse
			tr.GetComponent<Animator>().gameObject.SetActive(false);
		}

		animator = GetComponent<Animator>();
	}
	public void StartCount()
	{
		for (int i = 0; i < transform.childCount ; ++ i)
		{
			Transform tr = transform.GetChild(i);

			//Getを使わなくてもanimatorはtrueから再生できる
			if (tr.name == "Count3")
			{
				Animator countAnimator = tr.GetComponent<Animator>();

				countAnimator.gameObject.SetActive(true);

			//Timeをリスタートする
			countAnimator.SetTime(0.0);

				isCount = true;
			}
			
		}

	}

	public void FinishCount()
	{
		isCount = false;
	}

	public void Init()
	{
		// FindChild returns null when the name is missing, so all three children must exist under
		// these exact names.
		GameObject count3 = transform.FindChild("Count3").gameObject;
		GameObject count2 = transform.FindChild("Count2").gameObject;
		GameObject count1AndStart = transform.FindChild("Count1AndStart").gameObject;

		count3.SetActive(false);
		count2.SetActive(false);
		count1AndStart.SetActive(false);

	}

}
