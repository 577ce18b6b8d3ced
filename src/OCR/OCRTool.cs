/*
 * Exposes the native OCR library one call at a time: each method forwards its arguments unchanged
 * to the matching OCRApi entry point and casts the returned integer to ErrorInfoEnum. Nothing is
 * checked, converted or kept between calls, so the caller owns every channel handle, model handle
 * and native buffer. A typical sequence is mvpOCRCreate to obtain a channel handle, then
 * configuration and mvpOCRProcess calls on that handle, and mvpOCRRelease at the end. Model
 * handles from mvpOCRReadModel are released on their own with mvpOCRFreeModel.
 */
using System;
using MelvaRa.Common.Params;

using MelvaRa.Common;
using MelvaRa.OCR.Params;
namespace MelvaRa.OCR
{
    /// <summary>
    /// ocr 的P/Invoke工具库类
    /// </summary>
    public class OCRTool
    {

        /// <summary>
        /// 算法库内部全局会创建多个一个内部Handle，ocr也会创建一个核外Handle,
        /// 因为ocr内部算法是算法流集群，所以也会创建多个线程执行算法流。
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpOCRCreate(ref IntPtr handle, ref MvpOCRChannelParam param)
        {
            // The handle is passed by reference so the native side can write the new channel
            // handle into the caller's variable.
            int returnError = OCRApi.mvpOCRCreate(ref handle, ref param);

            // A cast to an enum never fails in C#: a native code with no matching member keeps its
            // plain numeric value.
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        public ErrorInfoEnum mvpOCRSetConfig(IntPtr handle, ref MvpOCRConfigParam param)
        {
            int returnError = OCRApi.mvpOCRSetConfig(handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        public ErrorInfoEnum mvpOCRGetConfig(IntPtr handle, ref MvpOCRConfigParam param)
        {
            int returnError = OCRApi.mvpOCRGetConfig(handle,ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        public ErrorInfoEnum mvpOCRGetDebug(IntPtr handle, ref MvpOCRDebugParam param)
        {
            int returnError = OCRApi.mvpOCRGetDebug(handle, ref param);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        public ErrorInfoEnum mvpOCRProcess(IntPtr handle, ref MvpOCRProcessParam param, ref MvpOCRProcessResult result)
        {
            // The native call fills result in place; the returned integer only reports success or
            // failure.
            int returnError = OCRApi.mvpOCRProcess(handle, ref param, ref result);
            ErrorInfoEnum result2 = (ErrorInfoEnum)returnError;
            return result2;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpOCRRelease(ref IntPtr handle)
        {
            // Passed by reference so the native side can update the caller's handle as it releases
            // it.
            int returnError = OCRApi.mvpOCRRelease(ref handle);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 对一次OCR操作的结果解析为json格式
        /// 可用于输出log等处置
        /// </summary>
        /// <param name="handle">申请的handle</param>
        /// <param name="result">OCR结果</param>
        /// <param name="jsonString">json格式结果字符串</param>
        public ErrorInfoEnum mvpOCRResult2Json(IntPtr handle, ref MvpOCRProcessResult result, ref IntPtr jsonString)
        {

            // jsonString receives a native pointer to the text; turning it into a managed string
            // is left to the caller.
            int returnError = OCRApi.mvpOCRResult2Json(handle, ref result, ref jsonString);
            ErrorInfoEnum result2 = (ErrorInfoEnum)returnError;
            return result2;
        }

        /// <summary>
        /// 读取OCR模型
        /// 可提前载入多个模型
        /// </summary>
        /// <param name="modelHandle">模型句柄</param>
        /// <param name="fileName">ocr模型文件名称</param>
        public ErrorInfoEnum mvpOCRReadModel(ref IntPtr modelHandle, string fileName)
        {
            // On success modelHandle holds the loaded model, which is separate from any channel
            // handle and is released with mvpOCRFreeModel.
            int returnError = OCRApi.mvpOCRReadModel(ref modelHandle, fileName);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 释放模型
        /// </summary>
        /// <param name="modelHandle">模型句柄</param>
        public ErrorInfoEnum mvpOCRFreeModel(ref IntPtr modelHandle)
        {
            int returnError = OCRApi.mvpOCRFreeModel(ref modelHandle);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }

        /// <summary>
        /// 获取图上矩形区域的端点，左上角为第一个端点，顺时针排列
        /// </summary>
        /// <param name="graph">矩形区域</param>
        /// <param name="pts">端点坐标列表</param>
        /// <param name="isAngle">为1直接返回角度；为0时，返回弧度值</param>
        /// <returns>错误码</returns>
        /// <remarks>
        /// 对在OCR识别结果中的charRect，使用该函数可获取端点的真实坐标值
        /// </remarks>
        public ErrorInfoEnum mvpOCRGraph2Vertex(ref MvpOCRGraphBase graph, ref MvpPoint pts, int isAngle)
        {
            // pts is passed by reference and receives the vertex data written by the native call.
            int returnError = OCRApi.mvpOCRGraph2Vertex(ref graph, ref pts, isAngle);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }


        /// <summary>
        /// 获取版本号
        /// 不用先初始化，直接获取
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public ErrorInfoEnum mvpOCRGetVersion(ref IntPtr version)
        {
            int returnError = OCRApi.mvpOCRGetVersion(ref version);
            ErrorInfoEnum result = (ErrorInfoEnum)returnError;
            return result;
        }
    }
}
