/*
 * Holds the three user-set circle-finding options and converts them to and from the native
 * MvpAutoFcConfigParam. A new instance defaults to polarity 0, maxNum 1 and sortMode 0.
 */
namespace MelvaRa.Location.AutoFindCircle.param
{
    public class CMvpAutoFindCircleConfigParam
    {
        public int polarity;
        public int maxNum;
        public int sortMode;

        public CMvpAutoFindCircleConfigParam()
        {
            polarity = 0;
            maxNum = 1;
            sortMode = 0;
        }

        internal MvpAutoFcConfigParam GetConfigValue()
        {
            // Every outgoing struct gets a fresh 32-int reserved block, while SetConfigValue
            // ignores reserved on the way back.
            MvpAutoFcConfigParam value = new MvpAutoFcConfigParam
            {
                reserved = new int[32], 
                polarity = polarity,
                maxNum = maxNum,
                sortMode = sortMode
            };

            return value;
        }

        internal void SetConfigValue(MvpAutoFcConfigParam mvpAutoFcConfigParam)
        {
            polarity = mvpAutoFcConfigParam.polarity;
            maxNum = mvpAutoFcConfigParam.maxNum;
            sortMode = mvpAutoFcConfigParam.sortMode;
        }
    }
}
