/*
 * NCC call mode: training is 0, matching is 1; the default is training.
 */
namespace MelvaRa.MvpNccMatching.Params
{
    public enum MvpNccProcessMode
    {
        MVP_TRAINING_NCC = 0,   // NCC模板训练
        MVP_MATCHING_NCC = 1,   // NCC匹配
    }
}
