/* Plain stand-in of the native engine (ZalveviaAlgorithm64): region sets (create, clear, count,
   copy, select, concat, read, write), generated regions, runs and points. */
#include "region.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

/* ---- plumbing ---- */
int mvpCreateEmptyRegion(MvpRegionStruct *reg)
{
    if (!reg) return RERR_NULL;
    reg->pRegions = NULL;   /* what the struct held is the caller's; an empty region is a new one */
    rs_set(reg, rs_new());
    return 0;
}

int mvpClearRegion(MvpRegionStruct *reg)
{
    if (!reg) return 0;
    rs_free(rs_get(reg));
    reg->pRegions = NULL;
    reg->nRegions = 0;
    return 0;
}

int mvpClearRegionTuple(void *buff)
{
    free(buff);
    return 0;
}

int mvpCountRegion(MvpRegionStruct *reg, int *number)
{
    RSRC(s, reg);
    if (number) *number = s->n;
    return 0;
}

int mvpGetHandleRegionsNumber(int *number)
{
    if (!number) return RERR_NULL;
    *number = rs_count();
    return 0;
}

int mvpCopyRegion(MvpRegionStruct *src, MvpRegionStruct *dst, int index, int numObj)
{
    RegionSet *d;
    int i;
    RSRC(s, src);
    if (numObj < 0) numObj = s->n - index + 1;   /* -1: to the end */
    if (numObj > 0 && (index < 1 || index + numObj - 1 > s->n)) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < numObj; i++) reg_copy(rs_add(d), &s->r[index - 1 + i]);
    return rs_out(dst, d);
}

int mvpSelectRegion(MvpRegionStruct *src, MvpRegionStruct *dst, const int *index, int indexNum)
{
    RegionSet *d;
    int i;
    RSRC(s, src);
    for (i = 0; i < indexNum; i++)
        if (!index || index[i] < 1 || index[i] > s->n) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < indexNum; i++) reg_copy(rs_add(d), &s->r[index[i] - 1]);
    return rs_out(dst, d);
}

int mvpConcatRegion(MvpRegionStruct *src1, MvpRegionStruct *src2, MvpRegionStruct *dst)
{
    RegionSet *d;
    int i;
    RSRC(a, src1);
    RSRC(b, src2);
    d = rs_copy(a);
    for (i = 0; i < b->n; i++) reg_copy(rs_add(d), &b->r[i]);
    return rs_out(dst, d);
}

/* file: "MVPREG1\n", int32 count, then per region int32 run count and int16 row, c1, c2 per run */
int mvpWriteRegion(MvpRegionStruct *src, const char *fileName)
{
    FILE *f;
    int i, j, ok;
    RSRC(s, src);
    if (!fileName || !(f = fopen(fileName, "wb"))) return RERR_IO;
    ok = fwrite("MVPREG1\n", 1, 8, f) == 8 && fwrite(&s->n, sizeof(int), 1, f) == 1;
    for (i = 0; ok && i < s->n; i++) {
        ok = fwrite(&s->r[i].n, sizeof(int), 1, f) == 1;
        for (j = 0; ok && j < s->r[i].n; j++) ok = fwrite(&s->r[i].runs[j], sizeof(Run), 1, f) == 1;
    }
    if (fclose(f) != 0) ok = 0;
    return ok ? 0 : RERR_IO;
}

int mvpReadRegion(MvpRegionStruct *dst, const char *fileName)
{
    FILE *f;
    char magic[8];
    int n, i, j, ok;
    RegionSet *d;
    if (!fileName || !(f = fopen(fileName, "rb"))) return RERR_IO;
    ok = fread(magic, 1, 8, f) == 8 && !memcmp(magic, "MVPREG1\n", 8) && fread(&n, sizeof(int), 1, f) == 1 && n >= 0;
    d = rs_new();
    for (i = 0; ok && i < n; i++) {
        Region *r = rs_add(d);
        int m;
        ok = fread(&m, sizeof(int), 1, f) == 1 && m >= 0;
        for (j = 0; ok && j < m; j++) {
            Run run;
            ok = fread(&run, sizeof(Run), 1, f) == 1;
            if (ok) reg_add_run(r, run.row, run.c1, run.c2);
        }
        reg_normalize(r);
    }
    fclose(f);
    if (!ok) {
        rs_free(d);
        return RERR_IO;
    }
    return rs_out(dst, d);
}

/* ---- runs and points ---- */
int mvpGenRegionRuns(MvpRegionStruct *dst, const short *row, const short *columnBegin, const short *columnEnd, int nRuns)
{
    RegionSet *d = rs_new();
    Region *r = rs_add(d);
    int i;
    for (i = 0; i < nRuns && row && columnBegin && columnEnd; i++) reg_add_run(r, row[i], columnBegin[i], columnEnd[i]);
    reg_normalize(r);
    return rs_out(dst, d);
}

/* the runs of all regions of src together */
int mvpGetRegionRuns(MvpRegionStruct *src, short **row, short **columnBegin, short **columnEnd, int *nRuns)
{
    Region u = {0};
    int i;
    RSRC(s, src);
    reg_union_set(s, &u);
    *nRuns = u.n;
    if (u.n > 0) {
        *row = arr_new(u.n, sizeof(short));
        *columnBegin = arr_new(u.n, sizeof(short));
        *columnEnd = arr_new(u.n, sizeof(short));
        for (i = 0; i < u.n; i++) {
            (*row)[i] = u.runs[i].row;
            (*columnBegin)[i] = u.runs[i].c1;
            (*columnEnd)[i] = u.runs[i].c2;
        }
    }
    reg_clear(&u);
    return 0;
}

int mvpGenRegionPoints(MvpRegionStruct *dst, const short *rows, const short *columns, int nPts)
{
    RegionSet *d = rs_new();
    Region *r = rs_add(d);
    int i;
    for (i = 0; i < nPts && rows && columns; i++) reg_add_run(r, rows[i], columns[i], columns[i]);
    reg_normalize(r);
    return rs_out(dst, d);
}

int mvpGetRegionPoints(MvpRegionStruct *src, short **rows, short **columns, int *nPts)
{
    Region u = {0};
    long n;
    int i, k = 0, c;
    RSRC(s, src);
    reg_union_set(s, &u);
    n = reg_area(&u);
    *nPts = (int)n;
    if (n > 0) {
        *rows = arr_new((int)n, sizeof(short));
        *columns = arr_new((int)n, sizeof(short));
        for (i = 0; i < u.n; i++)
            for (c = u.runs[i].c1; c <= u.runs[i].c2; c++, k++) {
                (*rows)[k] = u.runs[i].row;
                (*columns)[k] = (short)c;
            }
    }
    reg_clear(&u);
    return 0;
}

/* ---- generated shapes: one region per entry ---- */
int mvpGenRectangle1(MvpRegionStruct *dst, const int *row1, const int *column1, const int *row2, const int *column2, int nRects)
{
    RegionSet *d = rs_new();
    int i;
    for (i = 0; i < nRects && row1 && column1 && row2 && column2; i++) {
        Region *r = rs_add(d);
        reg_rect(r, row1[i], column1[i], row2[i], column2[i]);
    }
    return rs_out(dst, d);
}

/* pixels whose centre lies inside: |u| <= a, |v| <= b (rectangle) or (u/a)^2 + (v/b)^2 <= 1 (ellipse),
   u along phi (counter-clockwise from the column axis, rows pointing down), v across it */
void reg_rotated(Region *r, double row, double col, double phi, double a, double b, int ellipse)
{
    double cs = cos(phi), sn = sin(phi), ext;
    int y, x;
    if (a < 0) a = -a;
    if (b < 0) b = -b;
    ext = ellipse ? (a > b ? a : b) : sqrt(a * a + b * b);
    for (y = (int)floor(row - ext); y <= (int)ceil(row + ext); y++)
        for (x = (int)floor(col - ext); x <= (int)ceil(col + ext); x++) {
            double dr = y - row, dc = x - col, u = dc * cs - dr * sn, v = dc * sn + dr * cs;
            int in = ellipse ? (a > 0 && b > 0 ? (u / a) * (u / a) + (v / b) * (v / b) <= 1 + 1e-9 : fabs(u) <= a + 1e-9 && fabs(v) <= b + 1e-9)
                             : fabs(u) <= a + 1e-9 && fabs(v) <= b + 1e-9;
            if (in) reg_add_run(r, y, x, x);
        }
    reg_normalize(r);
}

int mvpGenRectangle2(MvpRegionStruct *dst, const double *row, const double *column, const double *phi,
                     const double *length1, const double *length2, int nRects)
{
    RegionSet *d = rs_new();
    int i;
    for (i = 0; i < nRects && row && column && phi && length1 && length2; i++)
        reg_rotated(rs_add(d), row[i], column[i], phi[i], length1[i], length2[i], 0);
    return rs_out(dst, d);
}

int mvpGenEllipse(MvpRegionStruct *dst, const double *row, const double *column, const double *phi,
                  const double *radius1, const double *radius2, int nEllipses)
{
    RegionSet *d = rs_new();
    int i;
    for (i = 0; i < nEllipses && row && column && phi && radius1 && radius2; i++)
        reg_rotated(rs_add(d), row[i], column[i], phi[i], radius1[i], radius2[i], 1);
    return rs_out(dst, d);
}

int mvpGenCircle(MvpRegionStruct *dst, const double *row, const double *column, const double *radius, int nCircles)
{
    RegionSet *d = rs_new();
    int i, y;
    for (i = 0; i < nCircles && row && column && radius; i++) {
        Region *r = rs_add(d);
        double R = fabs(radius[i]);
        for (y = (int)ceil(row[i] - R - 1e-9); y <= (int)floor(row[i] + R + 1e-9); y++) {
            double dr = y - row[i], hw = R * R - dr * dr;
            if (hw < 0) continue;
            hw = sqrt(hw);
            reg_add_run(r, y, (int)ceil(column[i] - hw - 1e-9), (int)floor(column[i] + hw + 1e-9));
        }
    }
    return rs_out(dst, d);
}

int mvpGenRegionLine(MvpRegionStruct *dst, const int *beginRow, const int *beginCol, const int *endRow, const int *endCol, int nLines)
{
    RegionSet *d = rs_new();
    int i;
    for (i = 0; i < nLines && beginRow && beginCol && endRow && endCol; i++) {
        Region *r = rs_add(d);
        reg_line(r, beginRow[i], beginCol[i], endRow[i], endCol[i]);
        reg_normalize(r);
    }
    return rs_out(dst, d);
}

/* the polygon's outline: lines between consecutive points, as given */
int mvpGenRegionPolygon(MvpRegionStruct *dst, const int *rows, const int *columns, int nPts)
{
    RegionSet *d = rs_new();
    Region *r = rs_add(d);
    int i;
    for (i = 0; i < nPts && rows && columns; i++)
        if (i == 0) reg_add_run(r, rows[0], columns[0], columns[0]);
        else reg_line(r, rows[i - 1], columns[i - 1], rows[i], columns[i]);
    reg_normalize(r);
    return rs_out(dst, d);
}

int mvpGenRegionPolygonFilled(MvpRegionStruct *dst, const float *rows, const float *columns, int nPts)
{
    RegionSet *d = rs_new();
    Pt *p = malloc(sizeof(Pt) * (nPts > 0 ? nPts : 1));
    int i;
    for (i = 0; i < nPts && rows && columns; i++) {
        p[i].r = rows[i];
        p[i].c = columns[i];
    }
    reg_polygon_fill(p, rows && columns ? nPts : 0, rs_add(d));
    free(p);
    return rs_out(dst, d);
}

/* lines every rowSteps rows and columnSteps columns over width x height, or their crossings */
int mvpGenGridRegion(MvpRegionStruct *dst, float rowSteps, float columnSteps, int type, int width, int height)
{
    RegionSet *d;
    Region *r;
    int y, x, i;
    if (rowSteps <= 0 || columnSteps <= 0 || width < 1 || height < 1) return RERR_VALUE;
    d = rs_new();
    r = rs_add(d);
    for (y = 0; y < height; y++) {
        int onRow = 0;
        for (i = 0; !onRow; i++) {
            int gy = (int)floor(i * rowSteps + 0.5);
            if (gy > y) break;
            if (gy == y) onRow = 1;
        }
        if (type == GRID_LINES && onRow) {
            reg_add_run(r, y, 0, width - 1);
            continue;
        }
        for (i = 0; (x = (int)floor(i * columnSteps + 0.5)) < width; i++)
            if (type == GRID_LINES || onRow) reg_add_run(r, y, x, x);
    }
    reg_normalize(r);
    return rs_out(dst, d);
}
