/*
 * Keeps one run's score and fish counts and turns each event into points. Fish pickups, group
 * bonuses and jump bonuses all go through AddScore, which multiplies by the speed rate and the
 * score-up percent and refreshes the texts. Percent parameters come from the equipped cat's
 * NekoParameter, falling back to 100 when missing or zero. One static instance survives scene
 * loads so the result screen can read it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 1回のランのスコアとおさかなの管理。装備のスコア系パラメーターはここで読む。
/// シーンをまたいでリザルトまで残り、次のランのScoreManagerが来たら入れ替わる。
/// </summary>
public class ScoreManager : MonoBehaviour {

	private static ScoreManager _instance = null;
	public static ScoreManager instance {
		get {
			return _instance;
		}
	}

	//今回のスコア
	public long score;

	//取ったおさかなの数（装備・アイテムの効果なし、チュートリアルの3匹判定用）
	public int BlueFishGetNum;

	//獲得したおさかなの数（装備・アイテムの効果込み、リザルトと記録用）
	public int getFishNum { get; private set; }

	[SerializeField]
	private Text scoreText;
	[SerializeField]
	private Text fishText;

	[Space(15f)]
	//おさかな１匹のスコア
	[SerializeField]
	private int fishScore = 100;
	//コンボ１つごとに増えるスコア
	[SerializeField]
	private int comboAddScore = 10;
	//コンボで増えるのはここまで
	[SerializeField]
	private int comboMax = 50;
	//グループのおさかなを全部取ったボーナス
	[SerializeField]
	private int groupBonusScore = 1000;
	//ジャンプボーナス
	[SerializeField]
	private int jumpBonusScore = 50;
	//スピードレベルが１つ上がるごとに増える倍率
	[SerializeField]
	private float speedUpAddRate = 0.1f;
	//取得魚増加（アイテム・スキル）で一度に取れる魚の倍数
	[SerializeField]
	private int getFishNumUpRate = 2;

	[Space(15f)]
	//ジャンプスコアのエフェクト(JumpScoreEffectのプレハブ)
	[SerializeField]
	private GameObject jumpScoreEffect;
	[SerializeField]
	private Vector3 jumpScoreEffectOffset = new Vector3(0.0f, 1.0f, 0.0f);
	[SerializeField]
	private float jumpScoreEffectTime = 0.5f;
	[SerializeField]
	private PerFectBonusMaker perfectBonusMaker;

	//連続で取ったおさかなの数
	private int getFishCombo = 0;
	//スピードレベルによるスコア倍率
	private float speedRate = 1.0f;
	//一度に取れる数の効果込みのおさかなの数（獲得アップ％の前）
	private int getFishCount = 0;

	private void Awake () {
		//前のランのScoreManagerが残っていたら消して、こちらを使う
		if (_instance != null && _instance != this) {
			Destroy (_instance.gameObject);
		}
		_instance = this;

		//リザルトでスコアを読むのでシーンをまたいで残す
		DontDestroyOnLoad (gameObject);
	}

	private void OnDestroy () {
		// The reference is cleared only if it still points here, so destroying an old manager does
		// not wipe the new one that replaced it in Awake.
		if (_instance == this) {
			_instance = null;
		}
	}

	/// <summary>
	/// おさかなを取った
	/// </summary>
	public void AddGetFishNum (int num)
	{
		BlueFishGetNum += num;

		//取得魚増加のアイテム・スキル
		int getNum = num;
		NekoParameter param = GetNekoParam ();
		if (param != null && param.IsValidSkill (NSkillAndParameter.SKILL_LIST.SKILL_GET_FISH_NUM_UP)) {
			// With the fish-up skill each fish counts getFishNumUpRate times, 2 by default, into
			// getFishCount, while BlueFishGetNum stays unmultiplied.
			getNum *= getFishNumUpRate;
		}
		getFishCount += getNum;

		//おさかな獲得アップ・ダウン（％、端数は切り捨て）
		getFishNum = getFishCount * GetParamPercent (NSkillAndParameter.PARAMETER_LIST.PARAM_FISH_UP) / 100;

		//コンボで１匹のスコアが増える
		getFishCombo++;
		// The first fish of a combo adds no combo score: with the defaults the 1st fish gives 100,
		// the 3rd 120, and the 51st and later 600.
		int combo = System.Math.Min (getFishCombo - 1, comboMax);
		// The points are multiplied by num, not getNum, so the fish-up skill raises the fish count
		// but not the score.
		AddScore ((double)(fishScore + comboAddScore * combo) * num);
	}

	/// <summary>
	/// グループのおさかなを全部取った（パーフェクトボーナス）
	/// </summary>
	public void AddAllGetFishGroupBonus ()
	{
		// The bonus passes through AddScore, so the number shown by the perfect bonus maker
		// already includes speed and score-up; 1000 at 120 percent gives 1200 before those.
		long bonus = AddScore (groupBonusScore * GetParamPercent (NSkillAndParameter.PARAMETER_LIST.PARAM_EX_PERFECT_BONUS) / 100.0);

		if (perfectBonusMaker != null) {
			perfectBonusMaker.MakeNumberObject ((int)bonus);
		}
	}

	/// <summary>
	/// おさかなを取り逃したらコンボが切れる
	/// </summary>
	public void ResetGetFishCombo ()
	{
		getFishCombo = 0;
	}

	/// <summary>
	/// ジャンプボーナス（スキルがあるときだけねこから呼ばれる）
	/// </summary>
	public void AddJumpBonus (Vector3 position)
	{
		long bonus = AddScore (jumpBonusScore * GetParamPercent (NSkillAndParameter.PARAMETER_LIST.PARAM_JUMP_BONUS_LIMIT) / 100.0);

		if (jumpScoreEffect == null) {
			return;
		}
		GameObject obj = Instantiate<GameObject> (jumpScoreEffect, position + jumpScoreEffectOffset, Quaternion.identity);
		JumpScoreEffect effect = obj.GetComponent<JumpScoreEffect> ();
		effect.CreateEffect (bonus);
		effect.PlaySE ();
		effect.FadeIn ();
		StartCoroutine (JumpScoreEffectFadeOut (effect));
	}

	//表示してしばらくしたら消す（FadeOutの最後で破棄される）
	private IEnumerator JumpScoreEffectFadeOut (JumpScoreEffect effect)
	{
		yield return new WaitForSeconds (jumpScoreEffectTime);
		if (effect != null) {
			effect.FadeOut ();
		}
	}

	/// <summary>
	/// スピードレベルが上がるとスコアの倍率が上がる
	/// </summary>
	public void SpeedUpRateLevelUp ()
	{
		speedRate += speedUpAddRate;
	}

	/// <summary>
	/// スコアとおさかなのテキストを更新
	/// </summary>
	public void FishTextUpdate ()
	{
		if (scoreText != null) {
			scoreText.text = string.Empty + score;
		}
		if (fishText != null) {
			fishText.text = string.Empty + getFishNum;
		}
	}

	//スピード倍率とスコアアップ（％）をかけて加算し、加算した値を返す
	private long AddScore (double baseScore)
	{
		// Example: a base of 120 at speedRate 1.2 and score-up 150 adds 120 × 1.2 × 1.5 = 216.
		// Math.Round goes to the nearest whole number, with ties to even.
		long add = (long)System.Math.Round (baseScore * speedRate * GetParamPercent (NSkillAndParameter.PARAMETER_LIST.PARAM_SCORE_UP) / 100.0);
		score += add;
		FishTextUpdate ();
		return add;
	}

	//装備のパラメーター（％）。0は装備になし＝100％
	private int GetParamPercent (NSkillAndParameter.PARAMETER_LIST paramID)
	{
		NekoParameter param = GetNekoParam ();
		float value = (param != null) ? param.GetParamValue (paramID) : 0.0f;
		// Exactly 0, including when no NekoParameter exists, means no parameter and gives 100
		// percent; a value such as 120.4 rounds to 120.
		if (value == 0.0f) {
			return 100;
		}
		return (int)System.Math.Round (value);
	}

	private NekoParameter GetNekoParam ()
	{
		if (EquipmentManager.instance == null) {
			return null;
		}
		return EquipmentManager.instance.NekoParam;
	}
}
