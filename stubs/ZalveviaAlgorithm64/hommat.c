/* Plain stand-in of the native engine (ZalveviaAlgorithm64): 2D homogeneous matrices (MvpHomMat2dApi).
   mat[9] is a row-major 3x3 matrix acting on column vectors (row, col, 1):
       row' = m0*row + m1*col + m2,   col' = m3*row + m4*col + m5.
   MvpPoint2D64f carries x = column, y = row. Angles are radians; a positive angle turns counterclockwise
   as seen on the screen (row axis pointing down). The "Pixel" transforms take the pixel (r, c) as the square
   [r, r+1) x [c, c+1): the point is moved by +0.5 before and -0.5 after the matrix. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define E_VALUE (-1107)          /* MVP_ERR_INPUT_CONTROL_VALUE */
#define E_NULL (-1111)           /* MVP_ERR_INPUT_NULL_POINTER */
#define E_POINTS (-1113)         /* MVP_ERR_POINTS_NUM */
#define E_NOT_INVERTIBLE (-3001) /* MVP_MAT_ERR_NOT_INVERTIBLE */

/* ---- helpers, also used by the image and contour stand-ins ---- */
void hm_mul(const double *a, const double *b, double *out)
{
    double t[9];
    int i, j;
    for (i = 0; i < 3; i++)
        for (j = 0; j < 3; j++)
            t[i * 3 + j] = a[i * 3] * b[j] + a[i * 3 + 1] * b[3 + j] + a[i * 3 + 2] * b[6 + j];
    memcpy(out, t, sizeof(t));
}

double hm_det(const double *m)
{
    return m[0] * (m[4] * m[8] - m[5] * m[7]) - m[1] * (m[3] * m[8] - m[5] * m[6]) + m[2] * (m[3] * m[7] - m[4] * m[6]);
}

/* 0 on success, -1 when singular */
int hm_inv(const double *m, double *out)
{
    double d = hm_det(m), t[9];
    if (fabs(d) < 1e-12) return -1;
    t[0] = (m[4] * m[8] - m[5] * m[7]) / d;
    t[1] = (m[2] * m[7] - m[1] * m[8]) / d;
    t[2] = (m[1] * m[5] - m[2] * m[4]) / d;
    t[3] = (m[5] * m[6] - m[3] * m[8]) / d;
    t[4] = (m[0] * m[8] - m[2] * m[6]) / d;
    t[5] = (m[2] * m[3] - m[0] * m[5]) / d;
    t[6] = (m[3] * m[7] - m[4] * m[6]) / d;
    t[7] = (m[1] * m[6] - m[0] * m[7]) / d;
    t[8] = (m[0] * m[4] - m[1] * m[3]) / d;
    memcpy(out, t, sizeof(t));
    return 0;
}

void hm_apply(const double *m, double row, double col, double *r2, double *c2)
{
    double r = m[0] * row + m[1] * col + m[2], c = m[3] * row + m[4] * col + m[5];
    double w = m[6] * row + m[7] * col + m[8];
    if (fabs(w) > 1e-15 && fabs(w - 1) > 1e-15) { r /= w; c /= w; }
    *r2 = r;
    *c2 = c;
}

static void ident(double *m)
{
    memset(m, 0, 9 * sizeof(double));
    m[0] = m[4] = m[8] = 1;
}

static void rot(double *m, double a)
{
    ident(m);
    m[0] = cos(a); m[1] = -sin(a);
    m[3] = sin(a); m[4] = cos(a);
}

static void trans(double *m, double tr, double tc)
{
    ident(m);
    m[2] = tr;
    m[5] = tc;
}

static void slant(double *m, double a, int axis)
{
    ident(m);
    if (axis == 0) {          /* MVP_AXIS_X: the row axis is slanted */
        m[0] = cos(a);
        m[3] = sin(a);
    } else {                  /* MVP_AXIS_Y: the column axis is slanted */
        m[1] = -sin(a);
        m[4] = cos(a);
    }
}

/* dst = T(p) * op * T(-p) * src (global), or src * op (local) */
static int apply_global(const MvpHomMatStruct *src, const double *op, double pr, double pc, MvpHomMatStruct *dst)
{
    double a[9], b[9], m[9];
    if (!src || !dst) return E_NULL;
    trans(a, pr, pc);
    trans(b, -pr, -pc);
    hm_mul(a, op, m);
    hm_mul(m, b, m);
    hm_mul(m, src->mat, dst->mat);
    return 0;
}

static int apply_local(const MvpHomMatStruct *src, const double *op, MvpHomMatStruct *dst)
{
    if (!src || !dst) return E_NULL;
    hm_mul(src->mat, op, dst->mat);
    return 0;
}

/* ---- entry points ---- */
int mvpHomMat2dIdentity(MvpHomMatStruct *homMat)
{
    if (!homMat) return E_NULL;
    ident(homMat->mat);
    return 0;
}

int mvpHomMat2dInvert(const MvpHomMatStruct *homSrc, MvpHomMatStruct *homDst)
{
    if (!homSrc || !homDst) return E_NULL;
    return hm_inv(homSrc->mat, homDst->mat) ? E_NOT_INVERTIBLE : 0;
}

int mvpHomMat2dTranslate(const MvpHomMatStruct *homSrc, double tRow, double tCol, MvpHomMatStruct *homDst)
{
    double t[9];
    trans(t, tRow, tCol);
    return apply_global(homSrc, t, 0, 0, homDst);
}

int mvpHomMat2dTranslateLocal(const MvpHomMatStruct *homSrc, double tRow, double tCol, MvpHomMatStruct *homDst)
{
    double t[9];
    trans(t, tRow, tCol);
    return apply_local(homSrc, t, homDst);
}

int mvpHomMat2dRotate(const MvpHomMatStruct *homSrc, double angle, double pRow, double pCol, MvpHomMatStruct *homDst)
{
    double r[9];
    rot(r, angle);
    return apply_global(homSrc, r, pRow, pCol, homDst);
}

int mvpHomMat2dRotateLocal(const MvpHomMatStruct *homSrc, double angle, MvpHomMatStruct *homDst)
{
    double r[9];
    rot(r, angle);
    return apply_local(homSrc, r, homDst);
}

int mvpHomMat2dScale(const MvpHomMatStruct *homSrc, double sRow, double sCol, double pRow, double pCol, MvpHomMatStruct *homDst)
{
    double s[9];
    ident(s);
    s[0] = sRow;
    s[4] = sCol;
    return apply_global(homSrc, s, pRow, pCol, homDst);
}

int mvpHomMat2dScaleLocal(const MvpHomMatStruct *homSrc, double sRow, double sCol, MvpHomMatStruct *homDst)
{
    double s[9];
    ident(s);
    s[0] = sRow;
    s[4] = sCol;
    return apply_local(homSrc, s, homDst);
}

int mvpHomMat2dSlant(const MvpHomMatStruct *homSrc, double angle, int axis, double pRow, double pCol, MvpHomMatStruct *homDst)
{
    double s[9];
    if (axis != 0 && axis != 1) return E_VALUE;
    slant(s, angle, axis);
    return apply_global(homSrc, s, pRow, pCol, homDst);
}

int mvpHomMat2dSlantLocal(const MvpHomMatStruct *homSrc, double angle, int axis, MvpHomMatStruct *homDst)
{
    double s[9];
    if (axis != 0 && axis != 1) return E_VALUE;
    slant(s, angle, axis);
    return apply_local(homSrc, s, homDst);
}

int mvpHomMat2dCompose(const MvpHomMatStruct *left, const MvpHomMatStruct *right, MvpHomMatStruct *homDst)
{
    if (!left || !right || !homDst) return E_NULL;
    hm_mul(left->mat, right->mat, homDst->mat);
    return 0;
}

int mvpHomMat2dTranspose(const MvpHomMatStruct *homSrc, MvpHomMatStruct *homDst)
{
    double t[9];
    int i, j;
    if (!homSrc || !homDst) return E_NULL;
    for (i = 0; i < 3; i++)
        for (j = 0; j < 3; j++) t[j * 3 + i] = homSrc->mat[i * 3 + j];
    memcpy(homDst->mat, t, sizeof(t));
    return 0;
}

int mvpHomMat2dDeterminant(const MvpHomMatStruct *homMat, double *determinant)
{
    if (!homMat || !determinant) return E_NULL;
    *determinant = hm_det(homMat->mat);
    return 0;
}

/* H = T(tRow, tCol) * R(phi) * Slant_col(theta) * S(sRow, sCol) */
int mvpHomMat2dToAffinePar(const MvpHomMatStruct *homMat, double *sRow, double *sCol, double *phi, double *theta, double *tRow, double *tCol)
{
    const double *m;
    double sr, sc, p, q;
    if (!homMat || !sRow || !sCol || !phi || !theta || !tRow || !tCol) return E_NULL;
    m = homMat->mat;
    sr = hypot(m[0], m[3]);
    if (sr < 1e-15) return E_NOT_INVERTIBLE;
    p = atan2(m[3], m[0]);
    sc = hypot(m[1], m[4]);
    q = atan2(-m[1], m[4]);
    if (m[0] * m[4] - m[1] * m[3] < 0) {   /* mirrored: negative column scale */
        sc = -sc;
        q = atan2(m[1], -m[4]);
    }
    q -= p;
    while (q > M_PI) q -= 2 * M_PI;
    while (q <= -M_PI) q += 2 * M_PI;
    *sRow = sr;
    *sCol = sc;
    *phi = p;
    *theta = q;
    *tRow = m[2];
    *tCol = m[5];
    return 0;
}

int mvpAffineTransPoint2d(const MvpHomMatStruct *homMat, const MvpPoint2D64f *ptSrc, int ptNum, MvpPoint2D64f *ptDst)
{
    int i;
    if (!homMat || !ptSrc || !ptDst) return E_NULL;
    if (ptNum < 0) return E_VALUE;
    for (i = 0; i < ptNum; i++) {
        const double *m = homMat->mat;
        double r = ptSrc[i].y, c = ptSrc[i].x;
        ptDst[i].y = m[0] * r + m[1] * c + m[2];
        ptDst[i].x = m[3] * r + m[4] * c + m[5];
    }
    return 0;
}

int mvpAffineTransPixel(const MvpHomMatStruct *homMat, const MvpPoint2D64f *ptSrc, int ptNum, MvpPoint2D64f *ptDst)
{
    int i;
    if (!homMat || !ptSrc || !ptDst) return E_NULL;
    if (ptNum < 0) return E_VALUE;
    for (i = 0; i < ptNum; i++) {
        const double *m = homMat->mat;
        double r = ptSrc[i].y + 0.5, c = ptSrc[i].x + 0.5;
        ptDst[i].y = m[0] * r + m[1] * c + m[2] - 0.5;
        ptDst[i].x = m[3] * r + m[4] * c + m[5] - 0.5;
    }
    return 0;
}

int mvpProjectiveTransPoint2d(const MvpHomMatStruct *homMat, const MvpPoint3D64f *ptSrc, int ptNum, MvpPoint3D64f *ptDst)
{
    int i;
    if (!homMat || !ptSrc || !ptDst) return E_NULL;
    if (ptNum < 0) return E_VALUE;
    for (i = 0; i < ptNum; i++) {
        const double *m = homMat->mat;
        double r = ptSrc[i].y, c = ptSrc[i].x, w = ptSrc[i].z;
        ptDst[i].y = m[0] * r + m[1] * c + m[2] * w;
        ptDst[i].x = m[3] * r + m[4] * c + m[5] * w;
        ptDst[i].z = m[6] * r + m[7] * c + m[8] * w;
    }
    return 0;
}

int mvpProjectiveTransPixel(const MvpHomMatStruct *homMat, const MvpPoint2D64f *ptSrc, int ptNum, MvpPoint2D64f *ptDst)
{
    int i;
    if (!homMat || !ptSrc || !ptDst) return E_NULL;
    if (ptNum < 0) return E_VALUE;
    for (i = 0; i < ptNum; i++) {
        double r, c;
        hm_apply(homMat->mat, ptSrc[i].y + 0.5, ptSrc[i].x + 0.5, &r, &c);
        ptDst[i].y = r - 0.5;
        ptDst[i].x = c - 0.5;
    }
    return 0;
}

int mvpVectorAngleToRigid(const MvpPoint2D64f *pt1, double angle1, const MvpPoint2D64f *pt2, double angle2, MvpHomMatStruct *homMat)
{
    double a[9], r[9], b[9];
    if (!pt1 || !pt2 || !homMat) return E_NULL;
    trans(a, pt2->y, pt2->x);
    rot(r, angle2 - angle1);
    trans(b, -pt1->y, -pt1->x);
    hm_mul(a, r, a);
    hm_mul(a, b, homMat->mat);
    return 0;
}

/* least-squares rotation (+ uniform scale when withScale) and translation taking pt1 onto pt2 */
static int fit_similarity(const MvpPoint2D64f *p, const MvpPoint2D64f *q, int n, int withScale, double *m)
{
    double pr = 0, pc = 0, qr = 0, qc = 0, sa = 0, sb = 0, sp = 0, th, s = 1;
    int i;
    for (i = 0; i < n; i++) { pr += p[i].y; pc += p[i].x; qr += q[i].y; qc += q[i].x; }
    pr /= n; pc /= n; qr /= n; qc /= n;
    for (i = 0; i < n; i++) {
        double ar = p[i].y - pr, ac = p[i].x - pc, br = q[i].y - qr, bc = q[i].x - qc;
        sa += ar * br + ac * bc;
        sb += ar * bc - ac * br;
        sp += ar * ar + ac * ac;
    }
    th = (sa == 0 && sb == 0) ? 0 : atan2(sb, sa);
    if (withScale && sp > 1e-15) s = hypot(sa, sb) / sp;
    ident(m);
    m[0] = s * cos(th); m[1] = -s * sin(th);
    m[3] = s * sin(th); m[4] = s * cos(th);
    m[2] = qr - (m[0] * pr + m[1] * pc);
    m[5] = qc - (m[3] * pr + m[4] * pc);
    return 0;
}

/* solves the n x n system a * x = b in place (Gaussian elimination, partial pivoting); -1 when singular */
static int solve(double *a, double *b, int n)
{
    int i, j, k;
    for (i = 0; i < n; i++) {
        int p = i;
        for (k = i + 1; k < n; k++)
            if (fabs(a[k * n + i]) > fabs(a[p * n + i])) p = k;
        if (fabs(a[p * n + i]) < 1e-12) return -1;
        if (p != i) {
            for (j = 0; j < n; j++) { double t = a[i * n + j]; a[i * n + j] = a[p * n + j]; a[p * n + j] = t; }
            { double t = b[i]; b[i] = b[p]; b[p] = t; }
        }
        for (k = i + 1; k < n; k++) {
            double f = a[k * n + i] / a[i * n + i];
            for (j = i; j < n; j++) a[k * n + j] -= f * a[i * n + j];
            b[k] -= f * b[i];
        }
    }
    for (i = n - 1; i >= 0; i--) {
        double s = b[i];
        for (j = i + 1; j < n; j++) s -= a[i * n + j] * b[j];
        b[i] = s / a[i * n + i];
    }
    return 0;
}

int mvpVectorToHomMat2d(const MvpPoint2D64f *pt1, const MvpPoint2D64f *pt2, int ptNum, MvpHomMatStruct *homMat)
{
    double a[9], br[3], bc[3];
    int i, j, k;
    if (!pt1 || !pt2 || !homMat) return E_NULL;
    if (ptNum < 1) return E_POINTS;
    if (ptNum == 1) {
        trans(homMat->mat, pt2[0].y - pt1[0].y, pt2[0].x - pt1[0].x);
        return 0;
    }
    if (ptNum == 2) return fit_similarity(pt1, pt2, ptNum, 1, homMat->mat);
    /* full affine: normal equations of row' = a*r + b*c + t (and the same for col') */
    memset(a, 0, sizeof(a));
    memset(br, 0, sizeof(br));
    memset(bc, 0, sizeof(bc));
    for (k = 0; k < ptNum; k++) {
        double v[3] = { pt1[k].y, pt1[k].x, 1 };
        for (i = 0; i < 3; i++) {
            for (j = 0; j < 3; j++) a[i * 3 + j] += v[i] * v[j];
            br[i] += v[i] * pt2[k].y;
            bc[i] += v[i] * pt2[k].x;
        }
    }
    {
        double a2[9];
        memcpy(a2, a, sizeof(a));
        if (solve(a, br, 3) || solve(a2, bc, 3)) return E_POINTS;
    }
    ident(homMat->mat);
    memcpy(homMat->mat, br, sizeof(br));
    memcpy(homMat->mat + 3, bc, sizeof(bc));
    return 0;
}

int mvpVectorToRigid(const MvpPoint2D64f *pt1, const MvpPoint2D64f *pt2, int ptNum, MvpHomMatStruct *homMat)
{
    if (!pt1 || !pt2 || !homMat) return E_NULL;
    if (ptNum < 1) return E_POINTS;
    return fit_similarity(pt1, pt2, ptNum, 0, homMat->mat);
}

int mvpVectorToSimilarity(const MvpPoint2D64f *pt1, const MvpPoint2D64f *pt2, int ptNum, MvpHomMatStruct *homMat)
{
    if (!pt1 || !pt2 || !homMat) return E_NULL;
    if (ptNum < 1) return E_POINTS;
    return fit_similarity(pt1, pt2, ptNum, 1, homMat->mat);
}

/* projective fit with h33 = 1: least squares over the 2n linear equations of the point pairs (needs 4+) */
static int fit_projective(const double *pr, const double *pc, const double *qr, const double *qc, int n, double *m)
{
    double ata[64], atb[8];
    int k, i, j;
    if (n < 4) return E_POINTS;
    memset(ata, 0, sizeof(ata));
    memset(atb, 0, sizeof(atb));
    for (k = 0; k < n; k++) {
        double r = pr[k], c = pc[k], u = qr[k], v = qc[k];
        double e1[8] = { r, c, 1, 0, 0, 0, -u * r, -u * c };
        double e2[8] = { 0, 0, 0, r, c, 1, -v * r, -v * c };
        for (i = 0; i < 8; i++) {
            for (j = 0; j < 8; j++) ata[i * 8 + j] += e1[i] * e1[j] + e2[i] * e2[j];
            atb[i] += e1[i] * u + e2[i] * v;
        }
    }
    if (solve(ata, atb, 8)) return E_POINTS;
    memcpy(m, atb, 8 * sizeof(double));
    m[8] = 1;
    return 0;
}

int mvpVectorToProjHomMat2d(const MvpPoint2D64f *pt1, const MvpPoint2D64f *pt2, int ptNum, MvpHomMatStruct *homMat)
{
    double *buf;
    int i, ret;
    if (!pt1 || !pt2 || !homMat) return E_NULL;
    if (ptNum < 4) return E_POINTS;
    buf = out_alloc((size_t)ptNum * 4 * sizeof(double));
    for (i = 0; i < ptNum; i++) {
        buf[i] = pt1[i].y;
        buf[ptNum + i] = pt1[i].x;
        buf[2 * ptNum + i] = pt2[i].y;
        buf[3 * ptNum + i] = pt2[i].x;
    }
    ret = fit_projective(buf, buf + ptNum, buf + 2 * ptNum, buf + 3 * ptNum, ptNum, homMat->mat);
    free(buf);
    return ret;
}

/* MvpArithmeticApi: homogeneous points (x = column, y = row, z = weight) */
int mvpHomVectorToProjHomMat2d(const MvpPoint3D64f *pt1, const MvpPoint3D64f *pt2, int ptNum, int method, MvpHomMatStruct *homDst)
{
    double *buf;
    int i, ret;
    if (!pt1 || !pt2 || !homDst) return E_NULL;
    if (ptNum < 4) return E_POINTS;
    buf = out_alloc((size_t)ptNum * 4 * sizeof(double));
    for (i = 0; i < ptNum; i++) {
        double w1 = pt1[i].z != 0 ? pt1[i].z : 1, w2 = pt2[i].z != 0 ? pt2[i].z : 1;
        buf[i] = pt1[i].y / w1;
        buf[ptNum + i] = pt1[i].x / w1;
        buf[2 * ptNum + i] = pt2[i].y / w2;
        buf[3 * ptNum + i] = pt2[i].x / w2;
    }
    ret = fit_projective(buf, buf + ptNum, buf + 2 * ptNum, buf + 3 * ptNum, ptNum, homDst->mat);
    free(buf);
    return ret;
}
