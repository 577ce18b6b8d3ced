/* Plain stand-in of the native engine (ZalveviaAlgorithm64): least-squares line and circle fits
   (MvpFitLineApi). The line is the orthogonal least-squares line through the centroid, the circle the
   algebraic (Kasa) fit. ignoreNum > 0 leaves out the first ignoreNum points, ignoreNum < 0 the last ones.
   lm_fit_line / lm_fit_circle are shared with the metrology stand-in. Success is 0. */
#include "core.h"
#include <math.h>
#include <stdlib.h>

#define ERR_POINTS_NUM (-1113)
#define ERR_DIVISION_BY_ZERO (-1114)

typedef struct { float x, y; } MvpPoint2D32f;
typedef struct { MvpPoint2D32f point; float angle; } MvpLinePA;
typedef struct { float cx, cy, radius; } MvpCircle;

double lm_ang_out(double dx, double dy);

/* line through n points: a point on it (the centroid), its unit direction (running from the first point
   towards the last), and the rms of the orthogonal distances */
int lm_fit_line(const double *x, const double *y, int n, double *px, double *py, double *dx, double *dy, double *rms)
{
    double mx = 0, my = 0, sxx = 0, syy = 0, sxy = 0, a, ux, uy, e = 0;
    int i;
    if (n < 2) return ERR_POINTS_NUM;
    for (i = 0; i < n; i++) { mx += x[i]; my += y[i]; }
    mx /= n; my /= n;
    for (i = 0; i < n; i++) {
        sxx += (x[i] - mx) * (x[i] - mx);
        syy += (y[i] - my) * (y[i] - my);
        sxy += (x[i] - mx) * (y[i] - my);
    }
    if (sxx + syy == 0) return ERR_DIVISION_BY_ZERO;
    a = 0.5 * atan2(2 * sxy, sxx - syy);
    ux = cos(a); uy = sin(a);
    if (ux * (x[n - 1] - x[0]) + uy * (y[n - 1] - y[0]) < 0) { ux = -ux; uy = -uy; }
    for (i = 0; i < n; i++) {
        double d = -(x[i] - mx) * uy + (y[i] - my) * ux;
        e += d * d;
    }
    *px = mx; *py = my; *dx = ux; *dy = uy;
    *rms = sqrt(e / n);
    return MVP_OK;
}

/* circle through n points (x^2 + y^2 + D x + E y + F = 0 in least squares), rms of the radial errors */
int lm_fit_circle(const double *x, const double *y, int n, double *cx, double *cy, double *r, double *rms)
{
    double m[3][4] = {{0}}, e = 0, rr;
    int i, j, k;
    if (n < 3) return ERR_POINTS_NUM;
    for (i = 0; i < n; i++) {
        double v[3] = { x[i], y[i], 1 }, b = -(x[i] * x[i] + y[i] * y[i]);
        for (j = 0; j < 3; j++) {
            for (k = 0; k < 3; k++) m[j][k] += v[j] * v[k];
            m[j][3] += v[j] * b;
        }
    }
    for (j = 0; j < 3; j++) {                                   /* Gauss-Jordan with partial pivoting */
        int p = j;
        for (k = j + 1; k < 3; k++) if (fabs(m[k][j]) > fabs(m[p][j])) p = k;
        if (fabs(m[p][j]) < 1e-12) return ERR_DIVISION_BY_ZERO;
        if (p != j) for (k = 0; k < 4; k++) { double t = m[j][k]; m[j][k] = m[p][k]; m[p][k] = t; }
        for (k = 0; k < 3; k++) {
            double f;
            if (k == j) continue;
            f = m[k][j] / m[j][j];
            for (i = j; i < 4; i++) m[k][i] -= f * m[j][i];
        }
    }
    *cx = -m[0][3] / m[0][0] / 2;
    *cy = -m[1][3] / m[1][1] / 2;
    rr = *cx * *cx + *cy * *cy - m[2][3] / m[2][2];
    if (rr <= 0) return ERR_DIVISION_BY_ZERO;
    *r = sqrt(rr);
    for (i = 0; i < n; i++) {
        double d = hypot(x[i] - *cx, y[i] - *cy) - *r;
        e += d * d;
    }
    *rms = sqrt(e / n);
    return MVP_OK;
}

/* the points left after ignoreNum, as doubles */
static int take_points(const MvpPoint2D32f *pts, int totalNum, int ignoreNum, double **x, double **y)
{
    int first = ignoreNum > 0 ? ignoreNum : 0, n = totalNum - (ignoreNum > 0 ? ignoreNum : -ignoreNum), i;
    if (!pts || n < 0) n = 0;
    *x = malloc(sizeof(double) * (n ? n : 1));
    *y = malloc(sizeof(double) * (n ? n : 1));
    for (i = 0; i < n; i++) {
        (*x)[i] = pts[first + i].x;
        (*y)[i] = pts[first + i].y;
    }
    return n;
}

int mvpFitLine(MvpPoint2D32f *pts, int totalNum, int ignoreNum, MvpLinePA *line, float *rms)
{
    double *x, *y, px, py, dx, dy, e;
    int n = take_points(pts, totalNum, ignoreNum, &x, &y);
    int r = lm_fit_line(x, y, n, &px, &py, &dx, &dy, &e);
    if (r == MVP_OK) {
        line->point.x = (float)px;
        line->point.y = (float)py;
        line->angle = (float)lm_ang_out(dx, dy);
        *rms = (float)e;
    }
    free(x);
    free(y);
    return r;
}

int mvpFitCircle(MvpPoint2D32f *pts, int totalNum, int ignoreNum, MvpCircle *circle, float *rms)
{
    double *x, *y, cx, cy, rad, e;
    int n = take_points(pts, totalNum, ignoreNum, &x, &y);
    int r = lm_fit_circle(x, y, n, &cx, &cy, &rad, &e);
    if (r == MVP_OK) {
        circle->cx = (float)cx;
        circle->cy = (float)cy;
        circle->radius = (float)rad;
        *rms = (float)e;
    }
    free(x);
    free(y);
    return r;
}
