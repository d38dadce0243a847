/*
 * Holds one cat's runtime parameter values and skill enable flags in arrays indexed by enum value,
 * plus two ride animation override controllers.
 */
using UnityEngine;

public class NekoParameter : MonoBehaviour {
    /// <summary>
    /// Sized by PARAM_ALL and SKILL_ALL, so PARAM_ALL or SKILL_ALL as an index throws
    /// IndexOutOfRangeException.
    /// </summary>
    private float[] paramValue = new float[(int)NSkillAndParameter.PARAMETER_LIST.PARAM_ALL];
    private bool[] UseSkill = new bool[(int)NSkillAndParameter.SKILL_LIST.SKILL_ALL];
    private AnimatorOverrideController rideAnim;

    private AnimatorOverrideController rideAnimSub;

    public float GetParamValue(NSkillAndParameter.PARAMETER_LIST paramID)
    {
        // Returns 0 for any parameter that has not been set yet.
        return paramValue[(int)paramID];
    }

    public void SetParamValue(NSkillAndParameter.PARAMETER_LIST paramID, float value)
    {
        paramValue[(int)paramID] = value;
    }

    /// <summary>
    /// Plain holders with no checks; they stay null until something assigns them.
    /// </summary>
    public AnimatorOverrideController RideAnim
    {
        get { return rideAnim; }
        set { rideAnim= value; }

    }

    public AnimatorOverrideController RideAnimSub
    {
        get { return rideAnimSub; }
        set { rideAnimSub = value; }
    }

    public bool IsValidSkill(NSkillAndParameter.SKILL_LIST skillID)
    {
        // Skills start disabled and stay false until SetValidStateSkill enables them.
        return UseSkill[(int)skillID];
    }

    public void SetValidStateSkill(NSkillAndParameter.SKILL_LIST skillID, bool isValid)
    {
        UseSkill[(int)skillID] = isValid;
    }

    void Awake()
    {

    }
}
