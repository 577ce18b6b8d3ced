using System.Collections.Generic;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;
using MelvaRa.ToolInterface;
using MvpCore;

namespace MelvaRa.Common
{
    public partial class MvpOperatorSet
    {
        /// <summary>
        /// Handles of the open windows.
        /// </summary>
        internal static List<long> WindowList = new List<long>();

        /// <summary>
        /// Set once the JSON settings of the deep-learning tools are initialised.
        /// </summary>
        internal static bool isJsonInit = false;

        /// <summary>
        /// 2D 变换矩阵--检查元组是否为2D变换矩阵 (9 numbers)
        /// </summary>
        /// <param name="homMat2D"></param>
        /// <returns></returns>
        internal static bool MvpHomMatAnalysis(MvpTuple homMat2D)
        {
            if (homMat2D == null || homMat2D.Length != MvpConst.MVP_HOM_MAT_DATA_SIZE)
            {
                return false;
            }
            return homMat2D.Type == MvpTupleType.INTEGER || homMat2D.Type == MvpTupleType.LONG
                || homMat2D.Type == MvpTupleType.DOUBLE;
        }

        /// <summary>
        /// 元组转换为double数组
        /// </summary>
        /// <param name="tuple"></param>
        /// <param name="values"></param>
        internal static void MvpTupleToDoubleArray(MvpTuple tuple, out double[] values)
        {
            values = tuple.ToDArr();
        }

        /// <summary>
        /// 获取图像域的大小 (the size of the bounding box of the image's domain)
        /// </summary>
        /// <param name="image">图像</param>
        /// <param name="width">域宽度</param>
        /// <param name="height">域高度</param>
        public static void MvpGetImageDomainSize(MvpImage image, out int width, out int height)
        {
            lock (MvpGetImageDomainSizeObject)
            {
                width = image.width;
                height = image.height;
                MvpRegions domain = image.MvpGetDomain();
                if (domain.MvpCountRegion() > 0)
                {
                    int[] row1, column1, row2, column2;
                    domain.MvpSmallestRectangle1(out row1, out column1, out row2, out column2);
                    if (row1.Length > 0)
                    {
                        width = column2[0] - column1[0] + 1;
                        height = row2[0] - row1[0] + 1;
                    }
                }
                domain.Dispose();
            }
        }

        /// <summary>
        /// 获取图像的大小 (the whole image, whatever its domain)
        /// </summary>
        /// <param name="image">图像</param>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        public static void MvpGetImageDomainSize_old(MvpImage image, out int width, out int height)
        {
            image.MvpGetImageSize(out width, out height);
        }

        /// <summary>
        /// 设置系统参数
        /// </summary>
        /// <param name="paramType">参数</param>
        /// <param name="value">值</param>
        public static void MvpSetSystem(EMvpSysParamType paramType, EMvpSysValueType value)
        {
            int result = ToolInterfaceApi.mvpSetSystem((int)paramType, (int)value);
            MvpAPI.ErrorMessage(result);
        }

        /// <summary>
        /// 读取系统参数
        /// </summary>
        /// <param name="paramType">参数</param>
        /// <param name="value">值</param>
        public static void MvsGetSystem(EMvpSysParamType paramType, out int value)
        {
            int result = ToolInterfaceApi.mvsGetSystem((int)paramType, out value);
            MvpAPI.ErrorMessage(result);
        }
    }
}
