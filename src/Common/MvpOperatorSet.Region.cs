/*
 * Adapts the generic MvpObject and MvpTuple calling convention to the region methods of
 * MvpRegions. Each static method casts its object inputs to MvpRegions or MvpImage, turns keyword
 * strings into enum, int or bool codes, converts tuples to arrays or scalars, calls one region
 * method and wraps the results as tuples or objects. An unrecognised keyword is passed to
 * MvpAPI.ErrorMessage with MVP_ERR_INPUT_CONTROL_VALUE; if that call returns, the parameter keeps
 * its preset default and the method carries on. The methods share no state, so they can be called
 * in any order. MvpTestEqualRegion and part of MvpOverpaintRegion call the native API directly.
 */
using MelvaRa.Common.Params;
using System;

namespace MelvaRa.Common
{
    public partial class MvpOperatorSet
    {
        /// <summary>
        /// Selects regions by gray-value features measured in image. Each feature string becomes an
        /// ERegionGrayType and the operation string becomes 0 or 1; both go to
        /// MvpRegions.MvpSelectGray with min and max as double arrays. regions must be an
        /// MvpRegions, because `as` gives null for any other object and the member call on null
        /// then throws NullReferenceException. A non-MvpImage image arrives at the region method as
        /// null.
        /// </summary>
        public static void MvpSelectGray(MvpCore.MvpObject regions, MvpCore.MvpObject image, out MvpCore.MvpObject selectedRegions, MvpCore.MvpTuple features, MvpCore.MvpTuple operation, MvpCore.MvpTuple min, MvpCore.MvpTuple max)
        {
            // The array has one slot per feature and keeps the order of features, so slot i always
            // belongs to features[i]. An empty features tuple gives an empty array and the loop
            // does not run. A repeated keyword is converted again into its own slot.
            MelvaRa.Region.Params.ERegionGrayType [] featuresConv = new MelvaRa.Region.Params.ERegionGrayType[features.Length];
            for (int i = 0; i < features.Length; i++)
            {
                // Each element is cast to string and matched by an ordinal, case-sensitive string
                // switch, so "Area" or "area " falls through to the default branch.
                string feature = (string)features[i];
                switch (feature)
                {
                    // These are the gray-feature keywords. "area", "row", "column", "ra", "rb" and
                    // "phi" also appear in MvpSelectShape, but here they map to ERegionGrayType
                    // members, not ERegionType members.
                    case "area":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_AREA;
                        break;
                    case "row":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_ROW;
                        break;
                    case "column":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_COLUMN;
                        break;
                    case "ra":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_RA;
                        break;
                    case "rb":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_RB;
                        break;
                    case "phi":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_PHI;
                        break;
                    case "min":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MIN;
                        break;
                    case "max":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MAX;
                        break;
                    case "median":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MEDIAN;
                        break;
                    case "mean":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MEAN;
                        break;
                    case "deviation":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_DEVIATION;
                        break;
                    case "plane_deviation":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_PLANE_DEVIATION;
                        break;
                    // The gray keyword is "anisotropy", while the shape list in MvpSelectShape
                    // uses "anisometry". The two are not interchangeable.
                    case "anisotropy":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_ANISOTROPY;
                        break;
                    case "entropy":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_ENTROPY;
                        break;
                    case "moments_row":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MOMENTS_ROW;
                        break;
                    case "moments_column":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MOMENTS_COLUMN;
                        break;
                    // "alpha" and "beta" map to the MOMENTS_ALPHA and MOMENTS_BETA members without
                    // the "moments_" prefix that "moments_row" and "moments_column" carry.
                    case "alpha":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MOMENTS_ALPHA;
                        break;
                    case "beta":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionGrayType.MVP_GRAY_FEA_MOMENTS_BETA;
                        break;
                    // If the error call returns, slot i keeps default(ERegionGrayType), the enum's
                    // zero value, and the loop moves on to the next feature.
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
            }
            // The operation tuple is cast to a single string, so one combining mode applies across
            // all listed features.
            string operationStr = (string)(operation);
            int operationInt = 0;
            switch (operationStr)
            {
                // The region method receives the mode as a plain int: "and" is 0 and "or" is 1.
                case "and":
                    operationInt = 0;
                    break;
                case "or":
                    operationInt = 1;
                    break;
                // operationInt starts at 0, so an unknown operation that gets past the error call
                // behaves like "and".
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // min and max are converted to double arrays alongside the features. The image is
            // passed with the codes because gray features are measured from its pixels, while the
            // region method decides which regions are kept.
            selectedRegions = (regions as MelvaRa.Region.Params.MvpRegions).MvpSelectGray(image as MelvaRa.Common.Params.MvpImage, featuresConv, operationInt, (double[])min, (double[])max);
        }
        /// <summary>
        /// Shape-feature counterpart of MvpSelectGray with no image. Keywords map to ERegionType,
        /// operation follows the same "and" = 0, "or" = 1 rule, and min and max go on as double
        /// arrays.
        /// </summary>
        public static void MvpSelectShape(MvpCore.MvpObject regions, out MvpCore.MvpObject selectedRegions, MvpCore.MvpTuple features, MvpCore.MvpTuple operation, MvpCore.MvpTuple min, MvpCore.MvpTuple max)
        {
            // Sized and ordered like features. An empty tuple yields an empty array, and
            // duplicates each get their own slot.
            MelvaRa.Region.Params.ERegionType[] featuresConv = new MelvaRa.Region.Params.ERegionType[features.Length];
            for (int i = 0; i < features.Length; i++)
            {
                // Matching is ordinal and case-sensitive, as in MvpSelectGray.
                string feature = (string)features[i];
                switch (feature)
                {
                    case "area":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_AREA;
                        break;
                    case "row":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_ROW;
                        break;
                    case "column":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_COLUMN;
                        break;
                    // "width", "height" and "ratio" exist only in this shape list; MvpSelectGray
                    // sends them to its default branch.
                    case "width":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_WIDTH;
                        break;
                    case "height":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_HEIGHT;
                        break;
                    case "ratio":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RATIO;
                        break;
                    case "row1":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_ROW1;
                        break;
                    case "column1":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_COLUMN1;
                        break;
                    case "row2":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_ROW2;
                        break;
                    case "column2":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_COLUMN2;
                        break;
                    case "circularity":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_CIRCULARITY;
                        break;
                    case "compactness":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_COMPACTNESS;
                        break;
                    case "contlength":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_CONTLENGTH;
                        break;
                    case "convexity":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_CONVEXITY;
                        break;
                    case "rectangularity":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RECTANGULARITY;
                        break;
                    case "ra":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RA;
                        break;
                    case "rb":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RB;
                        break;
                    case "phi":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_PHI;
                        break;
                    case "anisometry":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_ANISOMETRY;
                        break;
                    case "bulkiness":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_BULKINESS;
                        break;
                    case "struct_factor":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_STRUCT_FACTOR;
                        break;
                    // "outer_radius" and "inner_radius" are the shape keywords here.
                    // MvpFillUpShape reaches the same enum members through "outer_circle" and
                    // "inner_circle" instead.
                    case "outer_radius":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_OUTER_RADIUS;
                        break;
                    case "inner_radius":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_INNER_RADIUS;
                        break;
                    case "inner_width":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_INNER_WIDTH;
                        break;
                    case "inner_height":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_INNER_HEIGHT;
                        break;
                    case "dist_mean":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_DIST_MEAN;
                        break;
                    case "dist_deviation":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_DIST_DEVIATION;
                        break;
                    case "roundness":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_ROUNDNESS;
                        break;
                    case "num_sides":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_NUM_SIDES;
                        break;
                    case "connect_num":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_CONNECT_NUM;
                        break;
                    case "holes_num":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_HOLES_NUM;
                        break;
                    case "area_holes":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_AREA_HOLES;
                        break;
                    case "max_diameter":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MAX_DIAMETER;
                        break;
                    case "orientation":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_ORIENTATION;
                        break;
                    case "euler_number":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_EULER_NUMBER;
                        break;
                    case "rect2_phi":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RECT2_PHI;
                        break;
                    case "rect2_len1":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RECT2_LEN1;
                        break;
                    case "rect2_len2":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RECT2_LEN2;
                        break;
                    // The moment keywords keep the "moments_" prefix throughout this list, unlike
                    // the gray "alpha" and "beta".
                    case "moments_m11":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M11;
                        break;
                    case "moments_m20":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M20;
                        break;
                    case "moments_m02":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M02;
                        break;
                    case "moments_ia":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_IA;
                        break;
                    case "moments_ib":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_IB;
                        break;
                    case "moments_m11_invar":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M11_INVAR;
                        break;
                    case "moments_m20_invar":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M20_INVAR;
                        break;
                    case "moments_m02_invar":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M02_INVAR;
                        break;
                    case "moments_phi1":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_PHI1;
                        break;
                    case "moments_phi2":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_PHI2;
                        break;
                    case "moments_m21":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M21;
                        break;
                    case "moments_m12":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M12;
                        break;
                    case "moments_m03":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M03;
                        break;
                    case "moments_m30":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M30;
                        break;
                    case "moments_m21_invar":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M21_INVAR;
                        break;
                    case "moments_m12_invar":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M12_INVAR;
                        break;
                    case "moments_m03_invar":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M03_INVAR;
                        break;
                    case "moments_m30_invar":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_M30_INVAR;
                        break;
                    case "moments_i1":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_I1;
                        break;
                    case "moments_i2":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_I2;
                        break;
                    case "moments_i3":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_I3;
                        break;
                    case "moments_i4":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_I4;
                        break;
                    case "moments_psi1":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_PSI1;
                        break;
                    case "moments_psi2":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_PSI2;
                        break;
                    case "moments_psi3":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_PSI3;
                        break;
                    case "moments_psi4":
                        featuresConv[i] = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_MOMENTS_PSI4;
                        break;
                    // If the error call returns, the slot holds default(ERegionType), the enum's
                    // zero value, and later features are still converted.
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
            }
            // A single operation string covers all features.
            string operationStr = (string)(operation);
            int operationInt = 0;
            switch (operationStr)
            {
                case "and":
                    operationInt = 0;
                    break;
                case "or":
                    operationInt = 1;
                    break;
                // Unknown operation leaves operationInt at 0, the "and" code.
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // A regions object that is not an MvpRegions becomes null through `as`, and this
            // member call then throws NullReferenceException.
            selectedRegions = (regions as MelvaRa.Region.Params.MvpRegions).MvpSelectShape(featuresConv, operationInt, (double[])min, (double[])max);
        }
        /// <summary>
        /// Selects regions by one standard shape keyword and a single percent value, delegating to
        /// MvpRegions.MvpSelectShapeStd.
        /// </summary>
        public static void MvpSelectShapeStd(MvpCore.MvpObject regions, out MvpCore.MvpObject selectedRegions, MvpCore.MvpTuple shape, MvpCore.MvpTuple percent)
        {
            string shapeStr = (string)shape;
            // The preset is MVP_SEL_MAX_AREA, so an unknown keyword that gets past the error call
            // acts like "max_area".
            Region.Params.ERegionSelectShapeType shapeType = Region.Params.ERegionSelectShapeType.MVP_SEL_MAX_AREA;
            switch (shapeStr)
            {
                case "max_area":
                    shapeType = Region.Params.ERegionSelectShapeType.MVP_SEL_MAX_AREA;
                    break;
                case "rectangle1":
                    shapeType = Region.Params.ERegionSelectShapeType.MVP_SEL_RECTANGLE_1;
                    break;
                case "rectangle2":
                    shapeType = Region.Params.ERegionSelectShapeType.MVP_SEL_RECTANGLE_2;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // percent is cast to one double, so only a scalar tuple fits here.
            selectedRegions = (regions as MelvaRa.Region.Params.MvpRegions).MvpSelectShapeStd(shapeType, (double)percent);
        }
        /// <summary>
        /// Renders the region into a binary image object. The foreground gray, background gray,
        /// width and height tuples are each cast to int and passed in that order.
        /// </summary>
        public static void MvpRegionToBin(MvpCore.MvpObject region, out MvpCore.MvpObject binImage, MvpCore.MvpTuple foregroundGray, MvpCore.MvpTuple backgroundGray, MvpCore.MvpTuple width, MvpCore.MvpTuple height)
        {
            binImage = (region as MelvaRa.Region.Params.MvpRegions).MvpRegionToBin((int)foregroundGray, (int)backgroundGray, (int)width, (int)height);
        }
        /// <summary>
        /// Delegates to MvpRegions.MvpConnection without parameters; the region object must be an
        /// MvpRegions for the call to work.
        /// </summary>
        public static void MvpConnection(MvpCore.MvpObject region, out MvpCore.MvpObject connectedRegions)
        {
            connectedRegions = (region as MelvaRa.Region.Params.MvpRegions).MvpConnection();
        }
        /// <summary>
        /// One region call fills four int arrays, which are wrapped as four separate tuples. Index
        /// i of each output belongs to the same region entry.
        /// </summary>
        public static void MvpSmallestRectangle1(MvpCore.MvpObject regions, out MvpCore.MvpTuple row1, out MvpCore.MvpTuple column1, out MvpCore.MvpTuple row2, out MvpCore.MvpTuple column2)
        {
            int[] row1ret, column1ret, row2ret, column2ret;
            (regions as MelvaRa.Region.Params.MvpRegions).MvpSmallestRectangle1(out row1ret, out column1ret, out row2ret, out column2ret);
            row1 = (MvpCore.MvpTuple)row1ret;
            column1 = (MvpCore.MvpTuple)column1ret;
            row2 = (MvpCore.MvpTuple)row2ret;
            column2 = (MvpCore.MvpTuple)column2ret;
        }
        /// <summary>
        /// The area tuple is the region method's return value, while row and column come from its
        /// out arrays. The three outputs are parallel.
        /// </summary>
        public static void MvpAreaCenter(MvpCore.MvpObject regions, out MvpCore.MvpTuple area, out MvpCore.MvpTuple row, out MvpCore.MvpTuple column)
        {
            double[] rowTmp, columnTmp;
            area = (MvpCore.MvpTuple)((regions as MelvaRa.Region.Params.MvpRegions).MvpAreaCenter(out rowTmp, out columnTmp));
            row = (MvpCore.MvpTuple)rowTmp;
            column = (MvpCore.MvpTuple)columnTmp;
        }
        /// <summary>
        /// Wraps the array returned by MvpRegions.MvpCircularity as a tuple.
        /// </summary>
        public static void MvpCircularity(MvpCore.MvpObject regions, out MvpCore.MvpTuple circularity)
        {
            circularity = (MvpCore.MvpTuple)((regions as MelvaRa.Region.Params.MvpRegions).MvpCircularity());
        }
        /// <summary>
        /// Union over the regions held in one object; MvpUnion2 below combines two objects instead.
        /// </summary>
        public static void MvpUnion1(MvpCore.MvpObject region, out MvpCore.MvpObject regionUnion)
        {
            regionUnion = (region as MelvaRa.Region.Params.MvpRegions).MvpUnion1();
        }
        /// <summary>
        /// region2 goes through `as`, so a second argument of another type reaches MvpUnion2 as
        /// null rather than failing here.
        /// </summary>
        public static void MvpUnion2(MvpCore.MvpObject region1, MvpCore.MvpObject region2, out MvpCore.MvpObject regionUnion)
        {
            regionUnion = (region1 as MelvaRa.Region.Params.MvpRegions).MvpUnion2(region2 as MelvaRa.Region.Params.MvpRegions);
        }
        /// <summary>
        /// Same casting rule as MvpUnion2: only region1 is dereferenced in this method.
        /// </summary>
        public static void MvpIntersection(MvpCore.MvpObject region1, MvpCore.MvpObject region2, out MvpCore.MvpObject regionIntersection)
        {
            regionIntersection = (region1 as MelvaRa.Region.Params.MvpRegions).MvpIntersection(region2 as MelvaRa.Region.Params.MvpRegions);
        }
        /// <summary>
        /// Builds a fresh MvpRegions and fills it in place from corner tuples converted to double
        /// arrays. The out parameter is assigned only after the fill returns.
        /// </summary>
        public static void MvpGenRectangle1(out MvpCore.MvpObject rectangle, MvpCore.MvpTuple row1, MvpCore.MvpTuple column1, MvpCore.MvpTuple row2, MvpCore.MvpTuple column2)
        {
            MelvaRa.Region.Params.MvpRegions rectangleTmp = new MelvaRa.Region.Params.MvpRegions();
            rectangleTmp.MvpGenRectangle1((double[])row1, (double[])column1, (double[])row2, (double[])column2);
            rectangle = rectangleTmp;
        }
        /// <summary>
        /// Unlike MvpGenRectangle1, the rotated rectangle is built through the MvpRegions
        /// constructor from five double arrays: row, column, phi, length1, length2.
        /// </summary>
        public static void MvpGenRectangle2(out MvpCore.MvpObject rectangle, MvpCore.MvpTuple row, MvpCore.MvpTuple column, MvpCore.MvpTuple phi, MvpCore.MvpTuple length1, MvpCore.MvpTuple length2)
        {
            rectangle = new MelvaRa.Region.Params.MvpRegions((double[])row, (double[])column, (double[])phi, (double[])length1, (double[])length2);
        }
        /// <summary>
        /// Contour points come back as two parallel int arrays, rows and columns, and are wrapped
        /// as tuples.
        /// </summary>
        public static void MvpGetRegionContour(MvpCore.MvpObject region, out MvpCore.MvpTuple rows, out MvpCore.MvpTuple columns)
        {
            int[] rowsTmp, columnTmp;
            (region as MelvaRa.Region.Params.MvpRegions).MvpGetRegionContour(out rowsTmp, out columnTmp);
            rows = (MvpCore.MvpTuple)rowsTmp;
            columns = (MvpCore.MvpTuple)columnTmp;
        }
        /// <summary>
        /// Creates a new ToolInterfaceTool on every call and lets mvpCountSeconds write into a
        /// local double through ref. The value is handed back unscaled.
        /// </summary>
        public static void MvpCountMilliSeconds(out MvpCore.MvpTuple seconds)
        {
            // 0.0 is what the output holds if mvpCountSeconds does not write to the ref argument.
            double second = 0.0;
            MelvaRa.ToolInterface.ToolInterfaceTool zalveviaMisc = new MelvaRa.ToolInterface.ToolInterfaceTool();
            zalveviaMisc.mvpCountSeconds(ref second);
            seconds = (MvpCore.MvpTuple)second;
        }
        /// <summary>
        /// Builds a region from run-length data: three int arrays of row, begin column and end
        /// column, where index i describes one run.
        /// </summary>
        public static void MvpGenRegionRuns(out MvpCore.MvpObject region, MvpCore.MvpTuple row, MvpCore.MvpTuple columnBegin, MvpCore.MvpTuple columnEnd)
        {
            // The region is created empty and filled in place, then assigned to the out parameter.
            MelvaRa.Region.Params.MvpRegions region_ = new Region.Params.MvpRegions();
            region_.MvpGenRegionRuns((int[])row, (int[])columnBegin, (int[])columnEnd);
            region = region_;
        }
        /// <summary>
        /// Reverse of MvpGenRegionRuns: reads the runs back as three parallel int arrays and wraps
        /// each as a tuple.
        /// </summary>
        public static void MvpGetRegionRuns(MvpCore.MvpObject region, out MvpCore.MvpTuple row, out MvpCore.MvpTuple columnBegin, out MvpCore.MvpTuple columnEnd)
        {
            int[] rowTmp, columnBeginTmp, columnEndTmp;
            (region as MelvaRa.Region.Params.MvpRegions).MvpGetRegionRuns(out rowTmp, out columnBeginTmp, out columnEndTmp);
            row = (MvpCore.MvpTuple)rowTmp;
            columnBegin = (MvpCore.MvpTuple)columnBeginTmp;
            columnEnd = (MvpCore.MvpTuple)columnEndTmp;
        }
        /// <summary>
        /// Five parallel double arrays from one region call are wrapped as row, column, phi,
        /// length1 and length2 tuples.
        /// </summary>
        public static void MvpSmallestRectangle2(MvpCore.MvpObject regions, out MvpCore.MvpTuple row, out MvpCore.MvpTuple column, out MvpCore.MvpTuple phi, out MvpCore.MvpTuple length1, out MvpCore.MvpTuple length2)
        {
            double[] rowTmp, columnTmp, phiTmp, length1Tmp, length2Tmp;
            (regions as MelvaRa.Region.Params.MvpRegions).MvpSmallestRectangle2(out rowTmp, out columnTmp, out phiTmp, out length1Tmp, out length2Tmp);
            row = (MvpCore.MvpTuple)rowTmp;
            column = (MvpCore.MvpTuple)columnTmp;
            phi = (MvpCore.MvpTuple)phiTmp;
            length1 = (MvpCore.MvpTuple)length1Tmp;
            length2 = (MvpCore.MvpTuple)length2Tmp;
        }
        /// <summary>
        /// The region in sub is removed from region. sub passes through `as`, so a non-MvpRegions
        /// sub reaches the region method as null.
        /// </summary>
        public static void MvpDifference(MvpCore.MvpObject region, MvpCore.MvpObject sub, out MvpCore.MvpObject regionDifference)
        {
            regionDifference = (region as MelvaRa.Region.Params.MvpRegions).MvpDifference(sub as MelvaRa.Region.Params.MvpRegions);
        }
        /// <summary>
        /// Paints the region into image in place; there is no output parameter, so the change
        /// happens on the image object passed in. The type keyword chooses filling or only the
        /// margin, and the image's channel count decides how grayval is passed.
        /// </summary>
        public static void MvpOverpaintRegion(MvpCore.MvpObject image,MvpCore.MvpObject region, MvpCore.MvpTuple grayval, MvpCore.MvpTuple type)
        {
            string typeStr = (string)(type);
            // The preset is MVP_REG_FILL, so an unknown type keyword that gets past the error call
            // paints a filled region.
            MelvaRa.Region.Params.ERegionFillType typeEnum = MelvaRa.Region.Params.ERegionFillType.MVP_REG_FILL;
            switch (typeStr)
            {
                case "fill":
                    typeEnum = MelvaRa.Region.Params.ERegionFillType.MVP_REG_FILL;
                    break;
                case "margin":
                    typeEnum = MelvaRa.Region.Params.ERegionFillType.MVP_REG_MARGIN;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // Single-channel images receive grayval converted to an int array as is.
            if ((image as MelvaRa.Common.Params.MvpImage).channel == 1)
            {
                (region as MelvaRa.Region.Params.MvpRegions).MvpOverpaintRegion(image as MelvaRa.Common.Params.MvpImage, (int[])(grayval), typeEnum);
            }
            // With three channels the native image type is looked up first. Images with a channel
            // count other than 1 or 3 are left unpainted.
            if ((image as MelvaRa.Common.Params.MvpImage).channel == 3)
            {
                MelvaRa.Common.Params.MvpImageStruct imagesStr = (image as MelvaRa.Common.Params.MvpImage).GetImageStruct();
                int imageTypeInt = 0;
                // The struct is passed by ref to the native lookup. Only type codes 3 and 4 lead
                // to painting, so any other code leaves the image unchanged.
                int ret = MelvaRa.ToolInterface.ToolInterfaceApi.mvpGetImageTypeInternal(ref imagesStr, out imageTypeInt);
                // Code 3 passes grayval in its given order.
                if (imageTypeInt == 3)
                {
                    (region as MelvaRa.Region.Params.MvpRegions).MvpOverpaintRegion(image as MelvaRa.Common.Params.MvpImage, (int[])(grayval), typeEnum);
                }
                if (imageTypeInt == 4)
                {
                    // For code 4 the first three gray values are reversed: grayval (10, 20, 30) is
                    // painted as (30, 20, 10). grayval needs at least three elements on this path,
                    // and any extra elements are dropped.
                    int[] tmp = new int[3] { (int)(grayval[2]), (int)(grayval[1]), (int)(grayval[0]) };
                    (region as MelvaRa.Region.Params.MvpRegions).MvpOverpaintRegion(image as MelvaRa.Common.Params.MvpImage, tmp, typeEnum);
                }
            }
        }
        /// <summary>
        /// Transforms each region into the shape named by the type keyword, via ERegionShapeType.
        /// </summary>
        public static void MvpShapeTrans(MvpCore.MvpObject region, out MvpCore.MvpObject regionTrans, MvpCore.MvpTuple type)
        {
            string typeStr = (string)(type);
            // The preset is MVP_REG_SHAPE_CONVEX, so an unrecognised keyword that gets past the
            // error call gives the convex transform.
            MelvaRa.Region.Params.ERegionShapeType typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_CONVEX;
            switch (typeStr)
            {
                case "convex":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_CONVEX;
                    break;
                case "ellipse":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_ELLIPSE;
                    break;
                // "outer_circle" maps to the OUT_CIRCLE member; that member name is shorter than
                // the keyword.
                case "outer_circle":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_OUT_CIRCLE;
                    break;
                case "inner_circle":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_INNER_CIRCLE;
                    break;
                case "rectangle1":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_RECTANGLE_1;
                    break;
                case "rectangle2":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_RECTANGLE_2;
                    break;
                case "inner_rectangle1":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_INNER_RECTANGLE_1;
                    break;
                case "inner_center":
                    typeEnum = MelvaRa.Region.Params.ERegionShapeType.MVP_REG_SHAPE_INNER_CENTER;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            regionTrans = (region as MelvaRa.Region.Params.MvpRegions).MvpShapeTrans( typeEnum);
        }
        /// <summary>
        /// Delegates to MvpRegions.MvpFillUp without parameters.
        /// </summary>
        public static void MvpFillUp(MvpCore.MvpObject region, out MvpCore.MvpObject regionFillUp)
        {
            regionFillUp = (region as MelvaRa.Region.Params.MvpRegions).MvpFillUp();
        }
        /// <summary>
        /// Fills regions using one shape feature with scalar bounds. Only a single feature keyword
        /// is accepted, and min and max are cast to single doubles.
        /// </summary>
        public static void MvpFillUpShape(MvpCore.MvpObject region, out MvpCore.MvpObject regionFillUp, MvpCore.MvpTuple feature, MvpCore.MvpTuple min, MvpCore.MvpTuple max)
        {
            string featureStr = (string)(feature);
            // The preset is MVP_REG_FEA_AREA, so an unknown keyword that gets past the error call
            // behaves like "area".
            MelvaRa.Region.Params.ERegionType featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_AREA;
            switch (featureStr)//ERegionType
            {
                case "anisometry":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_ANISOMETRY;
                    break;
                case "area":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_AREA;
                    break;
                case "compactness":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_COMPACTNESS;
                    break;
                case "convexity":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_CONVEXITY;
                    break;
                // Here "inner_circle" selects INNER_RADIUS and "outer_circle" selects
                // OUTER_RADIUS. MvpSelectShape reaches the same members through "inner_radius" and
                // "outer_radius".
                case "inner_circle":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_INNER_RADIUS;
                    break;
                case "outer_circle":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_OUTER_RADIUS;
                    break;
                case "phi":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_PHI;
                    break;
                case "ra":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RA;
                    break;
                case "rb":
                    featureEnum = MelvaRa.Region.Params.ERegionType.MVP_REG_FEA_RB;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            regionFillUp = (region as MelvaRa.Region.Params.MvpRegions).MvpFillUpShape(featureEnum, (double)min, (double)max);
        }
        /// <summary>
        /// Sorts regions. Three keyword tuples become a sort-mode enum and two bools, which go to
        /// MvpRegions.MvpSortRegion in the order mode, order, row-or-column.
        /// </summary>
        public static void MvpSortRegion(MvpCore.MvpObject regions, out MvpCore.MvpObject sortedRegions, MvpCore.MvpTuple sortMode, MvpCore.MvpTuple order, MvpCore.MvpTuple rowOrCol)
        {
            string sortModeStr = (string)(sortMode);
            // Sort mode defaults to MVP_REG_SORT_CHARACTER if an unknown keyword gets past the
            // error call.
            MelvaRa.Region.Params.ERegionSortType sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_CHARACTER;
            switch (sortModeStr)
            {
                case "character":
                    sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_CHARACTER;
                    break;
                case "first_point":
                    sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_FIRST_POINT;
                    break;
                case "last_point":
                    sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_LAST_POINT;
                    break;
                case "upper_left":
                    sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_UPPER_LEFT;
                    break;
                case "upper_right":
                    sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_UPPER_RIGHT;
                    break;
                case "lower_left":
                    sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_LOWER_LEFT;
                    break;
                case "lower_right":
                    sortModeEnum = MelvaRa.Region.Params.ERegionSortType.MVP_REG_SORT_LOWER_RIGHT;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            // order is matched as the strings "true" and "false", not as a boolean tuple. Any
            // other text is reported and, if reporting returns, leaves false.
            string orderStr = (string)(order);
            bool orderTrue = false;
            switch (orderStr)
            {
                case "true":
                    orderTrue = true;
                    break;
                case "false":
                    orderTrue = false;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // "column" gives true and "row" gives false, so an unknown value that gets past the
            // error call is treated like "row".
            string rowOrColStr = (string)(rowOrCol);
            bool rowOrColTrue = false;
            switch (rowOrColStr)
            {
                case "column":
                    rowOrColTrue = true;
                    break;
                case "row":
                    rowOrColTrue = false;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            // A non-MvpRegions regions object becomes null through `as`, and this call then throws
            // NullReferenceException.
            sortedRegions = (regions as MelvaRa.Region.Params.MvpRegions).MvpSortRegion(sortModeEnum, orderTrue, rowOrColTrue);
        }
        /// <summary>
        /// Splits the region into rectangles of the given width and height, both cast to single
        /// doubles.
        /// </summary>
        public static void MvpPartitionRectangle(MvpCore.MvpObject region, out MvpCore.MvpObject partitioned, MvpCore.MvpTuple width, MvpCore.MvpTuple height)
        {
            partitioned = (region as MelvaRa.Region.Params.MvpRegions).MvpPartitionRectangle((double)(width),(double)(height));
        }
        /// <summary>
        /// Scales the region by separate width and height factors, each cast from a scalar tuple to
        /// double.
        /// </summary>
        public static void MvpZoomRegion(MvpCore.MvpObject region, out MvpCore.MvpObject regionZoom, MvpCore.MvpTuple scaleWidth, MvpCore.MvpTuple scaleHeight)
        {
            regionZoom = (region as MelvaRa.Region.Params.MvpRegions).MvpZoomRegion((double)scaleWidth, (double)scaleHeight);
        }
        /// <summary>
        /// Compares two region objects by calling the native API directly. The result is an int
        /// tuple holding one element when the native side reports a count of 1, and is empty
        /// otherwise.
        /// </summary>
        public static void MvpTestEqualRegion(MvpCore.MvpObject regions1, MvpCore.MvpObject regions2, out MvpCore.MvpTuple isEqual)
        {
            // Starts as an empty tuple so the caller receives an empty result whenever the count
            // is not 1.
            isEqual = (MvpCore.MvpTuple)(new int[0] { });
            // Both inputs are converted to native structs through GetRegionStruct on
            // MvpRegionsExtesion and passed by ref.
            Region.Params.MvpRegionStruct regions1Struct = Region.Params.MvpRegionsExtesion.GetRegionStruct(regions1 as Region.Params.MvpRegions);
            Region.Params.MvpRegionStruct regions2Struct = Region.Params.MvpRegionsExtesion.GetRegionStruct(regions2 as Region.Params.MvpRegions);

            // outPtr starts at IntPtr.Zero and num at -1. Since -1 is not 1, the result stays
            // empty if the call leaves num untouched.
            System.IntPtr outPtr = System.IntPtr.Zero;
            int num = -1;
            int ret = Region.RegionApi.mvpTestEqualRegion(ref regions1Struct, ref regions2Struct, ref outPtr, ref num);
            // Only a count of exactly 1 is read: one int is marshalled from outPtr into element 0.
            if (1 == num)
            {
                isEqual = (MvpCore.MvpTuple)(new int[1]);
                isEqual[0] = (MvpCore.MvpTupleElements)MarshalTool.MarshalPtrToStruct<int>(outPtr);
            }
            // The native status is reported after the result has been read, so the read happens
            // whatever the status value.
            MvpAPI.ErrorMessage(ret);
            // Clearing comes last, so the read from outPtr happens before the native tuple is
            // cleared. It runs whether or not num was 1, with whatever pointer the native call
            // left.
            MelvaRa.Region.RegionApi.mvpClearRegionTuple(outPtr);
        }
    }
}
