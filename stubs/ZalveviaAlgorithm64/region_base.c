/* Plain stand-in of the native engine (ZalveviaAlgorithm64): region helpers shared by the region
   entry points (run algebra, morphology, components, contour, hull, polygon filling). */
#include "region.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

int rs_out(MvpRegionStruct *dst, RegionSet *s)
{
    if (!dst) {
        rs_free(s);
        return RERR_NULL;
    }
    rs_set(dst, s);
    return 0;
}

void *arr_new(int n, size_t elem)
{
    return n > 0 ? out_alloc((size_t)n * elem) : NULL;
}

/* ---- algebra ---- */
void reg_bbox(const Region *r, int *r1, int *c1, int *r2, int *c2)
{
    int i;
    if (r->n < 1) {
        *r1 = *c1 = 0;
        *r2 = *c2 = -1;
        return;
    }
    *r1 = r->runs[0].row;
    *r2 = r->runs[r->n - 1].row;
    *c1 = r->runs[0].c1;
    *c2 = r->runs[0].c2;
    for (i = 1; i < r->n; i++) {
        if (r->runs[i].c1 < *c1) *c1 = r->runs[i].c1;
        if (r->runs[i].c2 > *c2) *c2 = r->runs[i].c2;
    }
}

static void reg_append(Region *out, const Region *a)
{
    int i;
    for (i = 0; i < a->n; i++) reg_add_run(out, a->runs[i].row, a->runs[i].c1, a->runs[i].c2);
}

void reg_union_set(const RegionSet *s, Region *out)
{
    int i;
    out->n = 0;
    for (i = 0; i < s->n; i++) reg_append(out, &s->r[i]);
    reg_normalize(out);
}

void reg_union2(const Region *a, const Region *b, Region *out)
{
    Region t = {0};
    reg_append(&t, a);
    reg_append(&t, b);
    reg_normalize(&t);
    reg_clear(out);
    *out = t;
}

void reg_intersect(const Region *a, const Region *b, Region *out)
{
    Region t = {0};
    int i = 0, j = 0;
    while (i < a->n && j < b->n) {
        const Run *p = &a->runs[i], *q = &b->runs[j];
        if (p->row != q->row) {
            if (p->row < q->row) i++; else j++;
            continue;
        }
        {
            int lo = p->c1 > q->c1 ? p->c1 : q->c1, hi = p->c2 < q->c2 ? p->c2 : q->c2;
            if (lo <= hi) reg_add_run(&t, p->row, lo, hi);
            if (p->c2 < q->c2) i++; else j++;
        }
    }
    reg_clear(out);
    *out = t;
}

void reg_diff(const Region *a, const Region *b, Region *out)
{
    Region t = {0};
    int i, j = 0;
    for (i = 0; i < a->n; i++) {
        const Run *p = &a->runs[i];
        int cur = p->c1, k;
        while (j < b->n && (b->runs[j].row < p->row || (b->runs[j].row == p->row && b->runs[j].c2 < p->c1))) j++;
        for (k = j; k < b->n && b->runs[k].row == p->row && b->runs[k].c1 <= p->c2; k++) {
            if (b->runs[k].c1 > cur) reg_add_run(&t, p->row, cur, b->runs[k].c1 - 1);
            if (b->runs[k].c2 + 1 > cur) cur = b->runs[k].c2 + 1;
        }
        if (cur <= p->c2) reg_add_run(&t, p->row, cur, p->c2);
    }
    reg_clear(out);
    *out = t;
}

void reg_shift(const Region *a, int dr, int dc, Region *out)
{
    Region t = {0};
    int i;
    for (i = 0; i < a->n; i++) {
        int row = a->runs[i].row + dr, c1 = a->runs[i].c1 + dc, c2 = a->runs[i].c2 + dc;
        if (row < -32768 || row > 32767 || c2 < -32768 || c1 > 32767) continue;
        if (c1 < -32768) c1 = -32768;
        if (c2 > 32767) c2 = 32767;
        reg_add_run(&t, row, c1, c2);
    }
    reg_clear(out);
    *out = t;
}

int reg_equal(const Region *a, const Region *b)
{
    int i;
    if (a->n != b->n) return 0;
    for (i = 0; i < a->n; i++)
        if (a->runs[i].row != b->runs[i].row || a->runs[i].c1 != b->runs[i].c1 || a->runs[i].c2 != b->runs[i].c2) return 0;
    return 1;
}

int reg_contains(const Region *r, int row, int col)
{
    int lo = 0, hi = r->n - 1;
    while (lo <= hi) {   /* first run with (row, c2) >= (row, col) */
        int mid = (lo + hi) / 2;
        const Run *p = &r->runs[mid];
        if (p->row < row || (p->row == row && p->c2 < col)) lo = mid + 1; else hi = mid - 1;
    }
    return lo < r->n && r->runs[lo].row == row && r->runs[lo].c1 <= col && r->runs[lo].c2 >= col;
}

void reg_rect(Region *r, int r1, int c1, int r2, int c2)
{
    int y;
    if (r1 > r2) { int t = r1; r1 = r2; r2 = t; }
    if (c1 > c2) { int t = c1; c1 = c2; c2 = t; }
    for (y = r1; y <= r2; y++) reg_add_run(r, y, c1, c2);
}

/* ---- morphology: unions / intersections of row-shifted, horizontally grown or shrunk copies ---- */
static void grow_rows(const Region *a, int left, int right, int dilate, Region *out)
{
    int i;
    out->n = 0;
    for (i = 0; i < a->n; i++) {
        int c1 = a->runs[i].c1 + (dilate ? -left : left), c2 = a->runs[i].c2 + (dilate ? right : -right);
        reg_add_run(out, a->runs[i].row, c1, c2);
    }
    reg_normalize(out);
}

/* half widths hw[dy + top] for dy in -top..bottom; dilation unites, erosion intersects */
static void morph_rows(const Region *a, int top, int bottom, const int *lw, const int *rw, int dilate, Region *out)
{
    Region acc = {0}, g = {0}, s = {0};
    int dy, first = 1;
    for (dy = -top; dy <= bottom; dy++) {
        grow_rows(a, lw[dy + top], rw[dy + top], dilate, &g);
        reg_shift(&g, dilate ? dy : -dy, 0, &s);
        if (first) {
            reg_copy(&acc, &s);
            first = 0;
        } else if (dilate)
            reg_union2(&acc, &s, &acc);
        else
            reg_intersect(&acc, &s, &acc);
    }
    reg_clear(&g);
    reg_clear(&s);
    reg_clear(out);
    *out = acc;
}

void morph_rect(const Region *a, int w, int h, int dilate, Region *out)
{
    int top, bottom, left, right, i, *lw, *rw;
    if (w < 1) w = 1;
    if (h < 1) h = 1;
    left = (w - 1) / 2; right = w - 1 - left;
    top = (h - 1) / 2; bottom = h - 1 - top;
    lw = malloc(sizeof(int) * h);
    rw = malloc(sizeof(int) * h);
    for (i = 0; i < h; i++) { lw[i] = left; rw[i] = right; }
    morph_rows(a, top, bottom, lw, rw, dilate, out);
    free(lw);
    free(rw);
}

void morph_circle(const Region *a, double radius, int dilate, Region *out)
{
    int R, i, *hw;
    if (radius < 0) radius = 0;
    R = (int)floor(radius + 1e-9);
    hw = malloc(sizeof(int) * (2 * R + 1));
    for (i = -R; i <= R; i++) hw[i + R] = (int)floor(sqrt(radius * radius - (double)i * i) + 1e-9);
    morph_rows(a, R, R, hw, hw, dilate, out);
    free(hw);
}

/* ---- masks over the bounding box with a one pixel margin ---- */
typedef struct { int r0, c0, w, h; unsigned char *m; } Mask;

static void mask_make(const Region *a, Mask *k)
{
    int r1, c1, r2, c2, i;
    reg_bbox(a, &r1, &c1, &r2, &c2);
    k->r0 = r1 - 1;
    k->c0 = c1 - 1;
    k->w = c2 - c1 + 3;
    k->h = r2 - r1 + 3;
    k->m = calloc((size_t)k->w * k->h, 1);
    for (i = 0; i < a->n; i++)
        memset(k->m + (size_t)(a->runs[i].row - k->r0) * k->w + (a->runs[i].c1 - k->c0), 1,
               (size_t)(a->runs[i].c2 - a->runs[i].c1 + 1));
}

static void mask_region(const Mask *k, unsigned char v, Region *out)
{
    int y, x;
    out->n = 0;
    for (y = 0; y < k->h; y++)
        for (x = 0; x < k->w;) {
            int s;
            if (k->m[(size_t)y * k->w + x] != v) { x++; continue; }
            s = x;
            while (x < k->w && k->m[(size_t)y * k->w + x] == v) x++;
            reg_add_run(out, y + k->r0, s + k->c0, x - 1 + k->c0);
        }
}

void reg_fill_up(const Region *a, Region *out)
{
    Mask k;
    int *stack, sp = 0, i;
    if (a->n < 1) {
        out->n = 0;
        return;
    }
    mask_make(a, &k);
    /* flood the background (4-neighbourhood) from the margin; what it can't reach is inside */
    stack = malloc(sizeof(int) * ((size_t)k.w * k.h + 1));
    k.m[0] = 2;
    stack[sp++] = 0;
    while (sp) {
        int p = stack[--sp], y = p / k.w, x = p % k.w, d;
        static const int dy[4] = {-1, 1, 0, 0}, dx[4] = {0, 0, -1, 1};
        for (d = 0; d < 4; d++) {
            int ny = y + dy[d], nx = x + dx[d], q;
            if (ny < 0 || nx < 0 || ny >= k.h || nx >= k.w) continue;
            q = ny * k.w + nx;
            if (k.m[q] == 0) { k.m[q] = 2; stack[sp++] = q; }
        }
    }
    for (i = 0; i < k.w * k.h; i++) k.m[i] = k.m[i] != 2;
    mask_region(&k, 1, out);
    free(stack);
    free(k.m);
}

/* ---- connected components: union-find over runs ---- */
static int uf_find(int *p, int x)
{
    while (p[x] != x) x = p[x] = p[p[x]];
    return x;
}

void reg_components(const Region *a, int conn8, RegionSet *set)
{
    int *par, *map, i = 0, ps = 0, pe = 0, ext = conn8 ? 1 : 0;
    if (a->n < 1) return;
    par = malloc(sizeof(int) * a->n);
    map = malloc(sizeof(int) * a->n);
    for (i = 0; i < a->n; i++) par[i] = i;
    i = 0;
    while (i < a->n) {   /* one row at a time: [cs, i) this row, [ps, pe) the row before */
        int row = a->runs[i].row, cs = i, q, p;
        while (i < a->n && a->runs[i].row == row) i++;
        if (pe > ps && a->runs[ps].row == row - 1)
            for (q = cs; q < i; q++)
                for (p = ps; p < pe; p++)
                    if (a->runs[p].c1 <= a->runs[q].c2 + ext && a->runs[q].c1 <= a->runs[p].c2 + ext) {
                        int x = uf_find(par, q), y = uf_find(par, p);
                        if (x != y) par[x > y ? x : y] = x < y ? x : y;
                    }
        ps = cs;
        pe = i;
    }
    for (i = 0; i < a->n; i++) map[i] = -1;
    for (i = 0; i < a->n; i++) {
        int root = uf_find(par, i);
        if (map[root] < 0) {
            rs_add(set);
            map[root] = set->n - 1;
        }
        reg_add_run(&set->r[map[root]], a->runs[i].row, a->runs[i].c1, a->runs[i].c2);
    }
    free(par);
    free(map);
}

/* ---- contour: Moore-neighbour tracing of the outer boundary, starting at the first pixel ---- */
static const int DR[8] = {0, 1, 1, 1, 0, -1, -1, -1}, DC[8] = {1, 1, 0, -1, -1, -1, 0, 1};   /* clockwise from east */

static int dir_of(int dr, int dc)
{
    int d;
    for (d = 0; d < 8; d++)
        if (DR[d] == dr && DC[d] == dc) return d;
    return 4;
}

int reg_contour(const Region *a, Pt **pts)
{
    Mask k;
    int n = 0, cap = 64, limit, sy, sx, py, px, by, bx, p1y = 0, p1x = 0;
    Pt *p;
    *pts = NULL;
    if (a->n < 1) return 0;
    mask_make(a, &k);
    p = malloc(sizeof(Pt) * cap);
    sy = py = by = a->runs[0].row - k.r0;
    sx = px = a->runs[0].c1 - k.c0;
    bx = sx - 1;
    limit = 4 * (int)reg_area(a) + 8;
    for (;;) {
        int kd = dir_of(by - py, bx - px), i, qy = 0, qx = 0, found = 0;
        for (i = 1; i <= 8 && !found; i++) {
            int d = (kd + i) % 8, e = (kd + i - 1) % 8;
            qy = py + DR[d];
            qx = px + DC[d];
            if (k.m[(size_t)qy * k.w + qx]) {
                by = py + DR[e];
                bx = px + DC[e];
                found = 1;
            }
        }
        /* Jacob's stop: back at the start and about to take the first step again */
        if (found && n > 0 && py == sy && px == sx && qy == p1y && qx == p1x) break;
        if (n == cap) { cap *= 2; p = realloc(p, sizeof(Pt) * cap); }
        p[n].r = py + k.r0;
        p[n].c = px + k.c0;
        n++;
        if (!found || n >= limit) break;
        if (n == 1) { p1y = qy; p1x = qx; }
        py = qy;
        px = qx;
    }
    free(k.m);
    *pts = p;
    return n;
}

/* ---- convex hull of the run end points (monotone chain), clockwise in image coordinates ---- */
static int pt_cmp(const void *a, const void *b)
{
    const Pt *x = a, *y = b;
    if (x->r != y->r) return x->r < y->r ? -1 : 1;
    return (x->c > y->c) - (x->c < y->c);
}

static double cross(Pt o, Pt a, Pt b)
{
    return (a.r - o.r) * (b.c - o.c) - (a.c - o.c) * (b.r - o.r);
}

int reg_hull(const Region *a, Pt **pts)
{
    Pt *v, *h;
    int n = 0, i, k = 0, t;
    *pts = NULL;
    if (a->n < 1) return 0;
    v = malloc(sizeof(Pt) * 2 * a->n);
    for (i = 0; i < a->n; i++) {
        v[n].r = a->runs[i].row; v[n].c = a->runs[i].c1; n++;
        if (a->runs[i].c2 != a->runs[i].c1) { v[n].r = a->runs[i].row; v[n].c = a->runs[i].c2; n++; }
    }
    qsort(v, (size_t)n, sizeof(Pt), pt_cmp);
    if (n < 3) {
        *pts = v;
        return n;
    }
    h = malloc(sizeof(Pt) * 2 * n);
    for (i = 0; i < n; i++) {
        while (k >= 2 && cross(h[k - 2], h[k - 1], v[i]) <= 0) k--;
        h[k++] = v[i];
    }
    for (i = n - 2, t = k + 1; i >= 0; i--) {
        while (k >= t && cross(h[k - 2], h[k - 1], v[i]) <= 0) k--;
        h[k++] = v[i];
    }
    free(v);
    *pts = h;
    return k - 1;
}

/* ---- polygons and lines ---- */
void reg_line(Region *out, int r0, int c0, int r1, int c1)
{
    int dr = abs(r1 - r0), dc = abs(c1 - c0), sr = r0 < r1 ? 1 : -1, sc = c0 < c1 ? 1 : -1, err = dc - dr;
    for (;;) {
        int e2;
        reg_add_run(out, r0, c0, c0);
        if (r0 == r1 && c0 == c1) break;
        e2 = 2 * err;
        if (e2 > -dr) { err -= dr; c0 += sc; }
        if (e2 < dc) { err += dc; r0 += sr; }
    }
}

static int dbl_cmp(const void *a, const void *b)
{
    double x = *(const double *)a, y = *(const double *)b;
    return (x > y) - (x < y);
}

void reg_convex_fill(const Pt *p, int n, Region *out)
{
    double rmin, rmax;
    int i, y;
    out->n = 0;
    if (n < 1) return;
    rmin = rmax = p[0].r;
    for (i = 1; i < n; i++) {
        if (p[i].r < rmin) rmin = p[i].r;
        if (p[i].r > rmax) rmax = p[i].r;
    }
    for (y = (int)ceil(rmin - 1e-9); y <= (int)floor(rmax + 1e-9); y++) {
        double lo = 1e300, hi = -1e300;
        for (i = 0; i < n; i++) {
            Pt a = p[i], b = p[(i + 1) % n];
            double x0, x1;
            if (y < fmin(a.r, b.r) - 1e-9 || y > fmax(a.r, b.r) + 1e-9) continue;
            if (fabs(b.r - a.r) < 1e-12) { x0 = fmin(a.c, b.c); x1 = fmax(a.c, b.c); }
            else x0 = x1 = a.c + (y - a.r) * (b.c - a.c) / (b.r - a.r);
            if (x0 < lo) lo = x0;
            if (x1 > hi) hi = x1;
        }
        if (lo <= hi) reg_add_run(out, y, (int)ceil(lo - 1e-9), (int)floor(hi + 1e-9));
    }
    reg_normalize(out);
}

void reg_polygon_fill(const Pt *p, int n, Region *out)
{
    double rmin, rmax, *xs;
    int i, y;
    out->n = 0;
    if (n < 1) return;
    rmin = rmax = p[0].r;
    for (i = 1; i < n; i++) {
        if (p[i].r < rmin) rmin = p[i].r;
        if (p[i].r > rmax) rmax = p[i].r;
    }
    xs = malloc(sizeof(double) * (n + 1));
    for (y = (int)ceil(rmin - 1e-9); y <= (int)floor(rmax + 1e-9); y++) {
        int m = 0;
        for (i = 0; i < n; i++) {
            Pt a = p[i], b = p[(i + 1) % n];
            if ((a.r <= y && b.r > y) || (b.r <= y && a.r > y))
                xs[m++] = a.c + (y - a.r) * (b.c - a.c) / (b.r - a.r);
        }
        qsort(xs, (size_t)m, sizeof(double), dbl_cmp);
        for (i = 0; i + 1 < m; i += 2) reg_add_run(out, y, (int)ceil(xs[i] - 1e-9), (int)floor(xs[i + 1] + 1e-9));
    }
    free(xs);
    for (i = 0; i < n; i++)
        reg_line(out, (int)floor(p[i].r + 0.5), (int)floor(p[i].c + 0.5),
                 (int)floor(p[(i + 1) % n].r + 0.5), (int)floor(p[(i + 1) % n].c + 0.5));
    reg_normalize(out);
}
