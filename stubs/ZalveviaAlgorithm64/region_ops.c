/* Plain stand-in of the native engine (ZalveviaAlgorithm64): set algebra, transforms, point tests,
   connection, fill-up, sorting and partitioning of regions. */
#include "region.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

int mvpUnion1(MvpRegionStruct *src, MvpRegionStruct *dst)
{
    RegionSet *d;
    RSRC(s, src);
    d = rs_new();
    reg_union_set(s, rs_add(d));
    return rs_out(dst, d);
}

/* each region of the first set with all regions of the second: union, intersection, difference */
static int binop(MvpRegionStruct *src1, MvpRegionStruct *src2, MvpRegionStruct *dst, int op)
{
    RegionSet *d;
    Region u = {0};
    int i;
    RSRC(a, src1);
    RSRC(b, src2);
    reg_union_set(b, &u);
    d = rs_new();
    for (i = 0; i < a->n; i++) {
        Region *r = rs_add(d);
        if (op == 0) reg_union2(&a->r[i], &u, r);
        else if (op == 1) reg_intersect(&a->r[i], &u, r);
        else reg_diff(&a->r[i], &u, r);
    }
    reg_clear(&u);
    return rs_out(dst, d);
}

int mvpUnion2(MvpRegionStruct *src1, MvpRegionStruct *src2, MvpRegionStruct *dst) { return binop(src1, src2, dst, 0); }
int mvpIntersection(MvpRegionStruct *src1, MvpRegionStruct *src2, MvpRegionStruct *dst) { return binop(src1, src2, dst, 1); }
int mvpDifference(MvpRegionStruct *src1, MvpRegionStruct *src2, MvpRegionStruct *dst) { return binop(src1, src2, dst, 2); }

/* each region's complement within the rectangle from (0, 0) to the lower right corner of the set */
int mvpComplement(MvpRegionStruct *src, MvpRegionStruct *dst)
{
    RegionSet *d;
    Region u = {0}, box = {0};
    int r1, c1, r2, c2, i;
    RSRC(s, src);
    reg_union_set(s, &u);
    reg_bbox(&u, &r1, &c1, &r2, &c2);
    if (u.n > 0) reg_rect(&box, 0, 0, r2 > 0 ? r2 : 0, c2 > 0 ? c2 : 0);
    d = rs_new();
    for (i = 0; i < s->n; i++) reg_diff(&box, &s->r[i], rs_add(d));
    reg_clear(&u);
    reg_clear(&box);
    return rs_out(dst, d);
}

int mvpMoveRegion(MvpRegionStruct *src, MvpRegionStruct *dst, int row, int column)
{
    RegionSet *d;
    int i;
    RSRC(s, src);
    d = rs_new();
    for (i = 0; i < s->n; i++) reg_shift(&s->r[i], row, column, rs_add(d));
    return rs_out(dst, d);
}

/* pixel (r, c) becomes rows [ceil(r*sh), ceil((r+1)*sh)) and columns [ceil(c*sw), ceil((c+1)*sw)) */
int mvpZoomRegion(MvpRegionStruct *src, MvpRegionStruct *dst, float scaleWidth, float scaleHeight)
{
    RegionSet *d;
    int i, j;
    RSRC(s, src);
    if (scaleWidth <= 0 || scaleHeight <= 0) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Region *r = rs_add(d);
        for (j = 0; j < s->r[i].n; j++) {
            const Run *p = &s->r[i].runs[j];
            int y0 = (int)ceil(p->row * (double)scaleHeight - 1e-9), y1 = (int)ceil((p->row + 1) * (double)scaleHeight - 1e-9);
            int x0 = (int)ceil(p->c1 * (double)scaleWidth - 1e-9), x1 = (int)ceil((p->c2 + 1) * (double)scaleWidth - 1e-9), y;
            for (y = y0; y < y1; y++) reg_add_run(r, y, x0, x1 - 1);
        }
        reg_normalize(r);
    }
    return rs_out(dst, d);
}

int mvpMirrorRegion(MvpRegionStruct *src, MvpRegionStruct *dst, int mode, int widthHeight)
{
    RegionSet *d;
    int i, j, c;
    RSRC(s, src);
    if (mode < MIRROR_ROW || mode > MIRROR_DIAGONAL) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Region *r = rs_add(d);
        for (j = 0; j < s->r[i].n; j++) {
            const Run *p = &s->r[i].runs[j];
            if (mode == MIRROR_ROW) reg_add_run(r, widthHeight - 1 - p->row, p->c1, p->c2);
            else if (mode == MIRROR_COLUMN) reg_add_run(r, p->row, widthHeight - 1 - p->c2, widthHeight - 1 - p->c1);
            else for (c = p->c1; c <= p->c2; c++) reg_add_run(r, c, p->row, p->row);
        }
        reg_normalize(r);
    }
    return rs_out(dst, d);
}

/* the matrix maps (row, column, 1) column vectors: row' = m0 row + m1 col + m2, col' = m3 row + m4 col + m5.
   Each output pixel is in the result when its preimage (rounded) lies in the region. */
int mvpAffineTransRegion(MvpRegionStruct *src, MvpRegionStruct *dst, const MvpHomMatStruct *homMat, int interpolation)
{
    RegionSet *d;
    const double *m;
    double det, iv[6];
    int i, k;
    RSRC(s, src);
    if (!homMat) return RERR_NULL;
    m = homMat->mat;
    det = m[0] * m[4] - m[1] * m[3];
    if (fabs(det) < 1e-12) return RERR_VALUE;
    iv[0] = m[4] / det; iv[1] = -m[1] / det;
    iv[3] = -m[3] / det; iv[4] = m[0] / det;
    iv[2] = -(iv[0] * m[2] + iv[1] * m[5]);
    iv[5] = -(iv[3] * m[2] + iv[4] * m[5]);
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Region *r = rs_add(d);
        int r1, c1, r2, c2, y, x;
        double ymin = 1e300, ymax = -1e300, xmin = 1e300, xmax = -1e300;
        reg_bbox(&s->r[i], &r1, &c1, &r2, &c2);
        if (s->r[i].n < 1) continue;
        for (k = 0; k < 4; k++) {
            double py = (k & 1) ? r2 + 0.5 : r1 - 0.5, px = (k & 2) ? c2 + 0.5 : c1 - 0.5;
            double ty = m[0] * py + m[1] * px + m[2], tx = m[3] * py + m[4] * px + m[5];
            if (ty < ymin) ymin = ty;
            if (ty > ymax) ymax = ty;
            if (tx < xmin) xmin = tx;
            if (tx > xmax) xmax = tx;
        }
        if (ymin < -32768) ymin = -32768;
        if (ymax > 32767) ymax = 32767;
        if (xmin < -32768) xmin = -32768;
        if (xmax > 32767) xmax = 32767;
        for (y = (int)floor(ymin); y <= (int)ceil(ymax); y++)
            for (x = (int)floor(xmin); x <= (int)ceil(xmax); x++) {
                double sy = iv[0] * y + iv[1] * x + iv[2], sx = iv[3] * y + iv[4] * x + iv[5];
                if (reg_contains(&s->r[i], (int)floor(sy + 0.5), (int)floor(sx + 0.5))) reg_add_run(r, y, x, x);
            }
        reg_normalize(r);
    }
    return rs_out(dst, d);
}

/* one int in the buffer: 1 when both sets hold the same regions in the same order */
int mvpTestEqualRegion(MvpRegionStruct *region1, MvpRegionStruct *region2, int **isEqual, int *length)
{
    int i, eq;
    RSRC(a, region1);
    RSRC(b, region2);
    eq = a->n == b->n;
    for (i = 0; eq && i < a->n; i++) eq = reg_equal(&a->r[i], &b->r[i]);
    *isEqual = arr_new(1, sizeof(int));
    **isEqual = eq;
    *length = 1;
    return 0;
}

/* isInside: how many of the points lie in the set */
int mvpTestRegionPoint(MvpRegionStruct *src, const int *row, const int *column, int nPts, int *isInside)
{
    Region u = {0};
    int i, k = 0;
    RSRC(s, src);
    reg_union_set(s, &u);
    for (i = 0; i < nPts && row && column; i++) k += reg_contains(&u, row[i], column[i]);
    reg_clear(&u);
    *isInside = k;
    return 0;
}

int mvpRemoveRegionPoint(MvpRegionStruct *src, MvpRegionStruct *dst, short row, short column)
{
    RegionSet *d;
    Region pt = {0};
    int i;
    RSRC(s, src);
    reg_add_run(&pt, row, column, column);
    d = rs_new();
    for (i = 0; i < s->n; i++) reg_diff(&s->r[i], &pt, rs_add(d));
    reg_clear(&pt);
    return rs_out(dst, d);
}

/* indices (from 1) of the regions that hold the point */
int mvpGetRegionIndex(MvpRegionStruct *src, int row, int column, int **index, int *indexNum)
{
    int i, k = 0;
    RSRC(s, src);
    for (i = 0; i < s->n; i++) k += reg_contains(&s->r[i], row, column);
    *indexNum = k;
    if (k > 0) {
        *index = arr_new(k, sizeof(int));
        for (i = 0, k = 0; i < s->n; i++)
            if (reg_contains(&s->r[i], row, column)) (*index)[k++] = i + 1;
    }
    return 0;
}

/* 8-connected components of each region */
int mvpConnection(MvpRegionStruct *src, MvpRegionStruct *dst)
{
    RegionSet *d;
    int i;
    RSRC(s, src);
    d = rs_new();
    for (i = 0; i < s->n; i++) reg_components(&s->r[i], 1, d);
    return rs_out(dst, d);
}

int mvpFillUp(MvpRegionStruct *src, MvpRegionStruct *dst)
{
    RegionSet *d;
    int i;
    RSRC(s, src);
    d = rs_new();
    for (i = 0; i < s->n; i++) reg_fill_up(&s->r[i], rs_add(d));
    return rs_out(dst, d);
}

/* fills the holes (4-connected) of each region whose shape feature (ERegionType) lies in [min, max] */
int mvpFillUpShape(MvpRegionStruct *src, MvpRegionStruct *dst, int feature, double min, double max)
{
    RegionSet *d, *holes;
    Region fill = {0}, diff = {0};
    int i, j;
    RSRC(s, src);
    if (feature < 0 || feature >= F_COUNT) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Region *r = rs_add(d);
        reg_copy(r, &s->r[i]);
        reg_fill_up(r, &fill);
        reg_diff(&fill, r, &diff);
        holes = rs_new();
        reg_components(&diff, 0, holes);
        for (j = 0; j < holes->n; j++) {
            Feat f;
            double v;
            feat_init(&f, &holes->r[j]);
            v = feat_value(&f, feature);
            feat_free(&f);
            if (v >= min && v <= max) reg_union2(r, &holes->r[j], r);
        }
        rs_free(holes);
    }
    reg_clear(&fill);
    reg_clear(&diff);
    return rs_out(dst, d);
}

/* each region cut by a grid of width x height cells starting at its upper left corner */
int mvpPartitionRectangle(MvpRegionStruct *src, MvpRegionStruct *dst, double width, double height)
{
    RegionSet *d;
    Region cell = {0}, part = {0};
    int i;
    RSRC(s, src);
    if (width < 1 || height < 1) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        int r1, c1, r2, c2, gy, gx;
        reg_bbox(&s->r[i], &r1, &c1, &r2, &c2);
        for (gy = 0; r1 + (int)floor(gy * height) <= r2; gy++)
            for (gx = 0; c1 + (int)floor(gx * width) <= c2; gx++) {
                cell.n = 0;
                reg_rect(&cell, r1 + (int)floor(gy * height), c1 + (int)floor(gx * width),
                         r1 + (int)floor((gy + 1) * height) - 1, c1 + (int)floor((gx + 1) * width) - 1);
                reg_intersect(&s->r[i], &cell, &part);
                if (part.n > 0) reg_copy(rs_add(d), &part);
            }
    }
    reg_clear(&cell);
    reg_clear(&part);
    return rs_out(dst, d);
}

/* ---- sorting ---- */
typedef struct { int idx; double k1, k2; } SortKey;
static int sort_dir;

static int key_cmp(const void *a, const void *b)
{
    const SortKey *x = a, *y = b;
    if (x->k1 != y->k1) return (x->k1 < y->k1 ? -1 : 1) * sort_dir;
    if (x->k2 != y->k2) return (x->k2 < y->k2 ? -1 : 1) * sort_dir;
    return x->idx - y->idx;
}

/* sortMode ERegionSortType; order 1 ascending; rowOrCol 1: by column first */
int mvpSortRegion(MvpRegionStruct *src, MvpRegionStruct *dst, int sortMode, int order, int rowOrCol)
{
    RegionSet *d;
    SortKey *k;
    int i;
    RSRC(s, src);
    if (sortMode < SORT_CHARACTER || sortMode > SORT_LOWER_RIGHT) return RERR_VALUE;
    k = malloc(sizeof(SortKey) * (s->n > 0 ? s->n : 1));
    for (i = 0; i < s->n; i++) {
        const Region *r = &s->r[i];
        int r1, c1, r2, c2;
        double kr, kc;
        reg_bbox(r, &r1, &c1, &r2, &c2);
        switch (sortMode) {
        case SORT_FIRST_POINT: kr = r->n ? r->runs[0].row : 0; kc = r->n ? r->runs[0].c1 : 0; break;
        case SORT_LAST_POINT: kr = r->n ? r->runs[r->n - 1].row : 0; kc = r->n ? r->runs[r->n - 1].c2 : 0; break;
        case SORT_UPPER_RIGHT: kr = r1; kc = c2; break;
        case SORT_LOWER_LEFT: kr = r2; kc = c1; break;
        case SORT_LOWER_RIGHT: kr = r2; kc = c2; break;
        default: kr = r1; kc = c1; break;
        }
        k[i].idx = i;
        k[i].k1 = rowOrCol ? kc : kr;
        k[i].k2 = rowOrCol ? kr : kc;
    }
    if (sortMode == SORT_CHARACTER && s->n > 0) {
        /* lines of text: regions whose row ranges overlap share the line of the first of them */
        double line = 0, lineEnd = -1e300;
        int j;
        sort_dir = 1;
        for (i = 0; i < s->n; i++) {
            int r1, c1, r2, c2;
            reg_bbox(&s->r[i], &r1, &c1, &r2, &c2);
            k[i].k1 = r1;
            k[i].k2 = c1;
        }
        qsort(k, (size_t)s->n, sizeof(SortKey), key_cmp);
        for (j = 0; j < s->n; j++) {
            int r1, c1, r2, c2;
            reg_bbox(&s->r[k[j].idx], &r1, &c1, &r2, &c2);
            if (r1 > lineEnd) { line = r1; lineEnd = r2; }
            else if (r2 > lineEnd) lineEnd = r2;
            k[j].k1 = line;
        }
    }
    sort_dir = order ? 1 : -1;
    qsort(k, (size_t)s->n, sizeof(SortKey), key_cmp);
    d = rs_new();
    for (i = 0; i < s->n; i++) reg_copy(rs_add(d), &s->r[k[i].idx]);
    free(k);
    return rs_out(dst, d);
}
