/*
 * Declares entry points of two unmanaged libraries as static extern methods, so managed code calls
 * native image routines directly and the class keeps no state beyond the two library names. Images
 * cross the boundary as MvpImageStruct and related structs passed by ref, which lets the native
 * side read and fill them in place. Scalar results come back through ref or out parameters.
 * Variable-length data travels either as IntPtr buffers or as a ref to the first element of a
 * caller's array. Every method returns an int, and native handles obtained from one call are
 * passed on to later ones, as with the colour lookup table that is created, applied and cleared
 * below.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.ToolInterface
{
    /// <summary>
    /// Has no instance members, so it is used only through its static methods. Members marked
    /// static internal are reachable only from this assembly, while the public ones are open to any
    /// caller.
    /// </summary>
    public class ToolInterfaceApi
    {
        /// <summary>
        /// Library name for every import except mvsGetSystem. The runtime resolves it to a platform
        /// library file the first time a method bound to it is called, so a missing file shows up
        /// as DllNotFoundException at that call, not when the class loads.
        /// </summary>
        private const string dllName = "ZalveviaAlgorithm64";
        /// <summary>
        /// Used only by mvsGetSystem, while mvpSetSystem is bound to dllName, so writing and
        /// reading a system setting go through two different libraries, and both files must be
        /// loadable.
        /// </summary>
        private const string dllName1 = "MvsSupport64";

        /// <summary>
        /// All three images go by ref, so the signature alone doesn't show which are read and which
        /// are written; the native side may update any of them.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpAppendChannel")]
        public static extern int mvpAppendChannel(ref Common.Params.MvpImageStruct multiChannelImage, ref Common.Params.MvpImageStruct image, ref Common.Params.MvpImageStruct imageExtended);


        /// <summary>
        /// The struct is passed by ref and filled in place, so the caller keeps using the same
        /// variable after the call.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCreateEmptyImage")]
        public static extern int mvpCreateEmptyImage(ref Common.Params.MvpImageStruct img);

        /// <summary>
        /// type and pixelFormat are raw ints with no managed enum, so the compiler can't catch a
        /// swapped or out-of-range value; the same holds for every int option in this class.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetDomainImage")]
        public static extern int mvpGetDomainImage(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, int type, int pixelFormat);

        /// <summary>
        /// No CharSet is set, so fileName is marshaled with the DllImport default, ANSI; characters
        /// outside the current code page may not reach the native side intact.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpReadImage")]
        public static extern int mvpReadImage(string fileName, ref Common.Params.MvpImageStruct img);
        /// <summary>
        /// Has the same signature as mvpGrayToBgrPlanar, so picking the wrong one of the pair
        /// compiles without warning.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGrayToBgr")]
        public static extern int mvpGrayToBgr(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst);
        /// <summary>
        /// Declared static internal, so only code in this assembly can call it.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpBgrToRgb")]
        static internal extern int mvpBgrToRgb(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst);

        /// <summary>
        /// The rectangle goes by ref as an address, but the colour goes by value, so native code
        /// receives a copy of the MvpColor fields; the other drawing calls use the same split.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDrawRectangle")]
        public static extern int mvpDrawRectangle(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpRect rect, Params.MvpColor color, int thickness, int lineType, int shift);


        /// <summary>
        /// Takes only a name and flags; mvpDispImage and mvpClearWindow also take only a name, so
        /// on the managed side that string is the sole link between these calls.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCreateWindow")]
        public static extern int mvpCreateWindow(string name, int flags);
        [DllImport(dllName, EntryPoint = "mvpDispImage")]
        public static extern int mvpDispImage(string name, ref Common.Params.MvpImageStruct imgSrc);
        [DllImport(dllName, EntryPoint = "mvpWaitSeconds")]
        public static extern int mvpWaitSeconds(int delay);

        [DllImport(dllName, EntryPoint = "mvpClearWindow")]
        public static extern int mvpClearWindow(string name);

        /// <summary>
        /// Takes the struct by ref so the native side can change its fields. Any copy of the struct
        /// made before the call is a separate value and keeps the old field values.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpReleaseImage")]
        public static extern int mvpReleaseImage(ref Common.Params.MvpImageStruct img);

        /// <summary>
        /// Arguments run height, width, data type, channel count, with height before width, unlike
        /// mvpGenImageInterleaved, which takes srcWidth before srcHeight.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCreateImage")]
        public static extern int mvpCreateImage(ref Common.Params.MvpImageStruct img,
                                                     int height,
                                                     int width,
                                                     int imgDataType,
                                                     int imgChannel);

        /// <summary>
        /// Same signature as mvpCreateImage, so only the entry point tells the two apart.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCreateImagePlanar")]
        public static extern int mvpCreateImagePlanar(ref Common.Params.MvpImageStruct img,
                                                     int height,
                                                     int width,
                                                     int imgDataType,
                                                     int imgChannel);

        /// <summary>
        /// Source first, then three destinations; mvpCompose3 and mvpCompose3Planar take the
        /// reverse order, three images followed by imgDst.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDecompose3")]
        public static extern int mvpDecompose3(ref Common.Params.MvpImageStruct imgSrc,
                                               ref Common.Params.MvpImageStruct img1,
                                               ref Common.Params.MvpImageStruct img2,
                                               ref Common.Params.MvpImageStruct img3);

        /// <summary>
        /// Identical signature to mvpCompose3, so the compiler can't catch a mix-up between them.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCompose3Planar")]
        public static extern int mvpCompose3Planar(ref Common.Params.MvpImageStruct img1,
                                                   ref Common.Params.MvpImageStruct img2,
                                                   ref Common.Params.MvpImageStruct img3,
                                                   ref Common.Params.MvpImageStruct imgDst);

        [DllImport(dllName, EntryPoint = "mvpCompose3")]
        public static extern int mvpCompose3(ref Common.Params.MvpImageStruct img1,
                                             ref Common.Params.MvpImageStruct img2,
                                             ref Common.Params.MvpImageStruct img3,
                                             ref Common.Params.MvpImageStruct imgDst);

        /// <summary>
        /// The three channel pointers are raw IntPtr in red, green, blue order. If they come from
        /// managed arrays, those arrays must stay pinned with GCHandle or fixed for the whole call,
        /// because the garbage collector doesn't track an IntPtr.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenImage3Planar")]
        public static extern int mvpGenImage3Planar(ref Common.Params.MvpImageStruct imgDst,
                                                    int imgDataType,
                                                    int height,
                                                    int width,
                                                    IntPtr pixelPointerRed,
                                                    IntPtr pixelPointerGreen,
                                                    IntPtr pixelPointerBlue);

        /// <summary>
        /// Same signature as mvpReadImage, so only the entry point differs; fileName is
        /// ANSI-marshaled there too.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpReadImagePlanar")]
        public static extern int mvpReadImagePlanar(string fileName,
                                                    ref Common.Params.MvpImageStruct img);

        /// <summary>
        /// Source size comes as srcWidth then srcHeight, and destination size as dstWidth then
        /// dstHeight, width first in both, while startRow comes before startColumn. Swapping any
        /// adjacent pair of these ints still compiles, so check call sites against this order.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenImageInterleavedPlanar")]
        public static extern int mvpGenImageInterleavedPlanar(ref Common.Params.MvpImageStruct imgDst,
                                                              IntPtr pixelPointer,
                                                              int srcType,
                                                              int srcDataType,
                                                              int srcWidth,
                                                              int srcHeight,
                                                              int alignment,
                                                              int dstDataType,
                                                              int dstWidth,
                                                              int dstHeight,
                                                              int startRow,
                                                              int startColumn,
                                                              int bitsPerChannel,
                                                              int bitShift);

        [DllImport(dllName, EntryPoint = "mvpGrayToBgrPlanar")]
        public static extern int mvpGrayToBgrPlanar(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst);

        /// <summary>
        /// Takes one pixel pointer where mvpGenImage3 takes three. Height precedes width, and the
        /// buffer must stay valid and pinned while the call runs.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenImage1")]
        public static extern int mvpGenImage1(ref Common.Params.MvpImageStruct imgSrc,
                                                     int imgDataType,
                                                     int height,
                                                     int width,
                                                     IntPtr pixelPointer);

        /// <summary>
        /// Same argument order as mvpGenImage3Planar: data type, height, width, then red, green and
        /// blue pointers.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenImage3")]
        public static extern int mvpGenImage3(ref Common.Params.MvpImageStruct imgDst,
                                              int imgDataType,
                                              int height,
                                              int width,
                                              IntPtr pixelPointerRed, IntPtr pixelPointerGreen, IntPtr pixelPointerBlue);

        /// <summary>
        /// Same fourteen-parameter layout as mvpGenImageInterleavedPlanar; only the entry point
        /// differs.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenImageInterleaved")]
        public static extern int mvpGenImageInterleaved(ref Common.Params.MvpImageStruct imgDst,
                                                              IntPtr pixelPointer,
                                                              int srcType,
                                                              int srcDataType,
                                                              int srcWidth,
                                                              int srcHeight,
                                                              int alignment,
                                                              int dstDataType,
                                                              int dstWidth,
                                                              int dstHeight,
                                                              int startRow,
                                                              int startColumn,
                                                              int bitsPerChannel,
                                                              int bitShift);

        /// <summary>
        /// Writes height then width into the two ref ints. mvpGetImagePointer1 reports width before
        /// height, so results from the two must not be mixed up by position.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetImageSize")]
        public static extern int mvpGetImageSize(ref Common.Params.MvpImageStruct img, ref int height, ref int width);

        /// <summary>
        /// Both points go by ref and the colour by value; thickness, lineType and shift are
        /// forwarded unchanged.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDrawLine")]
        public static extern int mvpDrawLine(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpPoint pt1, ref Common.Params.MvpPoint pt2, Params.MvpColor color, int thickness, int lineType, int shift);


        /// <summary>
        /// text is marshaled as an ANSI string into a temporary native buffer that exists only for
        /// the duration of the call.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDrawText")]
        public static extern int mvpDrawText(ref Common.Params.MvpImageStruct imgSrc, string text, ref Common.Params.MvpPoint origin, int fontFace, double fontScale, Params.MvpColor color, int thickness, int lineType, int bottomLeftOrigin);

        /// <summary>
        /// Takes fontSize and no thickness, line type or origin flag, unlike mvpDrawText, whose
        /// size parameter is fontScale.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDrawTextAlpha")]
        public static extern int mvpDrawTextAlpha(ref Common.Params.MvpImageStruct imgSrc, string text, ref Common.Params.MvpPoint origin, int fontFace, double fontSize, Params.MvpColor color);

        [DllImport(dllName, EntryPoint = "mvpDrawCircle")]
        public static extern int mvpDrawCircle(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpPoint center, int radius, Params.MvpColor color, int thickness, int lineType, int shift);

        /// <summary>
        /// Position comes as row then col, and size as height then width, followed by the
        /// destination.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCropPart")]
        public static extern int mvpCropPart(ref Common.Params.MvpImageStruct imgSrc, int row, int col, int height, int width, ref Common.Params.MvpImageStruct imgDst);

        /// <summary>
        /// Takes a region struct from the Region namespace, while mvpCropDomainEx takes no region
        /// and works from imgSrc alone.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCropDomain")]
        public static extern int mvpCropDomain(ref Common.Params.MvpImageStruct imgSrc, ref Region.Params.MvpRegionStruct region, ref Common.Params.MvpImageStruct imgDst);

        [DllImport(dllName, EntryPoint = "mvpCropDomainEx")]
        public static extern int mvpCropDomainEx(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst);

        /// <summary>
        /// channel is a plain int index, and nothing on the managed side checks it against
        /// mvpCountChannels.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpAccessChannel")]
        public static extern int mvpAccessChannel(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, int channel);

        [DllImport(dllName, EntryPoint = "mvpConvertImageDataType")]
        public static extern int mvpConvertImageDataType(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, int dataType);

        [DllImport(dllName, EntryPoint = "mvpCopyImage")]
        public static extern int mvpCopyImage(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst);

        /// <summary>
        /// Reads one pixel at (row, column) into grayval. For many points, mvpGetGrayValN takes
        /// whole buffers in a single native call.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetGrayVal")]
        public static extern int mvpGetGrayVal(ref Common.Params.MvpImageStruct imgSrc, int row, int column, ref int grayval);

        /// <summary>
        /// row and column are unmanaged buffers of nPts entries each. The result arrives as an
        /// address in grayval, so the caller must read it through Marshal rather than as a managed
        /// array.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetGrayValN")]
        public static extern int mvpGetGrayValN(ref Common.Params.MvpImageStruct imgSrc, IntPtr row, IntPtr column, int nPts, ref IntPtr grayval);

        /// <summary>
        /// Takes three destination image structs followed by the same raw-buffer layout parameters
        /// as mvpGenImageInterleaved, in the same order.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenRGBImageInterleaved")]
        public static extern int mvpGenRGBImageInterleaved(ref Common.Params.MvpImageStruct imgR,
                                                  ref Common.Params.MvpImageStruct imgG,
                                                  ref Common.Params.MvpImageStruct imgB,
                                                  IntPtr pixelPointer,
                                                  int srcType,
                                                  int srcDataType,
                                                  int srcWidth,
                                                  int srcHeight,
                                                  int alignment,
                                                  int dstDataType,
                                                  int dstWidth,
                                                  int dstHeight,
                                                  int startRow,
                                                  int startColumn,
                                                  int bitsPerChannel,
                                                  int bitShift);


        /// <summary>
        /// imgPointer receives an address in native memory, not a managed array. Reading it needs
        /// Marshal.Copy, sized from the dataType, width and height written alongside, which come
        /// width first.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetImagePointer1")]
        public static extern int mvpGetImagePointer1(ref Common.Params.MvpImageStruct imgSrc, ref IntPtr imgPointer, ref int dataType, ref int width, ref int height);

        /// <summary>
        /// The three channel pointers come back in red, green, blue order, followed by data type,
        /// width and height.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetImagePointer3")]
        public static extern int mvpGetImagePointer3(ref Common.Params.MvpImageStruct imgSrc, ref IntPtr imgPointerRed, ref IntPtr imgPointerGreen, ref IntPtr imgPointerBlue, ref int dataType, ref int width, ref int height);

        /// <summary>
        /// Both arrays are pinned and passed as pointers. SizeConst = 256 declares their expected
        /// length, so each should be allocated with 256 entries before the call.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGrayHisto")]
        public static extern int mvpGrayHisto(ref Common.Params.MvpImageStruct imgSrc,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] int[] absoluteHisto,
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 256)] float[] relativeHisto);

        [DllImport(dllName, EntryPoint = "mvpIntensity")]
        public static extern int mvpIntensity(ref Common.Params.MvpImageStruct imgSrc, ref float meanVal, ref float deviationVal);

        /// <summary>
        /// static internal. All three results come back as IntPtr addresses rather than values, so
        /// each must be read through Marshal.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpMinMaxGary")]
        static internal extern int mvpMinMaxGary(ref Common.Params.MvpImageStruct imgSrc, int percent, ref IntPtr minVal, ref IntPtr maxVal, ref IntPtr range);

        [DllImport(dllName, EntryPoint = "mvpBgrToGray")]
        public static extern int mvpBgrToGray(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst);

        /// <summary>
        /// Writes to three separate destination images, imgH, imgS and imgV in that order, instead
        /// of one multi-channel result.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpBgrToHsv")]
        public static extern int mvpBgrToHsv(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgH, ref Common.Params.MvpImageStruct imgS, ref Common.Params.MvpImageStruct imgV);

        /// <summary>
        /// Three source images in R, G, B order come first, then three destinations. mvpTransToRgb
        /// mirrors this layout, with the three colour-space images as inputs and R, G, B as
        /// outputs.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpTransFromRgb")]
        public static extern int mvpTransFromRgb(ref Common.Params.MvpImageStruct imgR,
                                                 ref Common.Params.MvpImageStruct imgG,
                                                 ref Common.Params.MvpImageStruct imgB,
                                                 ref Common.Params.MvpImageStruct imgDst1,
                                                 ref Common.Params.MvpImageStruct imgDst2,
                                                 ref Common.Params.MvpImageStruct imgDst3,
                                                 int colorSpace);

        [DllImport(dllName, EntryPoint = "mvpTransToRgb")]
        public static extern int mvpTransToRgb(ref Common.Params.MvpImageStruct imgSrc1,
                                               ref Common.Params.MvpImageStruct imgSrc2,
                                               ref Common.Params.MvpImageStruct imgSrc3,
                                               ref Common.Params.MvpImageStruct imgR,
                                               ref Common.Params.MvpImageStruct imgG,
                                               ref Common.Params.MvpImageStruct imgB,
                                               int colorSpace);

        /// <summary>
        /// isEqual is an int written by native code, not a bool, so the caller compares it against
        /// an int.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpTestEqualImage")]
        public static extern int mvpTestEqualImage(ref Common.Params.MvpImageStruct imgSrc1, ref Common.Params.MvpImageStruct imgSrc2, ref int isEqual);

        [DllImport(dllName, EntryPoint = "mvpWriteImage")]
        public static extern int mvpWriteImage(string fileName, ref Common.Params.MvpImageStruct img);

        /// <summary>
        /// Writes a native handle into colorTransLUTHandle. That handle is then passed by value to
        /// mvpApplyColorTransLut and by ref to mvpClearColorTransLut.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCreateColorTransLut")]
        public static extern int mvpCreateColorTransLut(int colorSpace, int transDirection, int numBits, ref IntPtr colorTransLUTHandle);

        /// <summary>
        /// Takes the handle by value, so it can't change the caller's variable; sources and
        /// destinations follow the same three-and-three order as mvpTransFromRgb.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpApplyColorTransLut")]
        public static extern int mvpApplyColorTransLut(ref Common.Params.MvpImageStruct imgSrc1, ref Common.Params.MvpImageStruct imgSrc2, ref Common.Params.MvpImageStruct imgSrc3,
                                                       ref Common.Params.MvpImageStruct imgDst1, ref Common.Params.MvpImageStruct imgDst2, ref Common.Params.MvpImageStruct imgDst3,
                                                       IntPtr colorTransLUTHandle);

        /// <summary>
        /// By ref, so native code can overwrite the caller's handle variable; other copies of the
        /// same IntPtr keep whatever address they held.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpClearColorTransLut")]
        public static extern int mvpClearColorTransLut(ref IntPtr colorTransLUTHandle);

        /// <summary>
        /// Same argument order as mvpCreateImage, with pixelFormat added at the end.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCreateImageEx")]
        public static extern int mvpCreateImageEx(ref Common.Params.MvpImageStruct img, int height, int width, int imgDataType, int imgChannel, int pixelFormat);

        /// <summary>
        /// The roi goes by ref, and the score double is written back through ref.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpSharpnessRect")]
        public static extern int mvpSharpnessRect(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpRect roi, ref double score);


        /// <summary>
        /// The only import that sets CallingConvention explicitly, to Cdecl; every other import
        /// uses the DllImport default, Winapi.
        /// </summary>
        [DllImport(dllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "mvpClearAllWindow")]
        public static extern int mvpClearAllWindow();

        /// <summary>
        /// No image is passed, so this call only measures. Results go into _baseLine and size, with
        /// text ANSI-marshaled.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetTextRectSize")]
        public static extern int mvpGetTextRectSize(string text, int fontFace, double fontScale, int thickness, ref int _baseLine, ref Common.Params.MvpSize size);

        /// <summary>
        /// Same argument order as mvpDrawLine, with a trailing tipLength double.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDrawArrow")]
        public static extern int mvpDrawArrow(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpPoint pt1, ref Common.Params.MvpPoint pt2, 
            Params.MvpColor color, int thickness, int lineType, int shift, double tipLength);
            
        /// <summary>
        /// Takes an int code and writes a native address into errInfo, which the caller must read
        /// through Marshal.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetErrorInfo")]
        public static extern int mvpGetErrorInfo(int errCode, ref IntPtr errInfo);

        [DllImport(dllName, EntryPoint = "mvpCountChannels")]
        public static extern int mvpCountChannels(ref Common.Params.MvpImageStruct imgSrc, ref int channels);


        [DllImport(dllName, EntryPoint = "mvpCountSeconds")]
        public static extern int mvpCountSeconds(ref double milliSeconds);

        /// <summary>
        /// out int flag means the caller doesn't need to initialise it before the call.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpJudgeImageInfo")]
        public static extern int mvpJudgeImageInfo(ref Common.Params.MvpImageStruct imgSrc, out int flag, int domain, int type, int pixelFormat);


        [DllImport(dllName, EntryPoint = "mvpGetImageTypeInternal")]
        public static extern int mvpGetImageTypeInternal(ref Common.Params.MvpImageStruct imgSrc, out int type);

        [DllImport(dllName, EntryPoint = "mvpConvertImagePixelFormat")]
        public static extern int mvpConvertImagePixelFormat(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, int pixelFormat);

        [DllImport(dllName, EntryPoint = "mvpGetImagePixelFormat")]
        public static extern int mvpGetImagePixelFormat(ref Common.Params.MvpImageStruct imgSrc, out int pixelFormat);
        
        /// <summary>
        /// The setting is passed by value here through dllName. Its read counterpart, mvsGetSystem,
        /// is bound to dllName1.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpSetSystem")]
        public static extern int mvpSetSystem(int sysFeature, int sysParam);

        /// <summary>
        /// out lets the caller pass an uninitialised int; this is the only import bound to
        /// dllName1.
        /// </summary>
        [DllImport(dllName1, EntryPoint = "mvsGetSystem")]
        public static extern int mvsGetSystem(int sysFeature, out int sysParam);

        /// <summary>
        /// Two source images and one destination, all passed by ref.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCoverImageInternal")]
        public static extern int mvpCoverImageInternal(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgSrc2, ref Common.Params.MvpImageStruct imgDst);

        [DllImport(dllName, EntryPoint = "mvpGammaImage")]
        public static extern int mvpGammaImage(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, double gamma, double offset, double threshold, double maxGray, int encode);

        /// <summary>
        /// ref double passes an address, so ref sigmas[0] exposes the array from that element
        /// onward, and sigmaNum gives native code the count; for example, sigmaNum = 2 covers
        /// sigmas[0] and sigmas[1].
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpDerivateGauss")]
        public static extern int mvpDerivateGauss(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, int sigmaNum, ref double sigma, int component);

        /// <summary>
        /// Mask size is given as width then height, the reverse of the height-then-width order used
        /// by the create calls.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpIlluminate")]
        public static extern int mvpIlluminate(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, int maskWidth, int maskHeight, float factor);

        /// <summary>
        /// width comes before height here as well.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpEntropyImage")]
        public static extern int mvpEntropyImage(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imgDst, int width, int height);

        [DllImport(dllName, EntryPoint = "mvpCoocFeatureMatrix")]
        public static extern int mvpCoocFeatureMatrix(ref Common.Params.MvpImageStruct imgSrc, ref float energy, ref float correlation, ref float homogeneity, ref float contrast);

        [DllImport(dllName, EntryPoint = "mvpLaplaceOfGauss")]
        public static extern int mvpLaplaceOfGauss(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imageLaplace, double sigma);

        /// <summary>
        /// lut is a ref to the first byte, the same pattern as sigma above, and lutNum gives the
        /// count.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpLutTrans")]
        public static extern int mvpLutTrans(ref Common.Params.MvpImageStruct imgSrc, ref Common.Params.MvpImageStruct imageResult, int lutNum, ref byte lut);

        /// <summary>
        /// imgSrcArrayPtr is a block the caller builds in unmanaged memory, for example num times
        /// Marshal.SizeOf of MvpImageStruct bytes from Marshal.AllocHGlobal. Each offset and corner
        /// ref int can also take the first element of an int array, and width precedes height at
        /// the end.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpTileImageOffset")]
        public static extern int mvpTileImageOffset(IntPtr imgSrcArrayPtr, int num, ref Common.Params.MvpImageStruct imgDst, ref int offsetRow, ref int offsetCol, ref int row1, ref int col1, ref int row2, ref int col2, int width, int height);


        [DllImport(dllName, EntryPoint = "mvpGenCoocMatrix")]
        public static extern int mvpGenCoocMatrix(ref Common.Params.MvpImageStruct imgSrc, ref Region.Params.MvpRegionStruct mvpRegion, ref Common.Params.MvpImageStruct matrix, int ldGray, int deviationVal);

        /// <summary>
        /// The four texture results come back through out floats, so none needs initialising.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpCoocFeatureImage")]
        public static extern int mvpCoocFeatureImage(ref Common.Params.MvpImageStruct imgSrc, ref Region.Params.MvpRegionStruct mvpRegion, int ldGray, int deviationVal, out float energy, out float correlation, out float homogeneity, out float contrast);
        /// <summary>
        /// Input points go as a ref to the first double, with ptsNum as the count. The smoothed
        /// result comes back as a native address in smoothPts.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpSmooth1dGauss")]
        public static extern int mvpSmooth1dGauss(ref double pts, int ptsNum, double sigma, ref IntPtr smoothPts);


        /// <summary>
        /// genParamName and genParamValue are parallel arrays passed as refs to their first
        /// elements, and both share the count genParamLength.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpLocalThreshold")]
        public static extern int mvpLocalThreshold(ref Common.Params.MvpImageStruct imgSrc, ref Region.Params.MvpRegionStruct regDst, int method, int lightOrDark,
            ref int genParamName, ref double genParamValue, int genParamLength);

        /// <summary>
        /// Fills a contour struct from an edge struct, both by ref, with types taken from the
        /// ShapeMatching and MvpContour namespaces.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGenContourAlignPatternEdgeXld")]
        public static extern int mvpGenContourAlignPatternEdgeXld(ref ShapeMatching.Params.MvpAlignPatternEdge edge, ref MvpContour.Params.MvpContourStruct contourStruct);

        [DllImport(dllName, EntryPoint = "mvpLinesGauss")]
        public static extern int mvpLinesGauss(ref Common.Params.MvpImageStruct imgSrc, ref MvpContour.Params.MvpContourStruct lins, double sigma, double low, double high, int lightDark, int extractWidth, int lineModel, int completeJunctions);

        /// <summary>
        /// Row, column and value buffers must stay valid for the call. intnPts counts positions and
        /// grayvalNum counts values, and the two are given separately.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpSetGrayval")]
        public static extern int mvpSetGrayval(ref Common.Params.MvpImageStruct imgSrc, IntPtr row, IntPtr column, int intnPts, IntPtr grayval, int grayvalNum);

        /// <summary>
        /// This overload and the one above share the native entry point mvpSetGrayval. The IntPtr
        /// form passes arrays of rows, columns and values. This form passes one row, column and
        /// value by reference, as arrays of one, so intnPts and grayvalNum are 1.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpSetGrayval")]
        public static extern int mvpSetGrayval(ref Common.Params.MvpImageStruct imgSrc, ref int row, ref int column, int intnPts, ref int grayval, int grayvalNum);

        /// <summary>
        /// static internal; works with MvpImagesStruct, the plural struct, rather than
        /// MvpImageStruct.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpReadImageArrPlanar")]
        static internal extern int mvpReadImageArrPlanar(string fileName, ref Common.Params.MvpImagesStruct img);

        [DllImport(dllName, EntryPoint = "mvpReadImageArr")]
        static internal extern int mvpReadImageArr(string fileName, ref Common.Params.MvpImagesStruct img);

        [DllImport(dllName, EntryPoint = "mvpWriteImageArr")]
        static internal extern int mvpWriteImageArr(string fileName, ref Common.Params.MvpImagesStruct img);

        /// <summary>
        /// imgSrcsPtr addresses picNum image structs in unmanaged memory, laid out the same way as
        /// for mvpTileImageOffset.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpTileImages")]
        static internal extern int mvpTileImages(IntPtr imgSrcsPtr, int picNum, ref Common.Params.MvpImageStruct imgDst, int numColumns, int tileOrder);

        /// <summary>
        /// static internal. Apar and Cpar go as ints, and the result comes back as an address in
        /// entropy.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpFuzzyEntropy")]
        static internal extern int mvpFuzzyEntropy(ref Region.Params.MvpRegionStruct region, ref Common.Params.MvpImageStruct image, int Apar, int Cpar, ref IntPtr entropy);

        [DllImport(dllName, EntryPoint = "mvpExpImage")]
        static internal extern int mvpExpImage(ref Common.Params.MvpImageStruct img, ref Common.Params.MvpImageStruct image, double baseVal);

        [DllImport(dllName, EntryPoint = "mvpTextureLaws")]
        static internal extern int mvpTextureLaws(ref Common.Params.MvpImageStruct img, ref Common.Params.MvpImageStruct image, int filterTypesC, int filterTypesR, int shift, int filterSize);

        /// <summary>
        /// Two arrays go by ref to their first elements: pts with ptsNum entries and X with
        /// coordNum entries. The result address is written into yPtr.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpGetYValueFunct1d")]
        static internal extern int mvpGetYValueFunct1d(ref double pts, int ptsNum, double equidistance, double xStart, ref double X, int coordNum, int border, ref IntPtr yPtr);


        /// <summary>
        /// Takes tuple by value, so unlike mvpClearColorTransLut it can't reset the caller's
        /// IntPtr, and that variable still holds the same address after the call.
        /// </summary>
        [DllImport(dllName, EntryPoint = "mvpClearTuple")]
        public static extern int mvpClearTuple(IntPtr tuple);

    }
}
