/*
 * Point order: MVP_NEGATIVE is 0, MVP_POSITIVE is 1.
 */
namespace MelvaRa.MvpContour.Params
{
    public enum EPointOrder
    {
        MVP_NEGATIVE = 0,
        MVP_POSITIVE = 1,
    }
}
