/// <summary>
/// 装備に付くパラメーター（スコアアップ等）の共通の窓口
/// </summary>
public interface InterfaceParameter
{
    /// <summary>
    /// パラメーターの名前
    /// </summary>
    string GetParamName();

    /// <summary>
    /// 装備キーに応じたパラメーターの説明文
    /// </summary>
    string GetParamString(string key = "");

    /// <summary>
    /// 猫のパラメーターに値を加える
    /// </summary>
    void AddParamater();
}
