namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// Inference hardware: 0 CPU, 1 Intel, 2 GPU.
    /// </summary>
    public enum MvpOCRDevices
    {
        MVP_OCR_INTER_CPU = 0,
        MVP_OCR_NVIDIA_GPU = 2,
    }
}
