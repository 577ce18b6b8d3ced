/*
 * Exposes region and contour (XLD) operations through loosely typed MvpObject and MvpTuple
 * arguments, as static wrappers over instance methods of MvpRegions and MvpContours. Methods that
 * take objects cast them with as, convert tuple arguments to strings, doubles, ints or double
 * arrays, and forward to the matching instance method. Mode and feature names are mapped to enum
 * values by string switches, and an unknown name calls MvpAPI.ErrorMessage with
 * MVP_ERR_INPUT_CONTROL_VALUE. Results are converted back to MvpTuple outputs, some from the
 * return value and the rest from out arrays. The methods share no state, so they can be called in
 * any order, and the generator methods build a new MvpContours on each call.
 */
using MvpCore;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;
using MelvaRa.MvpContour.Params;

namespace MelvaRa.Common
{
    public partial class MvpOperatorSet
    {
        /// <summary>
        /// Translates each name in features into an ERegionGrayType, keeping input order, then asks
        /// the regions to compute those gray-value features over image. For features ("area",
        /// "mean") the enum array holds MVP_GRAY_FEA_AREA at index 0 and MVP_GRAY_FEA_MEAN at index
        /// 1, and value carries the results of that call.
        /// </summary>
        public static void MvpGrayFeatures(MvpObject regions, MvpObject image, MvpTuple features, out MvpTuple value)
        {
            // Sized to the tuple length so that index i of the enum array matches index i of the
            // name tuple; an empty features tuple gives an empty array and the loop body never
            // runs.
            ERegionGrayType[] stlMvpFeatures = new ERegionGrayType[features.Length];
            for (int i = 0; i < features.Length; i++)
            {
                // Each element is cast to string and matched by the switch with C#'s
                // case-sensitive ordinal comparison, so "Area" or "area " falls through to the
                // default branch.
                string strFeature = (string)features[i];

                switch (strFeature)
                {
                    case "area":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_AREA;
                        break;
                    case "row":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_ROW;
                        break;
                    case "column":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_COLUMN;
                        break;
                    case "ra":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_RA;
                        break;
                    case "rb":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_RB;
                        break;
                    case "phi":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_PHI;
                        break;
                    case "min":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MIN;
                        break;
                    case "max":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MAX;
                        break;
                    case "median":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MEDIAN;
                        break;
                    case "mean":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MEAN;
                        break;
                    case "deviation":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_DEVIATION;
                        break;
                    case "plane_deviation":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_PLANE_DEVIATION;
                        break;
                    case "anisotropy":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_ANISOTROPY;
                        break;
                    case "entropy":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_ENTROPY;
                        break;
                    case "moments_row":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MOMENTS_ROW;
                        break;
                    case "moments_column":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MOMENTS_COLUMN;
                        break;
                    // The names alpha and beta map onto the MOMENTS_ALPHA and MOMENTS_BETA
                    // members, so their enum names do not follow the input string the way the
                    // other cases do.
                    case "alpha":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MOMENTS_ALPHA;
                        break;
                    case "beta":
                        stlMvpFeatures[i] = ERegionGrayType.MVP_GRAY_FEA_MOMENTS_BETA;
                        break;
                    // An unknown name reports MVP_ERR_INPUT_CONTROL_VALUE through
                    // MvpAPI.ErrorMessage; if that call returns, this slot keeps the zero value
                    // the enum array was created with and the loop moves on to the next name.
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
            }


            // regions must be an MvpRegions and image an MvpImage: for any other type the as cast
            // yields null, and calling a method on a null regions throws NullReferenceException.
            value = (MvpTuple)(regions as MvpRegions).MvpGrayFeatures(image as MvpImage, stlMvpFeatures);
        }

        /// <summary>
        /// Passes the row and column tuples as double arrays to the regions and hands back minimum
        /// and maximum distances through the two out arrays, which are converted to MvpTuple by
        /// implicit conversion on assignment.
        /// </summary>
        public static void MvpDistancePr(MvpObject region, MvpTuple row, MvpTuple column,out MvpTuple distanceMin, out MvpTuple distanceMax)
        {
            double[] stlMvpDistanceMin, stlMvpDistanceMax;

            (region as MvpRegions).MvpDistancePr((double[])row, (double[])column, out stlMvpDistanceMin, out stlMvpDistanceMax);

            distanceMin = stlMvpDistanceMin;
            distanceMax = stlMvpDistanceMax;
        }

        /// <summary>
        /// Maps a single feature name to ERegionShapeProto and selects regions by comparing them
        /// with pattern inside the range min to max; feature, min and max are each cast to one
        /// scalar value here, not to arrays.
        /// </summary>
        public static void MvpSelectShapeProto(MvpObject regions, MvpObject pattern, out MvpObject selectedRegions, MvpTuple feature,MvpTuple min,MvpTuple max)
        {
            string strFeature = (string)feature;

            // Preset to DISTANCE_CONTOUR so the variable is definitely assigned before the switch;
            // this preset is also what reaches the selection call if the error branch returns.
            ERegionShapeProto fea_enum = ERegionShapeProto.MVP_REG_FEA_DISTANCE_CONTOUR;

            switch (strFeature)
            {
                case "distance_contour":
                    fea_enum = ERegionShapeProto.MVP_REG_FEA_DISTANCE_CONTOUR;
                    break;
                case "overlaps_abs":
                    fea_enum = ERegionShapeProto.MVP_REG_FEA_OVERLAPS_ABS;
                    break;
                case "overlaps_rel":
                    fea_enum = ERegionShapeProto.MVP_REG_FEA_OVERLAPS_REL;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            // pattern is cast to MvpRegions as well, so a pattern of another type arrives at the
            // call as null.
            selectedRegions = (regions as MvpRegions).MvpSelectShapeProto(pattern as MvpRegions, fea_enum,(double)min,(double)max);
        }

        /// <summary>
        /// Builds a region from a contour, where "filled" selects MVP_REG_FILL and "margin" selects
        /// MVP_REG_MARGIN; any other text reports an input error, and if that returns the preset
        /// fill type is used.
        /// </summary>
        public static void MvpGenRegionContourXld(MvpObject contour, out MvpObject region, MvpTuple mode)
        {
            string mode_str = (string)mode;
            ERegionFillType fillType = ERegionFillType.MVP_REG_FILL;

            switch (mode_str)
            {
                case "filled":
                    fillType =  ERegionFillType.MVP_REG_FILL;
                    break;
                case "margin":
                    fillType = ERegionFillType.MVP_REG_MARGIN;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            // contour must be an MvpContours, otherwise the as cast yields null and the call
            // throws NullReferenceException.
            region = (contour as MvpContours).MvpGenRegionContourXld(fillType);
        }

        /// <summary>
        /// The area comes from the return value of the contour call, while centre row, column and
        /// point order come back through out arrays; pointOrder is a string array, unlike the
        /// numeric outputs.
        /// </summary>
        public static void MvpAreaCenterXld(MvpObject XLD, out MvpTuple area, out MvpTuple row, out MvpTuple column, out MvpTuple pointOrder)
        {
            double[] stlMvpRow, stlMvpColumn;
            string[] stlMvpPointOrder;

            area = (MvpTuple)(XLD as MvpContours).MvpAreaCenterContourXld(out stlMvpRow, out stlMvpColumn, out stlMvpPointOrder);

            row = stlMvpRow;
            column = stlMvpColumn;
            pointOrder = stlMvpPointOrder;
        }

        /// <summary>
        /// Height is taken from the return value and width and ratio from out arrays, following the
        /// same return-plus-out layout as MvpAreaCenterXld.
        /// </summary>
        public static void MvpHeightWidthRatioXld(MvpObject XLD, out MvpTuple height, out MvpTuple width, out MvpTuple ratio)
        {
            double[] stlMvpWidth, stlMvpRatio;

            height = (MvpTuple)(XLD as MvpContours).MvpHeightWidthRatioContourXld(out stlMvpWidth, out stlMvpRatio);

            width = stlMvpWidth;
            ratio = stlMvpRatio;

        }

        /// <summary>
        /// Reads the contour points back as separate row and column arrays, which the caller
        /// receives as two tuples.
        /// </summary>
        public static void MvpGetContourXld(MvpObject contour,out MvpTuple row, out MvpTuple col)
        {
            double[] stlRow, stlCol;

            (contour as MvpContours).MvpGetContourXld(out stlRow, out stlCol);

            row = stlRow;
            col = stlCol;
        }

        /// <summary>
        /// Forwards to the contour's smallest-circle call and passes its three out arrays of row,
        /// column and radius back as tuples.
        /// </summary>
        public static void MvpSmallestCircleXld(MvpObject XLD, out MvpTuple row, out MvpTuple column, out MvpTuple radius)
        {
            double[] stlRow, stlColumn, stlRadius;

            (XLD as MvpContours).MvpSmallestCircleContourXld(out stlRow, out stlColumn, out stlRadius);

            row = stlRow;
            column = stlColumn;
            radius = stlRadius;
        }

        /// <summary>
        /// Single-result shape wrappers share one pattern: cast to MvpContours, call the matching
        /// method, and convert its return value to MvpTuple with an explicit cast; the
        /// rectangularity, compactness and convexity wrappers below do the same.
        /// </summary>
        public static void MvpCircularityXld(MvpObject XLD, out MvpTuple circularity)
        {
            circularity = (MvpTuple)(XLD as MvpContours).MvpCircularityContourXld();
        }

        public static void MvpRectangularityXld(MvpObject XLD, out MvpTuple rectangularity)
        {
            rectangularity = (MvpTuple)(XLD as MvpContours).MvpRectangularityContourXld();
        }

        public static void MvpCompactnessXld(MvpObject XLD, out MvpTuple compactness)
        {
            compactness = (MvpTuple)(XLD as MvpContours).MvpCompactnessContourXld();
        }

        public static void MvpConvexityXld(MvpObject XLD, out MvpTuple convexity)
        {
            convexity = (MvpTuple)(XLD as MvpContours).MvpConvexityContourXld();
        }

        /// <summary>
        /// m11 comes from the return value while m20 and m02 come through out arrays;
        /// MvpMomentsPointsXld below uses the same output layout with MvpMomentsPointsContourXld.
        /// </summary>
        public static void MvpMomentsXld(MvpObject XLD, out MvpTuple m11, out MvpTuple m20, out MvpTuple m02)
        {
            double[] stlM20, stlM02;

            m11 = (MvpTuple)(XLD as MvpContours).MvpMomentsContourXld(out stlM20, out stlM02);

            m20 = stlM20;
            m02 = stlM02;
        }

        /// <summary>
        /// Same output layout as MvpMomentsXld, but forwards to the points-based contour method, so
        /// the two can give different numbers for the same contour.
        /// </summary>
        public static void MvpMomentsPointsXld(MvpObject XLD, out MvpTuple m11, out MvpTuple m20, out MvpTuple m02)
        {
            double[] stlM20, stlM02;

            m11 = (MvpTuple)(XLD as MvpContours).MvpMomentsPointsContourXld(out stlM20, out stlM02);

            m20 = stlM20;
            m02 = stlM02;
        }

        /// <summary>
        /// ra comes from the return value and rb and phi from out arrays; MvpEllipticAxisPointsXld
        /// mirrors this with the points-based contour method.
        /// </summary>
        public static void MvpEllipticAxisXld(MvpObject XLD, out MvpTuple ra, out MvpTuple rb, out MvpTuple phi)
        {
            double[] stlRb, stlPhi;

            ra = (MvpTuple)(XLD as MvpContours).MvpEllipticAxisContourXld(out stlRb, out stlPhi);

            rb = stlRb;
            phi = stlPhi;
        }

        public static void MvpEllipticAxisPointsXld(MvpObject XLD, out MvpTuple ra, out MvpTuple rb, out MvpTuple phi)
        {
            double[] stlRb, stlPhi;

            ra = (MvpTuple)(XLD as MvpContours).MvpEllipticAxisPointsContourXld(out stlRb, out stlPhi);

            rb = stlRb;
            phi = stlPhi;
        }

        /// <summary>
        /// Anisometry is the return value and bulkiness and structure factor arrive as out arrays,
        /// whereas MvpEccentricityPointsXld below yields only anisometry.
        /// </summary>
        public static void MvpEccentricityXld(MvpObject XLD, out MvpTuple anisometry, out MvpTuple bulkiness,out MvpTuple structureFactor)
        {
            double[] stlBulkiness, stlStructureFactor;

            anisometry = (MvpTuple)(XLD as MvpContours).MvpEccentricityContourXld(out stlBulkiness, out stlStructureFactor);

            bulkiness = stlBulkiness;
            structureFactor = stlStructureFactor;
        }

        public static void MvpEccentricityPointsXld(MvpObject XLD, out MvpTuple anisometry)
        {
            anisometry = (MvpTuple)(XLD as MvpContours).MvpEccentricityPointsContourXld();
        }

        /// <summary>
        /// The output is named length, but it is filled from MvpContourPointNumContourXld, not from
        /// MvpLengthContourXld, which MvpLengthXld uses.
        /// </summary>
        public static void MvpContourPointNumXld(MvpObject contour, out MvpTuple length)
        {
            length = (MvpTuple)(contour as MvpContours).MvpContourPointNumContourXld();
        }

        /// <summary>
        /// Orientation from the contour method; MvpOrientationPointsXld below differs only by
        /// calling MvpOrientationPointsContourXld.
        /// </summary>
        public static void MvpOrientationXld(MvpObject XLD, out MvpTuple phi)
        {
            phi = (MvpTuple)(XLD as MvpContours).MvpOrientationContourXld();
        }

        public static void MvpOrientationPointsXld(MvpObject XLD, out MvpTuple phi)
        {
            phi = (MvpTuple)(XLD as MvpContours).MvpOrientationPointsContourXld();
        }

        /// <summary>
        /// Returns two end points and the diameter as five out arrays, each converted to its own
        /// tuple.
        /// </summary>
        public static void MvpDiameterXld(MvpObject XLD, out MvpTuple row1, out MvpTuple column1, out MvpTuple row2, out MvpTuple column2, out MvpTuple diameter)
        {
            double[] stlRow1, stlColumn1, stlRow2, stlColumn2, stlDiameter;

            (XLD as MvpContours).MvpDiameterContourXld(out stlRow1, out stlColumn1, out stlRow2, out stlColumn2, out stlDiameter);

            row1 = stlRow1;
            column1 = stlColumn1;
            row2 = stlRow2;
            column2 = stlColumn2;
            diameter = stlDiameter;
        }

        /// <summary>
        /// Splits contours into segments of the kind named by mode: "lines", "lines_circles" or
        /// "lines_ellipses". smoothCont is cast to int and both distance tuples to double before
        /// the call.
        /// </summary>
        public static void MvpSegmentContoursXld(MvpObject contours, out MvpObject contoursSplit, MvpTuple mode, MvpTuple smoothCont, MvpTuple maxLineDist1, MvpTuple maxLineDist2)
        {
            string strMode = (string)mode;

            // Preset to the lines mode, which is also what reaches the call if the error branch
            // returns.
            EContoursSplitType segmentMode = EContoursSplitType.MVP_CON_SEG_LINES;

            switch (strMode)
            {
                case "lines":
                    segmentMode = EContoursSplitType.MVP_CON_SEG_LINES;
                    break;

                case "lines_circles":
                    segmentMode = EContoursSplitType.MVP_CON_SEG_LINES_CIRCLES;
                    break;

                case "lines_ellipses":
                    segmentMode = EContoursSplitType.MVP_CON_SEG_LINES_ELLIPSES;
                    break;

                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            contoursSplit = (contours as MvpContours).MvpSegmentContoursXld(segmentMode, (int)smoothCont, (double)maxLineDist1, (double)maxLineDist2);
        }

        /// <summary>
        /// Builds one EContoursShapeType per feature name in input order, picks how the criteria
        /// are combined from operation, and passes both with the min and max arrays to the contour
        /// selection. With features ("area", "circularity") and operation "and", the enum array is
        /// [AREA, CIRCULARITY] and MVP_OPERATION_AND is passed.
        /// </summary>
        public static void MvpSelectShapeXld(MvpObject XLD, out MvpObject selectedXLD, MvpTuple features, MvpTuple operation, MvpTuple min, MvpTuple max)
        {
            // Sized to the name tuple so indexes line up; an empty features tuple gives an empty
            // array that is still passed to the selection call.
            EContoursShapeType[] stlMvpFeatures = new EContoursShapeType[features.Length];

            for (int i = 0; i < features.Length;i++)
            {
                string strFeature = (string)features[i];

                switch (strFeature)
                {
                    case "area":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_AREA;
                        break;
                    case "area_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_AREA_POINTS;
                        break;
                    case "row":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ROW;
                        break;
                    case "column":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_COLUMN;
                        break;
                    case "row_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ROW_POINTS;
                        break;
                    case "column_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_COLUMN_POINTS;
                        break;
                    case "width":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_WIDTH;
                        break;
                    case "height":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_HEIGHT;
                        break;
                    case "ratio":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RATIO;
                        break;
                    case "row1":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ROW1;
                        break;
                    case "column1":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_COLUMN1;
                        break;
                    case "row2":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ROW2;
                        break;
                    case "column2":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_COLUMN2;
                        break;
                    case "circularity":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_CIRCULARITY;
                        break;
                    case "compactness":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_COMPACTNESS;
                        break;
                    case "rectangularity":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RECTANGULARITY;
                        break;
                    // The accepted name is "contlength" with no underscore; "cont_length" reaches
                    // the default branch.
                    case "contlength":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_CONTLENGTH;
                        break;
                    case "convexity":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_CONVEXITY;
                        break;
                    case "ra":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RA;
                        break;
                    case "rb":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RB;
                        break;
                    case "phi":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_PHI;
                        break;
                    case "ra_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RA_POINTS;
                        break;
                    case "rb_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RB_POINTS;
                        break;
                    case "phi_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_PHI_POINTS;
                        break;
                    case "anisometry":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ANISOMETRY;
                        break;
                    case "anisometry_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ANISOMETRY_POINTS;
                        break;
                    case "bulkiness":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_BULKINESS;
                        break;
                    case "struct_factor":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_STRUCT_FACTOR;
                        break;
                    case "outer_radius":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_OUTER_RADIUS;
                        break;
                    case "max_diameter":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_MAX_DIAMETER;
                        break;
                    case "orientation":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ORIENTATION;
                        break;
                    case "orientation_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_ORIENTATION_POINTS;
                        break;
                    case "rect2_phi":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RECT2_PHI;
                        break;
                    case "rect2_len1":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RECT2_LEN1;
                        break;
                    case "rect2_len2":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_RECT2_LEN2;
                        break;
                    // Moment features need the moments_ prefix here, so "m11" alone is rejected;
                    // the _points suffix picks the points-based variants.
                    case "moments_m11":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_M11;
                        break;
                    case "moments_m20":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_M20;
                        break;
                    case "moments_m02":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_M02;
                        break;
                    case "moments_m11_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_M11_POINTS;
                        break;
                    case "moments_m20_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_M20_POINTS;
                        break;
                    case "moments_m02_points":
                        stlMvpFeatures[i] = EContoursShapeType.MVP_CON_SEL_SHAPE_M02_POINTS;
                        break;

                    // An unknown name reports MVP_ERR_INPUT_CONTROL_VALUE; if that call returns,
                    // the slot keeps its zero value from array creation and the loop continues.
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
            }

            // operation is cast to a single string, unlike features, so one logic type is passed
            // for the whole feature list.
            string strOperation = (string)operation;

            // Preset to AND, which is what reaches the selection call if operation is neither
            // "and" nor "or" and the error call returns.
            EMvpLogicType mvpOperation = EMvpLogicType.MVP_OPERATION_AND;

            switch(strOperation)
            {
                case "and":
                    mvpOperation = EMvpLogicType.MVP_OPERATION_AND;
                    break;
                case "or":
                    mvpOperation = EMvpLogicType.MVP_OPERATION_OR;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }


            // min and max are converted to double arrays here, in contrast with
            // MvpSelectShapeProto, which casts its bounds to single doubles.
            selectedXLD = (XLD as MvpContours).MvpSelectShapeContoursXld(stlMvpFeatures, mvpOperation,(double[])min,(double[])max);
        }

        /// <summary>
        /// Area from the return value, centre row and column from out arrays, using the
        /// points-based contour method.
        /// </summary>
        public static void MvpAreaCenterPointsXld(MvpObject XLD, out MvpTuple area, out MvpTuple row, out MvpTuple column)
        {
            double[] stlRow, stlColumn;

            area = (MvpTuple)(XLD as MvpContours).MvpAreaCenterPointsContourXld(out stlRow, out stlColumn);

            row = stlRow;
            column = stlColumn;
        }

        /// <summary>
        /// Returns the closed-test result of the contour method converted to a tuple.
        /// </summary>
        public static void MvpTestClosedXld(MvpObject XLD, out MvpTuple isClosed)
        {
            isClosed = (MvpTuple)(XLD as MvpContours).MvpTestClosedContourXld();
        }

        /// <summary>
        /// The closing flag is given as the text "true" or "false" rather than a boolean; matching
        /// is case-sensitive, so "True" reports an input error.
        /// </summary>
        public static void MvpTestSelfIntersectionXld(MvpObject XLD, MvpTuple closeXLD, out MvpTuple doesIntersect)
        {
            string strCloseXLD = (string)closeXLD;

            // Preset to false, which is the flag passed on if the error branch returns.
            bool isClose = false;

            switch (strCloseXLD)
            {
                case "true":
                    isClose = true;
                    break;
                case "false":
                    isClose = false;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;

            }

            doesIntersect = (MvpTuple)(XLD as MvpContours).MvpTestSelfIntersectionContourXld(isClose);
        }

        /// <summary>
        /// Contour length from MvpLengthContourXld, distinct from the point count returned by
        /// MvpContourPointNumXld.
        /// </summary>
        public static void MvpLengthXld(MvpObject XLD, out MvpTuple length)
        {
            length = (MvpTuple)(XLD as MvpContours).MvpLengthContourXld();
        }

        /// <summary>
        /// Returns two corner rows and columns as four out arrays, each converted to its own tuple.
        /// </summary>
        public static void MvpSmallestRectangle1Xld(MvpObject XLD, out MvpTuple row1, out MvpTuple column1, out MvpTuple row2, out MvpTuple column2)
        {
            double[] stlRow1, stlColumn1, stlRow2, stlColumn2;

            (XLD as MvpContours).MvpSmallestRectangle1ContourXld(out stlRow1, out stlColumn1, out stlRow2, out stlColumn2);

            row1 = stlRow1;
            column1 = stlColumn1;
            row2 = stlRow2;
            column2 = stlColumn2;
        }

        /// <summary>
        /// Returns centre row and column, angle phi and the two lengths as five out arrays.
        /// </summary>
        public static void MvpSmallestRectangle2Xld(MvpObject XLD, out MvpTuple row,out MvpTuple column, out MvpTuple phi, out MvpTuple length1, out MvpTuple length2) 
        {
            double[] stlRow, stlColumn, stlPhi, stlLength1, stlLength2;

            (XLD as MvpContours).MvpSmallestRectangle2ContourXld(out stlRow, out stlColumn, out stlPhi, out stlLength1,out  stlLength2);

            row = stlRow;
            column = stlColumn;
            phi = stlPhi;
            length1 = stlLength1;
            length2 = stlLength2;
        }

        /// <summary>
        /// Creates a new MvpContours on each call, fills it from the row and column tuples
        /// converted to double arrays, and hands it out through contour; no reference to it is kept
        /// here.
        /// </summary>
        public static void MvpGenContourPolygonXld(out MvpObject contour, MvpTuple row, MvpTuple col)
        {
            MvpContours stlContour = new MvpContours();

            stlContour.MvpGenContourPolygonXld((double[])row, (double[])col);

            contour = stlContour;
        }

        /// <summary>
        /// Builds parallel contours at the given distance; "regression_normal" is the only accepted
        /// mode, and any other text reports an input error.
        /// </summary>
        public static void MvpGenParallelContourXld(MvpObject contours, out MvpObject parallelContours,MvpTuple mode, MvpTuple distance)
        {
            string strMode = (string)mode;

            // Starts at the enum's zero value instead of a named member, which keeps the variable
            // definitely assigned if the error branch returns.
            EContourParallelContour mvpMode = 0;

            switch (strMode)
            {
                case "regression_normal":
                    mvpMode = EContourParallelContour.MVP_REGRESSION_NORMAL;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            parallelContours = (contours as MvpContours).MvpGenParallelContourXld(mvpMode, (double)distance);
        }

        /// <summary>
        /// Fits lines to contours with one of five algorithm names and returns begin and end
        /// points, nr, nc and dist as seven out arrays. maxNumPoints, clippingEndPoints and
        /// iterations are cast to int and clippingFactor to double before the call.
        /// </summary>
        public static void MvpFitLineContourXld(MvpObject contours, MvpTuple algorithm, MvpTuple maxNumPoints, MvpTuple clippingEndPoints, MvpTuple iterations, MvpTuple clippingFactor, out MvpTuple rowBegin, out MvpTuple colBegin, out MvpTuple rowEnd, out MvpTuple colEnd, out MvpTuple nr, out MvpTuple nc, out MvpTuple dist)
        {
            double[] stlRowBegin, stlColBegin, stlRowEnd, stlColEnd, stlNr, stlNc, stlDist;

            string strAlgorithm = (string)algorithm;

            // Preset to the regression algorithm, which is also what reaches the fit if the error
            // branch returns.
            EFitLineType mvpAlgorithm = EFitLineType.MVP_FIT_LINE_REGRESSION;

            switch (strAlgorithm)
            {
                case "regression":
                    mvpAlgorithm = EFitLineType.MVP_FIT_LINE_REGRESSION;
                    break;
                case "huber":
                    mvpAlgorithm = EFitLineType.MVP_FIT_LINE_HUBER;
                    break;
                case "tukey":
                    mvpAlgorithm = EFitLineType.MVP_FIT_LINE_TUKEY;
                    break;
                case "drop":
                    mvpAlgorithm = EFitLineType.MVP_FIT_LINE_DROP;
                    break;
                case "gauss":
                    mvpAlgorithm = EFitLineType.MVP_FIT_LINE_GAUSS;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            (contours as MvpContours).MvpFitLineContourXld(mvpAlgorithm, (int)maxNumPoints, (int)clippingEndPoints,(int)iterations,(double)clippingFactor,out stlRowBegin, out stlColBegin, out stlRowEnd, out stlColEnd, out stlNr, out stlNc, out stlDist );

            rowBegin = stlRowBegin;
            colBegin = stlColBegin;
            rowEnd = stlRowEnd;
            colEnd = stlColEnd;
            nr = stlNr;
            nc = stlNc;
            dist = stlDist;
        }

        /// <summary>
        /// Generates crosses at the given points; row and column go in as double arrays while size
        /// and angle are cast to single doubles.
        /// </summary>
        public static void MvpGenCrossContourXld(out MvpObject cross, MvpTuple row, MvpTuple col, MvpTuple size, MvpTuple angle)
        {
            // Fires only when all four tuples are empty, because the conditions are joined with
            // &&; an empty row with one size value does not trigger it.
            if(row.Length < 1 && col.Length < 1 && size.Length < 1 && angle.Length < 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // Fires only when both size and angle hold more than one value; a size of length 2
            // with an angle of length 1 passes this check.
            if(size.Length >1 && angle.Length > 1)
            {
                MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
            }

            // A new MvpContours is created per call and returned through cross after it is filled.
            MvpContours stlCross = new MvpContours();
            stlCross.MvpGenCrossContourXld((double[])row,(double[])col,(double)size, (double)angle);

            cross = stlCross;
        }

        /// <summary>
        /// Unlike the cross generator, every geometric parameter here is converted to a double
        /// array before the call, and a new MvpContours is returned through rectangle.
        /// </summary>
        public static void MvpGenRectangle2ContourXld(out MvpObject rectangle, MvpTuple row, MvpTuple column, MvpTuple phi, MvpTuple length1, MvpTuple length2)
        {
            MvpContours stlRectangle = new MvpContours();

            stlRectangle.MvpGenRectangle2ContourXld((double[])row, (double[])column, (double[])phi, (double[])length1, (double[])length2);

            rectangle = stlRectangle;
        }

        /// <summary>
        /// Converts regions to contours, with "center", "border" or "border_holes" choosing the
        /// mode; border is the preset that applies if the error branch returns.
        /// </summary>
        public static void MvpGenContourRegionXld(MvpObject regions, out MvpObject contours, MvpTuple mode)
        {
            string strMode = (string)mode;

            EContoursModelType mvpMode = EContoursModelType.MVP_CON_REG_BORDER;

            switch (strMode)
            {
                case "center":
                    mvpMode = EContoursModelType.MVP_CON_REG_CENTER;
                    break;
                case "border":
                    mvpMode = EContoursModelType.MVP_CON_REG_BORDER;
                    break;
                case "border_holes":
                    mvpMode = EContoursModelType.MVP_CON_REG_BORDER_HOLES;
                    break;
                default:
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }

            // regions must be an MvpRegions, otherwise the as cast yields null and the call throws
            // NullReferenceException.
            contours = (regions as MvpRegions).MvpGenContourRegionXld(mvpMode);
        }


    }
}
