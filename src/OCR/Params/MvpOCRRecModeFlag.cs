/*
 * Names the two OCR recognition modes: 0 normal, 1 DL.
 */
namespace MelvaRa.OCR.Params
{
    public enum MvpOCRRecModeFlag
    {
        MVP_OCR_REC_NORMAL_MODE = 0,
        MVP_OCR_REC_DL_MODE = 1,
    }
}
