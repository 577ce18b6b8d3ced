/*
 * Carries the three user-set line-finding options and converts them to and from the native
 * MvpAutoFlConfigParam. A new instance starts with polarity 0, maxNum 1 and sortMode 0.
 */
namespace MelvaRa.Location.AutoFindLine.param
{
    public class CMvpAutoFindLineConfigParam
    {
        public int polarity;
        public int maxNum;
        public int sortMode;

        public CMvpAutoFindLineConfigParam()
        {
            polarity = 0;
            maxNum = 1;
            sortMode = 0;
        }

        internal MvpAutoFlConfigParam GetConfigValue()
        {
            // Each struct built here gets a new 32-int reserved block; SetConfigValue reads back
            // only the three options.
            MvpAutoFlConfigParam value = new MvpAutoFlConfigParam
            {
                reserved = new int[32], 
                polarity =polarity,
                maxNum = maxNum,
                sortMode = sortMode
            };

            return value;
        }

        internal void SetConfigValue(MvpAutoFlConfigParam mvpAutoFlConfigParam)
        {
            polarity = mvpAutoFlConfigParam.polarity;
            maxNum = mvpAutoFlConfigParam.maxNum;
            sortMode = mvpAutoFlConfigParam.sortMode;
        }
    }
}
