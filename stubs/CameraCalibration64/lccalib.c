/* Plain stand-in of the native engine (CameraCalibration64): point-pair (LC) calibration.
   The transform is the least-squares affine map from image points to world points over all
   corner sets; it is kept in the handle, applied to points and written to / read from a text file. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include "core.h"

typedef struct { int nPts; MvpPoint2D64f *imagePts, *worldPts; int reserved[10]; } MvpCalibCorners;
typedef struct { double trans[12]; double rms; int reserved[64]; } MvpLCCalibResult;
typedef struct { unsigned magic; MvpLCCalibResult res; } LcCalib;

#define LC_MAGIC 0x4C43434Cu
#define ERR_NULL (-1111)      /* MVP_ERR_INPUT_NULL_POINTER */
#define ERR_VALUE (-1107)     /* MVP_ERR_INPUT_CONTROL_VALUE */
#define ERR_POINTS (-2504)    /* MVP_CALIB_ERR_POINTS_NUM */
#define ERR_OPEN (-2503)      /* MVP_CALIB_ERR_OPEN_FILE */
#define ERR_READ (-2506)      /* MVP_CALIB_ERR_READ_FILE */

static LcCalib *lc_get(void *h)
{
    return (h && handle_live(h) && ((LcCalib *)h)->magic == LC_MAGIC) ? (LcCalib *)h : NULL;
}

int mvpLCCalibCreate(void **handle)
{
    if (!handle) return ERR_NULL;
    LcCalib *c = calloc(1, sizeof *c);
    c->magic = LC_MAGIC;
    c->res.trans[0] = c->res.trans[4] = c->res.trans[8] = 0.001;   /* the documented defaults */
    handle_add(c);
    *handle = c;
    return 0;
}

int mvpLCCalibRelease(void **handle)
{
    if (!handle) return 0;
    LcCalib *c = lc_get(*handle);
    if (c) { handle_remove(c); free(c); }
    *handle = NULL;
    return 0;
}

/* Solves the 3x3 system a x = b by Gaussian elimination; returns 0 when singular. */
static int solve3(double a[3][3], double b[3], double x[3])
{
    double m[3][4];
    for (int i = 0; i < 3; i++) { for (int j = 0; j < 3; j++) m[i][j] = a[i][j]; m[i][3] = b[i]; }
    for (int c = 0; c < 3; c++) {
        int p = c;
        for (int r = c + 1; r < 3; r++) if (fabs(m[r][c]) > fabs(m[p][c])) p = r;
        if (fabs(m[p][c]) < 1e-12) return 0;
        for (int j = 0; j < 4; j++) { double t = m[c][j]; m[c][j] = m[p][j]; m[p][j] = t; }
        for (int r = 0; r < 3; r++) if (r != c) {
            double f = m[r][c] / m[c][c];
            for (int j = c; j < 4; j++) m[r][j] -= f * m[c][j];
        }
    }
    for (int i = 0; i < 3; i++) x[i] = m[i][3] / m[i][i];
    return 1;
}

int mvpLCCalibCalcTransMat(void *handle, MvpCalibCorners *corners, int nImage, int referId, MvpLCCalibResult *result)
{
    LcCalib *c = lc_get(handle);
    if (!c || !corners || !result) return ERR_NULL;
    if (nImage < 1 || referId < 0 || referId >= nImage) return ERR_VALUE;
    /* normal equations of x = A u + B v + Xc and y = D u + E v + Yc */
    double n[3][3] = {{0}}, bx[3] = {0}, by[3] = {0};
    int total = 0;
    for (int k = 0; k < nImage; k++) {
        MvpCalibCorners *cs = &corners[k];
        if (cs->nPts > 0 && (!cs->imagePts || !cs->worldPts)) return ERR_NULL;
        for (int i = 0; i < cs->nPts; i++) {
            double f[3] = { cs->imagePts[i].x, cs->imagePts[i].y, 1.0 };
            for (int r = 0; r < 3; r++) {
                for (int s = 0; s < 3; s++) n[r][s] += f[r] * f[s];
                bx[r] += f[r] * cs->worldPts[i].x;
                by[r] += f[r] * cs->worldPts[i].y;
            }
            total++;
        }
    }
    double px[3], py[3];
    if (total < 3 || !solve3(n, bx, px) || !solve3(n, by, py)) return ERR_POINTS;
    MvpLCCalibResult r;
    memset(&r, 0, sizeof r);
    r.trans[0] = px[0]; r.trans[1] = px[1];
    r.trans[3] = py[0]; r.trans[4] = py[1];
    r.trans[8] = 0.001;                       /* no height in point pairs: the documented default */
    r.trans[9] = px[2]; r.trans[10] = py[2];
    double se = 0;
    for (int k = 0; k < nImage; k++)
        for (int i = 0; i < corners[k].nPts; i++) {
            MvpPoint2D64f u = corners[k].imagePts[i], w = corners[k].worldPts[i];
            double dx = px[0] * u.x + px[1] * u.y + px[2] - w.x, dy = py[0] * u.x + py[1] * u.y + py[2] - w.y;
            se += dx * dx + dy * dy;
        }
    r.rms = sqrt(se / total);
    c->res = r;
    *result = r;
    return 0;
}

int mvpLCCalibTransPoint(void *handle, int nPt, MvpPoint2D64f *ptIn, MvpPoint2D64f *ptOut)
{
    LcCalib *c = lc_get(handle);
    if (!c || !ptIn || !ptOut) return ERR_NULL;
    if (nPt < 1) return ERR_VALUE;
    const double *t = c->res.trans;
    for (int i = 0; i < nPt; i++) {
        double u = ptIn[i].x, v = ptIn[i].y;
        ptOut[i].x = t[0] * u + t[1] * v + t[9];
        ptOut[i].y = t[3] * u + t[4] * v + t[10];
    }
    return 0;
}

int mvpLCCalibWriteTransMat(void *handle, const char *fileName)
{
    LcCalib *c = lc_get(handle);
    if (!c || !fileName) return ERR_NULL;
    FILE *f = fopen(fileName, "w");
    if (!f) return ERR_OPEN;
    for (int i = 0; i < 12; i++) fprintf(f, "%.17g\n", c->res.trans[i]);
    fprintf(f, "%.17g\n", c->res.rms);
    fclose(f);
    return 0;
}

int mvpLCCalibReadTransMat(void *handle, const char *fileName)
{
    LcCalib *c = lc_get(handle);
    if (!c || !fileName) return ERR_NULL;
    FILE *f = fopen(fileName, "r");
    if (!f) return ERR_OPEN;
    MvpLCCalibResult r;
    memset(&r, 0, sizeof r);
    int ok = 1;
    for (int i = 0; i < 12 && ok; i++) ok = fscanf(f, "%lf", &r.trans[i]) == 1;
    if (ok) ok = fscanf(f, "%lf", &r.rms) == 1;
    fclose(f);
    if (!ok) return ERR_READ;
    c->res = r;
    return 0;
}
