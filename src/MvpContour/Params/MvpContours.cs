/*
 * Wraps a native collection of contours, held as a count, a raw pointer and a six-int reserved
 * block, and exposes the native contour operations as instance methods. Most methods follow one
 * path. They allocate empty float or int arrays, pass them with this object to the per-instance
 * tool, widen the returned floats to double, and then hand the status code to MvpAPI.ErrorMessage.
 * Methods that produce a new set start from an empty MvpContours and return it, while the Gen and
 * Read methods fill this object itself. GetMvpContourStruct and Update translate between the
 * fields and the MvpContourStruct that native calls take, and Dispose or the finalizer clears the
 * native data while a pointer is held.
 */
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.ToolInterface.Params;
using MelvaRa.Region;
using MelvaRa.Region.Params;
using MvpCore;
using System;
using System.Runtime.InteropServices;

namespace MelvaRa.MvpContour.Params
{
    /// <summary>
    /// Dispose overrides the base class's Dispose, and a finalizer backs it up. Both release the
    /// native data through the pointer stored in the base RawDataPtr.
    /// </summary>
    public class MvpContours : MvpObject,IDisposable
    {
        /// <summary>
        /// Number of contours in the native collection. GetMvpContourStruct and Update copy it to
        /// and from MvpContourStruct, and MvpTestEqualContours treats 0 as invalid input.
        /// </summary>
        public Int32 nContours;

        /// <summary>
        /// Read-only view of the base RawDataPtr. Dispose clears the data behind this same pointer
        /// and then sets the stored pointer to IntPtr.Zero, so a copy taken earlier by a caller
        /// keeps the old address.
        /// </summary>
        public IntPtr pContours
        {
            get { return this.RawDataPtr; }
        }

        /// <summary>
        /// Carried unchanged between this object and every MvpContourStruct it builds or adopts.
        /// The attribute fixes its marshaled length at six Int32 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        internal Int32[] reserved;

        /// <summary>
        /// Field initializers run before any constructor body, so every constructor below,
        /// including those that build temporaries, can already call this tool.
        /// </summary>
        MvpContourTool internalContourTool = new MvpContourTool();

        public MvpContours()
        {
            // The struct starts empty and the native call fills it with an empty set. Its three
            // fields are then adopted the same way Update adopts them. Every method that returns a
            // new set builds its output through this constructor.
            MvpContourStruct nStruct = new MvpContourStruct();
            MvpContourApi.mvpCreateEmptyContourXld(ref nStruct);
            this.nContours = nStruct.nContours;
            this.RawDataPtr = nStruct.pContours;
            this.reserved = nStruct.reserved;
        }

        /// <summary>
        /// Traces a region into contours. The region's native struct is read once, the model enum
        /// is passed as its integer value, and the filled struct is adopted only after the status
        /// goes to ErrorMessage.
        /// </summary>
        public MvpContours(MvpRegions regSrc, EContoursModelType model)
        {
            MvpRegionStruct regionSrc=regSrc.GetRegionStruct();
            MvpContourStruct resDst=new MvpContourStruct();
            int ret = MvpContourApi.mvpGenContourRegionXld(ref regionSrc, ref resDst, (int)model);
            MvpAPI.ErrorMessage(ret);
            this.Update(resDst);
        }

        /// <summary>
        /// Renders the contours into a new image with the given channel count, color, width and
        /// heigh. The empty MvpImage is passed by ref for the tool to fill.
        /// </summary>
        public MvpImage MvpXldToImage(int channel, MvpColor color, int width, int heigh)
        {
            MvpImage dst = new MvpImage();
            int ret = (int)internalContourTool.mvpContourXldToImage(this, ref dst, channel, color, width, heigh);
            MvpAPI.ErrorMessage(ret);
            return dst;
        }

        /// <summary>
        /// Draws the contours onto imgSrc with the given channel and color and returns the drawing
        /// as a separate MvpImage. imgSrc goes to the tool by ref.
        /// </summary>
        public MvpImage MvpDrawContourXld(MvpImage imgSrc, int channel, MvpColor color)
        {
            MvpImage dst = new MvpImage();
            int ret = (int)internalContourTool.mvpDrawContourXld(this, ref imgSrc, ref dst, channel, color);
            MvpAPI.ErrorMessage(ret);
            return dst;
        }

        /// <summary>
        /// Converts the contours to a region with the given fill type. A new RegionTool(0, 0) is
        /// created on every call, and the output region starts empty.
        /// </summary>
        public MvpRegions MvpGenRegionContourXld(ERegionFillType type)
        {
            RegionTool regionTool = new RegionTool(0, 0);
            MvpRegions reg = new MvpRegions();
            int ret = (int)regionTool.mvpGenRegionContourXld(this,ref reg, type);
            MvpAPI.ErrorMessage(ret);
            return reg;
        }

        /// <summary>
        /// Returns the point coordinates as doubles. The copy loop runs over rows.Length and
        /// indexes both arrays, so it relies on the native side returning as many columns as rows.
        /// Widening from float to double is exact, so no value changes.
        /// </summary>
        public void MvpGetContourXld(out double[] rows, out double[] cols)
        {
            float[] largeRows = new float[0];
            float[] largeCols = new float[0];
            int ret = (int)internalContourTool.mvpGetContourXld(this, ref largeRows, ref largeCols);
            rows = new double[largeRows.Length];
            cols = new double[largeCols.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = largeRows[i];
                cols[i] = largeCols[i];
            }
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Builds a new set that holds the contours at the given indices. The array goes to the
        /// tool unchanged, so its base and range follow the native side's rules.
        /// </summary>
        public MvpContours MvpSelectContourXld(int[] index)
        {
            MvpContours contToDst = new MvpContours();
            int ret = (int)internalContourTool.mvpSelectContourXld(this, ref contToDst, index);
            MvpAPI.ErrorMessage(ret);
            return contToDst;
        }

        /// <summary>
        /// Single-index form of the call above. The index is wrapped in a one-element array, so 2
        /// becomes { 2 }, and the rest of the path is the same.
        /// </summary>
        public MvpContours MvpSelectContourXld(int index)
        {
            MvpContours contToDst = new MvpContours();
            int[] indexs = new int[] { index };
            int ret = (int)internalContourTool.mvpSelectContourXld(this, ref contToDst, indexs);
            MvpAPI.ErrorMessage(ret);
            return contToDst;
        }

        /// <summary>
        /// Reports area, center and point order per contour. Every output is sized by the area
        /// array's length, so the row, column and order arrays from the native side must have at
        /// least that many entries. A native order of 0 maps to MVP_NEGATIVE and any other value to
        /// MVP_POSITIVE, so { 0, 1, 5 } gives negative, positive, positive.
        /// </summary>
        public double[] MvpAreaCenterContourXld(out double[] row, out double[] column, out EPointOrder[] pointOrder)
        {
            float[] largeArea = new float[0];
            float[] largeRow = new float[0];
            float[] largeColumn = new float[0];
            int[] largePointOrder = new int[0];
            // This early assignment is overwritten below by an array of the final length.
            pointOrder = new EPointOrder[0];
            int ret = (int)internalContourTool.mvpAreaCenterContourXld(this, ref largeArea, ref largeRow, ref largeColumn, ref largePointOrder);
            double[] area = new double[largeArea.Length];
            row = new double[largeArea.Length];
            column = new double[largeArea.Length];
            pointOrder = new EPointOrder[largeArea.Length];
            for (int i = 0; i < largeArea.Length; i++)
            {
                area[i] = largeArea[i];
                row[i] = largeRow[i];
                column[i] = largeColumn[i];
                if (largePointOrder[i] == 0)
                {
                    pointOrder[i] = EPointOrder.MVP_NEGATIVE;
                }
                else
                {
                    pointOrder[i] = EPointOrder.MVP_POSITIVE;
                }
            }
            MvpAPI.ErrorMessage(ret);
            return area;
        }

        /// <summary>
        /// String form of the point order: a native value of 0 gives "negative" and any other value
        /// gives "positive".
        /// </summary>
        public double[] MvpAreaCenterContourXld(out double[] row, out double[] column, out string[] pointOrder)
        {
            float[] largeArea = new float[0];
            float[] largeRow = new float[0];
            float[] largeColumn = new float[0];
            int[] largePointOrder = new int[0];
            pointOrder = new string[0];
            // Same native call as the EPointOrder overload. Only the mapping step differs,
            // producing strings instead of enum values.
            int ret = (int)internalContourTool.mvpAreaCenterContourXld(this, ref largeArea, ref largeRow, ref largeColumn, ref largePointOrder);
            double[] area = new double[largeArea.Length];
            row = new double[largeArea.Length];
            column = new double[largeArea.Length];
            // As in the enum overload, every output takes the length of the area array.
            pointOrder = new string[largeArea.Length];
            for (int i = 0; i < largeArea.Length; i++)
            {
                area[i] = largeArea[i];
                row[i] = largeRow[i];
                column[i] = largeColumn[i];
                if (largePointOrder[i] == 0)
                {
                    pointOrder[i] = "negative";
                }
                else
                {
                    pointOrder[i] = "positive";
                }
            }
            MvpAPI.ErrorMessage(ret);
            return area;
        }

        /// <summary>
        /// Returns only the first contour's values. If the native call leaves the arrays empty,
        /// reading element 0 throws IndexOutOfRangeException, and that happens before the status
        /// reaches ErrorMessage.
        /// </summary>
        public double MvpAreaCenterContourXld(out double row, out double column, out EPointOrder pointOrder)
        {
            float[] mLargeArea = new float[0];
            float[] mLargeRow = new float[0];
            float[] mLargeColumn = new float[0];
            int[] largePointOrder = new int[0];
            int ret = (int)internalContourTool.mvpAreaCenterContourXld(this, ref mLargeArea, ref mLargeRow, ref mLargeColumn, ref largePointOrder);
            double area = mLargeArea[0];
            row = mLargeRow[0];
            column = mLargeColumn[0];
            // Same rule as the array overloads: 0 means MVP_NEGATIVE and anything else means
            // MVP_POSITIVE.
            if (largePointOrder[0] == 0)
            {
                pointOrder = EPointOrder.MVP_NEGATIVE;
            }
            else
            {
                pointOrder = EPointOrder.MVP_POSITIVE;
            }
            MvpAPI.ErrorMessage(ret);
            return area;
        }

        /// <summary>
        /// Returns the heights and passes the widths and ratios out. All three outputs are sized by
        /// the height array, one entry per native result.
        /// </summary>
        public double[] MvpHeightWidthRatioContourXld(out double[] width, out double[] ratio)
        {
            float[] largeHeight = new float[0];
            float[] largeWidth = new float[0];
            float[] largeRatio = new float[0];
            int ret = (int)internalContourTool.mvpHeightWidthRatioContourXld(this, ref largeHeight, ref largeWidth, ref largeRatio);
            double[] height = new double[largeHeight.Length];
            width = new double[largeHeight.Length];
            ratio = new double[largeHeight.Length];
            for (int i = 0; i < largeHeight.Length; ++i)
            {
                height[i] = largeHeight[i];
                width[i] = largeWidth[i];
                ratio[i] = largeRatio[i];
            }
            MvpAPI.ErrorMessage(ret);
            return height;
        }

        /// <summary>
        /// First-contour form of the call above. The explicit casts widen float to double, and an
        /// empty native result throws on element 0.
        /// </summary>
        public double MvpHeightWidthRatioContourXld(out double width, out double ratio)
        {
            float[] largeHeight = new float[0];
            float[] largeWidth = new float[0];
            float[] largeRatio = new float[0];
            int ret = (int)internalContourTool.mvpHeightWidthRatioContourXld(this, ref largeHeight, ref largeWidth, ref largeRatio);
            double height = (double)largeHeight[0];
            width = (double)largeWidth[0];
            ratio = (double)largeRatio[0];
            MvpAPI.ErrorMessage(ret);
            return height;
        }

        /// <summary>
        /// Each output is sized by its own native array, but the loop bound is the column array's
        /// length. The row and radius arrays therefore need at least as many entries as the column
        /// array.
        /// </summary>
        public void MvpSmallestCircleContourXld(out double[] row, out double[] column, out double[] radius)
        {
            float[] largeRow = new float[0];
            float[] largeColumn = new float[0];
            float[] largeRadius = new float[0];
            int ret = (int)internalContourTool.mvpSmallestCircleContourXld(this, ref largeRow, ref largeColumn, ref largeRadius);
            row = new double[largeRow.Length];
            column = new double[largeColumn.Length];
            radius = new double[largeRadius.Length];
            for (int i = 0; i < largeColumn.Length; i++)
            {
                row[i] = largeRow[i];
                column[i] = largeColumn[i];
                radius[i] = largeRadius[i];
            }
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Returns the first enclosing circle only. It needs at least one native result, because
        /// element 0 is read before the status check.
        /// </summary>
        public void MvpSmallestCircleContourXld(out double row, out double column, out double radius)
        {
            float[] largeRow = new float[0];
            float[] largeColumn = new float[0];
            float[] largeRadius = new float[0];
            int ret = (int)internalContourTool.mvpSmallestCircleContourXld(this, ref largeRow, ref largeColumn, ref largeRadius);
            row = largeRow[0];
            column = largeColumn[0];
            radius = largeRadius[0];
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// One circularity value per native result, widened from float to double. An empty native
        /// array gives an empty result.
        /// </summary>
        public double[] MvpCircularityContourXld()
        {
            float[] largeCircularity = new float[0];
            int ret = (int)internalContourTool.mvpCircularityContourXld(this, ref largeCircularity);
            double[] circularity = new double[largeCircularity.Length];
            for (int i = 0; i < largeCircularity.Length; i++)
            {
                circularity[i] = largeCircularity[i];
            }
            MvpAPI.ErrorMessage(ret);
            return circularity;
        }

        /// <summary>
        /// Rectangularity follows the same float-to-double copy. The length of the native array
        /// decides the length of the result.
        /// </summary>
        public double[] MvpRectangularityContourXld()
        {
            float[] largeRectangularity = new float[0];
            int ret = (int)internalContourTool.mvpRectangularityContourXld(this, ref largeRectangularity);
            double[] rectangularity = new double[largeRectangularity.Length];
            for (int i = 0; i < largeRectangularity.Length; i++)
            {
                rectangularity[i] = largeRectangularity[i];
            }
            MvpAPI.ErrorMessage(ret);
            return rectangularity;
        }

        /// <summary>
        /// Compactness values, copied one for one from the native float array into doubles.
        /// </summary>
        public double[] MvpCompactnessContourXld()
        {
            float[] largeCompactness = new float[0];
            int ret = (int)internalContourTool.mvpCompactnessContourXld(this, ref largeCompactness);
            double[] compactness = new double[largeCompactness.Length];
            for (int i = 0; i < largeCompactness.Length; i++)
            {
                compactness[i] = largeCompactness[i];
            }
            MvpAPI.ErrorMessage(ret);
            return compactness;
        }

        /// <summary>
        /// Convexity values, copied one for one. The status is checked only after the copy.
        /// </summary>
        public double[] MvpConvexityContourXld()
        {
            float[] largeConvexity = new float[0];
            int ret = (int)internalContourTool.mvpConvexityContourXld(this, ref largeConvexity);
            double[] convexity = new double[largeConvexity.Length];
            for (int i = 0; i < largeConvexity.Length; i++)
            {
                convexity[i] = largeConvexity[i];
            }
            MvpAPI.ErrorMessage(ret);
            return convexity;
        }

        /// <summary>
        /// Returns the first moment array and passes m20 and m02 out. All three outputs take the
        /// first array's length, so the other two native arrays must be at least as long.
        /// </summary>
        public double[] MvpMomentsContourXld(out double[] m20, out double[] m02)
        {
            float[] largeMoment = new float[0];
            float[] largeM20 = new float[0];
            float[] largeM02 = new float[0];
            int ret = (int)internalContourTool.mvpMomentsContourXld(this, ref largeMoment, ref largeM20, ref largeM02);
            double[] moment = new double[largeMoment.Length];
            m20 = new double[largeMoment.Length];
            m02 = new double[largeMoment.Length];
            for (int i = 0; i < largeMoment.Length; i++)
            {
                moment[i] = largeMoment[i];
                m20[i] = largeM20[i];
                m02[i] = largeM02[i];
            }
            MvpAPI.ErrorMessage(ret);
            return moment;
        }

        /// <summary>
        /// First-contour moments. It reads element 0 of each native array, so the result must not
        /// be empty.
        /// </summary>
        public double MvpMomentsContourXld(out double m20, out double m02)
        {
            float[] largeMoment = new float[0];
            float[] largeM20 = new float[0];
            float[] largeM02 = new float[0];
            int ret = (int)internalContourTool.mvpMomentsContourXld(this, ref largeMoment, ref largeM20, ref largeM02);
            double moment = largeMoment[0];
            m20 = largeM20[0];
            m02 = largeM02[0];
            MvpAPI.ErrorMessage(ret);
            return moment;
        }

        /// <summary>
        /// Point-based counterpart of MvpMomentsContourXld. It calls a separate native routine but
        /// uses the same sizing and copy rules.
        /// </summary>
        public double[] MvpMomentsPointsContourXld(out double[] m20, out double[] m02)
        {
            float[] largeMoment = new float[0];
            float[] largeM20 = new float[0];
            float[] largeM02 = new float[0];
            int ret = (int)internalContourTool.mvpMomentsPointsContourXld(this, ref largeMoment, ref largeM20, ref largeM02);
            double[] moment = new double[largeMoment.Length];
            m20 = new double[largeMoment.Length];
            m02 = new double[largeMoment.Length];
            for (int i = 0; i < largeMoment.Length; i++)
            {
                moment[i] = largeMoment[i];
                m20[i] = largeM20[i];
                m02[i] = largeM02[i];
            }
            MvpAPI.ErrorMessage(ret);
            return moment;
        }

        /// <summary>
        /// First-contour form of the point-based moments. Element 0 of every native array is read.
        /// </summary>
        public double MvpMomentsPointsContourXld(out double m20, out double m02)
        {
            float[] largeMoment = new float[0];
            float[] largeM20 = new float[0];
            float[] largeM02 = new float[0];
            int ret = (int)internalContourTool.mvpMomentsPointsContourXld(this, ref largeMoment, ref largeM20, ref largeM02);
            double moment = largeMoment[0];
            m20 = largeM20[0];
            m02 = largeM02[0];
            MvpAPI.ErrorMessage(ret);
            return moment;
        }

        /// <summary>
        /// Returns ra and passes rb and phi out. All sizes follow the ra array, and each value is
        /// widened to double.
        /// </summary>
        public double[] MvpEllipticAxisContourXld(out double[] rb, out double[] phi)
        {
            float[] largeRa = new float[0];
            float[] largeRb = new float[0];
            float[] largePhi = new float[0];
            int ret = (int)internalContourTool.mvpEllipticAxisContourXld(this, ref largeRa, ref largeRb, ref largePhi);
            double[] ra = new double[largeRa.Length];
            rb = new double[largeRa.Length];
            phi = new double[largeRa.Length];
            for (int i = 0; i < largeRa.Length; i++)
            {
                ra[i] = largeRa[i];
                rb[i] = largeRb[i];
                phi[i] = largePhi[i];
            }
            MvpAPI.ErrorMessage(ret);
            return ra;
        }

        /// <summary>
        /// First-contour axes and angle. An empty native result throws when element 0 is read.
        /// </summary>
        public double MvpEllipticAxisContourXld(out double rb, out double phi)
        {
            float[] largeRa = new float[0];
            float[] largeRb = new float[0];
            float[] largePhi = new float[0];
            int ret = (int)internalContourTool.mvpEllipticAxisContourXld(this, ref largeRa, ref largeRb, ref largePhi);
            double ra = largeRa[0];
            rb = largeRb[0];
            phi = largePhi[0];
            MvpAPI.ErrorMessage(ret);
            return ra;
        }

        /// <summary>
        /// Point-based counterpart of MvpEllipticAxisContourXld. It calls another native routine
        /// with the same ra-driven sizing.
        /// </summary>
        public double[] MvpEllipticAxisPointsContourXld(out double[] rb, out double[] phi)
        {
            float[] largeRa = new float[0];
            float[] largeRb = new float[0];
            float[] largePhi = new float[0];
            int ret = (int)internalContourTool.mvpEllipticAxisPointsContourXld(this, ref largeRa, ref largeRb, ref largePhi);
            double[] ra = new double[largeRa.Length];
            rb = new double[largeRa.Length];
            phi = new double[largeRa.Length];
            for (int i = 0; i < largeRa.Length; i++)
            {
                ra[i] = largeRa[i];
                rb[i] = largeRb[i];
                phi[i] = largePhi[i];
            }
            MvpAPI.ErrorMessage(ret);
            return ra;
        }

        /// <summary>
        /// First-contour form of the point-based axes, read from element 0.
        /// </summary>
        public double MvpEllipticAxisPointsContourXld(out double rb, out double phi)
        {
            float[] largeRa = new float[0];
            float[] largeRb = new float[0];
            float[] largePhi = new float[0];
            int ret = (int)internalContourTool.mvpEllipticAxisPointsContourXld(this, ref largeRa, ref largeRb, ref largePhi);
            double ra = largeRa[0];
            rb = largeRb[0];
            phi = largePhi[0];
            MvpAPI.ErrorMessage(ret);
            return ra;
        }

        /// <summary>
        /// Returns eccentricity and passes bulkiness and the structure factor out. All three are
        /// sized by the eccentricity array.
        /// </summary>
        public double[] MvpEccentricityContourXld(out double[] bulkiness, out double[] structureFactor)
        {
            float[] largeEccentricity = new float[0];
            float[] largeBulkiness = new float[0];
            float[] largeStructureFactor = new float[0];
            int ret = (int)internalContourTool.mvpEccentricityContourXld(this, ref largeEccentricity, ref largeBulkiness, ref largeStructureFactor);
            double[] eccentricity = new double[largeEccentricity.Length];
            bulkiness = new double[largeEccentricity.Length];
            structureFactor = new double[largeEccentricity.Length];
            for (int i = 0; i < largeEccentricity.Length; i++)
            {
                eccentricity[i] = largeEccentricity[i];
                bulkiness[i] = largeBulkiness[i];
                structureFactor[i] = largeStructureFactor[i];
            }
            MvpAPI.ErrorMessage(ret);
            return eccentricity;
        }

        /// <summary>
        /// First-contour eccentricity, bulkiness and structure factor, taken from element 0 of each
        /// native array.
        /// </summary>
        public double MvpEccentricityContourXld(out double bulkiness, out double structureFactor)
        {
            float[] largeEccentricity = new float[0];
            float[] largeBulkiness = new float[0];
            float[] largeStructureFactor = new float[0];
            int ret = (int)internalContourTool.mvpEccentricityContourXld(this, ref largeEccentricity, ref largeBulkiness, ref largeStructureFactor);
            double eccentricity = largeEccentricity[0];
            bulkiness = largeBulkiness[0];
            structureFactor = largeStructureFactor[0];
            MvpAPI.ErrorMessage(ret);
            return eccentricity;
        }

        /// <summary>
        /// Point-based eccentricity only. The native result is a single array that is copied to
        /// doubles.
        /// </summary>
        public double[] MvpEccentricityPointsContourXld()
        {
            float[] largeEccentricity = new float[0];
            int ret = (int)internalContourTool.mvpEccentricityPointsContourXld(this, ref largeEccentricity);
            double[] eccentricity = new double[largeEccentricity.Length];
            for (int i = 0; i < largeEccentricity.Length; i++)
            {
                eccentricity[i] = largeEccentricity[i];
            }
            MvpAPI.ErrorMessage(ret);
            return eccentricity;
        }

        /// <summary>
        /// Returns the int array the tool filled through ref as is, with no conversion step.
        /// </summary>
        public Int32[] MvpContourPointNumContourXld()
        {
            int[] largePointNum = new int[0];
            int ret = (int)internalContourTool.mvpContourPointNumContourXld(this, ref largePointNum);
            MvpAPI.ErrorMessage(ret);
            return largePointNum;
        }

        /// <summary>
        /// One orientation angle per native result, widened to double.
        /// </summary>
        public double[] MvpOrientationContourXld()
        {
            float[] largePhi = new float[0];
            int ret = (int)internalContourTool.mvpOrientationContourXld(this, ref largePhi);
            double[] phi = new double[largePhi.Length];
            for (int i = 0; i < largePhi.Length; i++)
            {
                phi[i] = largePhi[i];
            }
            MvpAPI.ErrorMessage(ret);
            return phi;
        }

        /// <summary>
        /// Point-based counterpart of MvpOrientationContourXld, with the same copy loop.
        /// </summary>
        public double[] MvpOrientationPointsContourXld()
        {
            float[] largePhi = new float[0];
            int ret = (int)internalContourTool.mvpOrientationPointsContourXld(this, ref largePhi);
            double[] phi = new double[largePhi.Length];
            for (int i = 0; i < largePhi.Length; i++)
            {
                phi[i] = largePhi[i];
            }
            MvpAPI.ErrorMessage(ret);
            return phi;
        }

        /// <summary>
        /// Five parallel outputs, all sized by the first row array. The other four native arrays
        /// must be at least that long for the loop.
        /// </summary>
        public void MvpDiameterContourXld(
            out double[] row1,
            out double[] column1,
            out double[] row2,
            out double[] column2,
            out double[] diameter)
        {
            float[] largeRow1 = new float[0];
            float[] largeColumn1 = new float[0];
            float[] largeRow2 = new float[0];
            float[] largeColumn2 = new float[0];
            float[] largeDiameter = new float[0];
            int ret = (int)internalContourTool.mvpDiameterContourXld(this,
                ref largeRow1, ref largeColumn1, ref largeRow2, ref largeColumn2, ref largeDiameter);
            row1 = new double[largeRow1.Length];
            column1 = new double[largeRow1.Length];
            row2 = new double[largeRow1.Length];
            column2 = new double[largeRow1.Length];
            diameter = new double[largeRow1.Length];
            for (int i = 0; i < largeRow1.Length; i++)
            {
                row1[i] = largeRow1[i];
                column1[i] = largeColumn1[i];
                row2[i] = largeRow2[i];
                column2[i] = largeColumn2[i];
                diameter[i] = largeDiameter[i];
            }
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// First-contour form of the call above. All five values come from element 0 of their
        /// native arrays.
        /// </summary>
        public void MvpDiameterContourXld(
            out double row1,
            out double column1,
            out double row2,
            out double column2,
            out double diameter)
        {
            float[] largeRow1 = new float[0];
            float[] largeColumn1 = new float[0];
            float[] largeRow2 = new float[0];
            float[] largeColumn2 = new float[0];
            float[] largeDiameter = new float[0];
            int ret = (int)internalContourTool.mvpDiameterContourXld(this,
                ref largeRow1, ref largeColumn1, ref largeRow2, ref largeColumn2, ref largeDiameter);
            row1 = largeRow1[0];
            column1 = largeColumn1[0];
            row2 = largeRow2[0];
            column2 = largeColumn2[0];
            diameter = largeDiameter[0];
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Splits the contours into a new set. The mode goes as its integer value, and both
        /// distance thresholds are narrowed to float; 16777217.0, for example, arrives as 16777216
        /// because float cannot hold it exactly.
        /// </summary>
        public MvpContours MvpSegmentContoursXld(EContoursSplitType mode, int smoothCont, double maxLineDist1, double maxLineDist2)
        {
            MvpContours outContours = new MvpContours();
            int ret = (int)internalContourTool.mvpSegmentContoursXld(this, ref outContours,
                (int)mode, smoothCont, (float)maxLineDist1, (float)maxLineDist2);
            MvpAPI.ErrorMessage(ret);
            return outContours;
        }

        /// <summary>
        /// Filters the contours by the listed features, combined with operation. min and max go to
        /// the tool as parallel float arrays, narrowed in one loop over max.Length, so min needs at
        /// least as many entries as max.
        /// </summary>
        public MvpContours MvpSelectShapeContoursXld(EContoursShapeType[] features, EMvpLogicType operation, double[] min, double[] max)
        {
            MvpContours outContours = new MvpContours();
            float[] max1 = new float[max.Length];
            float[] min1 = new float[min.Length];
            for (int i = 0; i < max.Length; i++)
            {
                min1[i] = (float)(min[i]);
                max1[i] = (float)(max[i]);
            }
            int ret = (int)internalContourTool.mvpSelectShapeContoursXld(this, ref outContours,
                features,
               (int)operation,
                min1, max1);
            MvpAPI.ErrorMessage(ret);
            return outContours;
        }

        /// <summary>
        /// Single-feature form. The feature and both bounds are wrapped in one-element arrays, so
        /// the array overload's native path is used unchanged.
        /// </summary>
        public MvpContours MvpSelectShapeContoursXld(EContoursShapeType features, EMvpLogicType operation, double min, double max)
        {
            MvpContours outContours = new MvpContours();
            EContoursShapeType[] features1 = new EContoursShapeType[1];
            features1[0] = features;
            float[] max1 = new float[1];
            float[] min1 = new float[1];
            min1[0] = (float)(min);
            max1[0] = (float)(max);
            int ret = (int)internalContourTool.mvpSelectShapeContoursXld(this, ref outContours,
                 features1,
                (int)operation,
                 min1, max1);
            MvpAPI.ErrorMessage(ret);
            return outContours;
        }

        /// <summary>
        /// Returns the native index array and the centers as doubles. Row and column are each sized
        /// by their own native array, but the loop bound is the row length.
        /// </summary>
        public Int32[] MvpAreaCenterPointsContourXld(out double[] row, out double[] column)
        {
            int[] index = new int[0];
            float[] largeRow = new float[0];
            float[] largeColumn = new float[0];
            int ret = (int)internalContourTool.mvpAreaCenterPointsContourXld(this, ref index, ref largeRow, ref largeColumn);

            row = new double[largeRow.Length];
            column = new double[largeColumn.Length];
            for (int i = 0; i < largeRow.Length; i++)
            {
                row[i] = largeRow[i];
                column[i] = largeColumn[i];
            }
            MvpAPI.ErrorMessage(ret);
            return index;
        }

        /// <summary>
        /// Same native call and conversion as the array form of MvpAreaCenterPointsContourXld,
        /// exposed under a second name.
        /// </summary>
        public Int32[] MvpAreaCenterPointsXld(out double[] row, out double[] column)
        {
            int[] index = new int[0];
            float[] largeRow = new float[0];
            float[] largeColumn = new float[0];
            int ret = (int)internalContourTool.mvpAreaCenterPointsContourXld(this, ref index, ref largeRow, ref largeColumn);

            row = new double[largeRow.Length];
            column = new double[largeColumn.Length];
            for (int i = 0; i < largeRow.Length; i++)
            {
                row[i] = largeRow[i];
                column[i] = largeColumn[i];
            }
            MvpAPI.ErrorMessage(ret);
            return index;
        }

        /// <summary>
        /// Returns the first index and center only. All three native arrays must hold at least one
        /// entry, because element 0 is read before the status check.
        /// </summary>
        public Int32 MvpAreaCenterPointsContourXld(out double row, out double column)
        {
            int[] index = new int[0];
            float[] largeRow = new float[0];
            float[] largeColumn = new float[0];
            int ret = (int)internalContourTool.mvpAreaCenterPointsContourXld(this, ref index, ref largeRow, ref largeColumn);

            row = largeRow[0];
            column = largeColumn[0];
            int index1 = index[0];
            MvpAPI.ErrorMessage(ret);
            return index1;
        }

        /// <summary>
        /// Returns the native int results for each contour as filled, with no conversion.
        /// </summary>
        public Int32[] MvpTestClosedContourXld()
        {
            int[] largeClosed = new int[0];
            int ret = (int)internalContourTool.mvpTestClosedContourXld(this, ref largeClosed);
            MvpAPI.ErrorMessage(ret);
            return largeClosed;
        }

        /// <summary>
        /// The native side takes the flag as an int: true is sent as 1 and false as 0.
        /// </summary>
        public Int32[] MvpTestSelfIntersectionContourXld(bool closeXLD)
        {
            int closeXLD1 = 0;
            if (closeXLD==true)
            {
                closeXLD1 = 1;
            }
            int[] largeIsOverlapping = new int[0];

            int ret = (int)internalContourTool.mvpTestSelfIntersectionContourXld(this,closeXLD1, ref largeIsOverlapping);
            MvpAPI.ErrorMessage(ret);
            return largeIsOverlapping;
        }

        /// <summary>
        /// index and numObj pass unchanged to the tool, which fills a new set returned to the
        /// caller.
        /// </summary>
        public MvpContours MvpCopyContourXld(int index, int numObj)
        {
            MvpContours contToDst = new MvpContours();
            int ret = (int)internalContourTool.mvpCopyContourXld(this, ref contToDst, index,numObj);
            MvpAPI.ErrorMessage(ret);
            return contToDst;
        }

        /// <summary>
        /// One length per native result, widened from float to double.
        /// </summary>
        public double[] MvpLengthContourXld()
        {
            float[] largeLen = new float[0];
            int ret = (int)internalContourTool.mvpLengthContourXld(this, ref largeLen);
            double[] len = new double[largeLen.Length];
            for (int i = 0; i < largeLen.Length; i++)
            {
                len[i] = largeLen[i];
            }
            MvpAPI.ErrorMessage(ret);
            return len;
        }

        /// <summary>
        /// All four outputs are sized by the first row array. The loop copies both corners of each
        /// entry.
        /// </summary>
        public void MvpSmallestRectangle1ContourXld(out double[] row1, out double[] column1, out double[] row2, out double[] column2)
        {
            float[] largeRow1 = new float[0];
            float[] largeColumn1 = new float[0];
            float[] largeRow2 = new float[0];
            float[] largeColumn2 = new float[0];
            int ret = (int)internalContourTool.mvpSmallestRectangle1ContourXld(this,
                ref largeRow1, ref largeColumn1, ref largeRow2, ref largeColumn2);
            row1 = new double[largeRow1.Length];
            column1 = new double[largeRow1.Length];
            row2 = new double[largeRow1.Length];
            column2 = new double[largeRow1.Length];
            for (int i = 0; i < largeRow1.Length; i++)
            {
                row1[i] = largeRow1[i];
                row2[i] = largeRow2[i];
                column1[i] = largeColumn1[i];
                column2[i] = largeColumn2[i];
            }
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Reads only element 0 of each native array, so the result must not be empty.
        /// </summary>
        public void MvpSmallestRectangle1ContourXld(out double row1, out double column1, out double row2, out double column2)
        {
            float[] largeRow1 = new float[0];
            float[] largeColumn1 = new float[0];
            float[] largeRow2 = new float[0];
            float[] largeColumn2 = new float[0];
            int ret = (int)internalContourTool.mvpSmallestRectangle1ContourXld(this,
                ref largeRow1, ref largeColumn1, ref largeRow2, ref largeColumn2);
            row1 = largeRow1[0];
            column1 = largeColumn1[0];
            row2 = largeRow2[0];
            column2 = largeColumn2[0];
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Five outputs, all sized by the row array. The status is cast to Int32, which is the same
        /// type as int.
        /// </summary>
        public void MvpSmallestRectangle2ContourXld(
        out double[] row,
        out double[] column,
        out double[] phi,
        out double[] length1,
        out double[] length2)
        {
            float[] largerRow = new float[0];
            float[] largerColumn = new float[0];
            float[] largerPhi = new float[0];
            float[] largerLength1 = new float[0];
            float[] largerLength2 = new float[0];
            Int32 ret = (Int32)internalContourTool.mvpSmallestRectangle2ContourXld(this,
                ref largerRow, ref largerColumn, ref largerPhi, ref largerLength1, ref largerLength2);
            row = new double[largerRow.Length];
            column = new double[largerRow.Length];
            phi = new double[largerRow.Length];
            length1 = new double[largerRow.Length];
            length2 = new double[largerRow.Length];

            for (int i = 0; i < largerRow.Length; i++)
            {
                row[i] = largerRow[i];
                column[i] = largerColumn[i];
                phi[i] = largerPhi[i];
                length1[i] = largerLength1[i];
                length2[i] = largerLength2[i];
            }
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// First-contour rectangle. Element 0 of all five native arrays is read before ErrorMessage
        /// runs.
        /// </summary>
        public void MvpSmallestRectangle2ContourXld(
     out double row,
     out double column,
     out double phi,
     out double length1,
     out double length2)
        {
            float[] largerRow = new float[0];
            float[] largerColumn = new float[0];
            float[] largerPhi = new float[0];
            float[] largerLength1 = new float[0];
            float[] largerLength2 = new float[0];
            Int32 ret = (Int32)internalContourTool.mvpSmallestRectangle2ContourXld(this,
                ref largerRow, ref largerColumn, ref largerPhi, ref largerLength1, ref largerLength2);
            row = largerRow[0];
            column = largerColumn[0];
            phi = largerPhi[0];
            length1 = largerLength1[0];
            length2 = largerLength2[0];
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Builds a polygon contour into this object. The coordinates are narrowed to float in a
        /// loop over row.Length, so col must be at least as long as row. A class cannot pass this
        /// by ref, so a local copy of the reference goes to the tool.
        /// </summary>
        public void MvpGenContourPolygonXld(double[] row, double[] col)
        {
            float[] realRow = new float[row.Length];
            float[] realCol = new float[row.Length];
            for(int i = 0;i < row.Length;i++ )
            {
                realRow[i] = (float)row[i];
                realCol[i] = (float)col[i];
            }
            MvpContours cont = this;
            int ret = (int)internalContourTool.mvpGenContourPolygonXld(ref cont, realRow, realCol);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Builds the polygon into a temporary set and then adopts the temporary's count, pointer
        /// and reserved block as this object's own state.
        /// </summary>
        public MvpContours(double [] row, double[] col)
        {
            float[] realRow = new float[row.Length];
            float[] realCol = new float[row.Length];
            for (int i = 0; i < row.Length; i++)
            {
                realRow[i] = (float)row[i];
                realCol[i] = (float)col[i];
            }
            MvpContours cont = new MvpContours();
            int ret = (int)internalContourTool.mvpGenContourPolygonXld(ref cont, realRow, realCol);
            MvpContourStruct realContour=cont.GetMvpContourStruct();
            this.Update(realContour);
            // Zeroing the temporary's pointer hands ownership of the native data to this object.
            // When the temporary is finalized, it then sees IntPtr.Zero and does not clear data
            // this object still uses.
            cont.RawDataPtr= System.IntPtr.Zero;
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Fits lines to the contours with the given algorithm and limits. clippingFactor is
        /// narrowed to float, and all seven outputs are sized by the begin-row array, so the other
        /// six native arrays must be at least that long.
        /// </summary>
        public void MvpFitLineContourXld(
            EFitLineType algorithm,
            int maxNumPoints,
            int clippingPoints,
            int iterations,
            double clippingFactor,
            out double[] rowBegin,
            out double[] colBegin,
            out double[] rowEnd,
            out double[] colEnd,
            out double[] nr,
            out double[] nc,
            out double[] dist)
        {
            float[] rowBegin1 = new float[0];
            float[] colBegin1 = new float[0];
            float[] rowEnd1 = new float[0];
            float[] colEnd1 = new float[0];
            float[] nr1 = new float[0];
            float[] nc1 = new float[0];
            float[] dist1 = new float[0];
            // A local reference is needed because the tool takes the set by ref, and this cannot
            // be passed that way.
            MvpContours cont = this;
            int ret = (int)internalContourTool.mvpFitLineContourXld(ref cont,
                (int)algorithm,
                maxNumPoints,
                clippingPoints,
                iterations,
                (float)clippingFactor,
                ref rowBegin1,
                ref colBegin1,
                ref rowEnd1,
                ref colEnd1,
                ref nr1,
                ref nc1,
                ref dist1);
            rowBegin = new double[rowBegin1.Length];
            colBegin = new double[rowBegin1.Length];
            rowEnd = new double[rowBegin1.Length];
            colEnd = new double[rowBegin1.Length];
            nr = new double[rowBegin1.Length];
            nc = new double[rowBegin1.Length];
            dist = new double[rowBegin1.Length];
            for (int i = 0; i < rowBegin1.Length; i++)
            {
                rowBegin[i] = rowBegin1[i];
                colBegin[i] = colBegin1[i];
                rowEnd[i] = rowEnd1[i];
                colEnd[i] = colEnd1[i];
                nr[i] = nr1[i];
                nc[i] = nc1[i];
                dist[i] = dist1[i];
            }
            MvpAPI.ErrorMessage(ret);
        }
        /// <summary>
        /// First-result form of the line fit. Each output is element 0 of its native array.
        /// </summary>
        public void MvpFitLineContourXld(
            EFitLineType algorithm,
            int maxNumPoints,
            int clippingPoints,
            int iterations,
            double clippingFactor,
            out double rowBegin,
            out double colBegin,
            out double rowEnd,
            out double colEnd,
            out double nr,
            out double nc,
            out double dist)
        {
            float[] rowBegin1 = new float[0];
            float[] colBegin1 = new float[0];
            float[] rowEnd1 = new float[0];
            float[] colEnd1 = new float[0];
            float[] nr1 = new float[0];
            float[] nc1 = new float[0];
            float[] dist1 = new float[0];
            MvpContours cont = this;
            int ret = (int)internalContourTool.mvpFitLineContourXld(ref cont,
                (int)algorithm,
                maxNumPoints,
                clippingPoints,
                iterations,
                (float)clippingFactor,
                ref rowBegin1,
                ref colBegin1,
                ref rowEnd1,
                ref colEnd1,
                ref nr1,
                ref nc1,
                ref dist1);
            rowBegin = rowBegin1[0];
            colBegin = colBegin1[0];
            rowEnd = rowEnd1[0];
            colEnd = colEnd1[0];
            nr = nr1[0];
            nc = nc1[0];
            dist = dist1[0];
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Transforms the contours with homMat into a new set returned to the caller.
        /// </summary>
        public MvpContours MvpAffineTransContourXld(MvpHomMat homMat)
        {
            MvpContours contTrans = new MvpContours();
            int ret = (int)internalContourTool.mvpAffineTransContourXld(this, ref contTrans, homMat);
            MvpAPI.ErrorMessage(ret);
            return contTrans;
        }


        /// <summary>
        /// Generates crosses into this object from the point arrays. size and angle apply to the
        /// whole call and are narrowed to float. col1 is sized by col but filled only up to
        /// row.Length, so row { 1, 2 } with col { 5, 6, 7 } sends { 5, 6, 0 }.
        /// </summary>
        public void MvpGenCrossContourXld(double[] row, double[] col, double size, double angle)
        {
            MvpContours cont = this;
            float[] row1 = new float[row.Length];
            float[] col1 = new float[col.Length];
            for (int i = 0; i < row.Length; i++)
            {
                row1[i] = (float)row[i];
                col1[i] = (float)col[i];
            }
            int ret = (int)internalContourTool.mvpGenCrossContourXld(ref cont, row1, col1, (float)size, (float)angle);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Constructor form of the cross generator. It builds into a temporary set and adopts its
        /// data, checking the status before the adoption.
        /// </summary>
        public MvpContours(double[] row, double[] col, double size, double angle)
        {
            MvpContours cont = new MvpContours();
            float[] row1 = new float[row.Length];
            float[] col1 = new float[col.Length];
            for (int i = 0; i < row.Length; i++)
            {
                row1[i] = (float)row[i];
                col1[i] = (float)col[i];
            }
            int ret = (int)internalContourTool.mvpGenCrossContourXld(ref cont, row1, col1, (float)size, (float)angle);
            MvpAPI.ErrorMessage(ret);
            MvpContourStruct realCont = cont.GetMvpContourStruct();
            this.Update(realCont);
            // Releases the temporary's claim on the adopted pointer, so its finalizer does not
            // clear this object's data.
            cont.RawDataPtr = IntPtr.Zero;
            
        }

        /// <summary>
        /// Single-point cross. The coordinates become one-element float arrays, and this object
        /// receives the result through a local reference.
        /// </summary>
        public void MvpGenCrossContourXld(double row, double col, double size, double angle)
        {
            MvpContours cont = this;
            float[] row1 = new float[1];
            float[] col1 = new float[1];
            row1[0] = (float)row;
            col1[0] = (float)col;
            int ret = (int)internalContourTool.mvpGenCrossContourXld(ref cont, row1, col1, (float)size, (float)angle);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Single-point constructor. It follows the same temporary-then-adopt path as the array
        /// constructor, including zeroing the temporary's pointer.
        /// </summary>
        public MvpContours(double row, double col, double size, double angle)
        {
            MvpContours cont = new MvpContours();
            float[] row1 = new float[1];
            float[] col1 = new float[1];
            row1[0] = (float)row;
            col1[0] = (float)col;
            int ret = (int)internalContourTool.mvpGenCrossContourXld(ref cont, row1, col1, (float)size, (float)angle);
            MvpAPI.ErrorMessage(ret);
            MvpContourStruct realCont = cont.GetMvpContourStruct();
            this.Update(realCont);
            cont.RawDataPtr = IntPtr.Zero;
        }


        /// <summary>
        /// Generates rotated rectangles into this object from five parallel arrays, each narrowed
        /// to float.
        /// </summary>
        public void MvpGenRectangle2ContourXld(
            double[] row,
            double[] col,
            double[] phi,
            double[] length1,
            double[] length2)
        {
            // The guard matches only when all five arrays are empty. A single empty array among
            // non-empty ones is not caught here.
            if (row.Length < 1 && col.Length < 1 && phi.Length < 1 && length1.Length < 1 && length2.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            

        MvpContours cont = this;
            float[] row1 = new float[row.Length];
            float[] col1 = new float[col.Length];
            // Every array except the row array is sized from col.Length, while the loop runs over
            // row.Length. col, phi, length1 and length2 must therefore each hold at least as many
            // entries as row.
            float[] phi1 = new float[col.Length];
            float[] length11 = new float[col.Length];
            float[] length21 = new float[col.Length];
            for (int i = 0; i < row1.Length; i++)
            {
                row1[i] = (float)row[i];
                col1[i] = (float)col[i];
                phi1[i] = (float)phi[i];
                length11[i] = (float)length1[i];
                length21[i] = (float)length2[i];
            }
            int ret = (int)internalContourTool.mvpGenRectangle2ContourXld(ref cont, row1, col1, phi1, length11, length21);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Single-rectangle form. Each value is wrapped in a one-element float array for the same
        /// native call.
        /// </summary>
        public void MvpGenRectangle2ContourXld( 
            double row,
            double col,
            double phi,
            double length1,
            double length2)
        {
            MvpContours cont = this;
            float[] row1 = new float[1];
            float[] col1 = new float[1];
            float[] phi1 = new float[1];
            float[] length11 = new float[1];
            float[] length21 = new float[1];
            row1[0] = (float)row;
            col1[0] = (float)col;
            phi1[0] = (float)phi;
            length11[0] = (float)length1;
            length21[0] = (float)length2;
            int ret = (int)internalContourTool.mvpGenRectangle2ContourXld(ref cont, row1, col1, phi1, length11, length21);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Sorts into a new set. The mode goes as its integer value, and both bools go unchanged.
        /// </summary>
        public MvpContours MvpSortContourXld(EContoursSortType sortMode, bool isRiseorder, bool IsCol)
        {
            MvpContours contDst = new MvpContours();
            int ret = (int)internalContourTool.mvpSortContourXld(this, ref contDst, (int)sortMode, isRiseorder, IsCol);
            MvpAPI.ErrorMessage(ret);
            return contDst;
        }

        public MvpContours MvpSortContourXld(
            EContoursSortType sortMode,
            bool isRiseorder,
            EMvpRowOrColType rowOrCol)
        {
            MvpContours contDst = new MvpContours();
            bool isCol = false;
            // Only MVP_POINT_COLUMN sets the flag. Every other enum value sorts with the flag
            // false.
            if (rowOrCol == EMvpRowOrColType.MVP_POINT_COLUMN) isCol = true;
            int ret = (int)internalContourTool.mvpSortContourXld(this, ref contDst, (int)sortMode, isRiseorder, isCol);
            MvpAPI.ErrorMessage(ret);
            return contDst;
        }


        /// <summary>
        /// Unlike the other generators, the double arrays and resolution go to the tool without
        /// narrowing to float.
        /// </summary>
        public void MvpGenCircleContourXld(double[] row,
                                            double[] column,
                                            double[] radius,
                                            double[] startPhi,
                                            double[] endPhi,
                                            EContourPointOrderType[] pointOrder,
                                            double resolution)
        {
            MvpContours cont = this;
            int ret= (int)internalContourTool.mvpGenCircleContourXld(ref cont, row, column, radius, startPhi, endPhi, pointOrder, resolution);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Single-circle form. Each value is wrapped in a one-element array for the array path.
        /// </summary>
        public void MvpGenCircleContourXld(
            double row,
            double column,
            double radius,
            double startPhi,
            double endPhi,
            EContourPointOrderType pointOrder,
            double resolution)
        {
            MvpContours cont = this;
            double[] row1 = new double[] { row };
            double[] column1 = new double[] { column };
            double[] radius1 = new double[] { radius };
            double[] startPhi1 = new double[] { startPhi };
            double[] endPhi1 = new double[] { endPhi };
            EContourPointOrderType[] pointOrder1 = new EContourPointOrderType[] { pointOrder };
            int ret = (int)internalContourTool.mvpGenCircleContourXld(ref cont,
                                        row1, column1, radius1, startPhi1, endPhi1, pointOrder1, resolution);
            MvpAPI.ErrorMessage(ret);
        }


        /// <summary>
        /// Both sets go as local references by ref. The local outContours is returned, so if the
        /// tool replaced it through ref, the caller gets the replacement.
        /// </summary>
        public MvpContours MvpShapeTransXld(EContourShapeType type)
        {
            MvpContours outContours = new MvpContours();
            MvpContours inContours = this;
            int ret = (int)internalContourTool.mvpShapeTransXld(ref inContours, ref outContours, type);
            MvpAPI.ErrorMessage(ret);
            return outContours;
        }


        /// <summary>
        /// Adopts a native struct's fields as this object's state. It only assigns, so the data
        /// behind the previous pointer is not cleared by this method.
        /// </summary>
        internal void Update(MvpContourStruct mvpContourStruct)
        {
            this.nContours = mvpContourStruct.nContours;
            this.RawDataPtr = mvpContourStruct.pContours;
            this.reserved = mvpContourStruct.reserved;
        }





        #region IDisposable Members

        /// <summary>
        /// Clears the native data only while a pointer is held. The pointer is zeroed only when the
        /// clear returns MVP_OK, so a repeated Dispose can try again after a failure.
        /// </summary>
        public override void Dispose()
        {
            if (this.RawDataPtr != IntPtr.Zero)
            {
                MvpContourStruct xldSt = this.GetMvpContourStruct();
                int ret = MvpContourApi.mvpClearContourXld(ref xldSt);
                if (ret == (int)ErrorInfoEnum.MVP_OK)
                {
                    this.RawDataPtr = IntPtr.Zero;
                }
            }

            // Runs on every path. After Dispose, the finalizer no longer runs, even if the clear
            // did not succeed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Covers objects that were never disposed, using the same clear as Dispose. Temporaries
        /// whose pointer was handed over hold IntPtr.Zero and skip the clear.
        /// </summary>
        ~MvpContours()
        {
            if (this.RawDataPtr != IntPtr.Zero)
            {
                MvpContourStruct xldSt = this.GetMvpContourStruct();
                int ret = MvpContourApi.mvpClearContourXld(ref xldSt);
                if (ret == (int)ErrorInfoEnum.MVP_OK)
                {
                    this.RawDataPtr = IntPtr.Zero;
                }
            }
        }
        #endregion


        /// <summary>
        /// Compares this set with contours2 natively. If isEqual comes back as 1, the Int32 at
        /// RowOffset becomes the result; otherwise 0 is returned.
        /// </summary>
        public int MvpTestEqualContours(MvpContours contours2)
        {
            // An empty set on either side is reported as an input error before the native call.
            if (this.nContours == 0 || contours2.nContours == 0)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }
            IntPtr RowOffset = IntPtr.Zero;
            // Starts at -1. The check below reads the offset only for a value of exactly 1.
            int isEqual = -1;
            int res = 0;
            MvpContourStruct t1 = this.GetMvpContourStruct();
            MvpContourStruct t2 = contours2.GetMvpContourStruct();
            int ret = MvpContourApi.mvpTestEqualContourXld(ref t1, ref t2, ref RowOffset, ref isEqual);

            if (isEqual == 1)

            {

                // Reads one Int32 from the native buffer. The buffer is freed below.
                res = MarshalTool.MarshalPtrToStruct<Int32>(RowOffset);

                
            }
            MvpAPI.ErrorMessage(ret);
            // Runs whether or not the sets were equal, so the native buffer behind RowOffset is
            // freed on both paths.
            MvpContourApi.mvpClearContourXldTuple(RowOffset);
            return res;
        }

        /// <summary>
        /// Builds a new set from this object and contourSrc2. Neither input is passed by ref.
        /// </summary>
        public MvpContours MvpConcatContourXld(MvpContours contourSrc2)
        {
            MvpContours concatContours = new MvpContours();
            int ret = (int)internalContourTool.mvpConcatContourXld(this, contourSrc2, ref concatContours);
            MvpAPI.ErrorMessage(ret);
            return concatContours;
        }

        /// <summary>
        /// Calls the native API directly rather than the tool. The empty output set's struct is
        /// filled by ref and then copied back with Update, because the native call changes only the
        /// local struct variable, not the object's fields. The feature goes as its integer value,
        /// and all four bounds are narrowed to float.
        /// </summary>
        public MvpContours MvpSelectContoursXld(EMvpSelectXldType feature, double min1, double max1, double min2, double max2)
        {
            MvpContours mvpContours = new MvpContours();
            MvpContourStruct mvpContourStructSrc = this.GetMvpContourStruct();
            MvpContourStruct mvpContoursStruct = mvpContours.GetMvpContourStruct();
            int ret = MvpContourApi.mvpSelectContoursXldEx(ref mvpContourStructSrc, ref mvpContoursStruct, (int)feature, (float)min1, (float)max1, (float)min2, (float)max2);
            MvpAPI.ErrorMessage(ret);
            mvpContours.Update(mvpContoursStruct);
            return mvpContours;
        }

        public MvpContours MvpGenParallelContourXld(EContourParallelContour mode, double distance)
        {
            MvpContours parContours = new MvpContours();
            MvpContours srcContours = this;
            int ret = (int)internalContourTool.mvpGenParallelContourXld(ref srcContours, ref parContours, (int)mode, (float)distance);
            MvpAPI.ErrorMessage(ret);
            return parContours;
        }

        /// <summary>
        /// The native side returns a pointer and a count. With num = 3, three floats are read from
        /// the pointer, widened to double, and the buffer is then freed. With num = 0, nothing is
        /// read or freed and an empty array is returned.
        /// </summary>
        public double[] MvpGetContourAttribXld(EMvpContourAttribXld name)
        {
            MvpContourStruct mvpContourStruct = this.GetMvpContourStruct();
            IntPtr attribArray = IntPtr.Zero;
            int num = 0;
            int ret = MvpContourApi.mvpGetContourAttribXld(ref mvpContourStruct, (int)name, ref attribArray, ref num);
            MvpAPI.ErrorMessage(ret);
            double[] attribVal = new double[num];
            if (num > 0)
            {
                float[] attrib = MarshalTool.MarshalPtrToStructArray1<float>(attribArray, num);
                for (int i = 0; i < num; i++)
                {
                    attribVal[i] = attrib[i];
                }
                // This second status check covers only the freeing of the native buffer.
                ret = MvpContourApi.mvpClearContourXldTuple(attribArray);
                MvpAPI.ErrorMessage(ret);
            }
            return attribVal;
        }

        /// <summary>
        /// Saves the contours under fileName through a struct view of the current fields. This
        /// object is left unchanged.
        /// </summary>
        public void MvpWriteContourXld(string fileName)
        {
            MvpContourStruct mvpContourStruct = this.GetMvpContourStruct();
            int ret = MvpContourApi.mvpWriteContourXld(ref mvpContourStruct, fileName);
            MvpAPI.ErrorMessage(ret);
        }

        /// <summary>
        /// Same direct-API pattern as MvpSelectContoursXld. A struct view of each input goes in,
        /// and the output set is filled through its struct and then adopted with Update.
        /// </summary>
        public MvpContours MvpDistanceContoursXld(MvpContours contourTo, EMvpDistanceContourType mode)
        {
            MvpContours distContours = new MvpContours();
            MvpContourStruct mvpContourStructSrc = this.GetMvpContourStruct();
            MvpContourStruct mvpContourStruct2 = contourTo.GetMvpContourStruct();
            MvpContourStruct mvpContoursStruct = distContours.GetMvpContourStruct();
            int ret = MvpContourApi.mvpDistanceContoursXld(ref mvpContourStructSrc, ref mvpContourStruct2, ref mvpContoursStruct, (int)mode);
            MvpAPI.ErrorMessage(ret);
            distContours.Update(mvpContoursStruct);
            return distContours;
        }

        /// <summary>
        /// Reads into this object's own struct and adopts what the native side wrote. Whatever the
        /// old pointer referred to is not freed by this method.
        /// </summary>
        public void MvpReadContourXld(string fileName)
        {
            MvpContourStruct mvpRegionStruct = this.GetMvpContourStruct();
            int ret = MvpContourApi.mvpReadContourXld(ref mvpRegionStruct, fileName);
            MvpAPI.ErrorMessage(ret);
            this.Update(mvpRegionStruct);
        }

        /// <summary>
        /// Merges contours into a new set. The four thresholds are narrowed to float, and the mode
        /// goes as its integer value; the filled output struct is adopted after the status check.
        /// </summary>
        public MvpContours MvpUnionCollinearContoursXld(
          double maxDistAbs,
          double maxDistRel,
          double maxShift,
          double maxAngle,
          EMvpUnionCollinearContoursType mode)
        {
            MvpContourStruct mvpContourStructSrc = this.GetMvpContourStruct();
            MvpContours mvpContours = new MvpContours();
            MvpContourStruct mvpContoursStruct = mvpContours.GetMvpContourStruct();
            int ret = MvpContourApi.mvpUnionCollinearContoursXld(ref mvpContourStructSrc, ref mvpContoursStruct, (float)maxDistAbs, (float)maxDistRel, (float)maxShift, (float)maxAngle, (int)mode);
            MvpAPI.ErrorMessage(ret);
            mvpContours.Update(mvpContoursStruct);
            return mvpContours;
        }


        /// <summary>
        /// Builds a view of the current fields for native calls. It shares the same pointer and the
        /// same reserved array reference, so native code acts on this object's data. Changes to the
        /// struct's count or pointer reach the object only through Update.
        /// </summary>
        public MvpContourStruct GetMvpContourStruct()
        {
            return new MvpContourStruct
            {
                nContours = this.nContours,
                pContours = this.RawDataPtr,
                reserved = this.reserved
            };
        }
    }
}
