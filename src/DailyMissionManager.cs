/*
 * Keeps the day's missions and the running totals of distance, fish and score, writing each change
 * through SaveManager. One instance survives scene loads, and a later duplicate destroys itself in
 * Awake. LoadDailyStatus (resume) or InitDailyMission (new day) must run first, since they set
 * isReady; ReflectPlayResult ignores results until then. Each result adds to the totals and checks
 * only the current slot. On a clear, the totals reset, the slot is flagged in isClearNow and the
 * slot number advances, so missions are cleared one at a time, in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMissionManager : MonoBehaviour {
	static DailyMissionManager _instance = null;

	public static DailyMissionManager instance{
		get{ return _instance;}
		// The setter is empty; _instance is only assigned in Awake.
		private set{ }
	}

	const string dailyDistanceKey = "DailyDistance";
	const string dailyFishKey = "DailyFish";
	const string dailyScoreKey = "DailyScore";

	[SerializeField]
	public int missionCount;
	List<DailyMissionData> todayMissionData;
	bool isReady;

	int _runDistance;
	public int runDistance{
		get{ return _runDistance;}
	}

	int _getFish; 
	public int getFish{ get{ return _getFish;}}

	long _getScore;
	public long getScore{ get{ return _getScore;}}

	DailyMissionFactory factory;

	int _nowMissionNum;
	public int nowMissionNum{
		get{ return _nowMissionNum;}
	}

	/// <summary>
	/// One flag per slot for missions cleared in this session. It is rebuilt all false by both load
	/// and new day, so earlier clears are not reported again.
	/// </summary>
	[System.NonSerialized]
	public bool[] isClearNow;

	void Awake(){
		if (_instance == null) {
			_instance = this;
			factory = GetComponent<DailyMissionFactory> ();
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	public void LoadDailyStatus(){
		SaveManager save = SaveManager.Instance;

		_runDistance = save.GetInt (dailyDistanceKey, 0, false);
		_getFish = save.GetInt (dailyFishKey, 0, false);
		// Score is a long, so it is stored as a string; long.Parse throws FormatException if the
		// stored text is not a number.
		string valueStr = save.GetString (dailyScoreKey, "0", false);
		_getScore = long.Parse(valueStr);

		isClearNow = new bool[missionCount];
		todayMissionData = factory.LoadDailyMission (missionCount);

		// A saved value equal to missionCount means every slot was already cleared, and
		// GetNowMission then returns null.
		_nowMissionNum = save.GetInt ("NowMission", 0, false);

		isReady = true;

		for (int i = 0; i < missionCount; ++i) {
			isClearNow [i] = false;
		}
	}

	public void InitDailyMission(){
		SaveManager save = SaveManager.Instance;

		InitPlayDataInADay ();
		InitNowMissionNum ();

		isClearNow = new bool[missionCount];
		todayMissionData = factory.CreateDailyMission (missionCount);

		isReady = true;

		save.Save ();
	}

	public DailyMissionData GetNowMission(){
		if (isReady) {
			// With missionCount 3, slots 0 to 2 are valid and 3 means all are cleared.
			if (missionCount <= nowMissionNum) {
				return null;
			}
			return todayMissionData [nowMissionNum];
		} else {
			return null;
		}
	}

	public DailyMissionData GetTodayMission(int missionNum){
		if (0 <= missionNum && missionNum < missionCount) {
			return todayMissionData [missionNum];
		}

		Debug.LogError ("リスト配列オーバー @GetDailyBonus");
		return null;
	}

	void InitNowMissionNum(){
		SaveManager save = SaveManager.Instance;

		_nowMissionNum = 0;
		save.SetInt ("NowMission", _nowMissionNum, false);
	}

	void ProceedNextMission(){
		SaveManager save = SaveManager.Instance;

		// This can reach missionCount, which GetNowMission and CheckClearMission both test before
		// indexing.
		_nowMissionNum++;
		save.SetInt ("NowMission", nowMissionNum, false);
	}

	void AddRunDistance(int distance){
		SaveManager save = SaveManager.Instance;

		_runDistance += distance;
		save.SetInt (dailyDistanceKey, runDistance, false);
	}

	void AddGetFish(int fishCount){
		SaveManager save = SaveManager.Instance;

		_getFish += fishCount;
		save.SetInt (dailyFishKey, getFish, false);
	}

	void AddGetScore(long scoreCount){
		SaveManager save = SaveManager.Instance;

		_getScore += scoreCount;
		save.SetString (dailyScoreKey, getScore.ToString(), false);
	}

	void InitPlayDataInADay(){
		SaveManager save = SaveManager.Instance;

		_runDistance = 0;
		_getFish = 0;
		_getScore = 0;

		save.SetInt (dailyDistanceKey, runDistance, false);
		save.SetInt (dailyFishKey, getFish, false);
		save.SetString (dailyScoreKey, getScore.ToString(), false);
	}

	public void ReflectPlayResult(int distance, int fish, long score){
		if (isReady) {
			AddRunDistance (distance);
			AddGetFish (fish);
			AddGetScore (score);
			CheckClearMission ();

			// Called once, after all three totals and any clear have been written.
			SaveManager.Instance.Save ();
		}
	}

	public void CheckClearMission(){
		SaveManager save = SaveManager.Instance;

		if (missionCount <= nowMissionNum) {
			return;
		}

		DailyMission.REQUIRE_CATEGORY category = todayMissionData[nowMissionNum].requireCategory;
		int requireNum = 0;

		bool isClear = false;

		switch (todayMissionData[nowMissionNum].difficulty) {
		case DailyMission.DIFFICULTY.DIFFICULTY_EASY:
			requireNum = todayMissionData[nowMissionNum].requireEasy;
			break;
		case DailyMission.DIFFICULTY.DIFFICULTY_NORMAL:
			requireNum = todayMissionData[nowMissionNum].requireNarmal;
			break;
		case DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT:
			requireNum = todayMissionData[nowMissionNum].requireDifficult;
			break;
		default:
			break;
		}

		switch (category) {
		case DailyMission.REQUIRE_CATEGORY.MISSION_RUN_DISTANCE:
			Debug.Log ("要求距離:" + requireNum + "m");
			Debug.Log ("累計距離:" + runDistance + "m");

			// The comparison uses <=, so reaching the target exactly clears it: 500 m run against
			// a 500 m target clears.
			isClear = (requireNum <= runDistance);
			break;
		case DailyMission.REQUIRE_CATEGORY.MISSION_GET_FISH:
			Debug.Log ("要求おさかな:" + requireNum + "個");
			Debug.Log ("累計おさかな:" + getFish + "個");

			isClear = (requireNum <= getFish);
			break;
		case DailyMission.REQUIRE_CATEGORY.MISSION_GET_SCORE:
			Debug.Log ("要求スコア:" + requireNum + "点");
			Debug.Log ("累計スコア:" + getScore + "点");

			isClear = (requireNum <= getScore);
			break;
		// Any other category leaves isClear false, so the mission does not advance.
		case DailyMission.REQUIRE_CATEGORY.MISSION_CATEGORY_NONE:
			Debug.LogError ("ミッション情報が保存されていません");
			break;
		}

		if (isClear) {
			Debug.Log ("ミッションクリア!");
			// Totals go back to zero here, so one result never counts toward two missions;
			// progress toward the next slot starts fresh.
			InitPlayDataInADay ();

			// The flag is set before advancing so it marks the slot just cleared;
			// GetDailyBonusPanel reads it at nowMissionNum - 1.
			isClearNow [nowMissionNum] = true;
			ProceedNextMission ();
		}else{
			Debug.Log ("ミッション未達成");
		}
	}
}
