/// <summary>
/// 装備に付くスキル（滑空、三段ジャンプ等）の共通の窓口
/// </summary>
public interface InterfaceSkill
{
    /// <summary>
    /// スキルの名前
    /// </summary>
    string GetSkillName();

    /// <summary>
    /// 猫のスキルのフラグを立てる
    /// </summary>
    void SetSkillFlagOn();
}
