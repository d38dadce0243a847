/// <summary>
/// 演出（エフェクト）を表す印
/// </summary>
public interface IEffect
{
}
