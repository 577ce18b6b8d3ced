/*
 * Holds the rectangle finder's managed settings and converts them to and from the native
 * MvpAutoFRectConfigParam that CMvpFindRectangleTool passes across.
 */
namespace MelvaRa.Location.AutoFindRectangle.param
{
    public class CMvpAutoFindRectangleConfigParam
    {
        public int polarity;
        public int maxNum;
        public int sortMode;

        public CMvpAutoFindRectangleConfigParam()
        {
            polarity = 0;
            maxNum = 1;
            sortMode = 0;
        }

        /// <summary>
        /// Builds a new native struct on each call, with a fresh 32-element reserved array and the
        /// three managed fields copied in.
        /// </summary>
        internal MvpAutoFRectConfigParam GetConfigValue()
        {
            MvpAutoFRectConfigParam mvpAutoFindRectangleConfigParam = new MvpAutoFRectConfigParam();
            mvpAutoFindRectangleConfigParam.reserved = new int[32];
            mvpAutoFindRectangleConfigParam.polarity = this.polarity;
            mvpAutoFindRectangleConfigParam.maxNum = this.maxNum;
            mvpAutoFindRectangleConfigParam.sortMode = this.sortMode;
            return mvpAutoFindRectangleConfigParam;
        }

        /// <summary>
        /// Copies only the three settings back; the native reserved buffer is not kept.
        /// </summary>
        internal void SetConfigValue(MvpAutoFRectConfigParam mvpAutoFindRectangleConfigParam)
        {
            this.polarity = mvpAutoFindRectangleConfigParam.polarity;
            this.maxNum = mvpAutoFindRectangleConfigParam.maxNum;
            this.sortMode = mvpAutoFindRectangleConfigParam.sortMode;
        }
    }
}
