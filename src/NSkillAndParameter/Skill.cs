/*
 * Enumerates player parameters and skills, with each list closed by an _ALL member placed after
 * every real entry.
 */
using UnityEngine;

namespace NSkillAndParameter
{
    public enum PARAMETER_LIST
    {
        PARAM_GET_AREA_WIDTH,
        PARAM_GET_AREA_HEIGHT,
        PARAM_EX_PERFECT_BONUS,
        PARAM_SCORE_UP,
        PARAM_FISH_UP,
        PARAM_PROBABILITY_GUARD,
        PARAM_PERFECT_GUARD,
        PARAM_JUMP_BONUS_LIMIT,
        PARAM_KAWARA_PROBABILITY_SHOT,
        /// <summary>
        /// Implicit numbering gives PARAM_ALL the value 9, the number of parameters above it.
        /// </summary>
        PARAM_ALL
    }

    public enum SKILL_LIST
    {
        SKILL_EXTEND_JUMP_POWER,    // ジャンプ力を高める
        SKILL_TRIPLE_JUMP,          // 三段ジャンプを挿せる
        SKILL_GLIDE,                // グライドができる
        SKILL_UNDER_DASH,           // 水中ダッシュができる
        SKILL_EXTEND_GET_AREA,      //自動釣り上げられる範囲を拡張
        SKILL_GET_FISH_NUM_UP,      //一度に取れる魚の数を増やす
        SKILL_SCORE_UP_BY_JUMP,      //ジャンプでスコアを増やす
        /// <summary>
        /// SKILL_ALL equals 7, the count of skills listed above.
        /// </summary>
        SKILL_ALL
    }
}
