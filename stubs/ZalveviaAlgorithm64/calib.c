/* Plain stand-in of the native engine (ZalveviaAlgorithm64): checkerboard calibration and robot helpers.
   Corner detection on a photographed board is more than a plain stand-in does: extraction answers with
   no corners. The homography from given point pairs, the point transform through it, the camera
   parameter file and an identity remap work for real; plate generation writes nothing. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include "core.h"

typedef struct { int calibBoardType, distortModel; double dx, dy; int handednessFlag;
                 double originOffsetX, originOffsetY, coordinateRotation; int reserved[20]; } MvpCalibConfigParam;
typedef struct { int width, height; int reserved[22]; } MvpCalibChannelParam;
typedef struct { int height, width, undistortType, adaptSizeEn; int reserved[28]; } MvpCalibUndistortParam;
typedef struct { int nPts; MvpPoint2D64f *imagePts, *worldPts; int reserved[10]; } MvpCalibCorners;
typedef struct { MvpImageStruct *img; void *maskRoi; int reserved[20]; } MvpCalibProcessParam;
typedef struct { MvpHomMatStruct H; double rms, kc; int polyKcSize; double *polyKc; int reserved[14]; } MvpCalibHomResult;
typedef struct { MvpPoint2D64f pos; double angle; } MvpPos2D64f;

typedef struct {
    unsigned magic;
    MvpCalibChannelParam channel;
    MvpCalibConfigParam config;
    MvpCalibUndistortParam undistort;
    double H[9], kc;             /* image -> world */
} Calib;

enum { IMAGE2WORLD = 1, WORLD2IMAGE = 2, IMAGE2UNDISTORT = 3, UNDISTORT2IMAGE = 4 };
#define CALIB_MAGIC 0x43414C42u
#define ERR_NULL (-1111)      /* MVP_ERR_INPUT_NULL_POINTER */
#define ERR_VALUE (-1107)     /* MVP_ERR_INPUT_CONTROL_VALUE */
#define ERR_POINTS (-2504)    /* MVP_CALIB_ERR_POINTS_NUM */
#define ERR_OPEN (-2503)      /* MVP_CALIB_ERR_OPEN_FILE */
#define ERR_READ (-2506)      /* MVP_CALIB_ERR_READ_FILE */

static int robotAngleInvert;

static Calib *calib_get(void *h)
{
    return (h && handle_live(h) && ((Calib *)h)->magic == CALIB_MAGIC) ? (Calib *)h : NULL;
}

static void identity(double *m) { memset(m, 0, 9 * sizeof *m); m[0] = m[4] = m[8] = 1; }

int mvpCalibCreate(void **handle, MvpCalibChannelParam *param)
{
    if (!handle || !param) return ERR_NULL;
    if (param->width <= 0 || param->height <= 0) return ERR_VALUE;
    Calib *c = calloc(1, sizeof *c);
    c->magic = CALIB_MAGIC;
    c->channel = *param;
    identity(c->H);
    handle_add(c);
    *handle = c;
    return 0;
}

int mvpCalibRelease(void **handle)
{
    if (!handle) return 0;
    Calib *c = calib_get(*handle);
    if (c) { handle_remove(c); free(c); }
    *handle = NULL;
    return 0;
}

int mvpCalibGetConfig(void *handle, MvpCalibConfigParam *param)
{
    Calib *c = calib_get(handle);
    if (!c || !param) return ERR_NULL;
    *param = c->config;
    return 0;
}

int mvpCalibSetConfig(void *handle, MvpCalibConfigParam *param)
{
    Calib *c = calib_get(handle);
    if (!c || !param) return ERR_NULL;
    c->config = *param;
    return 0;
}

int mvpCalibExtractCorners(void *handle, MvpCalibProcessParam *param, MvpCalibCorners *corners)
{
    if (!calib_get(handle) || !param || !corners) return ERR_NULL;
    if (!img_get(param->img)) return ERR_NULL;
    corners->nPts = 0;          /* heavy algorithm: no corners found */
    return 0;
}

/* Solves the n x n system a x = b (a is row-major, overwritten); returns 0 when singular. */
static int solve(int n, double *a, double *b, double *x)
{
    for (int c = 0; c < n; c++) {
        int p = c;
        for (int r = c + 1; r < n; r++) if (fabs(a[r * n + c]) > fabs(a[p * n + c])) p = r;
        if (fabs(a[p * n + c]) < 1e-12) return 0;
        for (int j = 0; j < n; j++) { double t = a[c * n + j]; a[c * n + j] = a[p * n + j]; a[p * n + j] = t; }
        double t = b[c]; b[c] = b[p]; b[p] = t;
        for (int r = c + 1; r < n; r++) {
            double f = a[r * n + c] / a[c * n + c];
            for (int j = c; j < n; j++) a[r * n + j] -= f * a[c * n + j];
            b[r] -= f * b[c];
        }
    }
    for (int r = n - 1; r >= 0; r--) {
        double s = b[r];
        for (int j = r + 1; j < n; j++) s -= a[r * n + j] * x[j];
        x[r] = s / a[r * n + r];
    }
    return 1;
}

static int apply(const double *h, double x, double y, double *ox, double *oy)
{
    double w = h[6] * x + h[7] * y + h[8];
    if (fabs(w) < 1e-15) return 0;
    *ox = (h[0] * x + h[1] * y + h[2]) / w;
    *oy = (h[3] * x + h[4] * y + h[5]) / w;
    return 1;
}

static int invert3(const double *m, double *o)
{
    double d = m[0] * (m[4] * m[8] - m[5] * m[7]) - m[1] * (m[3] * m[8] - m[5] * m[6]) + m[2] * (m[3] * m[7] - m[4] * m[6]);
    if (fabs(d) < 1e-300) return 0;
    o[0] = (m[4] * m[8] - m[5] * m[7]) / d; o[1] = (m[2] * m[7] - m[1] * m[8]) / d; o[2] = (m[1] * m[5] - m[2] * m[4]) / d;
    o[3] = (m[5] * m[6] - m[3] * m[8]) / d; o[4] = (m[0] * m[8] - m[2] * m[6]) / d; o[5] = (m[2] * m[3] - m[0] * m[5]) / d;
    o[6] = (m[3] * m[7] - m[4] * m[6]) / d; o[7] = (m[1] * m[6] - m[0] * m[7]) / d; o[8] = (m[0] * m[4] - m[1] * m[3]) / d;
    return 1;
}

/* Normalising similarity (centroid to 0, mean distance sqrt 2) of a point set, as a 3x3 matrix. */
static void normaliser(const MvpPoint2D64f *p, int n, double *t)
{
    double cx = 0, cy = 0, d = 0;
    for (int i = 0; i < n; i++) { cx += p[i].x; cy += p[i].y; }
    cx /= n; cy /= n;
    for (int i = 0; i < n; i++) d += hypot(p[i].x - cx, p[i].y - cy);
    double s = d > 0 ? sqrt(2.0) * n / d : 1.0;
    identity(t);
    t[0] = t[4] = s; t[2] = -s * cx; t[5] = -s * cy;
}

static void mul3(const double *a, const double *b, double *o)
{
    for (int i = 0; i < 3; i++)
        for (int j = 0; j < 3; j++)
            o[i * 3 + j] = a[i * 3] * b[j] + a[i * 3 + 1] * b[3 + j] + a[i * 3 + 2] * b[6 + j];
}

int mvpCalibCalcHomography(void *handle, MvpCalibCorners *corners, MvpCalibHomResult *result)
{
    Calib *c = calib_get(handle);
    if (!c || !corners || !result) return ERR_NULL;
    int n = corners->nPts;
    if (n < 4) return ERR_POINTS;
    if (!corners->imagePts || !corners->worldPts) return ERR_NULL;
    double ti[9], tw[9];
    normaliser(corners->imagePts, n, ti);
    normaliser(corners->worldPts, n, tw);
    /* least squares on the normalised points with h33 = 1: 8 unknowns */
    double a[64] = {0}, b[8] = {0}, h[9];
    for (int i = 0; i < n; i++) {
        double u, v, x, y;
        apply(ti, corners->imagePts[i].x, corners->imagePts[i].y, &u, &v);
        apply(tw, corners->worldPts[i].x, corners->worldPts[i].y, &x, &y);
        double r1[8] = { u, v, 1, 0, 0, 0, -u * x, -v * x }, r2[8] = { 0, 0, 0, u, v, 1, -u * y, -v * y };
        for (int p = 0; p < 8; p++) {
            for (int q = 0; q < 8; q++) a[p * 8 + q] += r1[p] * r1[q] + r2[p] * r2[q];
            b[p] += r1[p] * x + r2[p] * y;
        }
    }
    if (!solve(8, a, b, h)) return ERR_POINTS;
    h[8] = 1;
    double twi[9], tmp[9], H[9];
    invert3(tw, twi);
    mul3(twi, h, tmp);
    mul3(tmp, ti, H);
    for (int i = 0; i < 9; i++) H[i] /= H[8];
    double se = 0;
    for (int i = 0; i < n; i++) {
        double x, y;
        apply(H, corners->imagePts[i].x, corners->imagePts[i].y, &x, &y);
        se += (x - corners->worldPts[i].x) * (x - corners->worldPts[i].x) + (y - corners->worldPts[i].y) * (y - corners->worldPts[i].y);
    }
    memcpy(c->H, H, sizeof H);
    c->kc = 0;
    memset(result, 0, sizeof *result);
    memcpy(result->H.mat, H, sizeof H);
    result->rms = sqrt(se / n);
    result->polyKcSize = 0;
    return 0;
}

int mvpCalibTransPoint(void *handle, int npt, MvpPoint2D64f *ptIn, MvpPoint2D64f *ptOut, int flag, double worldZ)
{
    Calib *c = calib_get(handle);
    if (!c || !ptIn || !ptOut) return ERR_NULL;
    if (npt < 1) return ERR_VALUE;
    double m[9];
    switch (flag) {
    case IMAGE2WORLD: memcpy(m, c->H, sizeof m); break;
    case WORLD2IMAGE: if (!invert3(c->H, m)) return ERR_VALUE; break;
    case IMAGE2UNDISTORT: case UNDISTORT2IMAGE: identity(m); break;   /* no distortion model */
    default: return ERR_VALUE;
    }
    for (int i = 0; i < npt; i++)
        if (!apply(m, ptIn[i].x, ptIn[i].y, &ptOut[i].x, &ptOut[i].y)) return ERR_VALUE;
    return 0;
}

int mvpCalibWriteCamPar(void *handle, const char *fileName)
{
    Calib *c = calib_get(handle);
    if (!c || !fileName) return ERR_NULL;
    FILE *f = fopen(fileName, "w");
    if (!f) return ERR_OPEN;
    const MvpCalibConfigParam *p = &c->config;
    fprintf(f, "config %d %d %.17g %.17g %d %.17g %.17g %.17g\nH", p->calibBoardType, p->distortModel, p->dx, p->dy,
            p->handednessFlag, p->originOffsetX, p->originOffsetY, p->coordinateRotation);
    for (int i = 0; i < 9; i++) fprintf(f, " %.17g", c->H[i]);
    fprintf(f, "\nkc %.17g\n", c->kc);
    fclose(f);
    return 0;
}

int mvpCalibReadCamPar(void *handle, const char *fileName)
{
    Calib *c = calib_get(handle);
    if (!c || !fileName) return ERR_NULL;
    FILE *f = fopen(fileName, "r");
    if (!f) return ERR_OPEN;
    MvpCalibConfigParam p = c->config;
    double H[9], kc;
    int ok = fscanf(f, " config %d %d %lf %lf %d %lf %lf %lf H", &p.calibBoardType, &p.distortModel, &p.dx, &p.dy,
                    &p.handednessFlag, &p.originOffsetX, &p.originOffsetY, &p.coordinateRotation) == 8;
    for (int i = 0; i < 9 && ok; i++) ok = fscanf(f, "%lf", &H[i]) == 1;
    if (ok) ok = fscanf(f, " kc %lf", &kc) == 1;
    fclose(f);
    if (!ok) return ERR_READ;
    c->config = p;
    memcpy(c->H, H, sizeof H);
    c->kc = kc;
    return 0;
}

int mvpCalibInitRectifyMap(void *handle, MvpCalibUndistortParam *param)
{
    Calib *c = calib_get(handle);
    if (!c || !param) return ERR_NULL;
    c->undistort = *param;       /* no distortion model: the map is the identity */
    return 0;
}

int mvpCalibRemap(void *handle, MvpImageStruct *imgSrc, MvpImageStruct **imgDst)
{
    if (!calib_get(handle) || !imgDst || !*imgDst) return ERR_NULL;
    ImgMeta *src = img_get(imgSrc);
    if (!src) return ERR_NULL;
    img_set(*imgDst, img_copy(src));   /* identity map: a copy of the source */
    return 0;
}

int mvpCalibGenPlate(int type, void *param, const char *filename)
{
    return param ? 0 : ERR_NULL;        /* heavy: no plate drawing */
}

int fnMvpRobotAngleInvert(int bInvert)
{
    robotAngleInvert = bInvert != 0;
    return 0;
}

/* The object moved from the model pose to the run pose; the robot pose taught for the model pose is
   carried along. Grab (0): the taught position shifted by the object's offset, the angle turned by
   its rotation. Correct (1): the taught pose moved rigidly with the object (rotation about it). */
int fnMvpRobotPositionCal(MvpPos2D64f *inModelPos, MvpPos2D64f *inTeachPos, MvpPos2D64f *inRunPos, int type, MvpPos2D64f *outDesPos)
{
    if (!inModelPos || !inTeachPos || !inRunPos || !outDesPos) return ERR_NULL;
    double da = inRunPos->angle - inModelPos->angle;
    if (robotAngleInvert) da = -da;
    MvpPos2D64f o;
    if (type == 0) {
        o.pos.x = inTeachPos->pos.x + inRunPos->pos.x - inModelPos->pos.x;
        o.pos.y = inTeachPos->pos.y + inRunPos->pos.y - inModelPos->pos.y;
    } else if (type == 1) {
        double r = da * M_PI / 180.0, cs = cos(r), sn = sin(r);
        double dx = inTeachPos->pos.x - inModelPos->pos.x, dy = inTeachPos->pos.y - inModelPos->pos.y;
        o.pos.x = inRunPos->pos.x + cs * dx - sn * dy;
        o.pos.y = inRunPos->pos.y + sn * dx + cs * dy;
    } else return ERR_VALUE;
    o.angle = inTeachPos->angle + da;
    *outDesPos = o;
    return 0;
}
