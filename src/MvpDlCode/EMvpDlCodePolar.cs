/*
 * Code polarity with the values 1 and 2; zero names neither.
 */
namespace MelvaRa.MvpDlCode
{
    public enum EMvpDlCodePolar
    {
        MVP_CODE_DARK_ON_LIGHT = 1,                             // 深色底白码，正极性
        MVP_CODE_LIGHT_ON_DARK = 2,                             // 白色底深码，负极性
    }
}
