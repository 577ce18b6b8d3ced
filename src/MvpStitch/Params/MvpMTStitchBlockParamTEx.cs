namespace MelvaRa.MvpStitch.Params
{
    /// <summary>
    /// 大抽检邻近区域参数(ex)
    /// </summary>
    public class MvpMTStitchBlockParamTEx
    {
        /// <summary>
        /// 大抽检检查项，与本行在y方向邻近区域间的灰度差阈值 
        /// </summary>
        public int graydiffWithPanelTh;
        /// <summary>
        /// 大抽检检查项，同一行各区域间的灰度差阈值 
        /// </summary>
        public int graydiffWithRowTh;
        /// <summary>
        /// 大抽检检查项，行数
        /// </summary>
        public int nx;
        /// <summary>
        /// 大抽检检查项，列数 
        /// </summary>
        public int ny;
        /// <summary>
        /// 大抽检检查项，高度方向(Y)控除边缘(Begin)
        /// </summary>
        public float[] ybPercents;
        /// <summary>
        /// 大抽检检查项，高度方向(Y)控除边缘(End)
        /// </summary>
        public float[] ybPercente;
        /// <summary>
        /// 大抽检检查项，宽度方向(X)控除边缘(Begin)
        /// </summary>
        public float[] xbPercents;
        /// <summary>
        /// 大抽检检查项，宽度方向(X)控除边缘(End)
        /// </summary>
        public float[] xbPercente;
    }
}
