/* Plain stand-in of the native engine (ZalveviaAlgorithm64): contour (XLD) sets of MvpContourApi — create,
   clear, generate (polygon, cross, rotated rectangle, circle/arc), get points, select/copy/concat/sort,
   affine transform, equality, gray values along the points, read/write as text.
   A contour is a list of float points (row, col); it counts as closed when its last point repeats the first
   (generated rectangles, circles and region borders are closed this way). Object indices are 1-based. */
#include "core.h"
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define E_VALUE (-1107)     /* MVP_ERR_INPUT_CONTROL_VALUE */
#define E_NULL (-1111)      /* MVP_ERR_INPUT_NULL_POINTER */
#define E_OPEN (-2901)      /* MVP_IO_ERR_OPEN_FILE */
#define E_READ (-2902)      /* MVP_IO_ERR_READ_FILE */

void hm_apply(const double *m, double row, double col, double *r2, double *c2);

static int is_closed(const Contour *c)
{
    return c->n > 2 && fabsf(c->row[0] - c->row[c->n - 1]) < 1e-4f && fabsf(c->col[0] - c->col[c->n - 1]) < 1e-4f;
}

static Contour *add_copy(ContourSet *d, const Contour *s)
{
    Contour *c = cs_add(d, s->n);
    memcpy(c->row, s->row, (size_t)s->n * sizeof(float));
    memcpy(c->col, s->col, (size_t)s->n * sizeof(float));
    c->closed = s->closed;
    return c;
}

/* the output set replaces whatever dst held (dst may be one of the inputs: they are read first) */
static int put(MvpContourStruct *dst, ContourSet *s)
{
    cs_set(dst, s);
    return 0;
}

/* ---- handles ---- */
int mvpCreateEmptyContourXld(MvpContourStruct *contours)
{
    if (!contours) return E_NULL;
    contours->pContours = NULL;          /* whatever the struct held belongs to someone else */
    cs_set(contours, cs_new());
    return 0;
}

/* accepts a null or already cleared handle */
int mvpClearContourXld(MvpContourStruct *contourObj)
{
    if (!contourObj) return 0;
    cs_free(cs_get(contourObj));
    contourObj->pContours = NULL;
    contourObj->nContours = 0;
    return 0;
}

int mvpClearContourXldTuple(void *tuple)
{
    free(tuple);
    return 0;
}

/* ---- generation ---- */
int mvpGenContourPolygonXld(MvpContourStruct *contour, const float *row, const float *column, int nPts)
{
    ContourSet *s;
    Contour *c;
    if (!contour || (nPts > 0 && (!row || !column))) return E_NULL;
    if (nPts < 0) return E_VALUE;
    s = cs_new();
    c = cs_add(s, nPts);
    if (nPts > 0) {
        memcpy(c->row, row, (size_t)nPts * sizeof(float));
        memcpy(c->col, column, (size_t)nPts * sizeof(float));
    }
    c->closed = is_closed(c);
    return put(contour, s);
}

/* one contour per point: bar 1, back to the centre, bar 2 (size = bar length, angle turns counterclockwise) */
int mvpGenCrossContourXld(MvpContourStruct *cross, const float *row, const float *col, int nPts, float size, float angle)
{
    ContourSet *s;
    int i;
    if (!cross || (nPts > 0 && (!row || !col))) return E_NULL;
    if (nPts < 0) return E_VALUE;
    s = cs_new();
    for (i = 0; i < nPts; i++) {
        Contour *c = cs_add(s, 5);
        double h = size / 2.0, dr = -sin(angle) * h, dc = cos(angle) * h;   /* along the angle; (dc, -dr) across */
        float r0 = row[i], c0 = col[i];
        c->row[0] = (float)(r0 - dr); c->col[0] = (float)(c0 - dc);
        c->row[1] = (float)(r0 + dr); c->col[1] = (float)(c0 + dc);
        c->row[2] = r0;               c->col[2] = c0;
        c->row[3] = (float)(r0 - dc); c->col[3] = (float)(c0 + dr);
        c->row[4] = (float)(r0 + dc); c->col[4] = (float)(c0 - dr);
    }
    return put(cross, s);
}

/* closed 5-point contours; length1 is the half length along phi (counterclockwise from the column axis) */
int mvpGenRectangle2ContourXld(MvpContourStruct *contourDst, const float *row, const float *column, const float *phi,
                               const float *length1, const float *length2, int nRect)
{
    ContourSet *s;
    int i, k;
    if (!contourDst || (nRect > 0 && (!row || !column || !phi || !length1 || !length2))) return E_NULL;
    if (nRect < 0) return E_VALUE;
    s = cs_new();
    for (i = 0; i < nRect; i++) {
        static const int sg[5][2] = { { 1, -1 }, { 1, 1 }, { -1, 1 }, { -1, -1 }, { 1, -1 } };
        Contour *c = cs_add(s, 5);
        double ur = -sin(phi[i]), uc = cos(phi[i]), vr = -uc, vc = ur;   /* u along phi, v perpendicular */
        for (k = 0; k < 5; k++) {
            c->row[k] = (float)(row[i] + sg[k][0] * length1[i] * ur + sg[k][1] * length2[i] * vr);
            c->col[k] = (float)(column[i] + sg[k][0] * length1[i] * uc + sg[k][1] * length2[i] * vc);
        }
        c->closed = 1;
    }
    return put(contourDst, s);
}

/* arcs from startPhi to endPhi, points at most `resolution` apart; pointOrder 1 (positive) runs
   counterclockwise, 0 clockwise; a full turn gives a closed contour */
int mvpGenCircleContourXld(MvpContourStruct *contCircle, const float *row, const float *column, const float *radius,
                           const float *startPhi, const float *endPhi, const int *pointOrder, float resolution, int nContours)
{
    ContourSet *s;
    int i, k;
    if (!contCircle || (nContours > 0 && (!row || !column || !radius || !startPhi || !endPhi || !pointOrder))) return E_NULL;
    if (nContours < 0) return E_VALUE;
    if (resolution <= 0) resolution = 1;
    s = cs_new();
    for (i = 0; i < nContours; i++) {
        double a0 = startPhi[i], a1 = endPhi[i], span, step;
        int full, n;
        Contour *c;
        if (pointOrder[i]) { while (a1 <= a0) a1 += 2 * M_PI; }
        else { while (a1 >= a0) a1 -= 2 * M_PI; }
        span = a1 - a0;
        full = fabs(fabs(span) - 2 * M_PI) < 1e-4 || fabs(endPhi[i] - startPhi[i]) >= 2 * M_PI - 1e-4;
        if (full) span = pointOrder[i] ? 2 * M_PI : -2 * M_PI;
        n = (int)ceil(fabs(span) * fabs(radius[i]) / resolution);
        if (n < 4) n = 4;
        step = span / n;
        c = cs_add(s, n + 1);
        for (k = 0; k <= n; k++) {
            double a = a0 + step * k;
            c->row[k] = (float)(row[i] - radius[i] * sin(a));
            c->col[k] = (float)(column[i] + radius[i] * cos(a));
        }
        if (full) { c->row[n] = c->row[0]; c->col[n] = c->col[0]; }
        c->closed = full;
    }
    return put(contCircle, s);
}

/* ---- access ---- */
/* the points of the first contour */
int mvpGetContourXld(const MvpContourStruct *contours, float **rows, float **cols, int *nPts)
{
    ContourSet *s = cs_get(contours);
    const Contour *c;
    if (!s || !rows || !cols || !nPts) return E_NULL;
    *nPts = 0;
    if (s->n < 1) return 0;
    c = &s->c[0];
    *nPts = c->n;
    if (c->n > 0) {
        *rows = out_alloc((size_t)c->n * sizeof(float));
        *cols = out_alloc((size_t)c->n * sizeof(float));
        memcpy(*rows, c->row, (size_t)c->n * sizeof(float));
        memcpy(*cols, c->col, (size_t)c->n * sizeof(float));
    }
    return 0;
}

int mvpSelectContourXld(const MvpContourStruct *contourSrc, MvpContourStruct *contourDst, const int *index, int indexNum)
{
    ContourSet *s = cs_get(contourSrc), *d;
    int i;
    if (!s || !contourDst || (indexNum > 0 && !index)) return E_NULL;
    for (i = 0; i < indexNum; i++)
        if (index[i] < 1 || index[i] > s->n) return E_VALUE;
    d = cs_new();
    for (i = 0; i < indexNum; i++) add_copy(d, &s->c[index[i] - 1]);
    return put(contourDst, d);
}

/* numObj contours from index on (numObj -1: to the end) */
int mvpCopyContourXld(const MvpContourStruct *contourSrc, MvpContourStruct *contourDst, int index, int numObj)
{
    ContourSet *s = cs_get(contourSrc), *d;
    int i, end;
    if (!s || !contourDst) return E_NULL;
    if (s->n == 0 && (numObj == -1 || numObj == 0)) return put(contourDst, cs_new());
    if (index < 1 || index > s->n) return E_VALUE;
    end = numObj < 0 ? s->n : index - 1 + numObj;
    if (end > s->n) return E_VALUE;
    d = cs_new();
    for (i = index - 1; i < end; i++) add_copy(d, &s->c[i]);
    return put(contourDst, d);
}

int mvpConcatContourXld(const MvpContourStruct *contourSrc1, const MvpContourStruct *contourSrc2, MvpContourStruct *contourConcat)
{
    ContourSet *a = cs_get(contourSrc1), *b = cs_get(contourSrc2), *d;
    int i;
    if (!a || !b || !contourConcat) return E_NULL;
    d = cs_new();
    for (i = 0; i < a->n; i++) add_copy(d, &a->c[i]);
    for (i = 0; i < b->n; i++) add_copy(d, &b->c[i]);
    return put(contourConcat, d);
}

int mvpAffineTransContourXld(const MvpContourStruct *contour, MvpContourStruct *contourAffineTrans, const MvpHomMatStruct *homMat)
{
    ContourSet *s = cs_get(contour), *d;
    int i, k;
    if (!s || !contourAffineTrans || !homMat) return E_NULL;
    d = cs_new();
    for (i = 0; i < s->n; i++) {
        Contour *c = add_copy(d, &s->c[i]);
        for (k = 0; k < c->n; k++) {
            double r, cc;
            hm_apply(homMat->mat, c->row[k], c->col[k], &r, &cc);
            c->row[k] = (float)r;
            c->col[k] = (float)cc;
        }
    }
    return put(contourAffineTrans, d);
}

/* sortMode (EContoursSortType): 0 character / 1 upper left, 2 upper right, 3 lower left, 4 lower right corner
   of the bounding box; rowOrCol 1 sorts by column first; order 1 ascending */
typedef struct { double k1, k2; int i; } SortKey;

static int key_cmp(const void *a, const void *b)
{
    const SortKey *x = a, *y = b;
    if (x->k1 != y->k1) return x->k1 < y->k1 ? -1 : 1;
    if (x->k2 != y->k2) return x->k2 < y->k2 ? -1 : 1;
    return x->i - y->i;
}

int mvpSortContourXld(const MvpContourStruct *contour, MvpContourStruct *sortedContour, int sortMode, int order, int rowOrCol)
{
    ContourSet *s = cs_get(contour), *d;
    SortKey *k;
    int i, j;
    if (!s || !sortedContour) return E_NULL;
    if (sortMode < 0 || sortMode > 4) return E_VALUE;
    k = malloc(((size_t)s->n + 1) * sizeof(SortKey));
    for (i = 0; i < s->n; i++) {
        const Contour *c = &s->c[i];
        double r1 = 0, c1 = 0, r2 = 0, c2 = 0, r, cc;
        for (j = 0; j < c->n; j++) {
            if (!j || c->row[j] < r1) r1 = c->row[j];
            if (!j || c->row[j] > r2) r2 = c->row[j];
            if (!j || c->col[j] < c1) c1 = c->col[j];
            if (!j || c->col[j] > c2) c2 = c->col[j];
        }
        r = sortMode >= 3 ? r2 : r1;
        cc = (sortMode == 2 || sortMode == 4) ? c2 : c1;
        k[i].k1 = rowOrCol ? cc : r;
        k[i].k2 = rowOrCol ? r : cc;
        if (!order) { k[i].k1 = -k[i].k1; k[i].k2 = -k[i].k2; }
        k[i].i = i;
    }
    qsort(k, (size_t)s->n, sizeof(SortKey), key_cmp);
    d = cs_new();
    for (i = 0; i < s->n; i++) add_copy(d, &s->c[k[i].i]);
    free(k);
    return put(sortedContour, d);
}

/* one int: 1 when both sets hold the same contours with the same points */
int mvpTestEqualContourXld(const MvpContourStruct *contour1, const MvpContourStruct *contour2, int **isEqual, int *length)
{
    ContourSet *a = cs_get(contour1), *b = cs_get(contour2);
    int i, k, eq;
    if (!a || !b || !isEqual || !length) return E_NULL;
    eq = a->n == b->n;
    for (i = 0; eq && i < a->n; i++) {
        eq = a->c[i].n == b->c[i].n;
        for (k = 0; eq && k < a->c[i].n; k++)
            eq = fabsf(a->c[i].row[k] - b->c[i].row[k]) < 1e-4f && fabsf(a->c[i].col[k] - b->c[i].col[k]) < 1e-4f;
    }
    *isEqual = out_alloc(sizeof(int));
    **isEqual = eq;
    *length = 1;
    return 0;
}

/* gray value of the first channel at every point of every contour (interpolation 0: nearest, else bilinear) */
int mvpGetGrayvalContourXld(const MvpImageStruct *image, const MvpContourStruct *contour, int interpolation, float **grayval, int *grayvalNum)
{
    ImgMeta *m = img_get(image);
    ContourSet *s = cs_get(contour);
    int i, k, n = 0;
    float *out;
    if (!m || !s || !grayval || !grayvalNum) return E_NULL;
    for (i = 0; i < s->n; i++) n += s->c[i].n;
    out = out_alloc((size_t)n * sizeof(float));
    n = 0;
    for (i = 0; i < s->n; i++)
        for (k = 0; k < s->c[i].n; k++) {
            double r = s->c[i].row[k], c = s->c[i].col[k], v;
            if (interpolation == 0) {
                v = img_px(m, (int)floor(r + 0.5), (int)floor(c + 0.5), 0);
            } else {
                int r0 = (int)floor(r), c0 = (int)floor(c);
                double fr = r - r0, fc = c - c0;
                v = (1 - fr) * ((1 - fc) * img_px(m, r0, c0, 0) + fc * img_px(m, r0, c0 + 1, 0))
                  + fr * ((1 - fc) * img_px(m, r0 + 1, c0, 0) + fc * img_px(m, r0 + 1, c0 + 1, 0));
            }
            out[n++] = (float)v;
        }
    *grayval = out;
    *grayvalNum = n;
    return 0;
}

/* ---- files: "MVPXLD 1", the contour count, then per contour its point count and one "row col" line per point ---- */
int mvpWriteContourXld(const MvpContourStruct *contourSrc, const char *fileName)
{
    ContourSet *s = cs_get(contourSrc);
    FILE *f;
    int i, k;
    if (!s || !fileName) return E_NULL;
    f = fopen(fileName, "w");
    if (!f) return E_OPEN;
    fprintf(f, "MVPXLD 1\n%d\n", s->n);
    for (i = 0; i < s->n; i++) {
        fprintf(f, "%d\n", s->c[i].n);
        for (k = 0; k < s->c[i].n; k++) fprintf(f, "%.9g %.9g\n", s->c[i].row[k], s->c[i].col[k]);
    }
    return fclose(f) ? E_OPEN : 0;
}

int mvpReadContourXld(MvpContourStruct *contourSrc, const char *fileName)
{
    ContourSet *s;
    FILE *f;
    int i, k, n, ver;
    if (!contourSrc || !fileName) return E_NULL;
    f = fopen(fileName, "r");
    if (!f) return E_OPEN;
    if (fscanf(f, "MVPXLD %d %d", &ver, &n) != 2 || n < 0) { fclose(f); return E_READ; }
    s = cs_new();
    for (i = 0; i < n; i++) {
        int np;
        Contour *c;
        if (fscanf(f, "%d", &np) != 1 || np < 0) break;
        c = cs_add(s, np);
        for (k = 0; k < np; k++)
            if (fscanf(f, "%f %f", &c->row[k], &c->col[k]) != 2) break;
        if (k < np) break;
        c->closed = is_closed(c);
    }
    fclose(f);
    if (i < n) { cs_free(s); return E_READ; }
    return put(contourSrc, s);
}
