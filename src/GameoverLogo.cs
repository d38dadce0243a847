/*
 * Blocks input while its animation plays; once FinishAnima sets the flag, a Fire1 press or any
 * touch rewinds the Animator and deactivates the logo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameoverLogo : MonoBehaviour
{
	GameManager gameManager;

	SpriteRenderer spriteRenderer;

	public GameObject originalBlackTexture;

	BlackTexture cloneBlackTexture;

	bool isAnimaFinish;

	public float blackTexAlpha = 0.0f;

	void Awake()
	{
		gameManager = FindObjectOfType<GameManager>();
	}

	void Update()
	{
		//アニメーションが終わるまで操作をうけつない
		if (!isAnimaFinish)
		{
			return;
		}

		if (Input.GetButtonDown("Fire1")||Input.touchCount>0)//画面押されたとき
		{
			CreateContinueMenu();
			DestroyMySelf();
		}
	}

	public void DontAcseptInput()
	{
		
	}

	public void AcseptInput()
	{

	}

	void CreateContinueMenu()
	{
	}

	void DestroyMySelf()
	{
		Animator animator = GetComponent<Animator>();
		//Timeをリスタートする

		animator.SetTime(0.0);
		gameObject.SetActive(false);
	}

	void FinishAnima()
	{
		isAnimaFinish = true;
	}

	void OnEnable()
	{
		// OnEnable runs on every activation, so each showing instantiates a new black texture
		// clone.
		cloneBlackTexture = Instantiate(originalBlackTexture).GetComponent<BlackTexture>();

		isAnimaFinish = false;
	}

}
