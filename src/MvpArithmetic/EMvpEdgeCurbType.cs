namespace MelvaRa.MvpArithmetic
{
    /// <summary>
    /// Selects the non-maximum suppression variant used when thinning gradient edges.
    /// </summary>
    public enum EMvpEdgeCurbType/* 
                                 * 梯度求法 MVP_EDGE_NONMAX_NMS 等价于 CANNY 的非极大值抑制(NMS) 
                                 * MVP_EDGE_NONMAX_INMS 与 NMS 并不等价，除了寻找梯度的局部峰值（比较灰度值）以外，还要依据该像素所在区域的梯度走向，在梯度不改变（越过边界）的位置上梯度值也越大
                                 * */
    {
        MVP_EDGE_NONMAX_NMS = 0,        // 非最大抑制梯度
        MVP_EDGE_NONMAX_INMS = 1,       // 非局部非最大抑制梯度
    }
}
