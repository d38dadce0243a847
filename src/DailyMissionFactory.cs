/*
 * Draws the day's missions from an inspector-filled pool and restores them from saved data.
 * CreateDailyMission clears every entry's difficulty, then draws one entry each for easy, normal
 * and difficult, in that order. Each drawn entry is tagged with its difficulty and pool index.
 * Each slot's index, difficulty and a zero clear flag are then written under Mission:[i] keys.
 * LoadDailyMission reads the same keys back. Both methods hand out the pool objects themselves, so
 * the run-time tags live on shared instances.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DailyMissionFactory : MonoBehaviour {

	[SerializeField]
	DailyMissionData[] missionData;

	/// <summary>
	/// Set by both public methods and used as the slot count. CreateDailyMission always yields a
	/// list of three, so SaveMissionData's loop over dat[i] needs a count of at most three.
	/// </summary>
	int missionCount;

	public List<DailyMissionData> CreateDailyMission(int count){
		missionCount = count;

		List<DailyMissionData> missionList = new List<DailyMissionData>();
		// 前の日（ロードした分も含む）の難易度タグを外してから抽選する
		foreach (DailyMissionData dat in missionData) dat.difficulty = DailyMission.DIFFICULTY.DIFFICLUTY_NONE;
		SetDifficultMission (missionList, DailyMission.DIFFICULTY.DIFFICULTY_EASY);
		SetDifficultMission (missionList, DailyMission.DIFFICULTY.DIFFICULTY_NORMAL);
		SetDifficultMission (missionList, DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT);

		SaveMissionData (missionList);
		return missionList;
	}

	public List<DailyMissionData> LoadDailyMission(int count){
		missionCount = count;

		SaveManager save = SaveManager.Instance;

		List<DailyMissionData> missionList = new List<DailyMissionData>();

		for (int i = 0; i < missionCount; ++i) {
			// These key spellings must match SaveMissionData character for character. A slot with
			// no saved value falls back to pool index 0 and the none difficulty.
			int index = save.GetInt ("Mission:[" + i + "]" + "MissonID", 0, false);
			int difficulty = save.GetInt ("Mission:[" + i + "]" + "Difficulty", (int)DailyMission.DIFFICULTY.DIFFICLUTY_NONE, false);

			// The pool object itself goes into the list, and its difficulty is overwritten in
			// place.
			DailyMissionData dat = missionData [index];
			dat.difficulty = (DailyMission.DIFFICULTY)difficulty;
			missionList.Add (dat);
		}

		return missionList;
	}

	/// <summary>
	/// Retries until it draws an entry whose difficulty is still unset, so the same entry is never
	/// given to two difficulties in one draw. CreateDailyMission clears the tags first, so the pool
	/// needs at least as many entries as the draws of one day.
	/// </summary>
	void SetDifficultMission(List<DailyMissionData> dat, DailyMission.DIFFICULTY dif){
		int index = 0;
		do{
			// Random.Range with int arguments excludes the upper bound, so index stays within 0 to
			// Length - 1.
			index = UnityEngine.Random.Range(0, missionData.Length);
		}while(missionData[index].difficulty != DailyMission.DIFFICULTY.DIFFICLUTY_NONE);

		missionData[index].difficulty = dif;
		missionData[index].missionID = index;
		dat.Add (missionData[index]);
	}

	void SaveMissionData(List<DailyMissionData> dat){
		int requireNum = 0;
		for (int i = 0; i < missionCount; ++i) {
			switch (missionData [i].difficulty) {
			case DailyMission.DIFFICULTY.DIFFICULTY_EASY:
				requireNum = dat [i].requireEasy;
					break;
			case DailyMission.DIFFICULTY.DIFFICULTY_NORMAL:
				requireNum = dat [i].requireNarmal;
				break;
			case DailyMission.DIFFICULTY.DIFFICULTY_DIFFICULT:
				requireNum = dat [i].requireDifficult;
				break;
			default:
				break;
			}

			SaveManager save = SaveManager.Instance;

			// Nothing is flushed here; InitDailyMission calls save.Save() after CreateDailyMission
			// returns.
			save.SetInt ("Mission:" + "[" + i + "]" + "MissonID", dat [i].missionID, false);
			save.SetInt ("Mission:" + "[" + i + "]" + "Difficulty", (int)dat [i].difficulty, false);
			save.SetInt ("Mission:" + "[" + i + "]" + "IsClear", 0, false);
		}
	}
}
