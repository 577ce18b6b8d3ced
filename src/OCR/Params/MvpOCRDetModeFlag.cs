/*
 * Detection mode with values 0 to 2; the default is MVP_OCR_DET_INPUT_MODE.
 */
namespace MelvaRa.OCR.Params
{
    public enum MvpOCRDetModeFlag
    {
        MVP_OCR_DET_INPUT_MODE = 0,
        MVP_OCR_DET_NORMAL_MODE = 1,
        MVP_OCR_DET_DL_MODE = 2,
    }
}
