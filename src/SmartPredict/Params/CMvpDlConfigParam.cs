/*
 * Holds the managed prediction settings and converts them to and from the interop struct
 * MvpSmartPredictConfigParam, and declares the Newtonsoft.Json classes that map the JSON result
 * keys. A CMvpDlConfigParam starts with defaults from its constructor. getConfigValue copies its
 * ten settings into a new struct, and setConfigValue copies the same ten back from one. The JSON
 * classes have no behaviour of their own. Their JsonProperty attributes set the key names, so a
 * key can differ from its property name and can contain spaces.
 */
using System;

namespace MelvaRa.SmartPredict.Params
{
    public class CMvpDlConfigParam
    {
        /// <summary>
        /// The constructor sets this to 1024. Every field it does not set, such as
        /// nmsThresholdPercent, the slide steps, the overlaps and nmsWithoutClass, starts at 0.
        /// </summary>
        public int maxObject;                                        ///<最大检测目标个数
        public int acceptThreshold;                                  ///<输出置信度阈值
        /// <summary>
        /// Example: a value of 50 filters out results whose IOU exceeds 0.5.
        /// </summary>
        public int nmsThresholdPercent;                              ///<使用NMS算法 过滤掉IOU 大于 nmsThresholdPercent/100 的结果
        public int xSlidStep;                                        ///<X方向滑窗尺寸
        public int ySlidStep;                                        ///<Y方向滑窗尺寸
        public int xSlidOverlapPercent;                              ///<X方向滑窗重叠百分比
        public int ySlidOverlapPercent;                              ///<Y方向滑窗重叠百分比
        public int deviceId;                            ///<-1 或不填代表支持的设备，0 代表第一个GPU，1代表第二个GPU；增值功能
        public EMvpSmartPredictSortMode sortMode;                    ///<排序方式 
        /// <summary>
        /// This is an int rather than a bool, and the comment defines only 0 and 1.
        /// </summary>
        public int nmsWithoutClass;                                  ///<检测模式下的nms是否区分类别. 0: 明确分类别 1: 不区分类别
        /// <summary>
        /// Only four fields get non-zero defaults here: maxObject 1024, deviceId -1,
        /// acceptThreshold 50 and sort by score.
        /// </summary>
        public CMvpDlConfigParam()
        {
            maxObject = 1024;
            deviceId = -1;
            acceptThreshold = 50;
            sortMode = EMvpSmartPredictSortMode.MVP_PREDICT_SORT_BY_SCORE;
        }

        /// <summary>
        /// Each call builds a fresh struct from the ten settings. pSmartModel is set to a zero
        /// pointer and modelLen to 0, so the result carries no model. reserved is a new zero-filled
        /// array of 21 ints, because the struct needs an array there and no setting supplies one.
        /// </summary>
        internal MvpSmartPredictConfigParam getConfigValue()
        {
            return new MvpSmartPredictConfigParam()
            {
                reserved = new int[21],
                pSmartModel = new IntPtr(0),
                modelLen = 0,

                maxObject = maxObject,
                acceptThreshold = acceptThreshold,
                nmsThresholdPercent = nmsThresholdPercent,
                xSlidStep = xSlidStep,
                ySlidStep = ySlidStep,
                xSlidOverlapPercent = xSlidOverlapPercent,
                ySlidOverlapPercent = ySlidOverlapPercent,
                deviceId = deviceId,
                sortMode = sortMode,
                nmsWithoutClass = nmsWithoutClass
            };
        }

        /// <summary>
        /// This is the inverse of getConfigValue for the same ten fields. pSmartModel, modelLen and
        /// reserved are ignored, so calling getConfigValue and then setConfigValue leaves this
        /// object unchanged.
        /// </summary>
        internal void setConfigValue(MvpSmartPredictConfigParam mvpSmartPredictConfigParam)
        {
            maxObject = mvpSmartPredictConfigParam.maxObject;
            acceptThreshold = mvpSmartPredictConfigParam.acceptThreshold;
            nmsThresholdPercent = mvpSmartPredictConfigParam.nmsThresholdPercent;
            xSlidStep = mvpSmartPredictConfigParam.xSlidStep;
            ySlidStep = mvpSmartPredictConfigParam.ySlidStep;
            xSlidOverlapPercent = mvpSmartPredictConfigParam.xSlidOverlapPercent;
            ySlidOverlapPercent = mvpSmartPredictConfigParam.ySlidOverlapPercent;
            deviceId = mvpSmartPredictConfigParam.deviceId;
            sortMode = mvpSmartPredictConfigParam.sortMode;
            nmsWithoutClass = mvpSmartPredictConfigParam.nmsWithoutClass;
        }
    }

    /// <summary>
    /// This is a classification entry: it has type, names, contents and confidence but no box or
    /// parent id.
    /// </summary>
    public class MvpJsonClassify
    {
        /// <summary>
        /// 标签类型，例如各分类 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string type { get; set; }

        /// <summary>
        /// 标签名称，例如分类软标签
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string[] name { get; set; }

        /// <summary>
        /// 标签内容
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contents")]
        public string[] contents { get; set; }

        /// <summary>
        /// 识别置信度百分比
        /// </summary>
        [Newtonsoft.Json.JsonProperty("confidence")]
        public double confidence { get; set; }
    }
    /// <summary>
    /// This is a detection entry. The property fatherld is bound to the JSON key "fatherId" by its
    /// attribute, so the key decides what is read and written. Example: bbox [10, 20, 110, 70]
    /// describes a box 100 wide and 50 high.
    /// </summary>
    public class MvpJsonDetect
    {
        /// <summary>
        /// 标签类型，例如各检测软标签
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string type { get; set; }

        /// <summary>
        /// 父级ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fatherId")]
        public int fatherld { get; set; }

        /// <summary>
        /// 识别矩形框 绝对坐标 左上 xmin = bbox[0]，ymin = bbox[1] , 右下 xmax = bbox[2] , ymax = bbox[3] 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bbox")]
        public double[] bbox { get; set; }

        /// <summary>
        /// 标签名称，例如对应细分检测框的软标签
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string[] name { get; set; }

        /// <summary>
        /// 检测文字
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contents")]

        public string[] contents { get; set; }

        /// <summary>
        /// 识别置信度百分比
        /// </summary>
        [Newtonsoft.Json.JsonProperty("confidence")]
        public double confidence { get; set; }
    }

    public class MvpJsonInit
    {
        public string aa { get; set; }
    }

    /// <summary>
    /// This class has the same members and JSON keys as MvpJsonDetect.
    /// </summary>
    public class MvpJsonOCR
    {
        /// <summary>
        /// 标签类型，例如各检测软标签
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string type { get; set; }

        /// <summary>
        /// 父级ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fatherId")]
        public int fatherld { get; set; }

        /// <summary>
        /// 识别矩形框 绝对坐标 左上 xmin = bbox[0]，ymin = bbox[1] , 右下 xmax = bbox[2] , ymax = bbox[3] 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bbox")]
        public double[] bbox { get; set; }

        /// <summary>
        /// 标签名称，例如对应细分检测框的软标签
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string[] name { get; set; }

        /// <summary>
        /// 检测文字
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contents")]

        public string[] contents { get; set; }

        /// <summary>
        /// 识别置信度百分比
        /// </summary>
        [Newtonsoft.Json.JsonProperty("confidence")]
        public double confidence { get; set; }
    }

    /// <summary>
    /// This is a segmentation entry. vertex is one-dimensional, so the N-by-2 point layout
    /// described below is held flat in it, alongside the count in "vertex number".
    /// </summary>
    public class MvpJsonSegment
    {
        /// <summary>
        /// 标签类型，例如各分割软标签
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public string type { get; set; }

        /// <summary>
        /// 父级ID
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fatherId")]
        public int fatherld { get; set; }

        /// <summary>
        /// 轮廓点数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vertex number")]
        public int vertexNumber { get; set; }

        /// <summary>
        /// 识别轮廓,边缘轮廓坐标[N][2]，例如，表示N个边缘点的坐标。 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vertex")]
        public double[] vertex { get; set; }

        /// <summary>
        /// 识别矩形框 绝对坐标 左上 xmin = bbox[0]，ymin = bbox[1] , 右下 xmax = bbox[2] , ymax = bbox[3] 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bbox")]
        public double[] bbox { get; set; }

        /// <summary>
        /// 标签名称，例如缺陷的名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string[] name { get; set; }

        /// <summary>
        /// 检测文字
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contents")]

        public string[] contents { get; set; }

        /// <summary>
        /// 识别置信度百分比
        /// </summary>
        [Newtonsoft.Json.JsonProperty("confidence")]
        public double confidence { get; set; }
    }

    /// <summary>
    /// This class holds the image-level header fields. The keys "image width", "image height" and
    /// "label number" contain spaces, which is why the attributes are needed. imageHidth is bound
    /// to "image height".
    /// </summary>
    public class MvpJsonString
    {
        /// <summary>
        /// 测试图像的原始像素宽度 例(1000)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("image width")]
        public double imageWidth { get; set; }

        /// <summary>
        /// 测试图像的原始像素高度 例(1000)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("image height")]
        public double imageHidth { get; set; }

        /// <summary>
        /// 总标签数  例(10)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("label number")]
        public int labelNumber { get; set; }

        /// <summary> 
        ///  日期
        /// </summary>
        [Newtonsoft.Json.JsonProperty("date")]
        public string date { get; set; }

        /// <summary>
        /// 版本号 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("version")]
        public string version { get; set; }
    }

}
