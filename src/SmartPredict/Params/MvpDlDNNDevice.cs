namespace MelvaRa.SmartPredict.Params
{
    /// <summary>
    /// Inference device IDs (the same as EMvpOCRDNNDevice), all negative, so they cannot be mistaken
    /// for a zero-based GPU index.
    /// </summary>
    public enum MvpDlDNNDevice
    {
        MVP_DL_DEVICE_CPU = -1,
        MVP_DL_DEVICE_GPU = -2,
        MVP_DL_DEVICE_MYRIAD = -3,
        MVP_DL_DEVICE_GNA = -4,
        MVP_DL_DEVICE_FPGA = -5,
        MVP_DL_DEVICE_HETERO = -6,
        MVP_DL_DEVICE_MULTI = -7,
        MVP_DL_DEVICE_HDDL = -8,
        MVP_DL_DEVICE_AUTO = -9,
    }
}
