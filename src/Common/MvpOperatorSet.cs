/*
 * Static operator-style entry points take loosely typed MvpObject and MvpTuple arguments, cast
 * them to MvpImage or MvpRegions, and call the matching instance method on the first image,
 * handing results back through out parameters. String options such as polarity, filter type,
 * interpolation or mask shape are mapped by switch statements onto library enums before the call.
 * An unrecognized string goes to MvpAPI.ErrorMessage; if that call returns, the preset enum value
 * is what gets passed on. Array results are wrapped into MvpTuple through its conversions, and the
 * timing helpers read a counter from a ToolInterfaceTool created fresh on each call.
 */
using System;
using MvpCore;
using MelvaRa.Common.Params;
using MelvaRa.MvpArithmetic;
using MelvaRa.MvpArithmetic.Params;
using MelvaRa.Region.Params;
using MelvaRa.ToolInterface;

namespace MelvaRa.Common
{
    public partial class MvpOperatorSet
    {
        /// <summary>
        /// A single object instance, created when the type initializes and shared by every caller
        /// across the partial class.
        /// </summary>
        internal static object MvpGetImageDomainSizeObject = new object();

        /// <summary>
        /// Reads the raw counter into seconds and divides it by 1000, so a raw reading of 2500.0
        /// comes back as 2.5. The 0.0 assignment comes first because the counter call takes the
        /// value by ref, and an out parameter must be definitely assigned before it can be passed
        /// that way.
        /// </summary>
        public static void MvpCountSeconds(out double seconds)
        {
            seconds = 0.0;
            ToolInterfaceTool toolClass = new ToolInterfaceTool();
            toolClass.mvpCountSeconds(ref seconds);
            seconds = seconds / 1000.0;
        }

        /// <summary>
        /// Does the same computation as the double overload, but in a local double that is then
        /// assigned to the tuple through MvpTuple's conversion from double. The tuple itself cannot
        /// be passed to the counter's ref double parameter.
        /// </summary>
        public static void MvpCountSeconds(out MvpTuple seconds)
        {
            double seconds2 = 0.0;
            ToolInterfaceTool toolClass = new ToolInterfaceTool();
            toolClass.mvpCountSeconds(ref seconds2);
            seconds2 = seconds2 / 1000.0;
            seconds = seconds2;
        }

        /// <summary>
        /// Each domain helper casts with `as`, so an image argument that is not an MvpImage becomes
        /// null, and the instance call then throws NullReferenceException. The region argument is
        /// cast to MvpRegions in the same way before it is passed on.
        /// </summary>
        public static void MvpReduceDomain(MvpObject image, MvpObject region, out MvpObject imageReduced)
        {
            imageReduced = (image as MvpImage).MvpReduceDomain(region as MvpRegions);
        }

        public static void MvpFullDomain(MvpObject image, out MvpObject imageFull)
        {
            imageFull = (image as MvpImage).MvpFullDomain();
        }

        public static void MvpGetDomain(MvpObject image, out MvpObject domain)
        {
            domain = (image as MvpImage).MvpGetDomain();
        }

        /// <summary>
        /// The four corner values stay as MvpTuple and go to the image method unchanged, in row1,
        /// column1, row2, column2 order.
        /// </summary>
        public static void MvpRectangle1Domain(MvpObject image, out MvpObject imageReduced,
            MvpTuple row1, MvpTuple column1, MvpTuple row2, MvpTuple column2)
        {
            imageReduced = (image as MvpImage).MvpRectangle1Domain(row1, column1, row2, column2);
        }

        public static void MvpChangeDomain(MvpObject image, MvpObject newDomain, out MvpObject imageNew)
        {
            imageNew = (image as MvpImage).MvpChangeDomain(newDomain as MvpRegions);
        }

        /// <summary>
        /// minGray and maxGray pass through as tuples; the returned region is the output.
        /// </summary>
        public static void MvpThreshold(MvpObject image, out MvpObject region, MvpTuple minGray, MvpTuple maxGray)
        {
            region = (image as MvpImage).MvpThreshold(minGray, maxGray);
        }

        public static void MvpVarThreshold(MvpObject image, out MvpObject region, MvpTuple maskWidth, MvpTuple maskHeight, 
            MvpTuple stdDevScale, MvpTuple absThreshold, MvpTuple lightDark)
        {
            // Polarity starts as MVP_THR_LIGHT. The switch accepts four names; for example,
            // "not_equal" selects MVP_THR_NOT_EQUAL. Any other string reports
            // ERR_INVALID_ENUM_NAME, and if ErrorMessage returns, the light mode is what reaches
            // MvpVarThreshold.
            ESeparateLighType subBegin = ESeparateLighType.MVP_THR_LIGHT;
            
            // The tuple is converted to string for the switch, and C# string cases compare exactly
            // and case-sensitively, so "Dark" falls to the default branch.
            string type = lightDark;
            switch (type)
            {
                case "dark": subBegin = ESeparateLighType.MVP_THR_DARK; break;
                case "equal": subBegin = ESeparateLighType.MVP_THR_EQUAL; break;
                case "light": subBegin = ESeparateLighType.MVP_THR_LIGHT; break;
                case "not_equal": subBegin = ESeparateLighType.MVP_THR_NOT_EQUAL; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            region = (image as MvpImage).MvpVarThreshold(maskWidth, maskHeight, stdDevScale, absThreshold, subBegin);
        }

        /// <summary>
        /// Uses the same four-name polarity mapping as MvpVarThreshold. origImage is the receiver;
        /// thresholdImage is cast to MvpImage and passed to it along with offset as a tuple.
        /// </summary>
        public static void MvpDynThreshold(MvpObject origImage, MvpObject thresholdImage, out MvpObject regionDynThresh, 
            MvpTuple offset, MvpTuple lightDark)
        {
            ESeparateLighType intValue = ESeparateLighType.MVP_THR_LIGHT;
            
            string type = lightDark;
            switch (type)
            {
                case "dark": intValue = ESeparateLighType.MVP_THR_DARK; break;
                case "equal": intValue = ESeparateLighType.MVP_THR_EQUAL; break;
                case "light": intValue = ESeparateLighType.MVP_THR_LIGHT; break;
                case "not_equal": intValue = ESeparateLighType.MVP_THR_NOT_EQUAL; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            regionDynThresh = (origImage as MvpImage).MvpDynThreshold(thresholdImage as MvpImage, offset, 
                intValue);
        }

        /// <summary>
        /// Two independent lookups, each with its own preset: method picks the separation strategy
        /// (preset max_separability) and lightDark picks the polarity. Here lightDark accepts only
        /// "dark" and "light", so "equal" or "not_equal", which the other threshold wrappers
        /// accept, report ERR_INVALID_ENUM_NAME.
        /// </summary>
        public static void MvpBinaryThreshold(MvpObject image, out MvpObject region, MvpTuple method, MvpTuple lightDark, 
            out MvpTuple usedThreshold)
        {
            ESeparatemethodType subBegin1 = ESeparatemethodType.MVP_THR_MAX_SEPARABILITY;
            ESeparateLighType subBegin2 = ESeparateLighType.MVP_THR_LIGHT;

            string type = method;
            switch (type)
            {
                case "max_separability": subBegin1 = ESeparatemethodType.MVP_THR_MAX_SEPARABILITY; break;
                case "smooth_histo": subBegin1 = ESeparatemethodType.MVP_THR_SMOOTH_HISTO; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }

            string type2 = lightDark;
            switch (type2)
            {
                case "dark": subBegin2 = ESeparateLighType.MVP_THR_DARK; break;
                case "light": subBegin2 = ESeparateLighType.MVP_THR_LIGHT; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            // The threshold chosen by the image method comes back as an int and is wrapped into
            // the usedThreshold tuple.
            int value;
            region = (image as MvpImage).MvpBinaryThreshold(subBegin1, subBegin2, out value);
            usedThreshold = value;
        }

        /// <summary>
        /// Takes no options, so every choice is left to the image method.
        /// </summary>
        public static void MvpBinThreshold(MvpObject image, out MvpObject region)
        {
            region = (image as MvpImage).MvpBinThreshold();
        }

        /// <summary>
        /// In each arithmetic wrapper, image1 is the receiver and image2, cast to MvpImage, is its
        /// argument. mult and add are passed through unchanged as tuples.
        /// </summary>
        public static void MvpAbsDiffImage(MvpObject image1, MvpObject image2, out MvpObject imageAbsDiff, MvpTuple mult)
        {
            imageAbsDiff = (image1 as MvpImage).MvpAbsDiffImage(image2 as MvpImage, mult);
        }

        public static void MvpAbsImage(MvpObject image, out MvpObject imageAbs)
        {
            imageAbs = (image as MvpImage).MvpAbsImage();
        }

        public static void MvpAddImage(MvpObject image1, MvpObject image2, out MvpObject imageResult, MvpTuple mult,
            MvpTuple add)
        {
            imageResult = (image1 as MvpImage).MvpAddImage(image2 as MvpImage, mult, add);
        }

        public static void MvpDivImage(MvpObject image1, MvpObject image2, out MvpObject imageResult, MvpTuple mult, 
            MvpTuple add)
        {
            imageResult = (image1 as MvpImage).MvpDivImage(image2 as MvpImage, mult, add);
        }

        public static void MvpMultImage(MvpObject image1, MvpObject image2, out MvpObject imageResult, MvpTuple mult, 
            MvpTuple add)
        {
            imageResult = (image1 as MvpImage).MvpMultImage(image2 as MvpImage, mult, add);
        }

        public static void MvpSubImage(MvpObject image1, MvpObject image2, out MvpObject imageResult, MvpTuple mult, 
            MvpTuple add)
        {
            imageResult = (image1 as MvpImage).MvpSubImage(image2 as MvpImage, mult, add);
        }

        /// <summary>
        /// Accepts four filter names, with "x" and "y" selecting MVP_EDGE_X and MVP_EDGE_Y. An
        /// unknown name leaves the preset MVP_EDGE_SUM_SQRT if ErrorMessage returns. size passes
        /// through as a tuple.
        /// </summary>
        public static void MvpSobelAmp(MvpObject image, out MvpObject edgeAmplitude, MvpTuple filterType, MvpTuple size)
        {
            MvpEdgeType subBegin = MvpEdgeType.MVP_EDGE_SUM_SQRT;
            
            string type = filterType;
            switch (type)
            {
                case "sum_sqrt": subBegin = MvpEdgeType.MVP_EDGE_SUM_SQRT; break;
                case "sum_abs": subBegin = MvpEdgeType.MVP_EDGE_SUM_ABS; break;
                case "x": subBegin = MvpEdgeType.MVP_EDGE_X; break;
                case "y": subBegin = MvpEdgeType.MVP_EDGE_Y; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            edgeAmplitude = (image as MvpImage).MvpSobelAmp(subBegin, size);
        }

        public static void MvpPrewittAmp(MvpObject image, out MvpObject imageEdgeAmp)
        {
            imageEdgeAmp = (image as MvpImage).MvpPrewittAmp();
        }

        public static void MvpRobinsonAmp(MvpObject image, out MvpObject imageEdgeAmp)
        {
            imageEdgeAmp = (image as MvpImage).MvpRobinsonAmp();
        }

        /// <summary>
        /// The preset MVP_EDGE_SUM_SQRT is not among the three names this switch accepts. It
        /// reaches MvpRoberts only when the name is unrecognized and ErrorMessage returns.
        /// </summary>
        public static void MvpRoberts(MvpObject image, out MvpObject imageRoberts, MvpTuple filterType)
        {
            MvpEdgeType subBegin = MvpEdgeType.MVP_EDGE_SUM_SQRT;
            
            string type = filterType;
            switch (type)
            {
                case "roberts_max": subBegin = MvpEdgeType.MVP_EDGE_ROBERTS_MAX; break;
                case "gradient_max": subBegin = MvpEdgeType.MVP_EDGE_GRADIENT_MAX; break;
                case "gradient_sum": subBegin = MvpEdgeType.MVP_EDGE_GRADIENT_SUM; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageRoberts = (image as MvpImage).MvpRoberts(subBegin);
        }

        /// <summary>
        /// Unlike MvpSobelAmp, only "sum_abs" and "sum_sqrt" are accepted here; "x" or "y" report
        /// an invalid name.
        /// </summary>
        public static void MvpSobelDir(MvpObject image, out MvpObject edgeAmplitude, out MvpObject edgeDirection, 
            MvpTuple filterType, MvpTuple size)
        {
            MvpEdgeType subBegin = MvpEdgeType.MVP_EDGE_SUM_SQRT;
            
            string type = filterType;
            switch (type)
            {
                case "sum_abs": subBegin = MvpEdgeType.MVP_EDGE_SUM_ABS; break;
                case "sum_sqrt": subBegin = MvpEdgeType.MVP_EDGE_SUM_SQRT; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            // The direction result needs a typed local, because an out MvpObject cannot bind
            // directly to an out MvpImage parameter; it is assigned to edgeDirection afterwards.
            MvpImage directionImage;
            edgeAmplitude = (image as MvpImage).MvpSobelDir(out directionImage, subBegin, size);
            edgeDirection = directionImage;
        }

        /// <summary>
        /// mode "nms" or "inms" selects the suppression variant. imgAmp is the receiver and imgDir,
        /// cast to MvpImage, is its argument.
        /// </summary>
        public static void MvpNonmaxSuppressionDir(MvpObject imgAmp, MvpObject imgDir, out MvpObject imageResult, 
            MvpTuple mode)
        {
            EMvpEdgeCurbType subBegin = EMvpEdgeCurbType.MVP_EDGE_NONMAX_NMS;
            
            string type = mode;
            switch (type)
            {
                case "nms": subBegin = EMvpEdgeCurbType.MVP_EDGE_NONMAX_NMS; break;
                case "inms": subBegin = EMvpEdgeCurbType.MVP_EDGE_NONMAX_INMS; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageResult = (imgAmp as MvpImage).MvpNonmaxSuppressionDir(imgDir as MvpImage, subBegin);
        }

        public static void MvpEmphasize(MvpObject image, out MvpObject imageEmphasize, MvpTuple maskWidth, 
            MvpTuple maskHeight, MvpTuple factor)
        {
            imageEmphasize = (image as MvpImage).MvpEmphasize(maskWidth, maskHeight, factor);
        }

        public static void MvpEquHistoImage(MvpObject image, out MvpObject imageEquHisto)
        {
            imageEquHisto = (image as MvpImage).MvpEquHistoImage();
        }

        public static void MvpScaleImageMax(MvpObject image, out MvpObject imageScaleMax)
        {
            imageScaleMax = (image as MvpImage).MvpScaleImageMax();
        }

        /// <summary>
        /// Only "nearest_neighbor" and "bilinear" are accepted here, unlike the rotate and zoom
        /// wrappers, which also take "constant" and "bicubic".
        /// </summary>
        public static void MvpPolarTransImageInv(MvpObject polarImage, out MvpObject XYTransImage, MvpTuple row, 
            MvpTuple column, MvpTuple angleStart, MvpTuple angleEnd, MvpTuple radiusStart, MvpTuple radiusEnd,
            MvpTuple width, MvpTuple height, MvpTuple interpolation)
        {
            EMvpInterType subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST;

            string type = interpolation;
            switch (type)
            {
                case "nearest_neighbor": subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST; break;
                case "bilinear": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            // The two angles are converted from tuple to double before the call, while row,
            // column, radii, width and height stay tuples. angle2 holds the start and angle1 the
            // end, so the call still passes start before end.
            double angle2 = angleStart;
            double angle1 = angleEnd;
            XYTransImage = (polarImage as MvpImage).MvpPolarTransImageInv(row, column, angle2, angle1, 
                radiusStart, radiusEnd, width, height, subBegin);
        }

        /// <summary>
        /// Uses the same interpolation mapping and angle conversion as MvpPolarTransImageInv, but
        /// calls MvpPolarTransImageExt on the input image.
        /// </summary>
        public static void MvpPolarTransImageExt(MvpObject image, out MvpObject polarTransImage, MvpTuple row, 
            MvpTuple column, MvpTuple angleStart, MvpTuple angleEnd, MvpTuple radiusStart, MvpTuple radiusEnd,
            MvpTuple width, MvpTuple height, MvpTuple interpolation)
        {
            EMvpInterType subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST;

            string type = interpolation;
            switch (type)
            {
                case "nearest_neighbor": subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST; break;
                case "bilinear": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            double angle2 = angleStart;
            double angle1 = angleEnd;
            polarTransImage = (image as MvpImage).MvpPolarTransImageExt(row, column, angle2, angle1, 
                radiusStart, radiusEnd, width, height, subBegin);
        }

        /// <summary>
        /// Returns the counter reading without the division by 1000 that MvpCountSeconds applies.
        /// For the same reading the result is 1000 times larger, for example 2500.0 rather than
        /// 2.5.
        /// </summary>
        public static void MvpCountMilliSeconds(out double seconds)
        {
            seconds = 0.0;
            ToolInterfaceTool toolClass = new ToolInterfaceTool();
            toolClass.mvpCountSeconds(ref seconds);
        }

        /// <summary>
        /// Has the same body as MvpCountMilliSeconds, so both names return the undivided reading.
        /// </summary>
        public static void MvpCountMilliSecond(out double seconds)
        {
            seconds = 0.0;
            ToolInterfaceTool toolClass = new ToolInterfaceTool();
            toolClass.mvpCountSeconds(ref seconds);
        }

        /// <summary>
        /// The mapping crosses over: "row" selects MVP_MIRROR_VERTICAL and "column" selects
        /// MVP_MIRROR_HORIZONTAL, which is also the value kept for an unknown name if ErrorMessage
        /// returns.
        /// </summary>
        public static void MvpMirrorImage(MvpObject image, out MvpObject imageMirror, MvpTuple mode)
        {
            MvpMirrorDirection subBegin = MvpMirrorDirection.MVP_MIRROR_HORIZONTAL;
            
            string type = mode;
            switch (type)
            {
                case "row": subBegin = MvpMirrorDirection.MVP_MIRROR_VERTICAL; break;
                case "column": subBegin = MvpMirrorDirection.MVP_MIRROR_HORIZONTAL; break;
                case "diagonal": subBegin = MvpMirrorDirection.MVP_MIRROR_DIAGONAL; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageMirror = (image as MvpImage).MvpMirrorImage(subBegin);
        }

        /// <summary>
        /// "constant" and "bilinear" both map to MVP_INTERPOLATION_BILINEAR, so the two names
        /// select the same mode. An unknown name keeps nearest-neighbor if ErrorMessage returns.
        /// phi passes through as a tuple.
        /// </summary>
        public static void MvpRotateImage(MvpObject image, out MvpObject imageRotate, MvpTuple phi, MvpTuple interpolation)
        {
            EMvpInterType subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST;
            string type = interpolation;
            switch (type)
            {
                case "nearest_neighbor": subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST; break;
                case "constant": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;              
                case "bilinear": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;
                case "bicubic": subBegin = EMvpInterType.MVP_INTERPOLATION_BICUBIC; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageRotate = (image as MvpImage).MvpRotateImage(phi, subBegin);
        }

        /// <summary>
        /// Uses the same four-name interpolation mapping as MvpRotateImage; scaleWidth and
        /// scaleHeight pass through as tuples.
        /// </summary>
        public static void MvpZoomImageFactor(MvpObject image, out MvpObject imageZoomed, MvpTuple scaleWidth, 
            MvpTuple scaleHeight, MvpTuple interpolation)
        {
            EMvpInterType subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST;
            string type = interpolation;
            switch (type)
            {
                case "nearest_neighbor": subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST; break;
                case "constant": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;
                case "bilinear": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;
                case "bicubic": subBegin = EMvpInterType.MVP_INTERPOLATION_BICUBIC; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageZoomed = (image as MvpImage).MvpZoomImageFactor(scaleWidth, scaleHeight, subBegin);
        }

        /// <summary>
        /// Uses the same mapping again; width and height pass through as tuples in that order.
        /// </summary>
        public static void MvpZoomImageSize(MvpObject image, out MvpObject imageZoom, MvpTuple width, 
            MvpTuple height, MvpTuple interpolation)
        {
            EMvpInterType subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST;
            string type = interpolation;
            switch (type)
            {
                case "nearest_neighbor": subBegin = EMvpInterType.MVP_INTERPOLATION_NEAREST; break;
                case "constant": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;
                case "bilinear": subBegin = EMvpInterType.MVP_INTERPOLATION_BILINEAR; break;
                case "bicubic": subBegin = EMvpInterType.MVP_INTERPOLATION_BICUBIC; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageZoom = (image as MvpImage).MvpZoomImageSize(width, height, subBegin);
        }

        /// <summary>
        /// Parameters arrive as maskHeight then maskWidth, but the call passes maskWidth first. The
        /// dilation, erosion and opening rectangle wrappers below swap the order in the same way,
        /// so a change to either side must keep them in step.
        /// </summary>
        public static void MvpGrayClosingRect(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth)
        {
            imageClosing = (image as MvpImage).MvpGrayClosingRect(maskWidth, maskHeight);
        }

        /// <summary>
        /// Takes height then width and passes width then height, as in MvpGrayClosingRect.
        /// </summary>
        public static void MvpGrayDilationRect(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth)
        {
            imageClosing = (image as MvpImage).MvpGrayDilationRect(maskWidth, maskHeight);
        }
        
        /// <summary>
        /// Uses the same height/width swap on the call.
        /// </summary>
        public static void MvpGrayErosionRect(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth)
        {
            imageClosing = (image as MvpImage).MvpGrayErosionRect(maskWidth, maskHeight);
        }

        /// <summary>
        /// Uses the same height/width swap on the call.
        /// </summary>
        public static void MvpGrayOpeningRect(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth)
        {
            imageClosing = (image as MvpImage).MvpGrayOpeningRect(maskWidth, maskHeight);
        }

        /// <summary>
        /// mcolMaskType starts at default(EMvpMaskShape), the enum's zero value, rather than a
        /// named member, and that is what is passed on if the name is unrecognized and ErrorMessage
        /// returns. "rectangle" and "rhombus" are the accepted shapes, and the mask sizes are
        /// swapped on the call as in the rectangle wrappers.
        /// </summary>
        public static void MvpGrayClosingShape(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth, MvpTuple maskShape)
        {
            EMvpMaskShape mcolMaskType = default(EMvpMaskShape);

            string type = maskShape;
            switch (type)
            {
                case "rectangle": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RECTANGLE; break;
                case "rhombus": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RHOMBUS; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageClosing = (image as MvpImage).MvpGrayClosingShape(maskWidth, maskHeight, mcolMaskType);
        }

        /// <summary>
        /// The image is the receiver and regions, cast to MvpRegions, is the argument. The two
        /// coordinate arrays come back through out parameters and are wrapped into the row and
        /// column tuples.
        /// </summary>
        public static void MvpAreaCenterGray(MvpObject regions, MvpObject image, out MvpTuple area, 
            out MvpTuple row, out MvpTuple column)
        {
            double[] rowp;
            double[] colomn;
            uint[] uintArea = (image as MvpImage).MvpAreaCenterGray(regions as MvpRegions, out rowp, out colomn);
            // Areas arrive as uint and are converted element by element with Convert.ToInt32,
            // which throws OverflowException for any value above int.MaxValue, for example
            // 3000000000.
            int[] intArea = Array.ConvertAll(uintArea, Convert.ToInt32);
            area = intArea;
            row = rowp;
            column = colomn;
        }

        /// <summary>
        /// The label image is the receiver; the regions it returns become the output.
        /// </summary>
        public static void MvpLabelToRegion(MvpObject labelImage, out MvpObject regions)
        {
            regions = (labelImage as MvpImage).MvpLabelToRegion();
        }

        /// <summary>
        /// Uses the same shape mapping, zero-value fallback and height/width swap as
        /// MvpGrayClosingShape, but calls the opening method.
        /// </summary>
        public static void MvpGrayOpeningShape(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth, MvpTuple maskShape)
        {
            EMvpMaskShape mcolMaskType = default(EMvpMaskShape);
            string type = maskShape;
            switch (type)
            {
                case "rectangle": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RECTANGLE; break;
                case "rhombus": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RHOMBUS; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageClosing = (image as MvpImage).MvpGrayOpeningShape(maskWidth, maskHeight, mcolMaskType);
        }

        /// <summary>
        /// Uses the same shape mapping and swap, but calls the erosion method.
        /// </summary>
        public static void MvpGrayErosionShape(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth, MvpTuple maskShape)
        {
            EMvpMaskShape mcolMaskType = default(EMvpMaskShape);

            string type = maskShape;
            switch (type)
            {
                case "rectangle": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RECTANGLE; break;
                case "rhombus": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RHOMBUS; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageClosing = (image as MvpImage).MvpGrayErosionShape(maskWidth, maskHeight, mcolMaskType);
        }

        /// <summary>
        /// Uses the same shape mapping and swap, but calls the dilation method.
        /// </summary>
        public static void MvpGrayDilationShape(MvpObject image, out MvpObject imageClosing, MvpTuple maskHeight, 
            MvpTuple maskWidth, MvpTuple maskShape)
        {
            EMvpMaskShape mcolMaskType = default(EMvpMaskShape);
            string type = maskShape;
            switch (type)
            {
                case "rectangle": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RECTANGLE; break;
                case "rhombus": mcolMaskType = EMvpMaskShape.MVP_MASK_TYPE_RHOMBUS; break;
                default: MvpAPI.ErrorMessage(ZalveviaMessageType.ERR_INVALID_ENUM_NAME); break;
            }
            imageClosing = (image as MvpImage).MvpGrayDilationShape(maskWidth, maskHeight, mcolMaskType);
        }

        /// <summary>
        /// ra is the image method's return value, while rb and phi arrive through out arrays and
        /// are cast explicitly to tuples.
        /// </summary>
        public static void MvpEllipticAxisGray(MvpObject regions, MvpObject image, out MvpTuple ra, out MvpTuple rb, 
            out MvpTuple phi)
        {
            double[] oRb;
            double[] oPhi;
            ra = (image as MvpImage).MvpEllipticAxisGray(regions as MvpRegions, out oRb, out oPhi);
            rb = (MvpTuple)oRb;
            phi = (MvpTuple)oPhi;
        }

        /// <summary>
        /// percent is passed through as a tuple. min, max and range arrive as three separate double
        /// arrays, each cast to its own output tuple.
        /// </summary>
        public static void MvpMinMaxGray(MvpObject regions, MvpObject image, MvpTuple percent, out MvpTuple min, 
            out MvpTuple max, out MvpTuple range)
        {
            double[] oMin;
            double[] oMax;
            double[] oRange;
            (image as MvpImage).MvpMinMaxGray(regions as MvpRegions, percent, out oMin, out oMax, out oRange);
            min = (MvpTuple)oMin;
            max = (MvpTuple)oMax;
            range = (MvpTuple)oRange;
        }
        
        /// <summary>
        /// entropy is taken from the return value, while anisotropy comes back through an out
        /// array.
        /// </summary>
        public static void MvpEntropyGray(MvpObject regions, MvpObject image, out MvpTuple entropy, 
            out MvpTuple anisotropy)
        {
            double[] oAnisotropy;
            entropy = (image as MvpImage).MvpEntropyGray(regions as MvpRegions, out oAnisotropy);
            anisotropy = (MvpTuple)oAnisotropy;
        }

        /// <summary>
        /// One call fills five arrays, and each is assigned to the out tuple in the same position,
        /// so MRowM feeds MRow and meanM feeds mean.
        /// </summary>
        public static void MvpMomentsGrayPlane(MvpObject regions, MvpObject image, out MvpTuple MRow, 
            out MvpTuple MCol, out MvpTuple alpha, out MvpTuple beta, out MvpTuple mean)
        {
            double[] MRowM;
            double[] MColM;
            double[] alphaM;
            double[] betaM;
            double[] meanM;
            (image as MvpImage).MvpMomentsGrayPlane(regions as MvpRegions, out MRowM, out MColM, out alphaM, 
                out betaM, out meanM);
            MRow = MRowM;
            MCol = MColM;
            alpha = alphaM;
            beta = betaM;
            mean = meanM;
        }

        /// <summary>
        /// The image method's result is cast straight to a tuple, with regions cast to MvpRegions
        /// as its argument.
        /// </summary>
        public static void MvpPlaneDeviation(MvpObject regions, MvpObject image, out MvpTuple deviation)
        {
            deviation = (MvpTuple)(image as MvpImage).MvpPlaneDeviation(regions as MvpRegions);
        }
    }
}
