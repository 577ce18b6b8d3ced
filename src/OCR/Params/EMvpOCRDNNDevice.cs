namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// Inference device IDs, all negative, so they cannot be mistaken for a zero-based GPU index.
    /// </summary>
    public enum EMvpOCRDNNDevice
    {
        MVP_OCR_DEVICE_CPU = -1,        // for CPU 
        MVP_OCR_DEVICE_GPU = -2,        // for GPU
        MVP_OCR_DEVICE_MYRIAD = -3,     // for MYRIAD
        MVP_OCR_DEVICE_GNA = -4,        // for GNA
        MVP_OCR_DEVICE_FPGA = -5,       // for FPGA
        MVP_OCR_DEVICE_HETERO = -6,     // for HETERO
        MVP_OCR_DEVICE_MULTI = -7,      // for MULTI
        MVP_OCR_DEVICE_HDDL = -8,       // for HDDL
        MVP_OCR_DEVICE_AUTO = -9,       // for AUTO
    }
}
