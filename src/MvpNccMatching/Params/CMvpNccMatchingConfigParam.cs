/*
 * Holds the matching settings as managed fields and converts them to and from the native
 * MvpNccConfigParam struct. The constructor loads its defaults from a single native handle, shared
 * by every instance through MvpInternalConfigHandle. That handle is created on first use, and the
 * config is read from it under a shared lock. getConfigValue builds the struct sent to native
 * code, narrowing doubles to float.
 */
using System;

using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpNccMatching.Params;

namespace MelvaRa.MvpNccMatching.Params
{
    public class CMvpNccMatchingConfigParam
    {
        public double minAngle;
        public double maxAngle;
        public int maxMatching;
        public double minScore;
        public int ignorePolarity;//使用极性 
        public int subpixel;//亚像素
        public double maxOverlap;//允许最大重叠率 
        public int lastLevel;// 最后几层不增加子像素


        /// <summary>
        /// Copies only the eight matching fields. Other struct fields, such as maxPyrlevel or
        /// originX, are not read here.
        /// </summary>
        internal void setConfigValue(MvpNccConfigParam configParamStruct)
        {
            this.minAngle = configParamStruct.minAngle;
            this.maxAngle = configParamStruct.maxAngle;
            this.maxMatching = configParamStruct.maxMatching;
            this.minScore = configParamStruct.minScore;
            this.ignorePolarity = configParamStruct.ignorePolarity;
            this.subpixel = configParamStruct.subpixel;
            this.maxOverlap = configParamStruct.maxOverlap;
            this.lastLevel = configParamStruct.lastLevel;
        }
        /// <summary>
        /// Builds a new struct, so every field not set below keeps its default of zero. Narrowing
        /// to float rounds values: 0.1, for example, becomes the nearest float, about 0.100000001.
        /// </summary>
        internal MvpNccConfigParam getConfigValue()
        {
            MvpNccConfigParam configParamStruct = new MvpNccConfigParam();
            // A new struct holds null in this array field, so a 32-element array is given here.
            configParamStruct.reserved = new int [32];
            configParamStruct.minAngle = (float)this.minAngle;
            configParamStruct.maxAngle = (float)this.maxAngle;
            configParamStruct.maxMatching = (int)this.maxMatching;
            configParamStruct.minScore = (float)this.minScore;
            configParamStruct.ignorePolarity = (int)this.ignorePolarity;
            configParamStruct.subpixel = (int)this.subpixel;
            configParamStruct.maxOverlap = (float)this.maxOverlap;
            configParamStruct.lastLevel = (int)this.lastLevel;
            return configParamStruct;
        }

        public CMvpNccMatchingConfigParam()
        {
            // The default-reading handle is created only when the static field is still Zero, and
            // it is passed a 10 by 10 channel size.
            if (MvpInternalConfigHandle.CMvpNccMatchingGetConfighandle == System.IntPtr.Zero)
            {
                MvpNccChannelParam pa = new MvpNccChannelParam();
                pa.width = 10;
                pa.height = 10;
                MvpNccMatchingApi.mvpNccCreate(ref MvpInternalConfigHandle.CMvpNccMatchingGetConfighandle, ref pa);
            }

            if (MvpInternalConfigHandle.CMvpNccMatchingGetConfiglockObject == null)
            {
                MvpInternalConfigHandle.CMvpNccMatchingGetConfiglockObject = new object();
            }
            // The lock covers the read from the shared handle, so instances built on different
            // threads read it one at a time.
            lock (MvpInternalConfigHandle.CMvpNccMatchingGetConfiglockObject)
            {
                MvpNccConfigParam configParamStruct = new MvpNccConfigParam();
                int nResult = MvpNccMatchingApi.mvpNccGetConfig(MvpInternalConfigHandle.CMvpNccMatchingGetConfighandle, ref configParamStruct);
                // If the read fails, the fields keep their C# default values of zero.
                if (nResult == 0)
                {
                    setConfigValue(configParamStruct);
                }
                // This is called for every result code, 0 included.
                MvpAPI.ErrorMessage(nResult);
            }
        }
    }
}
