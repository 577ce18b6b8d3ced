/*
 * Holds the training settings (angle range, maximum pyramid level and origin) in the same way as
 * CMvpNccMatchingConfigParam. It reads its defaults from its own shared handle and lock in
 * MvpInternalConfigHandle, not from the matching handle and lock.
 */
using System;

using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.MvpNccMatching.Params;

namespace MelvaRa.MvpNccMatching.Params
{
    public class CMvpNccTrainingConfigParam
    {
        public double minAngle;
        public double maxAngle;
        public int maxPyrlevel;
        public double originX;
        public double originY;

        /// <summary>
        /// Copies only these five fields. The struct's other fields are not read here.
        /// </summary>
        internal void setConfigValue(MvpNccConfigParam configParamStruct)
        {
            this.minAngle = configParamStruct.minAngle;
            this.maxAngle = configParamStruct.maxAngle;
            this.maxPyrlevel = configParamStruct.maxPyrlevel;
            this.originX = configParamStruct.originX;
            this.originY = configParamStruct.originY;
        }
        /// <summary>
        /// Fields not set below stay at zero in the new struct. The float casts round each double,
        /// and the int cast leaves maxPyrlevel unchanged.
        /// </summary>
        internal MvpNccConfigParam getConfigValue()
        {
            MvpNccConfigParam configParamStruct = new MvpNccConfigParam();
            configParamStruct.minAngle = (float)this.minAngle;
            configParamStruct.maxAngle = (float)this.maxAngle;
            configParamStruct.maxPyrlevel = (int)this.maxPyrlevel;
            configParamStruct.originX = (float)this.originX;
            configParamStruct.originY = (float)this.originY;
            configParamStruct.reserved = new int [32];
            return configParamStruct;
        }

        public CMvpNccTrainingConfigParam()
        {
            // This is a separate static handle from the one used for matching defaults, also
            // created with a 10 by 10 channel size.
            if (MvpInternalConfigHandle.CMvpNccTrainingGetConfighandle == System.IntPtr.Zero)
            {
                MvpNccChannelParam pa = new MvpNccChannelParam();
                pa.width = 10;
                pa.height = 10;
                MvpNccMatchingApi.mvpNccCreate(ref MvpInternalConfigHandle.CMvpNccTrainingGetConfighandle, ref pa);
            }

            if (MvpInternalConfigHandle.CMvpNccTrainingGetConfiglockObject == null)
            {
                MvpInternalConfigHandle.CMvpNccTrainingGetConfiglockObject = new object();
            }
            lock (MvpInternalConfigHandle.CMvpNccTrainingGetConfiglockObject)
            {
                MvpNccConfigParam configParamStruct = new MvpNccConfigParam();
                int nResult = MvpNccMatchingApi.mvpNccGetConfig(MvpInternalConfigHandle.CMvpNccTrainingGetConfighandle, ref configParamStruct);
                // If the read fails, the five fields stay at zero.
                if (nResult == 0)
                {
                    setConfigValue(configParamStruct);
                }
                MvpAPI.ErrorMessage(nResult);
            }
        }
    }
}
