/*
 * Exposes region operations as static procedures that take MvpObject and MvpTuple arguments and
 * hand back results through out parameters. Procedures that work on an existing region cast the
 * MvpObject to MvpRegions with `as`, call the instance method of the same name, and copy its typed
 * array outputs into MvpTuple out parameters. The generators and the reader instead create a fresh
 * MvpRegions, fill it, and return it. The label conversion and the feature query accept text
 * options, which they first translate into enum values before the call. None of these procedures
 * keeps state between calls, so they can be called in any order.
 */
using System.Drawing;
using MvpCore;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;

namespace MelvaRa.Common
{
    public partial class MvpOperatorSet
    {
        //Region
        public static void MvpGetRegionConvex(MvpObject region, out MvpTuple rows, out MvpTuple columns)
        {
            // Rows and columns come back from the MvpRegions instance as int arrays. An out
            // argument must have exactly the parameter's type, so they land in these locals first
            // and are converted to MvpTuple by the two assignments below. The input must really be
            // an MvpRegions: `as` gives null for any other MvpObject, and the call on it then
            // throws NullReferenceException.
            int[] rowstmp, columnstmp;
            (region as MvpRegions).MvpGetRegionConvex(out rowstmp, out columnstmp);
            rows = rowstmp;
            columns = columnstmp;
        }

        public static void MvpGetRegionPolygon(MvpObject region, MvpTuple tolerance, out MvpTuple rows, out MvpTuple columns)
        {
            // Same shape as the convex wrapper. The tolerance tuple is passed through unchanged,
            // so how it affects the polygon is decided by the instance method.
            int[] rowstmp, columnstmp;
            (region as MvpRegions).MvpGetRegionPolygon(tolerance, out rowstmp, out columnstmp);
            rows = rowstmp;
            columns = columnstmp;
        }

        public static void MvpConnectAndHoles(MvpObject regions, out MvpTuple numConnected, out MvpTuple numHoles)
        {
            int[] numHolestmp;
            // The component count is the return value of the instance call, while hole counts
            // arrive through the out array, so only one temporary is needed here.
            numConnected = (regions as MvpRegions).MvpConnectAndHoles(out numHolestmp);
            numHoles = numHolestmp;
        }

        /// <summary>
        /// The out image sits between the inputs, so callers must pass arguments in this exact
        /// order: region, out image, type, width, height.
        /// </summary>
        public static void MvpRegionToLabel(MvpObject region, out MvpObject imageLabel, MvpTuple type, MvpTuple width, MvpTuple height)
        {
            // Presetting U8 keeps typeValue definitely assigned for the compiler. It also means
            // that, if the error report in the default branch returns, the conversion still goes
            // ahead with U8 pixels.
            EMvpImgDataType typeValue = EMvpImgDataType.MVP_IMGDTP_U8;
            // The tuple converts implicitly to a string, and the switch compares it by exact,
            // case-sensitive text. So "byte" selects U8, while "Byte" falls to the default branch.
            string typeStr = type;
            switch (typeStr)
            {
                case "byte":
                    typeValue = EMvpImgDataType.MVP_IMGDTP_U8;
                    break;
                // "int2" maps to S16 and "int4" to S32; no other spellings are accepted.
                case "int2":
                    typeValue = EMvpImgDataType.MVP_IMGDTP_S16;
                    break;
                case "int4":
                    typeValue = EMvpImgDataType.MVP_IMGDTP_S32;
                    break;
                default:
                    // Any other text is reported as an invalid control value. Nothing here returns
                    // or throws afterwards, so whether the call stops depends on what ErrorMessage
                    // does.
                    MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                    break;
            }
            // Width and height go to the instance method as tuples, together with the resolved
            // pixel type.
            imageLabel = (region as MvpRegions).MvpRegionToLabel(typeValue, width, height);
        }

        public static void MvpGetRegionPoints(MvpObject region, out MvpTuple rows, out MvpTuple columns)
        {
            // Every row and column coordinate of the region comes back in two int arrays,
            // converted to tuples in the same order.
            int[] rowstmp, columnstmp;
            (region as MvpRegions).MvpGetRegionPoints(out rowstmp, out columnstmp);
            rows = rowstmp;
            columns = columnstmp;
        }

        public static void MvpTestRegionPoint(MvpObject regions, MvpTuple row, MvpTuple column, out MvpTuple isInside)
        {
            // Both coordinate tuples are explicitly cast to int[] before the test. The inside
            // flags come directly from the instance method's return value, so no temporary is
            // needed.
            isInside = (regions as MvpRegions).MvpTestRegionPoint((int[])row, (int[])column);
        }

        public static void MvpInnerRectangle1(MvpObject regions, out MvpTuple row1, out MvpTuple column1, out MvpTuple row2, out MvpTuple column2)
        {
            // The corners (row1, column1) and (row2, column2) come back as four separate int
            // arrays, and each is converted to its own out tuple.
            int[] row1tmp, column1tmp, row2tmp, column2tmp;
            (regions as MvpRegions).MvpInnerRectangle1(out row1tmp, out column1tmp, out row2tmp, out column2tmp);
            row1 = row1tmp;
            column1 = column1tmp;
            row2 = row2tmp;
            column2 = column2tmp;
        }

        public static void MvpContlength(MvpObject regions, out MvpTuple contLength)
        {
            // Single-result features need no temporaries, because the instance method's return
            // value converts directly to the out tuple. The convexity, compactness,
            // rectangularity, hole-area, orientation and Euler-number wrappers below follow the
            // same pattern.
            contLength = (regions as MvpRegions).MvpContlength();
        }

        public static void MvpConvexity(MvpObject regions, out MvpTuple convexity)
        {
            convexity = (regions as MvpRegions).MvpConvexity();
        }

        public static void MvpMomentsRegion2nd(MvpObject regions, out MvpTuple m11, out MvpTuple m20, out MvpTuple m02, 
            out MvpTuple ia, out MvpTuple ib)
        {
            double[] m20tmp, m02tmp, iatmp, ibtmp;
            // m11 is the return value, and the other four moments arrive through double out
            // arrays. All five out parameters must be assigned before the method returns, which
            // the following lines do.
            m11 = (regions as MvpRegions).MvpMomentsRegion2nd(out m20tmp, out m02tmp, out iatmp, out ibtmp);
            m20 = m20tmp;
            m02 = m02tmp;
            ia = iatmp;
            ib = ibtmp;
        }

        public static void MvpMomentsRegion2ndInvar(MvpObject regions, out MvpTuple m11, out MvpTuple m20, out MvpTuple m02)
        {
            double[] m20tmp, m02tmp;
            // Same split as the full second-order wrapper, with m11 returned and only m20 and m02
            // passed through out arrays.
            m11 = (regions as MvpRegions).MvpMomentsRegion2ndInvar(out m20tmp, out m02tmp);
            m20 = m20tmp;
            m02 = m02tmp;
        }

        public static void MvpMomentsRegion2ndRelInvar(MvpObject regions, out MvpTuple PHI1, out MvpTuple PHI2)
        {
            double[] PHI2tmp;
            // PHI1 is returned and PHI2 comes through the single out array.
            PHI1 = (regions as MvpRegions).MvpMomentsRegion2ndRelInvar(out PHI2tmp);
            PHI2 = PHI2tmp;
        }

        public static void MvpMomentsRegion3rd(MvpObject regions, out MvpTuple m21, out MvpTuple m12, out MvpTuple m03, out MvpTuple m30)
        {
            double[] m12tmp, m03tmp, m30tmp;
            // m21 is returned, and m12, m03 and m30 arrive in the same order as this wrapper's own
            // out parameters, so each temporary maps one-to-one.
            m21 = (regions as MvpRegions).MvpMomentsRegion3rd(out m12tmp, out m03tmp, out m30tmp);
            m12 = m12tmp;
            m03 = m03tmp;
            m30 = m30tmp;
        }

        public static void MvpMomentsRegion3rdInvar(MvpObject regions, out MvpTuple m21, out MvpTuple m12, out MvpTuple m03, out MvpTuple m30)
        {
            double[] m12tmp, m03tmp, m30tmp;
            // Mirrors the plain third-order wrapper, but calls the invariant variant on the
            // instance.
            m21 = (regions as MvpRegions).MvpMomentsRegion3rdInvar(out m12tmp, out m03tmp, out m30tmp);
            m12 = m12tmp;
            m03 = m03tmp;
            m30 = m30tmp;
        }

        public static void MvpCompactness(MvpObject regions, out MvpTuple compactness)
        {
            compactness = (regions as MvpRegions).MvpCompactness();
        }

        public static void MvpMomentsRegionCentral(MvpObject regions, out MvpTuple i1, out MvpTuple i2, out MvpTuple i3, 
            out MvpTuple i4)
        {
            double[] i2tmp, i3tmp, i4tmp;
            // i1 is returned, and i2 to i4 arrive through out arrays in matching order.
            i1 = (regions as MvpRegions).MvpMomentsRegionCentral(out i2tmp, out i3tmp, out i4tmp);
            i2 = i2tmp;
            i3 = i3tmp;
            i4 = i4tmp;
        }

        public static void MvpMomentsRegionCentralInvar(MvpObject regions, out MvpTuple PSI1, out MvpTuple PSI2,
            out MvpTuple PSI3,
            out MvpTuple PSI4)
        {
            double[] PSI2tmp, PSI3tmp, PSI4tmp;
            // PSI1 is returned, and PSI2 to PSI4 come through out arrays, following the same
            // pattern as the central-moment wrapper.
            PSI1 = (regions as MvpRegions).MvpMomentsRegionCentralInvar(out PSI2tmp, out PSI3tmp, out PSI4tmp);
            PSI2 = PSI2tmp;
            PSI3 = PSI3tmp;
            PSI4 = PSI4tmp;
        }

        public static void MvpRectangularity(MvpObject regions, out MvpTuple rectangularity)
        {
            rectangularity = (regions as MvpRegions).MvpRectangularity();
        }

        public static void MvpHeightWidthRatio(MvpObject regions, out MvpTuple height, out MvpTuple width, out MvpTuple ratio)
        {
            int[] widthtmp;
            double[] ratiotmp;
            // Height is the return value, width comes back as int[] and ratio as double[], so the
            // two temporaries have different element types.
            height = (regions as MvpRegions).MvpHeightWidthRatio(out widthtmp, out ratiotmp);
            width = widthtmp;
            ratio = ratiotmp;
        }

        public static void MvpGenCircle(out MvpObject circle, MvpTuple row, MvpTuple column, MvpTuple radius)
        {
            // A new empty MvpRegions is created and filled by the generator. The out parameter is
            // assigned only after filling, so if generation throws, the exception propagates and
            // no circle is handed out.
            MvpRegions regionTmp = new MvpRegions();
            // The center and radius tuples are explicitly cast to double[] before being handed to
            // the generator.
            regionTmp.MvpGenCircle((double[])row, (double[])column, (double[])radius);
            circle = regionTmp;
        }

        public static void MvpGenEllipse(out MvpObject ellipse, MvpTuple row, MvpTuple column, MvpTuple phi, MvpTuple radius1, MvpTuple radius2)
        {
            MvpRegions regionTmp = new MvpRegions();
            // All five shape parameters are cast to double[] and passed in the order row, column,
            // phi, radius1, radius2. Callers must keep that order.
            regionTmp.MvpGenEllipse((double[])row, (double[])column, (double[])phi, (double[])radius1, (double[])radius2);
            ellipse = regionTmp;
        }

        public static void MvpSmallestCircle(MvpObject regions, out MvpTuple row, out MvpTuple column, out MvpTuple radius)
        {
            // Center row, center column and radius all arrive as double arrays and are converted
            // to tuples in the same order.
            double[] rowTmp, columnTmp, radiusTmp;
            (regions as MvpRegions).MvpSmallestCircle(out rowTmp, out columnTmp, out radiusTmp);
            row = rowTmp;
            column = columnTmp;
            radius = radiusTmp;
        }

        public static void MvpInnerCircle(MvpObject regions, out MvpTuple row, out MvpTuple column, out MvpTuple radius)
        {
            // Same outputs and conversion as the smallest-circle wrapper, but taken from the
            // inner-circle computation on the instance.
            double[] rowTmp, columnTmp, radiusTmp;
            (regions as MvpRegions).MvpInnerCircle(out rowTmp, out columnTmp, out radiusTmp);
            row = rowTmp;
            column = columnTmp;
            radius = radiusTmp;
        }

        public static void MvpRegionFeatures(MvpObject regions, MvpTuple features, out MvpTuple value)
        {
            // The enum array is sized to the name count, so featuresValue[i] always corresponds to
            // features[i]. For example, ("area", "phi") becomes [MVP_REG_FEA_AREA,
            // MVP_REG_FEA_PHI]. An empty tuple yields an empty array, which is still passed on.
            ERegionType[] featuresValue = new ERegionType[features.Length];
            for (int i = 0; i < features.Length; i++)
            { 
                // Each element is explicitly cast to string. Matching is exact and case-sensitive,
                // so names must be lowercase with underscores, exactly as written in the cases
                // below.
                string featureStr = (string)features[i];
                switch (featureStr)
                {
                    // Each case assigns only slot i and breaks, so a repeated name such as
                    // ("area", "area") simply produces the same enum value twice.
                    case "area":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_AREA;
                        break;
                    case "row":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_ROW;
                        break;
                    case "column":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_COLUMN;
                        break;
                    case "width":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_WIDTH;
                        break;
                    case "height":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_HEIGHT;
                        break;
                    case "ratio":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_RATIO;
                        break;
                    case "row1":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_ROW1;
                        break;
                    case "column1":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_COLUMN1;
                        break;
                    case "row2":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_ROW2;
                        break;
                    case "column2":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_COLUMN2;
                        break;
                    case "circularity":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_CIRCULARITY;
                        break;
                    case "compactness":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_COMPACTNESS;
                        break;
                    case "contlength":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_CONTLENGTH;
                        break;
                    case "convexity":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_CONVEXITY;
                        break;
                    case "rectangularity":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_RECTANGULARITY;
                        break;
                    case "ra":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_RA;
                        break;
                    case "rb":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_RB;
                        break;
                    case "phi":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_PHI;
                        break;
                    case "anisometry":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_ANISOMETRY;
                        break;
                    case "bulkiness":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_BULKINESS;
                        break;
                    case "struct_factor":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_STRUCT_FACTOR;
                        break;
                    case "outer_radius":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_OUTER_RADIUS;
                        break;
                    case "inner_radius":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_INNER_RADIUS;
                        break;
                    case "inner_width":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_INNER_WIDTH;
                        break;
                    case "inner_height":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_INNER_HEIGHT;
                        break;
                    case "dist_mean":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_DIST_MEAN;
                        break;
                    case "dist_deviation":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_DIST_DEVIATION;
                        break;
                    case "roundness":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_ROUNDNESS;
                        break;
                    case "num_sides":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_NUM_SIDES;
                        break;
                    case "connect_num":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_CONNECT_NUM;
                        break;
                    case "holes_num":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_HOLES_NUM;
                        break;
                    case "area_holes":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_AREA_HOLES;
                        break;
                    case "max_diameter":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MAX_DIAMETER;
                        break;
                    case "orientation":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_ORIENTATION;
                        break;
                    case "euler_number":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_EULER_NUMBER;
                        break;
                    case "rect2_phi":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_RECT2_PHI;
                        break;
                    case "rect2_len1":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_RECT2_LEN1;
                        break;
                    case "rect2_len2":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_RECT2_LEN2;
                        break;
                    case "moments_m11":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M11;
                        break;
                    case "moments_m20":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M20;
                        break;
                    case "moments_m02":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M02;
                        break;
                    case "moments_ia":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_IA;
                        break;
                    case "moments_ib":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_IB;
                        break;
                    case "moments_m11_invar":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M11_INVAR;
                        break;
                    case "moments_m20_invar":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M20_INVAR;
                        break;
                    case "moments_m02_invar":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M02_INVAR;
                        break;
                    case "moments_phi1":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_PHI1;
                        break;
                    case "moments_phi2":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_PHI2;
                        break;
                    case "moments_m21":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M21;
                        break;
                    case "moments_m12":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M12;
                        break;
                    case "moments_m03":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M03;
                        break;
                    case "moments_m30":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M30;
                        break;
                    case "moments_m21_invar":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M21_INVAR;
                        break;
                    case "moments_m12_invar":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M12_INVAR;
                        break;
                    case "moments_m03_invar":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M03_INVAR;
                        break;
                    case "moments_m30_invar":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_M30_INVAR;
                        break;
                    case "moments_i1":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_I1;
                        break;
                    case "moments_i2":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_I2;
                        break;
                    case "moments_i3":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_I3;
                        break;
                    case "moments_i4":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_I4;
                        break;
                    case "moments_psi1":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_PSI1;
                        break;
                    case "moments_psi2":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_PSI2;
                        break;
                    case "moments_psi3":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_PSI3;
                        break;
                    case "moments_psi4":
                        featuresValue[i] = ERegionType.MVP_REG_FEA_MOMENTS_PSI4;
                        break;
                    // An unrecognised name is reported as an invalid control value. If
                    // ErrorMessage returns, that slot keeps the default ERegionType value and the
                    // loop goes on to the next name.
                    default:
                        MvpAPI.ErrorMessage(ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE);
                        break;
                }
            }
            // The whole enum array goes to the instance in one call, and its result converts to
            // the out tuple. How values for several regions and features are laid out in that
            // tuple is decided by the instance method.
            value = (regions as MvpRegions).MvpRegionFeatures(featuresValue);
        }

        public static void MvpDilationCircle(MvpObject region, out MvpObject regionDilation, MvpTuple radius)
        {
            // The morphology wrappers store the instance method's result in the out parameter and
            // never reassign the input variable. The radius tuple is passed through as given.
            regionDilation = (region as MvpRegions).MvpDilationCircle(radius);
        }

        public static void MvpErosionCircle(MvpObject region, out MvpObject regionErosion, MvpTuple radius)
        {
            regionErosion = (region as MvpRegions).MvpErosionCircle(radius);
        }

        public static void MvpOpeningCircle(MvpObject region, out MvpObject regionOpening, MvpTuple radius)
        {
            regionOpening = (region as MvpRegions).MvpOpeningCircle(radius);
        }

        public static void MvpClosingCircle(MvpObject region, out MvpObject regionClosing, MvpTuple radius)
        {
            regionClosing = (region as MvpRegions).MvpClosingCircle(radius);
        }

        public static void MvpDilationRectangle1(MvpObject region, out MvpObject regionDilation, MvpTuple width, MvpTuple height)
        {
            // The rectangle variants take width and height instead of a radius, passed in that
            // order to the instance method.
            regionDilation = (region as MvpRegions).MvpDilationRectangle1(width, height);
        }

        public static void MvpErosionRectangle1(MvpObject region, out MvpObject regionErosion, MvpTuple width, MvpTuple height)
        {
            regionErosion = (region as MvpRegions).MvpErosionRectangle1(width, height);
        }

        public static void MvpOpeningRectangle1(MvpObject region, out MvpObject regionOpening, MvpTuple width, MvpTuple height)
        {
            regionOpening = (region as MvpRegions).MvpOpeningRectangle1(width, height);
        }

        public static void MvpClosingRectangle1(MvpObject region, out MvpObject regionClosing, MvpTuple width, MvpTuple height)
        {
            regionClosing = (region as MvpRegions).MvpClosingRectangle1(width, height);
        }

        public static void MvpEllipticAxis(MvpObject regions, out MvpTuple ra, out MvpTuple rb, out MvpTuple phi)
        {
            double[] rbtmp, phitmp;
            // ra is the return value, and rb and phi come through double out arrays.
            ra = (regions as MvpRegions).MvpEllipticAxis(out rbtmp, out phitmp);
            rb = rbtmp;
            phi = phitmp;
        }

        public static void MvpEccentricity(MvpObject regions, out MvpTuple anisometry, out MvpTuple bulkiness, out MvpTuple structureFactor)
        {
            double[] bulkinesstmp, structureFactortmp;
            // anisometry is the return value, while bulkiness and the structure factor come
            // through out arrays.
            anisometry = (regions as MvpRegions).MvpEccentricity(out bulkinesstmp, out structureFactortmp);
            bulkiness = bulkinesstmp;
            structureFactor = structureFactortmp;
        }

        public static void MvpRoundness(MvpObject regions, out MvpTuple distance, out MvpTuple sigma, out MvpTuple roundness, out MvpTuple sides)
        {
            double[] sigmatmp, roundnesstmp;
            double[] sidestmp;
            // distance comes from the return value, and sigma, roundness and sides are all
            // received as double arrays. One call therefore fills four out parameters.
            distance = (regions as MvpRegions).MvpRoundness(out sigmatmp, out roundnesstmp, out sidestmp);
            sigma = sigmatmp;
            roundness = roundnesstmp;
            sides = sidestmp;
        }

        public static void MvpAreaHoles(MvpObject regions, out MvpTuple area)
        {
            area = (regions as MvpRegions).MvpAreaHoles();
        }

        public static void MvpDiameterRegion(MvpObject regions, out MvpTuple row1, out MvpTuple column1, out MvpTuple row2, out MvpTuple column2, out MvpTuple diameter)
        {
            // The endpoint coordinates of the diameter come back as int arrays, while the diameter
            // itself is a double array. All five are converted to tuples.
            int[] row1tmp, column1tmp, row2tmp, column2tmp;
            double[] diametertmp;
            (regions as MvpRegions).MvpDiameterRegion(out row1tmp, out column1tmp, out row2tmp, out column2tmp, out diametertmp);
            row1 = row1tmp;
            column1 = column1tmp;
            row2 = row2tmp;
            column2 = column2tmp;
            diameter = diametertmp;
        }

        public static void MvpOrientationRegion(MvpObject regions, out MvpTuple phi)
        {
            phi = (regions as MvpRegions).MvpOrientationRegion();
        }

        public static void MvpEulerNumber(MvpObject regions, out MvpTuple eulerNumber)
        {
            eulerNumber = (regions as MvpRegions).MvpEulerNumber();
        }

        /// <summary>
        /// There is no output here; the file name tuple is passed through unchanged to the instance
        /// method.
        /// </summary>
        public static void MvpWriteRegion(MvpObject region, MvpTuple fileName)
        {
            (region as MvpRegions).MvpWriteRegion(fileName);
        }

        public static void MvpReadRegion(out MvpObject region, MvpTuple fileName)
        {
            // Reading needs a fresh MvpRegions to load into, and the out parameter receives it
            // only after MvpReadRegion returns.
            MvpRegions regionTmp = new MvpRegions();
            regionTmp.MvpReadRegion(fileName);
            region = regionTmp;
        }

        public static void MvpMoveRegion(MvpObject region, out MvpObject regionMoved, MvpTuple row, MvpTuple column)
        {
            // The row and column tuples give the shift. Whatever the instance returns becomes
            // regionMoved, and region itself is not reassigned here.
            regionMoved = (region as MvpRegions).MvpMoveRegion(row, column);
        }

        public static void MvpGetRegionIndex(MvpObject regions, MvpTuple row, MvpTuple column, out MvpTuple index)
        {
            // The coordinate tuples pass through unchanged, and the index tuple is the instance
            // method's return value.
            index = (regions as MvpRegions).MvpGetRegionIndex(row, column);
        }
        public static void MvpGenRegionLine(out MvpObject regionLines, MvpTuple beginRow, MvpTuple beginCol, MvpTuple endRow, MvpTuple endCol)
        {
            // Built like the other generators: a fresh MvpRegions is filled from the begin and end
            // coordinate tuples and only then handed out.
            MvpRegions regionTmp = new MvpRegions();
            regionTmp.MvpGenRegionLine(beginRow, beginCol, endRow, endCol);
            regionLines = regionTmp;
        }
        public static void MvpGenRegionPolygon(out MvpObject region, MvpTuple rows, MvpTuple columns)
        {
            MvpRegions regionTmp = new MvpRegions();
            // Vertex coordinates are given as parallel row and column tuples, passed through
            // without conversion.
            regionTmp.MvpGenRegionPolygon(rows, columns);
            region = regionTmp;
        }

        public static void MvpGenRegionPoints(out MvpObject region, MvpTuple rows, MvpTuple columns)
        {
            MvpRegions regionTmp = new MvpRegions();
            // Point coordinates are given as parallel row and column tuples, and the filled region
            // is assigned to the out parameter after generation.
            regionTmp.MvpGenRegionPoints(rows, columns);
            region = regionTmp;
        }
    }
}
