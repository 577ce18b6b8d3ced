using System;
using System.Runtime.InteropServices;
using MelvaRa.Common.Params;



namespace MelvaRa.MvpArithmetic
{
    /// <summary>
    /// Static P/Invoke bindings into one native library; each method forwards its arguments
    /// unchanged and returns the native status code. Zero means success and any other value is an
    /// error code, and nothing here turns a failure into an exception, so every caller must check
    /// the return value itself. Image and matrix arguments passed with ref are marshalled by
    /// reference, so the native side can write into the caller's struct. The few struct arguments
    /// without ref are passed as copies and cannot be changed by the call. Because DllImport uses
    /// the C# method name as the native entry point name, renaming any method here breaks its
    /// binding at the first call. That failure is an EntryPointNotFoundException at run time, not
    /// an error at build time. Many mask-based methods take maskHeight before maskWidth, even where
    /// their param tags list width first. Named arguments or the signature order must be followed,
    /// because swapping two ints compiles without complaint.
    /// </summary>
    public class MvpArithmeticApi
    {
        /// <summary>
        /// Every DllImport in the class shares this library name, so changing it redirects all
        /// entry points at once. The name has no extension, and the platform loader resolves it,
        /// adding the usual suffix on Windows. The library is loaded on the first call to any
        /// method, not when the class is loaded. A missing or unloadable file therefore shows up as
        /// a DllNotFoundException or BadImageFormatException at that first call. The loaded native
        /// binary must match the bitness of the running process.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";
        #region 图像运算
        /// <summary>
        /// 两张图像取灰度差的绝对值, 结果=abs(图像1×系数-图像2)
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param>
        /// <param name="imgDst">输出的图像的结构体</param>
        /// <param name="mult">倍乘系数</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpAbsDiffImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst, float mult);

        /// <summary>
        /// 图像求绝对值, 结果=abs(图像1)
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpAbsImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);

        /// <summary>
        /// 两张图像灰度值相加, 结果=图像1×系数 + 图像2×系数 + 附加值
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param> 
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="mult">倍乘系数</param>
        /// <param name="add">附加值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpAddImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst, float mult, float add);

        /// <summary>
        /// 两张图像灰度值相除, 结果=(图像1×系数 + 附加值)/图像2×系数
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param> 
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="mult">倍乘系数</param>
        /// <param name="add">附加值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpDivImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst, float mult, float add);

        /// <summary>
        /// 图像取反, 结果=255-图像
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpInvertImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);

        /// <summary>
        /// 两张图像取灰度最大值, 结果=max(图像1, 图像2)
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param>
        /// <param name="imgDst">输出图像的结构体</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMaxImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst);

        /// <summary>
        /// 两张图像取灰度最小值, 结果=min(图像1, 图像2)
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param>
        /// <param name="imgDst">输出图像的结构体</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMinImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst);

        /// <summary>
        /// 两张图像灰度值相乘, 结果=图像1×系数*图像2×系数+附加值
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param> 
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="mult">倍乘系数</param>
        /// <param name="add">附加值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMultImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst, float mult, float add);

        /// <summary>
        /// 图像灰度值线性变换, 结果=图像*系数+附加值
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">变换后的输出图像</param> 
        /// <param name="mult">倍乘系数</param>
        /// <param name="add">附加值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpScaleImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, float mult, float add);

        /// <summary>
        /// 两张图像灰度值相减, 结果=图像1×系数 - 图像2×系数 + 附加值
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param> 
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="mult">倍乘系数</param>
        /// <param name="add">附加值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpSubImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst, float mult, float add);

        /// <summary>
        /// 图像灰度值指数变换  
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="exponent">指数,指数大于1的幂函数增大数值之间的差别;指数小于1的幂函数减少数值之间的差别</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpPowImage(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgDst, double exponent);

        /// <summary>
        ///  两张图像灰度值相减，溢出点用反向已用点填充，结果=图像1 - 图像2
        /// </summary>
        /// <param name="imgSrc1">灰度图像1的结构体</param>
        /// <param name="imgSrc2">灰度图像2的结构体</param> 
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="overFlowModel">溢出点的填补方式，1:饱和(溢出点用零填补);2:反向(溢出位置用前一个位置的有效灰度值填补)</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpSubImageModel(ref MvpImageStruct imgSrc1, ref MvpImageStruct imgSrc2, ref MvpImageStruct imgDst, int overFlowModel);

        #endregion
        #region 图像分割
        /// <summary>
        /// Canny边缘检测算子,检测强度的计算基于幅度一阶导数，抑制了鼠尾巴现象 
        /// </summary>
        /// <param name="imgSrc">输入图像</param> 
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="lowThreshold">低阈值</param>
        /// <param name="highThreshold">高阈值</param>
        /// <param name="L2graient">梯度计算方式，true: Lgraient=sqrt((dI/dx))^2+((dI/dy))^2; false: Lgraient=|dI/dx|+|dI/dy|</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpCannyAmp(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, double lowThreshold, double highThreshold, int L2graient);

        /// <summary>
        /// sobel算子边缘检测，检测强度的计算中使用了3×3核的卷积函数
        /// </summary>
        /// <param name="imgSrc">输入图像</param> 
        /// <param name="imgDst">输出图像的结构体</param>
        /// <param name="filterType">边缘类型</param>
        /// <param name="size">卷积核的大小，size = 1 卷积核的大小为3×3, 2: 5×5, 4: 9×9</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpSobelAmp(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int filterType, int size);

        /// <summary>
        /// sobel算子边缘检测, 输出灰度值梯度的数值和方向。方向图为32位浮点图像 
        /// </summary>
        /// <param name="imgSrc">输入图像</param> 
        /// <param name="imgAmp">输出图像灰度值梯度数值的结构体</param> 
        /// <param name="imgDir">输出图像灰度值梯度方向的结构体</param> 
        /// <param name="filterType">边缘类型</param>
        /// <param name="size">卷积核的大小，size = 1 卷积核的大小为3×3, 2: 5×5, 4: 9×9</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpSobelDir(ref MvpImageStruct imgSrc, ref MvpImageStruct imgAmp, ref MvpImageStruct imgDir, int filterType, int size);

        /// <summary>
        /// 根据灰度值梯度的方向对它的强度进行细化 
        /// </summary>
        /// <param name="imgAmp">输入图像灰度值梯度数值的结构体</param>
        /// <param name="imgDir">输入图像灰度值梯度方向的结构体</param> 
        /// <param name="imgResult">细化后的输出图像的结构体</param>
        /// <param name="mode">细化时的像素选择的模式,0: 选择要处理像素的8邻域内的两个像素（常规方式）1: 选择这两个像素的对称像素</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpNonmaxSuppressionDir(ref MvpImageStruct imgAmp, ref MvpImageStruct imgDir, ref MvpImageStruct imgResult, int mode);

        /// <summary>
        /// 单像素骨架化 
        /// </summary>
        /// <param name="imgSrc">输入图像</param> 
        /// <param name="imgDst">细化后的输出图像的结构体</param> 
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpThinning(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);

        /// <summary>
        /// 跟踪骨架
        /// </summary>
        /// <param name="image">输入图像</param>
        /// <param name="samplingStep">骨架采样的间隔</param>
        /// <param name="nLineNum">图像骨架的路径条数</param>
        /// <param name="nPointNum">指针数组maxLineArray中轮廓的数量</param>
        /// <param name="polyLines">图像骨架的路径，若为轮廓图像骨架的路径种数为轮廓条数的两倍</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpTraceSkeleton(ref MvpImageStruct image, int samplingStep, ref int nLineNum, ref int nPointNum, ref IntPtr polyLines);
        #endregion

        #region 图像增强
        /// <summary>
        /// 图像灰度值突出
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">图像宽度方向的图像元素检测区域的大小，maskWidth取奇数</param>
        /// <param name="maskHeight">图像高度方向的图像元素检测区域的大小，maskHight取奇数</param>
        /// <param name="factor">可调整的加权系数，取值范围: 0<=factor<=1</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpEmphasize(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskWidth, int maskHeight, float factor);

        /// <summary>
        /// 图像直方图均匀化 
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpEquHistoImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);

        /// <summary>
        /// 灰度值的线性拉伸
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="leftRatio">左边拉伸比例上限,左边拉伸比例为[0,MIN(leftRatio，灰度级集中比例的下限)]区间的值</param>
        /// <param name="rightRatio">右边拉伸比例上限,右边拉伸比例为[0,MIN(rightRatio，灰度级集中比例的上限)]区间的值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpHistStretch(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, float leftRatio, float rightRatio);

        /// <summary>
        /// 灰度值最大化缩放 
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpScaleImageMax(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);

        /// <summary>
        /// 灰度值自适应缩放
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="minGray">输入图像的灰度最小值。若设为负值，函数会自定义初设的最小值</param>
        /// <param name="maxGray">输入图像的灰度最大值。若设为负值，函数会自定义初设的最大值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpScaleImageRange(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int minGray, int maxGray);
        #endregion

        #region 图像变换
        /// <summary>
        /// 执行仿射变换
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="homMat">描述仿射变换的八个变换参数的结构体</param>
        /// <param name="interpolation">像素在仿射变换中的插值方向</param>
        /// <param name="adaptImageSize">设定仿射变换后输出图像尺寸</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpAffineTransImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, ref MvpHomMatStruct homMat, int interpolation, int adaptImageSize);

        /// <summary>
        /// 执行仿射变换后输出图像
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="homMat">描述仿射变换的八个变换参数的结构体</param>
        /// <param name="height">指定仿射变换后输出图像的高度</param>
        /// <param name="width">指定仿射变换后输出图像的宽度</param>
        /// <param name="interpolation">像素在仿射变换中的插值方向</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpAffineTransImageSize(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, ref MvpHomMatStruct homMat, int height, int width, int interpolation);

        /// <summary>
        /// 实现图像翻转
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="direction">变换方向，1:水平变换;-1:垂直变换</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMirrorImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int direction);

        /// <summary>
        /// 实现图像旋转
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="angle">旋转角度，角度为正表示逆时针方向旋转,角度为负表示顺时针方向旋转</param>
        /// <param name="interpolation">像素在仿射变换中的插值方向</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpRotateImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, float angle, int interpolation);

        /// <summary>
        /// 输入环状图像或扇状图像，笛卡尔坐标系到极坐标系的图像映射
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="row">环状图像或扇状图像的圆心的行坐标</param>
        /// <param name="col">环状图像或扇状图像的圆心的列坐标</param>
        /// <param name="angleStart">极坐标系的角度值的初始取值</param>
        /// <param name="angleEnd">极坐标系的角度值的终止取值</param>
        /// <param name="radiusStart">极坐标系的数轴值的初始取值</param>
        /// <param name="radiusEnd">极坐标系的数轴值的终止取值</param>
        /// <param name="width">output_image的宽度</param>
        /// <param name="height">output_image的高度</param>
        /// <param name="interpolation">像素在图像映射中的插值方向</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpPolarTransImageInv(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int row, int col, float angleStart, float angleEnd, int radiusStart, int radiusEnd, int width, int height, int interpolation);


        /// <summary>
        /// 决定采用极坐标系中的那些角度和半径来输出图像的伸缩
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="row">环状图像或扇状图像的圆心的行坐标</param>
        /// <param name="col">环状图像或扇状图像的圆心的列坐标</param>
        /// <param name="angleStart">极坐标系的角度值的初始取值</param>
        /// <param name="angleEnd">极坐标系的角度值的终止取值</param>
        /// <param name="radiusStart">极坐标系的数轴值的初始取值</param>
        /// <param name="radiusEnd">极坐标系的数轴值的终止取值</param>
        /// <param name="height">output_image的高度</param>
        /// <param name="width">output_image的宽度 </param>
        /// <param name="interpolation">像素在图像映射中的插值方向</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpPolarTransImageExt(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int row, int col, float angleStart, float angleEnd, int radiusStart, int radiusEnd, int height, int width, int interpolation);

        /// <summary>
        /// 实现图像的等比例缩放
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="scaleHeight">图像高度的比例因子</param>
        /// <param name="scaleWidth">图像宽度的比例因子</param>
        /// <param name="interpolation">像素在图像映射中的插值方向</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpZoomImageFactor(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, float scaleHeight, float scaleWidth, int interpolation);

        /// <summary>
        /// 尺寸变换输出图像
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="height">output_image的高度</param>
        /// <param name="width">output_image的宽度 </param>
        /// <param name="interpolation">像素在图像映射中的插值方向</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpZoomImageSize(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int height, int width, int interpolation);
        #endregion
        #region 图像形态学处理


        /// <summary>
        /// 执行矩形结构元素内灰度值为极大值的闭运算
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">矩形结构元素的宽度</param>
        /// <param name="maskHeight">矩形结构元素的高度</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpGrayClosingRect(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth);

        /// <summary>
        /// 矩形结构元素内灰度值为极大值的膨胀
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">矩形结构元素的宽度</param>
        /// <param name="maskHeight">矩形结构元素的高度</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpGrayDilationRect(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth);

        /// <summary>
        /// 矩形结构元素内灰度值为极小值的腐蚀
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">矩形结构元素的宽度</param>
        /// <param name="maskHeight">矩形结构元素的高度</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpGrayErosionRect(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth);

        /// <summary>
        /// 执行矩形结构元素内灰度值为极小值的开运算
        /// </summary>
        /// <param name="imgSrc">输入图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">矩形结构元素的宽度</param>
        /// <param name="maskHeight">矩形结构元素的高度</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpGrayOpeningRect(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth);



        /// <summary>
        /// 用固定的阈值将灰度图像变成二值图像
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">二值化后的输出图像</param>
        /// <param name="threshold1">截断灰度值的下限</param>
        /// <param name="threshold2">截断灰度值的上限</param>
        /// <param name="maxval">二值化后像素点的取值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpThreshold(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int threshold1, int threshold2, int maxval);

        /// <summary>
        /// 使用OTSU算法自动选用阈值将灰度图像变成二值图像
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">二值化后的输出图像</param>
        /// <param name="maxval">二值化后像素点的取值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpThreshOtsu(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maxval);

        #endregion

        #region 图像滤波

        /// <summary>
        /// 实现高斯滤波
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">模板的宽</param>
        /// <param name="maskHeight">模板的高</param>
        /// <param name="sigma1">X方向的高斯核的标准差</param>
        /// <param name="sigma2">Y方向的高斯核的标准差</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpGaussImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth, float sigma1, float sigma2);

        /// <summary>
        /// 实现均值滤波
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">模板的宽</param>
        /// <param name="maskHeight">模板的高</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMeanImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth);

        /// <summary>
        /// 实现矩形结构元素内中值滤波
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskWidth">模板的宽，为奇数时取图像原点对称的点值，为偶数时取图像原点对称的两个点的平均值</param>
        /// <param name="maskHeight">模板的高，为奇数时取图像原点对称的点值，为偶数时取图像原点对称的两个点的平均值</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMedianRect(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth);

        /// <summary>
        /// 实现中值滤波
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="maskType">模板的类型</param>
        /// <param name="radius">模板的半径</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMedianImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskType, int radius);

        /// <summary>
        /// 对32位浮点图像进行开方运算
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">灰度图像</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpSqrtImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);

        /// <summary>
        /// 实现Prewitt边缘检测算子,检测强度的计算基于幅度一阶导数 
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpPrewittAmp(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);

        /// <summary>
        /// 实现Roberts边缘检测算子, 对边缘有着较好的定位功能,但它的启动子模板只选择两个相邻的像素的信息
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <param name="filterType">边缘类型, 1: EDGE_VERTICAL垂直边缘的幅度; 2: EDGE_HORIZONTAL水平边缘的幅度; 3: EDGE_VERTICAL + EDGE_HORIZONTAL垂直边缘+水平边缘； 4: EDGE_ARBITRARY任意边缘的幅度(和1一样)</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpRoberts(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int filterType);

        /// <summary>
        /// 实现Robinson边缘提取滤波
        /// </summary>
        /// <param name="imgSrc">灰度图像</param>
        /// <param name="imgDst">输出图像</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpRobinsonAmp(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst);
        #endregion


        #region 其他
        /// <summary>
        /// Shape-based grey closing that takes the same height, width order as mvpGrayClosingRect,
        /// plus an int that selects the mask shape. The accepted maskShape values and their
        /// meanings are defined by the native library. A value it does not accept comes back only
        /// as a nonzero return code.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpGrayClosingShape(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth, int maskShape);

        /// <summary>
        /// Shape-based grey opening with the argument order height, width, maskShape. Height comes
        /// before width here, as in the Rect variants, so callers moving from a Rect call can keep
        /// the first two arguments in place and only append the shape.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpGrayOpeningShape(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth, int maskShape);

        /// <summary>
        /// Shape-based grey erosion with the argument order height, width, maskShape. Success or
        /// failure is reported only through the returned int, the same as for every other binding
        /// in this class.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpGrayErosionShape(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth, int maskShape);

        /// <summary>
        /// Shape-based grey dilation with the argument order height, width, maskShape. Opening and
        /// closing are built from dilation and erosion, so these four shape variants should be
        /// given the same maskShape value when their results are meant to be compared or combined.
        /// </summary>
        [DllImport(dllName)]
        public static extern int mvpGrayDilationShape(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth, int maskShape);


        /// <summary>
        /// 执行激波滤波
        /// </summary>
        /// <param name="imgSrc">输入灰度图像</param>
        /// <param name="imgDst">输出灰度图像</param>
        /// <param name="theta">门限值,该值为梯度值的阈值</param>
        /// <param name="iterations">迭代的次数</param>
        /// <param name="mode">激波滤波的类型，1:Sethain算法，2:光催化剂反应中的湖环境模型，3:涩修边缘增强，4:FDOG模型激波滤波算法</param>
        /// <param name="sigma">高斯滤波的拉伸因子</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpShockFilter(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, float theta, int iterations, int mode, float sigma);

        /// <summary>
        /// 创建单位阵
        /// </summary>
        /// <param name="homMat">描述仿射变换的八个变换参数的结构体</param>
        /// <returns>如果成功,返回零; 如果失败则返回相应的错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dIdentity(ref MvpHomMatStruct homMat);

        /// <summary>
        /// 2D单应变换矩阵求反矩阵
        /// </summary>
        /// <param name="homSrc">描述仿射变换的八个变换参数的结构体</param>
        /// <param name="homDst">描述仿射变换的八个变换参数的反仿射矩阵的结构体</param>
        /// <returns>如果成功,返回零; 如果失败则返回相应的错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dInvert(MvpHomMatStruct homSrc, ref MvpHomMatStruct homDst);

        /// <summary>
        /// 实现2D单应变换矩阵的平移变换
        /// </summary>
        /// <param name="homSrc">描述仿射变换的八个变换参数的结构体</param>
        /// <param name="tRow">平移到新的坐标原点的行坐标</param>
        /// <param name="tCol">平移到新的坐标原点的列坐标</param>
        /// <param name="homDst">描述经过平移变换后的八个变换参数的反仿射矩阵的结构体</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpHomMat2dTranslate(MvpHomMatStruct homSrc, double tRow, double tCol, ref MvpHomMatStruct homDst);

        /// <summary>
        /// 实现单应矩阵的刚体变换
        /// </summary>
        /// <param name="pt1">匹配点中的已知点</param>
        /// <param name="angle1">pt1处的角度</param>
        /// <param name="pt2">匹配点中的未知点</param>
        /// <param name="angle2">pt2处的角度</param>
        /// <param name="homMat">二维单应矩阵</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpVectorAngleToRigid(MvpPoint2D64f pt1, double angle1, MvpPoint2D64f pt2, double angle2, ref MvpHomMatStruct homMat);

        /// <summary>
        /// 提高图像对比度(Mean Shift)算法
        /// </summary>
        /// <param name="imgSrc">输入图像。必须是灰度图像或者是RGB图像</param>
        /// <param name="imgDst">输出图像。必须是灰度图像或者是RGB图像</param>
        /// <param name="maskHeight">处理半径的高</param>
        /// <param name="maskWidth">处理半径的宽</param>
        /// <param name="minThresh">下限阈值[0,255]</param>
        /// <param name="maxThresh">上限阈值[0,255]且大于等于minThresh</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpMeanSp(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth, int minThresh, int maxThresh);


        /// <summary>
        /// 单通道图像二项式滤波
        /// </summary>
        /// <param name="imgSrc">输入灰度图像</param>
        /// <param name="imgDst">输出灰度图像</param>
        /// <param name="maskHeight">矩形结构元素的高度</param>
        /// <param name="maskWidth">矩形结构元素的宽度</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpBinomialFilter(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, int maskHeight, int maskWidth);

        /// <summary>
        /// 执行投影变换
        /// </summary>
        /// <param name="imgSrc">输入的原始图像</param>
        /// <param name="imgDst">输出的目标图像</param>
        /// <param name="homMat">上一个函数的输出，即：二维单应矩阵</param>
        /// <param name="interpolation">像素在投影变换中的插值方向</param>
        /// <param name="adaptImageSize">设定投影变换后输出图像尺寸
        ///             adaptImageSize=0:原始图像按结构体homMat变换后的尺寸
        ///             adaptImageSize=1:目标图像的尺寸自动调整,以完全包含原始图像中的可见部分
        /// </param>
        /// <param name="transFormDomain">投影变换类型
        ///             transFormDomain=1:将检测区域从一个任意的四边形映射到一个矩形
        ///             transFormDomain=2:将检测区域从矩形映射到一个任意的四边形
        /// </param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpProjectiveTransImage(ref MvpImageStruct imgSrc, ref MvpImageStruct imgDst, ref MvpHomMatStruct homMat, int interpolation, int adaptImageSize, int transFormDomain);

        /// <summary>
        /// 用归一化方法实现求出匹配点中的未知点的二维的单应矩阵
        /// </summary>
        /// <param name="pt1">匹配点中的已知点</param>
        /// <param name="pt2">匹配点中的未知点</param>
        /// <param name="ptNum">匹配点中的未知点的个数</param>
        /// <param name="method">解决单应矩阵所用的最小二乘法</param>
        /// <param name="homDst">二维单应矩阵</param>
        /// <returns>如果成功,返回零; 如果失败则返回错误码</returns>
        [DllImport(dllName)]
        public static extern int mvpHomVectorToProjHomMat2d(ref MvpPoint3D64f pt1, ref MvpPoint3D64f pt2, int ptNum, int method, ref MvpHomMatStruct homDst);
        #endregion
    }
}
