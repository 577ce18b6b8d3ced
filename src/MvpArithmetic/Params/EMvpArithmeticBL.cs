namespace MelvaRa.MvpArithmetic.Params
{
    /// <summary>
    /// Several unrelated option groups share this one enum, so different names have equal values.
    /// For example, MVP_FILTER_LAPLACE, MVP_LIGHT and MVP_SUM_SQRT are all 0. Each value is
    /// meaningful only for the call that takes that group.
    /// </summary>
    public enum EMvpArithmeticBL
    {
        MVP_FILTER_LAPLACE = 0,         // 拉普拉斯滤波
        MVP_FILTER_CANNY = 1,           // canny滤波
        MVP_LIGHT = 0,                  // 亮暗极性
        MVP_DARK = 1,
        MVP_ALL = 2,
        MVP_SUM_SQRT = 0,               // 乘加运算控制
        MVP_SUM_ABS = 1,                // 绝对值运算控制
        MVP_IMGTP_UITL_AUTO = 0,        // 二值化亮暗极性
        /// <summary>
        /// The SVD flags are powers of two and may be combined. For example, 2 | 4 = 6 returns both
        /// U and V transposed.
        /// </summary>
        MVP_MAT_SVD_DEFAULT = 0,        // 矩阵奇异值分解运算控制0 不用修改原来的矩阵 A ，也不输出矩阵 U、V
        MVP_MAT_SVD_MODIFY_A = 1,       // 矩阵奇异值分解运算控制1 用矩阵 U 替换矩阵 A
        MVP_MAT_SVD_U_T = 2,            // 矩阵奇异值分解运算控制2 输出矩阵 U 的转置,而不是 U本身
        MVP_MAT_SVD_V_T = 4,            // 矩阵奇异值分解运算控制4 输出矩阵 V 的转置,而不是 V本身
    }
}
