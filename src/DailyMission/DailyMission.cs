/*
 * Enumerations that describe a daily mission's difficulty, reward kind and required goal.
 */
using UnityEngine;

namespace DailyMission
{
    public enum DIFFICULTY {
        DIFFICULTY_EASY,
        DIFFICULTY_NORMAL,
        DIFFICULTY_DIFFICULT,
        DIFFICLUTY_NONE
    }
    public enum REWARD_CATEGORY {
        /// <summary>
        /// The sole reward kind, with value 0.
        /// </summary>
        REWARD_FISH,
    }
    public enum REQUIRE_CATEGORY {
        MISSION_RUN_DISTANCE,
        MISSION_GET_FISH,
        MISSION_GET_SCORE,
        MISSION_CATEGORY_NONE,
    }
}
