namespace MelvaRa.OCR.Params
{
    /// <summary>
    /// 文本行信息
    /// </summary>
    public class MvpOCRTextInfoEx
    {
        /// <summary>
        /// 文本行外接矩形
        /// </summary>
        public MvpOCRGraphBaseEx pGraph;
        /// <summary>
        /// 文本行内容
        /// </summary>
        public char[] contents;
        /// <summary>
        /// 字符个数
        /// </summary>
        public uint charNum;
        /// <summary>
        /// 字符信息
        /// </summary>
        public MvpOCRCharInfoEx[] pCharInfo;
        /// <summary>
        /// 识别状态
        /// </summary>
        public MvpOCRTextStatus status;
        /// <summary>
        /// 文本行评分
        /// </summary>
        public int score;
        /// <summary>
        /// 预留
        /// </summary>
        public int[] reserved;
    }
}
