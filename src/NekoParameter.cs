using UnityEngine;

/// <summary>
/// Per-cat stat values and skill flags, indexed by the enum values of NSkillAndParameter.
/// </summary>
public class NekoParameter : MonoBehaviour {
    /// <summary>
    /// Sized 9 and 7, so any PARAMETER_LIST or SKILL_LIST value beyond those sizes throws
    /// IndexOutOfRangeException.
    /// </summary>
    private float[] paramValue = new float[9];
    private bool[] UseSkill = new bool[7];
    private AnimatorOverrideController rideAnim;

    private AnimatorOverrideController rideAnimSub;

    public float GetParamValue(NSkillAndParameter.PARAMETER_LIST paramID)
    {
        return paramValue[(int)paramID];
    }

    public void SetParamValue(NSkillAndParameter.PARAMETER_LIST paramID, float value)
    {
        paramValue[(int)paramID] = value;
    }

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
