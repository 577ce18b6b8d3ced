/* Plain stand-in of the native engine (ZalveviaAlgorithm64): per-contour features of MvpContourApi, returned
   as one float (or int) per contour in arrays from out_alloc (freed by mvpClearContourXldTuple).
   Area, centre and moments are those of the polygon (closed implicitly; moments are central and divided by
   the area); the "Points" variants use the points themselves. Point order 1 = counterclockwise on screen.
   circularity = area / (pi * max distance centre-point ^2), compactness = length^2 / (4 pi area),
   convexity = area / area of the convex hull, rectangularity = area / area of the smallest rotated rectangle.
   Line fitting is a total least-squares fit for every algorithm. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define E_VALUE (-1107)     /* MVP_ERR_INPUT_CONTROL_VALUE */
#define E_NULL (-1111)      /* MVP_ERR_INPUT_NULL_POINTER */

enum {
    F_AREA, F_ROW, F_COL, F_ORDER, F_LEN, F_M11, F_M20, F_M02, F_RA, F_RB, F_PHI, F_ANISO, F_BULK, F_STRUCT,
    F_NPTS, F_PROW, F_PCOL, F_PM11, F_PM20, F_PM02, F_PRA, F_PRB, F_PPHI, F_PANISO,
    F_R1, F_C1, F_R2, F_C2, F_HEIGHT, F_WIDTH, F_RATIO, F_CIRC, F_COMPACT, F_CONVEX, F_RECT,
    F_R2ROW, F_R2COL, F_R2PHI, F_R2L1, F_R2L2, F_CROW, F_CCOL, F_CRAD, F_DR1, F_DC1, F_DR2, F_DC2, F_DIAM,
    F_CLOSED, F_INTERSECT, F_INTERSECT_CLOSED,
    F_LRB, F_LCB, F_LRE, F_LCE, F_LNR, F_LNC, F_LDIST,
    NF
};
#define AS_INT 0x1000

typedef struct { double r, c; } P;

/* ---- geometry helpers ---- */
static double cross3(P o, P a, P b) { return (a.c - o.c) * (b.r - o.r) - (a.r - o.r) * (b.c - o.c); }

static int pcmp(const void *a, const void *b)
{
    const P *x = a, *y = b;
    if (x->c != y->c) return x->c < y->c ? -1 : 1;
    return (x->r > y->r) - (x->r < y->r);
}

/* convex hull (monotone chain); returns the hull size, h needs 2n + 2 slots */
static int hull(const P *pts, int n, P *h)
{
    P *s = malloc(((size_t)n + 1) * sizeof(P));
    int i, k = 0, t;
    memcpy(s, pts, (size_t)n * sizeof(P));
    qsort(s, (size_t)n, sizeof(P), pcmp);
    for (i = 0; i < n; i++) {
        while (k >= 2 && cross3(h[k - 2], h[k - 1], s[i]) <= 0) k--;
        h[k++] = s[i];
    }
    for (i = n - 2, t = k + 1; i >= 0; i--) {
        while (k >= t && cross3(h[k - 2], h[k - 1], s[i]) <= 0) k--;
        h[k++] = s[i];
    }
    free(s);
    return n > 1 ? k - 1 : n;
}

static double poly_area(const P *p, int n)
{
    double a = 0;
    int i;
    for (i = 0; i < n; i++) a += p[i].c * p[(i + 1) % n].r - p[(i + 1) % n].c * p[i].r;
    return a / 2;
}

static void circ2(P a, P b, P *c, double *r)
{
    c->r = (a.r + b.r) / 2;
    c->c = (a.c + b.c) / 2;
    *r = hypot(a.r - c->r, a.c - c->c);
}

static void circ3(P a, P b, P p, P *c, double *r)
{
    double bx = b.c - a.c, by = b.r - a.r, cx = p.c - a.c, cy = p.r - a.r, d = 2 * (bx * cy - by * cx);
    if (fabs(d) < 1e-12) {   /* collinear: the widest pair */
        double ab = hypot(bx, by), ac = hypot(cx, cy), bc = hypot(p.c - b.c, p.r - b.r);
        if (ab >= ac && ab >= bc) circ2(a, b, c, r);
        else if (ac >= bc) circ2(a, p, c, r);
        else circ2(b, p, c, r);
        return;
    }
    c->c = a.c + (cy * (bx * bx + by * by) - by * (cx * cx + cy * cy)) / d;
    c->r = a.r + (bx * (cx * cx + cy * cy) - cx * (bx * bx + by * by)) / d;
    *r = hypot(a.r - c->r, a.c - c->c);
}

/* smallest enclosing circle (incremental, on a shuffled copy) */
static void min_circle(const P *pts, int n, P *c, double *r)
{
    P *p = malloc(((size_t)n + 1) * sizeof(P));
    unsigned seed = 12345;
    int i, j, k;
    memcpy(p, pts, (size_t)n * sizeof(P));
    for (i = n - 1; i > 0; i--) {
        P t;
        seed = seed * 1103515245u + 12345u;
        j = (int)((seed >> 8) % (unsigned)(i + 1));
        t = p[i]; p[i] = p[j]; p[j] = t;
    }
    *c = p[0];
    *r = 0;
    for (i = 1; i < n; i++) {
        if (hypot(p[i].r - c->r, p[i].c - c->c) <= *r + 1e-9) continue;
        *c = p[i];
        *r = 0;
        for (j = 0; j < i; j++) {
            if (hypot(p[j].r - c->r, p[j].c - c->c) <= *r + 1e-9) continue;
            circ2(p[i], p[j], c, r);
            for (k = 0; k < j; k++)
                if (hypot(p[k].r - c->r, p[k].c - c->c) > *r + 1e-9) circ3(p[i], p[j], p[k], c, r);
        }
    }
    free(p);
}

static int seg_cross(P a, P b, P c, P d)
{
    double d1 = cross3(c, d, a), d2 = cross3(c, d, b), d3 = cross3(a, b, c), d4 = cross3(a, b, d);
    return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
}

/* 1 when two non-neighbouring segments cross; closeIt adds the segment back to the first point */
static int self_intersects(const P *p, int n, int closeIt)
{
    int ns = n - 1 + (closeIt && n > 2), i, j;
    for (i = 0; i < ns; i++)
        for (j = i + 2; j < ns; j++) {
            if (i == 0 && j == ns - 1 && closeIt) continue;
            if (seg_cross(p[i], p[(i + 1) % n], p[j], p[(j + 1) % n])) return 1;
        }
    return 0;
}

static void ellipse(double m11, double m20, double m02, double *ra, double *rb, double *phi)
{
    double s = sqrt((m20 - m02) * (m20 - m02) + 4 * m11 * m11);
    *ra = sqrt(fmax(0, 2 * (m20 + m02 + s)));
    *rb = sqrt(fmax(0, 2 * (m20 + m02 - s)));
    *phi = (m11 == 0 && m20 == m02) ? 0 : -0.5 * atan2(2 * m11, m02 - m20);
}

/* ---- all features of one contour ---- */
static void feat(const Contour *ct, double *v)
{
    int n = ct->n, i, nh;
    P *p, *h;
    double a2 = 0, sr = 0, sc = 0, ixx = 0, iyy = 0, ixy = 0, area, maxd = 0;
    memset(v, 0, NF * sizeof(double));
    v[F_NPTS] = n;
    if (n < 1) return;
    p = malloc(((size_t)n + 1) * sizeof(P));
    h = malloc((2 * (size_t)n + 2) * sizeof(P));
    for (i = 0; i < n; i++) { p[i].r = ct->row[i]; p[i].c = ct->col[i]; }
    v[F_CLOSED] = n > 2 && fabs(p[0].r - p[n - 1].r) < 1e-4 && fabs(p[0].c - p[n - 1].c) < 1e-4;

    /* length, bounding box, point moments */
    v[F_R1] = v[F_R2] = p[0].r;
    v[F_C1] = v[F_C2] = p[0].c;
    for (i = 0; i < n; i++) {
        if (i) v[F_LEN] += hypot(p[i].r - p[i - 1].r, p[i].c - p[i - 1].c);
        v[F_R1] = fmin(v[F_R1], p[i].r); v[F_R2] = fmax(v[F_R2], p[i].r);
        v[F_C1] = fmin(v[F_C1], p[i].c); v[F_C2] = fmax(v[F_C2], p[i].c);
        v[F_PROW] += p[i].r / n;
        v[F_PCOL] += p[i].c / n;
    }
    for (i = 0; i < n; i++) {
        double dr = p[i].r - v[F_PROW], dc = p[i].c - v[F_PCOL];
        v[F_PM20] += dr * dr / n;
        v[F_PM02] += dc * dc / n;
        v[F_PM11] += dr * dc / n;
    }
    ellipse(v[F_PM11], v[F_PM20], v[F_PM02], &v[F_PRA], &v[F_PRB], &v[F_PPHI]);
    v[F_PANISO] = v[F_PRB] > 0 ? v[F_PRA] / v[F_PRB] : 0;
    v[F_HEIGHT] = v[F_R2] - v[F_R1];
    v[F_WIDTH] = v[F_C2] - v[F_C1];
    v[F_RATIO] = v[F_WIDTH] > 0 ? v[F_HEIGHT] / v[F_WIDTH] : 0;

    /* polygon area, centre and moments (Green's theorem, x = col, y = row) */
    for (i = 0; i < n; i++) {
        P a = p[i], b = p[(i + 1) % n];
        double cr = a.c * b.r - b.c * a.r;
        a2 += cr;
        sc += (a.c + b.c) * cr;
        sr += (a.r + b.r) * cr;
        iyy += (a.c * a.c + a.c * b.c + b.c * b.c) * cr;
        ixx += (a.r * a.r + a.r * b.r + b.r * b.r) * cr;
        ixy += (a.c * b.r + 2 * a.c * a.r + 2 * b.c * b.r + b.c * a.r) * cr;
    }
    area = a2 / 2;
    v[F_AREA] = fabs(area);
    v[F_ORDER] = area < 0;          /* rows grow downwards: negative here is counterclockwise on screen */
    if (fabs(area) > 1e-12) {
        v[F_COL] = sc / (3 * a2);
        v[F_ROW] = sr / (3 * a2);
        v[F_M20] = ixx / (12 * area) - v[F_ROW] * v[F_ROW];
        v[F_M02] = iyy / (12 * area) - v[F_COL] * v[F_COL];
        v[F_M11] = ixy / (24 * area) - v[F_ROW] * v[F_COL];
    } else {
        v[F_ROW] = v[F_PROW];
        v[F_COL] = v[F_PCOL];
    }
    ellipse(v[F_M11], v[F_M20], v[F_M02], &v[F_RA], &v[F_RB], &v[F_PHI]);
    v[F_ANISO] = v[F_RB] > 0 ? v[F_RA] / v[F_RB] : 0;
    v[F_BULK] = v[F_AREA] > 0 ? M_PI * v[F_RA] * v[F_RB] / v[F_AREA] : 0;
    v[F_STRUCT] = v[F_ANISO] * v[F_BULK] - 1;
    for (i = 0; i < n; i++) maxd = fmax(maxd, hypot(p[i].r - v[F_ROW], p[i].c - v[F_COL]));
    v[F_CIRC] = maxd > 0 ? fmin(1, v[F_AREA] / (M_PI * maxd * maxd)) : 0;
    v[F_COMPACT] = v[F_AREA] > 0 ? v[F_LEN] * v[F_LEN] / (4 * M_PI * v[F_AREA]) : 0;
    v[F_INTERSECT] = self_intersects(p, n, 0);
    v[F_INTERSECT_CLOSED] = self_intersects(p, n, 1);

    /* convex hull: convexity, smallest rotated rectangle, smallest circle, diameter */
    nh = hull(p, n, h);
    {
        double ha = fabs(poly_area(h, nh)), best = -1;
        int j;
        P cc;
        v[F_CONVEX] = ha > 0 ? fmin(1, v[F_AREA] / ha) : 0;
        for (i = 0; i < nh; i++)
            for (j = i + 1; j < nh; j++) {
                double d = hypot(h[i].r - h[j].r, h[i].c - h[j].c);
                if (d > v[F_DIAM]) {
                    v[F_DIAM] = d;
                    v[F_DR1] = h[i].r; v[F_DC1] = h[i].c; v[F_DR2] = h[j].r; v[F_DC2] = h[j].c;
                }
            }
        if (nh == 1) { v[F_DR1] = v[F_DR2] = h[0].r; v[F_DC1] = v[F_DC2] = h[0].c; }
        min_circle(h, nh, &cc, &v[F_CRAD]);
        v[F_CROW] = cc.r;
        v[F_CCOL] = cc.c;
        for (i = 0; i < nh; i++) {     /* each hull edge as one rectangle side */
            P a = h[i], b = h[(i + 1) % nh];
            double ur = b.r - a.r, uc = b.c - a.c, l = hypot(ur, uc), u0 = 1e300, u1 = -1e300, w0 = 1e300, w1 = -1e300, ar;
            if (l < 1e-12) { if (nh > 1) continue; ur = 0; uc = 1; l = 1; }
            ur /= l; uc /= l;
            for (j = 0; j < nh; j++) {
                double u = (h[j].r - a.r) * ur + (h[j].c - a.c) * uc, w = -(h[j].r - a.r) * uc + (h[j].c - a.c) * ur;
                u0 = fmin(u0, u); u1 = fmax(u1, u); w0 = fmin(w0, w); w1 = fmax(w1, w);
            }
            ar = (u1 - u0) * (w1 - w0);
            if (best < 0 || ar < best - 1e-9) {
                double um = (u0 + u1) / 2, wm = (w0 + w1) / 2, dr = ur, dc = uc, l1 = (u1 - u0) / 2, l2 = (w1 - w0) / 2;
                best = ar;
                v[F_R2ROW] = a.r + um * ur - wm * uc;
                v[F_R2COL] = a.c + um * uc + wm * ur;
                if (l2 > l1) { double t = l1; l1 = l2; l2 = t; dr = -uc; dc = ur; }
                v[F_R2PHI] = atan2(-dr, dc);
                if (v[F_R2PHI] > M_PI / 2 + 1e-9) v[F_R2PHI] -= M_PI;
                if (v[F_R2PHI] <= -M_PI / 2 + 1e-9) v[F_R2PHI] += M_PI;
                v[F_R2L1] = l1;
                v[F_R2L2] = l2;
            }
        }
        v[F_RECT] = best > 0 ? fmin(1, v[F_AREA] / best) : 0;
    }

    /* regression line through the points: nr*row + nc*col = dist, ends at the projections of the end points */
    {
        double nr = -sin(v[F_PPHI] + M_PI / 2), nc = cos(v[F_PPHI] + M_PI / 2);   /* normal of the main axis */
        double dist = nr * v[F_PROW] + nc * v[F_PCOL], e;
        if (dist < 0) { nr = -nr; nc = -nc; dist = -dist; }
        v[F_LNR] = nr; v[F_LNC] = nc; v[F_LDIST] = dist;
        e = nr * p[0].r + nc * p[0].c - dist;
        v[F_LRB] = p[0].r - e * nr; v[F_LCB] = p[0].c - e * nc;
        e = nr * p[n - 1].r + nc * p[n - 1].c - dist;
        v[F_LRE] = p[n - 1].r - e * nr; v[F_LCE] = p[n - 1].c - e * nc;
    }
    free(p);
    free(h);
}

/* k output arrays, one entry per contour, filled with the features sel[] (AS_INT: as int) */
static int outputs(const MvpContourStruct *cst, int *num, int k, const int *sel, void **outs[])
{
    ContourSet *s = cs_get(cst);
    double v[NF];
    int i, j;
    if (!s || !num) return E_NULL;
    for (j = 0; j < k; j++)
        if (!outs[j]) return E_NULL;
    *num = s->n;
    if (s->n == 0) return 0;
    for (j = 0; j < k; j++) *outs[j] = out_alloc((size_t)s->n * 4);
    for (i = 0; i < s->n; i++) {
        feat(&s->c[i], v);
        for (j = 0; j < k; j++) {
            if (sel[j] & AS_INT) ((int *)*outs[j])[i] = (int)v[sel[j] & 0xfff];
            else ((float *)*outs[j])[i] = (float)v[sel[j]];
        }
    }
    return 0;
}

#define OUT1(name, f1) \
    int name(const MvpContourStruct *c, void **o1, int *n) \
    { int s[] = { f1 }; void **o[] = { o1 }; return outputs(c, n, 1, s, o); }
#define OUT3(name, f1, f2, f3) \
    int name(const MvpContourStruct *c, void **o1, void **o2, void **o3, int *n) \
    { int s[] = { f1, f2, f3 }; void **o[] = { o1, o2, o3 }; return outputs(c, n, 3, s, o); }

OUT1(mvpLengthContourXld, F_LEN)
OUT1(mvpCircularityContourXld, F_CIRC)
OUT1(mvpCompactnessContourXld, F_COMPACT)
OUT1(mvpConvexityContourXld, F_CONVEX)
OUT1(mvpRectangularityContourXld, F_RECT)
OUT1(mvpOrientationContourXld, F_PHI)
OUT1(mvpOrientationPointsContourXld, F_PPHI)
OUT1(mvpEccentricityPointsContourXld, F_PANISO)
OUT1(mvpContourPointNumContourXld, F_NPTS | AS_INT)
OUT1(mvpTestClosedContourXld, F_CLOSED | AS_INT)
OUT3(mvpHeightWidthRatioContourXld, F_HEIGHT, F_WIDTH, F_RATIO)
OUT3(mvpSmallestCircleContourXld, F_CROW, F_CCOL, F_CRAD)
OUT3(mvpMomentsContourXld, F_M11, F_M20, F_M02)
OUT3(mvpMomentsPointsContourXld, F_PM11, F_PM20, F_PM02)
OUT3(mvpEllipticAxisContourXld, F_RA, F_RB, F_PHI)
OUT3(mvpEllipticAxisPointsContourXld, F_PRA, F_PRB, F_PPHI)
OUT3(mvpEccentricityContourXld, F_ANISO, F_BULK, F_STRUCT)

/* area = number of points */
OUT3(mvpAreaCenterPointsContourXld, F_NPTS | AS_INT, F_PROW, F_PCOL)

int mvpAreaCenterContourXld(const MvpContourStruct *c, void **area, void **row, void **column, void **pointOrder, int *n)
{
    int s[] = { F_AREA, F_ROW, F_COL, F_ORDER | AS_INT };
    void **o[] = { area, row, column, pointOrder };
    return outputs(c, n, 4, s, o);
}

int mvpSmallestRectangle1ContourXld(const MvpContourStruct *c, void **row1, void **column1, void **row2, void **column2, int *n)
{
    int s[] = { F_R1, F_C1, F_R2, F_C2 };
    void **o[] = { row1, column1, row2, column2 };
    return outputs(c, n, 4, s, o);
}

int mvpSmallestRectangle2ContourXld(const MvpContourStruct *c, void **row, void **column, void **phi, void **length1, void **length2, int *n)
{
    int s[] = { F_R2ROW, F_R2COL, F_R2PHI, F_R2L1, F_R2L2 };
    void **o[] = { row, column, phi, length1, length2 };
    return outputs(c, n, 5, s, o);
}

int mvpDiameterContourXld(const MvpContourStruct *c, void **row1, void **column1, void **row2, void **column2, void **diameter, int *n)
{
    int s[] = { F_DR1, F_DC1, F_DR2, F_DC2, F_DIAM };
    void **o[] = { row1, column1, row2, column2, diameter };
    return outputs(c, n, 5, s, o);
}

int mvpTestSelfIntersectionContourXld(const MvpContourStruct *c, int closeXLD, void **doesIntersect, int *n)
{
    int s[] = { (closeXLD ? F_INTERSECT_CLOSED : F_INTERSECT) | AS_INT };
    void **o[] = { doesIntersect };
    return outputs(c, n, 1, s, o);
}

int mvpFitLineContourXld(const MvpContourStruct *c, int algorithm, int maxNumPoints, int clippingPoints, int iterations, float clippingFactor,
                         void **rowBegin, void **colBegin, void **rowEnd, void **colEnd, void **nr, void **nc, void **dist, int *n)
{
    int s[] = { F_LRB, F_LCB, F_LRE, F_LCE, F_LNR, F_LNC, F_LDIST };
    void **o[] = { rowBegin, colBegin, rowEnd, colEnd, nr, nc, dist };
    return outputs(c, n, 7, s, o);
}

/* ---- selection by features ---- */
static const int shape_feat[] = {   /* EContoursShapeType -> feature */
    F_AREA, F_NPTS, F_ROW, F_COL, F_PROW, F_PCOL, F_WIDTH, F_HEIGHT, F_RATIO, F_R1, F_C1, F_R2, F_C2,
    F_CIRC, F_COMPACT, F_RECT, F_LEN, F_CONVEX, F_RA, F_RB, F_PHI, F_PRA, F_PRB, F_PPHI, F_ANISO, F_PANISO,
    F_BULK, F_STRUCT, F_CRAD, F_DIAM, F_PHI, F_PPHI, F_R2PHI, F_R2L1, F_R2L2, F_M11, F_M20, F_M02,
    F_PM11, F_PM20, F_PM02
};

/* operation 0: all features within [min, max]; 1: any of them */
int mvpSelectShapeContoursXld(const MvpContourStruct *contourSrc, MvpContourStruct *contourDst, const int *features, int featuresNum,
                              int operation, const float *min, int minNum, const float *max, int maxNum)
{
    ContourSet *s = cs_get(contourSrc), *d;
    double v[NF];
    int i, j;
    if (!s || !contourDst || !features || !min || !max) return E_NULL;
    if (featuresNum < 1 || minNum != featuresNum || maxNum != featuresNum || (operation != 0 && operation != 1)) return E_VALUE;
    for (j = 0; j < featuresNum; j++)
        if (features[j] < 0 || features[j] >= (int)(sizeof(shape_feat) / sizeof(shape_feat[0]))) return E_VALUE;
    d = cs_new();
    for (i = 0; i < s->n; i++) {
        int ok = operation == 0;
        feat(&s->c[i], v);
        for (j = 0; j < featuresNum; j++) {
            double x = v[shape_feat[features[j]]];
            int in = x >= min[j] && x <= max[j];
            ok = operation == 0 ? ok && in : ok || in;
        }
        if (ok) {
            Contour *c = cs_add(d, s->c[i].n);
            memcpy(c->row, s->c[i].row, (size_t)s->c[i].n * sizeof(float));
            memcpy(c->col, s->c[i].col, (size_t)s->c[i].n * sizeof(float));
            c->closed = s->c[i].closed;
        }
    }
    cs_set(contourDst, d);
    return 0;
}

/* EMvpSelectXldType: 0 length, 1 maximum extent (largest bounding box side), 2 direction of the regression
   line (radians), 3 curvature (not measured: every contour passes), 4 closed (end points at most max1
   apart), 5 open (end points more than min1 apart) */
int mvpSelectContoursXldEx(const MvpContourStruct *contours, MvpContourStruct *selectedContours, int feature, float min1, float max1, float min2, float max2)
{
    ContourSet *s = cs_get(contours), *d;
    double v[NF];
    int i;
    if (!s || !selectedContours) return E_NULL;
    if (feature < 0 || feature > 5) return E_VALUE;
    d = cs_new();
    for (i = 0; i < s->n; i++) {
        const Contour *ct = &s->c[i];
        double x, gap = ct->n ? hypot(ct->row[0] - ct->row[ct->n - 1], ct->col[0] - ct->col[ct->n - 1]) : 0;
        int ok;
        feat(ct, v);
        switch (feature) {
        case 0: x = v[F_LEN]; ok = x >= min1 && x <= max1; break;
        case 1: x = fmax(v[F_HEIGHT], v[F_WIDTH]); ok = x >= min1 && x <= max1; break;
        case 2: x = v[F_PPHI]; ok = x >= min1 && x <= max1; break;
        case 4: ok = gap <= max1; break;
        case 5: ok = gap > min1; break;
        default: ok = 1; break;
        }
        if (ok) {
            Contour *c = cs_add(d, ct->n);
            memcpy(c->row, ct->row, (size_t)ct->n * sizeof(float));
            memcpy(c->col, ct->col, (size_t)ct->n * sizeof(float));
            c->closed = ct->closed;
        }
    }
    cs_set(selectedContours, d);
    return 0;
}

/* ---- shape transformation: 0 convex hull, 1 ellipse, 2 smallest circle, 3 axis-parallel, 4 rotated rectangle ---- */
int mvpShapeTransXld(const MvpContourStruct *contourSrc, MvpContourStruct *contourDst, int type)
{
    ContourSet *s = cs_get(contourSrc), *d;
    double v[NF];
    int i, k;
    if (!s || !contourDst) return E_NULL;
    if (type < 0 || type > 4) return E_VALUE;
    d = cs_new();
    for (i = 0; i < s->n; i++) {
        const Contour *ct = &s->c[i];
        Contour *c;
        feat(ct, v);
        if (type == 0) {
            P *p = malloc(((size_t)ct->n + 1) * sizeof(P)), *h = malloc((2 * (size_t)ct->n + 2) * sizeof(P));
            int nh;
            for (k = 0; k < ct->n; k++) { p[k].r = ct->row[k]; p[k].c = ct->col[k]; }
            nh = hull(p, ct->n, h);
            c = cs_add(d, nh + 1);
            for (k = 0; k <= nh; k++) { c->row[k] = (float)h[k % (nh ? nh : 1)].r; c->col[k] = (float)h[k % (nh ? nh : 1)].c; }
            free(p);
            free(h);
        } else if (type == 1 || type == 2) {
            double cr = type == 1 ? v[F_ROW] : v[F_CROW], cc = type == 1 ? v[F_COL] : v[F_CCOL];
            double ra = type == 1 ? v[F_RA] : v[F_CRAD], rb = type == 1 ? v[F_RB] : v[F_CRAD], ph = type == 1 ? v[F_PHI] : 0;
            int np = 64;
            c = cs_add(d, np + 1);
            for (k = 0; k <= np; k++) {
                double t = 2 * M_PI * (k % np) / np, x = ra * cos(t), y = rb * sin(t);
                c->row[k] = (float)(cr - (x * sin(ph) + y * cos(ph)));
                c->col[k] = (float)(cc + x * cos(ph) - y * sin(ph));
            }
        } else {
            double cr, cc, ph, l1, l2, ur, uc, vr, vc;
            static const int sg[5][2] = { { 1, -1 }, { 1, 1 }, { -1, 1 }, { -1, -1 }, { 1, -1 } };
            if (type == 3) {
                cr = (v[F_R1] + v[F_R2]) / 2; cc = (v[F_C1] + v[F_C2]) / 2; ph = 0;
                l1 = v[F_WIDTH] / 2; l2 = v[F_HEIGHT] / 2;
            } else {
                cr = v[F_R2ROW]; cc = v[F_R2COL]; ph = v[F_R2PHI]; l1 = v[F_R2L1]; l2 = v[F_R2L2];
            }
            ur = -sin(ph); uc = cos(ph); vr = -uc; vc = ur;
            c = cs_add(d, 5);
            for (k = 0; k < 5; k++) {
                c->row[k] = (float)(cr + sg[k][0] * l1 * ur + sg[k][1] * l2 * vr);
                c->col[k] = (float)(cc + sg[k][0] * l1 * uc + sg[k][1] * l2 * vc);
            }
        }
        c->closed = 1;
    }
    cs_set(contourDst, d);
    return 0;
}
