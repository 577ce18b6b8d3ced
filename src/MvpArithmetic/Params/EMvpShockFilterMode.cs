/*
 * Shock filter mode whose only member is 1, so zero names no member.
 */
namespace MelvaRa.MvpArithmetic.Params
{
    public enum EMvpShockFilterMode
    {
        MVP_SHOCK_FILTER_LAPLACE = 1,          // 拉普拉斯模式
    }
}
