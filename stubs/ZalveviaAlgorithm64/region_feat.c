/* Plain stand-in of the native engine (ZalveviaAlgorithm64): shape features of regions (one value
   per region), shape selection, contours, polygons, hulls, shape transformations and distances. */
#include "region.h"
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

enum { H_BASIC = 1, H_CONT = 2, H_HULL = 4, H_INNER = 8, H_TOPO = 16 };

void feat_init(Feat *f, const Region *r)
{
    memset(f, 0, sizeof(*f));
    f->r = r;
}

void feat_free(Feat *f) { (void)f; }

/* area, centre, box, central moments up to the third order */
static void need_basic(Feat *f)
{
    const Region *r = f->r;
    int i, c, p, q;
    if (f->have & H_BASIC) return;
    f->have |= H_BASIC;
    f->area = (double)reg_area(r);
    reg_center(r, &f->row, &f->col);
    reg_bbox(r, &f->r1, &f->c1, &f->r2, &f->c2);
    for (i = 0; i < r->n; i++) {
        double dr = r->runs[i].row - f->row, pr[4] = {1, dr, dr * dr, dr * dr * dr};
        for (c = r->runs[i].c1; c <= r->runs[i].c2; c++) {
            double dc = c - f->col, pc[4] = {1, dc, dc * dc, dc * dc * dc};
            for (p = 0; p < 4; p++)
                for (q = 0; p + q < 4; q++) f->mu[p][q] += pr[p] * pc[q];
        }
    }
}

/* contour length and the distances of the contour from the centre */
static void need_cont(Feat *f)
{
    Pt *pts;
    int n, i;
    double s = 0, s2 = 0;
    if (f->have & H_CONT) return;
    f->have |= H_CONT;
    need_basic(f);
    n = reg_contour(f->r, &pts);
    for (i = 0; i < n && n > 1; i++) {
        Pt a = pts[i], b = pts[(i + 1) % n];
        f->contlen += (a.r != b.r && a.c != b.c) ? sqrt(2.0) : 1.0;
    }
    for (i = 0; i < n; i++) {
        double d = hypot(pts[i].r - f->row, pts[i].c - f->col);
        s += d;
        s2 += d * d;
    }
    if (n > 0) {
        f->dist_mean = s / n;
        f->dist_dev = sqrt(fmax(0, s2 / n - f->dist_mean * f->dist_mean));
    }
    free(pts);
}

static double norm_half(double phi)   /* to (-pi/2, pi/2] */
{
    while (phi <= -M_PI / 2 + 1e-12) phi += M_PI;
    while (phi > M_PI / 2 + 1e-12) phi -= M_PI;
    return phi + 0.0;
}

static int outside(Pt p, double cr, double cc, double rad) { return hypot(p.r - cr, p.c - cc) > rad + 1e-7; }

/* smallest rectangle (rotating over the hull edges), smallest circle, hull area, diameter */
static void need_hull(Feat *f)
{
    Pt *h;
    int n, i, j, k;
    double best = 1e300;
    if (f->have & H_HULL) return;
    f->have |= H_HULL;
    need_basic(f);
    n = reg_hull(f->r, &h);
    if (n < 1) { free(h); return; }
    f->rect2[0] = h[0].r;
    f->rect2[1] = h[0].c;
    for (i = 0; i < n && n > 1; i++) {
        Pt a = h[i], b = h[(i + 1) % n];
        double ur = b.r - a.r, uc = b.c - a.c, len = hypot(ur, uc), amin = 1e300, amax = -1e300, bmin = 1e300, bmax = -1e300, la, lb;
        if (len < 1e-12) continue;
        ur /= len; uc /= len;
        for (j = 0; j < n; j++) {
            double pa = h[j].r * ur + h[j].c * uc, pb = -h[j].r * uc + h[j].c * ur;
            if (pa < amin) amin = pa;
            if (pa > amax) amax = pa;
            if (pb < bmin) bmin = pb;
            if (pb > bmax) bmax = pb;
        }
        if ((amax - amin) * (bmax - bmin) >= best - 1e-9) continue;
        best = (amax - amin) * (bmax - bmin);
        la = (amax - amin) / 2;
        lb = (bmax - bmin) / 2;
        f->rect2[0] = ur * (amin + amax) / 2 - uc * (bmin + bmax) / 2;
        f->rect2[1] = uc * (amin + amax) / 2 + ur * (bmin + bmax) / 2;
        {
            double pu = norm_half(atan2(-ur, uc)), pv = norm_half(atan2(-uc, -ur));   /* u, and v = (-uc, ur) */
            if (fabs(la - lb) < 1e-9) f->rect2[2] = fabs(pu) <= fabs(pv) ? pu : pv;
            else f->rect2[2] = la > lb ? pu : pv;
        }
        f->rect2[3] = la > lb ? la : lb;
        f->rect2[4] = la > lb ? lb : la;
    }
    /* smallest enclosing circle of the hull points */
    {
        double cr = h[0].r, cc = h[0].c, rad = 0;
        for (i = 1; i < n; i++) {
            if (!outside(h[i], cr, cc, rad)) continue;
            cr = h[i].r; cc = h[i].c; rad = 0;
            for (j = 0; j < i; j++) {
                if (!outside(h[j], cr, cc, rad)) continue;
                cr = (h[i].r + h[j].r) / 2; cc = (h[i].c + h[j].c) / 2;
                rad = hypot(h[i].r - cr, h[i].c - cc);
                for (k = 0; k < j; k++) {
                    Pt a = h[i], b = h[j], c = h[k];
                    double d = 2 * (a.r * (b.c - c.c) + b.r * (c.c - a.c) + c.r * (a.c - b.c));
                    if (!outside(h[k], cr, cc, rad) || fabs(d) < 1e-12) continue;
                    cr = ((a.r * a.r + a.c * a.c) * (b.c - c.c) + (b.r * b.r + b.c * b.c) * (c.c - a.c) + (c.r * c.r + c.c * c.c) * (a.c - b.c)) / d;
                    cc = ((a.r * a.r + a.c * a.c) * (c.r - b.r) + (b.r * b.r + b.c * b.c) * (a.r - c.r) + (c.r * c.r + c.c * c.c) * (b.r - a.r)) / d;
                    rad = hypot(a.r - cr, a.c - cc);
                }
            }
        }
        f->circle[0] = cr; f->circle[1] = cc; f->circle[2] = rad;
    }
    /* diameter: the farthest pair of hull points */
    for (i = 0, best = -1; i < n; i++)
        for (j = i; j < n; j++) {
            double d = hypot(h[i].r - h[j].r, h[i].c - h[j].c);
            if (d > best) {
                best = d;
                f->diameter[0] = h[i].r; f->diameter[1] = h[i].c;
                f->diameter[2] = h[j].r; f->diameter[3] = h[j].c; f->diameter[4] = d;
            }
        }
    /* pixels of the filled hull */
    if (n >= 3) {
        Region hr = {0};
        reg_convex_fill(h, n, &hr);
        f->hull_area = (double)reg_area(&hr);
        reg_clear(&hr);
    } else
        f->hull_area = f->area;
    free(h);
}

/* squared Euclidean distance transform along one line (Felzenszwalb-Huttenlocher) */
static void edt1(const double *g, double *d, int n, int *v, double *z)
{
    int k = 0, q;
    v[0] = 0; z[0] = -1e300; z[1] = 1e300;
    for (q = 1; q < n; q++) {
        double s = ((g[q] + (double)q * q) - (g[v[k]] + (double)v[k] * v[k])) / (2.0 * q - 2.0 * v[k]);
        while (s <= z[k]) {
            k--;
            s = ((g[q] + (double)q * q) - (g[v[k]] + (double)v[k] * v[k])) / (2.0 * q - 2.0 * v[k]);
        }
        k++; v[k] = q; z[k] = s; z[k + 1] = 1e300;
    }
    for (q = 0, k = 0; q < n; q++) {
        while (z[k + 1] < q) k++;
        d[q] = (double)(q - v[k]) * (q - v[k]) + g[v[k]];
    }
}

/* inner circle (distance transform) and largest axis-parallel inner rectangle */
static void need_inner(Feat *f)
{
    const Region *r = f->r;
    int r1, c1, r2, c2, w, h, i, y, x, *v, *hgt, *st, n;
    unsigned char *bits;
    double *g, *d, *z, *col, best = 0;
    long bestA = 0;
    if (f->have & H_INNER) return;
    f->have |= H_INNER;
    need_basic(f);
    if (r->n < 1) return;
    reg_bbox(r, &r1, &c1, &r2, &c2);
    w = c2 - c1 + 3; h = r2 - r1 + 3;
    n = w > h ? w : h;
    g = malloc(sizeof(double) * (size_t)w * h);
    d = malloc(sizeof(double) * (n + 1));
    col = calloc((size_t)n + 1, sizeof(double));
    z = malloc(sizeof(double) * (n + 2));
    v = malloc(sizeof(int) * (n + 1));
    for (i = 0; i < w * h; i++) g[i] = 0;
    for (i = 0; i < r->n; i++)
        for (x = r->runs[i].c1; x <= r->runs[i].c2; x++) g[(size_t)(r->runs[i].row - r1 + 1) * w + (x - c1 + 1)] = 1e18;
    for (x = 0; x < w; x++) {
        for (y = 0; y < h; y++) col[y] = g[(size_t)y * w + x];
        edt1(col, d, h, v, z);
        for (y = 0; y < h; y++) g[(size_t)y * w + x] = d[y];
    }
    for (y = 0; y < h; y++) {
        edt1(g + (size_t)y * w, d, w, v, z);
        for (x = 0; x < w; x++) {
            if (d[x] > best) {
                best = d[x];
                f->inner[0] = y - 1 + r1;
                f->inner[1] = x - 1 + c1;
            }
        }
    }
    f->inner[2] = best > 1 ? sqrt(best - 1) : 0;
    /* largest rectangle of ones: column heights row by row, then the largest rectangle under them */
    w -= 2; h -= 2;
    hgt = calloc((size_t)w + 1, sizeof(int));
    st = malloc(sizeof(int) * ((size_t)w + 2));
    bits = malloc((size_t)w + 1);
    for (y = 0, i = 0; y < h; y++) {
        int sp = 0;
        memset(bits, 0, (size_t)w);
        while (i < r->n && r->runs[i].row < y + r1) i++;
        for (; i < r->n && r->runs[i].row == y + r1; i++) memset(bits + r->runs[i].c1 - c1, 1, (size_t)(r->runs[i].c2 - r->runs[i].c1 + 1));
        for (x = 0; x < w; x++) hgt[x] = bits[x] ? hgt[x] + 1 : 0;
        for (x = 0; x <= w; x++) {
            int cur = x < w ? hgt[x] : 0;
            while (sp > 0 && hgt[st[sp - 1]] >= cur) {
                int top = st[--sp], left = sp > 0 ? st[sp - 1] + 1 : 0;
                long a = (long)hgt[top] * (x - left);
                if (a > bestA) {
                    bestA = a;
                    f->inner_rect[0] = y - hgt[top] + 1 + r1;
                    f->inner_rect[1] = left + c1;
                    f->inner_rect[2] = y + r1;
                    f->inner_rect[3] = x - 1 + c1;
                }
            }
            st[sp++] = x;
        }
    }
    free(hgt); free(st); free(bits);
    free(g); free(d); free(col); free(z); free(v);
}

static void need_topo(Feat *f)
{
    RegionSet *c;
    Region fill = {0}, holes = {0};
    if (f->have & H_TOPO) return;
    f->have |= H_TOPO;
    c = rs_new();
    reg_components(f->r, 1, c);
    f->connect = c->n;
    rs_free(c);
    reg_fill_up(f->r, &fill);
    reg_diff(&fill, f->r, &holes);
    f->area_holes = (double)reg_area(&holes);
    c = rs_new();
    reg_components(&holes, 0, c);
    f->holes = c->n;
    rs_free(c);
    reg_clear(&fill);
    reg_clear(&holes);
}

/* ---- feature values ---- */
void feat_elliptic(Feat *f, double *ra, double *rb, double *phi)
{
    double m20, m02, m11, root;
    need_basic(f);
    if (f->area <= 0) { *ra = *rb = *phi = 0; return; }
    m20 = f->mu[2][0] / f->area; m02 = f->mu[0][2] / f->area; m11 = f->mu[1][1] / f->area;
    root = sqrt((m20 - m02) * (m20 - m02) + 4 * m11 * m11);
    *ra = sqrt(fmax(0, 2 * (m20 + m02 + root)));
    *rb = sqrt(fmax(0, 2 * (m20 + m02 - root)));
    *phi = norm_half(-0.5 * atan2(2 * m11, m02 - m20));
}

/* like the elliptic phi, but pointing (-pi, pi] towards the pixels farthest from the centre */
static double orientation(Feat *f)
{
    double ra, rb, phi, best = -1, proj = 0;
    int i, e;
    feat_elliptic(f, &ra, &rb, &phi);
    for (i = 0; i < f->r->n; i++)
        for (e = 0; e < 2; e++) {
            double c = e ? f->r->runs[i].c2 : f->r->runs[i].c1, dr = f->r->runs[i].row - f->row, dc = c - f->col, d = dr * dr + dc * dc;
            if (d > best + 1e-6) { best = d; proj = 0; }
            if (d > best - 1e-6) proj += dc * cos(phi) - dr * sin(phi);
        }
    if (proj < -1e-6) phi += phi > 0 ? -M_PI : M_PI;
    return phi + 0.0;
}

double feat_value(Feat *f, int feature)
{
    double A, e[3], m20, m02, m11, n20, n02, n11, n30, n21, n12, n03;
    double u20, u02, u11, u30, u21, u12, u03;
    need_basic(f);
    A = f->area;
    if (A <= 0) return 0;
    u20 = f->mu[2][0]; u02 = f->mu[0][2]; u11 = f->mu[1][1];
    u30 = f->mu[3][0]; u21 = f->mu[2][1]; u12 = f->mu[1][2]; u03 = f->mu[0][3];
    m20 = u20 / A; m02 = u02 / A; m11 = u11 / A;
    n20 = u20 / (A * A); n02 = u02 / (A * A); n11 = u11 / (A * A);
    n30 = u30 / pow(A, 2.5); n21 = u21 / pow(A, 2.5); n12 = u12 / pow(A, 2.5); n03 = u03 / pow(A, 2.5);
    switch (feature) {
    case F_AREA: return A;
    case F_ROW: return f->row;
    case F_COLUMN: return f->col;
    case F_WIDTH: return f->c2 - f->c1 + 1;
    case F_HEIGHT: return f->r2 - f->r1 + 1;
    case F_RATIO: return (double)(f->r2 - f->r1 + 1) / (f->c2 - f->c1 + 1);
    case F_ROW1: return f->r1;
    case F_COLUMN1: return f->c1;
    case F_ROW2: return f->r2;
    case F_COLUMN2: return f->c2;
    case F_CIRCULARITY: {
        double best = 0;
        int i, k;
        for (i = 0; i < f->r->n; i++)
            for (k = 0; k < 2; k++) {
                double dc = (k ? f->r->runs[i].c2 : f->r->runs[i].c1) - f->col, dr = f->r->runs[i].row - f->row;
                if (dr * dr + dc * dc > best) best = dr * dr + dc * dc;
            }
        return best > 0 ? fmin(1, A / (M_PI * best)) : 1;
    }
    case F_COMPACTNESS: need_cont(f); return f->contlen * f->contlen / (4 * M_PI * A);
    case F_CONTLENGTH: need_cont(f); return f->contlen;
    case F_CONVEXITY: need_hull(f); return f->hull_area > 0 ? A / f->hull_area : 0;
    case F_RECTANGULARITY: {
        /* against the rectangle with the region's centre, orientation and second moments */
        double ra, rb, phi, la, lb, ia, ib, root = sqrt((m20 - m02) * (m20 - m02) + 4 * m11 * m11);
        Region diff1 = {0}, diff2 = {0};
        Region rect = {0};
        long bad;
        feat_elliptic(f, &ra, &rb, &phi);
        ia = (m20 + m02 + root) / 2; ib = (m20 + m02 - root) / 2;
        la = sqrt(12 * (ia + 1.0 / 12)) / 2 - 0.5; lb = sqrt(12 * (fmax(0, ib) + 1.0 / 12)) / 2 - 0.5;
        reg_rotated(&rect, f->row, f->col, phi, la, lb, 0);
        reg_diff(f->r, &rect, &diff1);
        reg_diff(&rect, f->r, &diff2);
        bad = reg_area(&diff1) + reg_area(&diff2);
        reg_clear(&rect);
        reg_clear(&diff1);
        reg_clear(&diff2);
        return fmax(0, 1 - bad / A);
    }
    case F_RA: case F_RB: case F_PHI:
        feat_elliptic(f, &e[0], &e[1], &e[2]);
        return e[feature - F_RA];
    case F_ANISOMETRY: feat_elliptic(f, &e[0], &e[1], &e[2]); return e[1] > 0 ? e[0] / e[1] : 0;
    case F_BULKINESS: feat_elliptic(f, &e[0], &e[1], &e[2]); return M_PI * e[0] * e[1] / A;
    case F_STRUCT_FACTOR: feat_elliptic(f, &e[0], &e[1], &e[2]); return e[1] > 0 ? (e[0] / e[1]) * (M_PI * e[0] * e[1] / A) - 1 : 0;
    case F_OUTER_RADIUS: need_hull(f); return f->circle[2];
    case F_INNER_RADIUS: need_inner(f); return f->inner[2];
    case F_INNER_WIDTH: need_inner(f); return f->inner_rect[3] - f->inner_rect[1] + 1;
    case F_INNER_HEIGHT: need_inner(f); return f->inner_rect[2] - f->inner_rect[0] + 1;
    case F_DIST_MEAN: need_cont(f); return f->dist_mean;
    case F_DIST_DEVIATION: need_cont(f); return f->dist_dev;
    case F_ROUNDNESS: need_cont(f); return f->dist_mean > 0 ? 1 - f->dist_dev / f->dist_mean : 0;
    case F_NUM_SIDES: need_cont(f); return f->dist_dev > 0 ? 1.4111 * pow(f->dist_mean / f->dist_dev, 0.4724) : 0;
    case F_CONNECT_NUM: need_topo(f); return f->connect;
    case F_HOLES_NUM: need_topo(f); return f->holes;
    case F_AREA_HOLES: need_topo(f); return f->area_holes;
    case F_MAX_DIAMETER: need_hull(f); return f->diameter[4];
    case F_ORIENTATION: return orientation(f);
    case F_EULER_NUMBER: need_topo(f); return f->connect - f->holes;
    case F_RECT2_PHI: need_hull(f); return f->rect2[2];
    case F_RECT2_LEN1: need_hull(f); return f->rect2[3];
    case F_RECT2_LEN2: need_hull(f); return f->rect2[4];
    case F_M11: return m11;
    case F_M20: return m20;
    case F_M02: return m02;
    case F_IA: case F_IB: {
        double root = sqrt((m20 - m02) * (m20 - m02) + 4 * m11 * m11);
        return feature == F_IA ? (m20 + m02 + root) / 2 : (m20 + m02 - root) / 2;
    }
    case F_M11_INVAR: return n11;
    case F_M20_INVAR: return n20;
    case F_M02_INVAR: return n02;
    case F_PHI1: return n20 + n02;
    case F_PHI2: return (n20 - n02) * (n20 - n02) + 4 * n11 * n11;
    case F_M21: return u21 / A;
    case F_M12: return u12 / A;
    case F_M03: return u03 / A;
    case F_M30: return u30 / A;
    case F_M21_INVAR: return n21;
    case F_M12_INVAR: return n12;
    case F_M03_INVAR: return n03;
    case F_M30_INVAR: return n30;
    /* affine moment invariants (Flusser, Suk) */
    case F_I1: return (u20 * u02 - u11 * u11) / pow(A, 4);
    case F_I2: return (u30 * u30 * u03 * u03 - 6 * u30 * u21 * u12 * u03 + 4 * u30 * u12 * u12 * u12
                       + 4 * u21 * u21 * u21 * u03 - 3 * u21 * u21 * u12 * u12) / pow(A, 10);
    case F_I3: return (u20 * (u21 * u03 - u12 * u12) - u11 * (u30 * u03 - u21 * u12) + u02 * (u30 * u12 - u21 * u21)) / pow(A, 7);
    case F_I4: return (u20 * u20 * u20 * u03 * u03 - 6 * u20 * u20 * u11 * u12 * u03 - 6 * u20 * u20 * u02 * u21 * u03
                       + 9 * u20 * u20 * u02 * u12 * u12 + 12 * u20 * u11 * u11 * u21 * u03 + 6 * u20 * u11 * u02 * u30 * u03
                       - 18 * u20 * u11 * u02 * u21 * u12 - 8 * u11 * u11 * u11 * u30 * u03 - 6 * u20 * u02 * u02 * u30 * u12
                       + 9 * u20 * u02 * u02 * u21 * u21 + 12 * u11 * u11 * u02 * u30 * u12 - 6 * u11 * u02 * u02 * u30 * u21
                       + u02 * u02 * u02 * u30 * u30) / pow(A, 11);
    /* Hu's invariants */
    case F_PSI1: return n20 + n02;
    case F_PSI2: return (n20 - n02) * (n20 - n02) + 4 * n11 * n11;
    case F_PSI3: return (n30 - 3 * n12) * (n30 - 3 * n12) + (3 * n21 - n03) * (3 * n21 - n03);
    case F_PSI4: return (n30 + n12) * (n30 + n12) + (n21 + n03) * (n21 + n03);
    }
    return 0;
}

/* ---- entry points with one value per region: types 'i' int32, 'u' uint32, 'f' float, 'd' double ---- */
static void put(void *arr, char type, int i, double v)
{
    switch (type) {
    case 'i': ((int *)arr)[i] = (int)floor(v + 0.5); break;
    case 'u': ((unsigned *)arr)[i] = (unsigned)(v > 0 ? floor(v + 0.5) : 0); break;
    case 'f': ((float *)arr)[i] = (float)v; break;
    default: ((double *)arr)[i] = v; break;
    }
}

static size_t type_size(char t) { return t == 'd' ? sizeof(double) : t == 'f' ? sizeof(float) : sizeof(int); }

/* k outputs: features feats[j] of type types[j] into the j-th void** of the variable part */
static int feat_out(MvpRegionStruct *src, int *nRegs, int k, const int *feats, const char *types, ...)
{
    va_list ap;
    void *arr[16];
    int i, j;
    RSRC(s, src);
    if (!nRegs) return RERR_NULL;
    *nRegs = s->n;
    for (j = 0; j < k; j++) arr[j] = arr_new(s->n, type_size(types[j]));
    for (i = 0; i < s->n; i++) {
        Feat f;
        feat_init(&f, &s->r[i]);
        for (j = 0; j < k; j++) put(arr[j], types[j], i, feat_value(&f, feats[j]));
        feat_free(&f);
    }
    va_start(ap, types);
    for (j = 0; j < k; j++) {
        void **o = va_arg(ap, void **);
        if (s->n > 0) {
            if (o) *o = arr[j];
            else free(arr[j]);
        }
    }
    va_end(ap);
    return 0;
}

#define FEATS(...) (const int[]){__VA_ARGS__}

int mvpAreaCenter(MvpRegionStruct *src, int **area, double **row, double **column, int *nRegs)
{ return feat_out(src, nRegs, 3, FEATS(F_AREA, F_ROW, F_COLUMN), "idd", area, row, column); }
int mvpSmallestRectangle1(MvpRegionStruct *src, int **row1, int **column1, int **row2, int **column2, int *nRegs)
{ return feat_out(src, nRegs, 4, FEATS(F_ROW1, F_COLUMN1, F_ROW2, F_COLUMN2), "iiii", row1, column1, row2, column2); }
int mvpCircularity(MvpRegionStruct *src, float **v, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_CIRCULARITY), "f", v); }
int mvpCompactness(MvpRegionStruct *src, float **v, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_COMPACTNESS), "f", v); }
int mvpConvexity(MvpRegionStruct *src, float **v, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_CONVEXITY), "f", v); }
int mvpContlength(MvpRegionStruct *src, float **v, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_CONTLENGTH), "f", v); }
int mvpRectangularity(MvpRegionStruct *src, float **v, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_RECTANGULARITY), "f", v); }
int mvpMomentsRegion2nd(MvpRegionStruct *src, double **m11, double **m20, double **m02, double **ia, double **ib, int *nRegs)
{ return feat_out(src, nRegs, 5, FEATS(F_M11, F_M20, F_M02, F_IA, F_IB), "ddddd", m11, m20, m02, ia, ib); }
int mvpMomentsRegion2ndInvar(MvpRegionStruct *src, double **m11, double **m20, double **m02, int *nRegs)
{ return feat_out(src, nRegs, 3, FEATS(F_M11_INVAR, F_M20_INVAR, F_M02_INVAR), "ddd", m11, m20, m02); }
int mvpMomentsRegion2ndRelInvar(MvpRegionStruct *src, double **phi1, double **phi2, int *nRegs)
{ return feat_out(src, nRegs, 2, FEATS(F_PHI1, F_PHI2), "dd", phi1, phi2); }
int mvpMomentsRegion3rd(MvpRegionStruct *src, double **m21, double **m12, double **m03, double **m30, int *nRegs)
{ return feat_out(src, nRegs, 4, FEATS(F_M21, F_M12, F_M03, F_M30), "dddd", m21, m12, m03, m30); }
int mvpMomentsRegion3rdInvar(MvpRegionStruct *src, double **m21, double **m12, double **m03, double **m30, int *nRegs)
{ return feat_out(src, nRegs, 4, FEATS(F_M21_INVAR, F_M12_INVAR, F_M03_INVAR, F_M30_INVAR), "dddd", m21, m12, m03, m30); }
int mvpMomentsRegionCentral(MvpRegionStruct *src, double **i1, double **i2, double **i3, double **i4, int *nRegs)
{ return feat_out(src, nRegs, 4, FEATS(F_I1, F_I2, F_I3, F_I4), "dddd", i1, i2, i3, i4); }
int mvpMomentsRegionCentralInvar(MvpRegionStruct *src, double **p1, double **p2, double **p3, double **p4, int *nRegs)
{ return feat_out(src, nRegs, 4, FEATS(F_PSI1, F_PSI2, F_PSI3, F_PSI4), "dddd", p1, p2, p3, p4); }
int mvpHeightWidthRatio(MvpRegionStruct *src, int **height, int **width, double **ratio, int *nRegs)
{ return feat_out(src, nRegs, 3, FEATS(F_HEIGHT, F_WIDTH, F_RATIO), "iid", height, width, ratio); }
int mvpEllipticAxis(MvpRegionStruct *src, double **ra, double **rb, double **phi, int *nRegs)
{ return feat_out(src, nRegs, 3, FEATS(F_RA, F_RB, F_PHI), "ddd", ra, rb, phi); }
int mvpEccentricity(MvpRegionStruct *src, double **anisometry, double **bulkiness, double **structureFactor, int *nRegs)
{ return feat_out(src, nRegs, 3, FEATS(F_ANISOMETRY, F_BULKINESS, F_STRUCT_FACTOR), "ddd", anisometry, bulkiness, structureFactor); }
int mvpOrientationRegion(MvpRegionStruct *src, double **phi, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_ORIENTATION), "d", phi); }
int mvpRoundness(MvpRegionStruct *src, double **distance, double **sigma, double **roundness, double **sides, int *nRegs)
{ return feat_out(src, nRegs, 4, FEATS(F_DIST_MEAN, F_DIST_DEVIATION, F_ROUNDNESS, F_NUM_SIDES), "dddd", distance, sigma, roundness, sides); }
int mvpConnectAndHoles(MvpRegionStruct *src, int **numConnected, int **numHoles, int *nRegs)
{ return feat_out(src, nRegs, 2, FEATS(F_CONNECT_NUM, F_HOLES_NUM), "ii", numConnected, numHoles); }
int mvpAreaHoles(MvpRegionStruct *src, int **area, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_AREA_HOLES), "i", area); }
int mvpEulerNumber(MvpRegionStruct *src, int **euler, int *nRegs) { return feat_out(src, nRegs, 1, FEATS(F_EULER_NUMBER), "i", euler); }

/* per region the numbers of a Feat group: k values picked by idx from vals (filled by fill) */
static int group_out(MvpRegionStruct *src, int *nRegs, int k, void (*fill)(Feat *, double *), const char *types, void **o[])
{
    int i, j;
    void *arr[8];
    RSRC(s, src);
    *nRegs = s->n;
    if (s->n < 1) return 0;
    for (j = 0; j < k; j++) arr[j] = arr_new(s->n, type_size(types[j]));
    for (i = 0; i < s->n; i++) {
        Feat f;
        double v[8] = {0};
        feat_init(&f, &s->r[i]);
        if (f.r->n > 0) fill(&f, v);
        for (j = 0; j < k; j++) put(arr[j], types[j], i, v[j]);
    }
    for (j = 0; j < k; j++) *o[j] = arr[j];
    return 0;
}

static void fill_circle(Feat *f, double *v) { need_hull(f); memcpy(v, f->circle, 3 * sizeof(double)); }
static void fill_inner(Feat *f, double *v) { need_inner(f); memcpy(v, f->inner, 3 * sizeof(double)); }
static void fill_inner_rect(Feat *f, double *v) { int j; need_inner(f); for (j = 0; j < 4; j++) v[j] = f->inner_rect[j]; }
static void fill_diameter(Feat *f, double *v) { need_hull(f); memcpy(v, f->diameter, 5 * sizeof(double)); }
static void fill_rect2(Feat *f, double *v) { need_hull(f); memcpy(v, f->rect2, 5 * sizeof(double)); }

int mvpSmallestRectangle2(MvpRegionStruct *src, double **row, double **column, double **phi, double **length1, double **length2, int *nRegs)
{ void **o[] = {(void **)row, (void **)column, (void **)phi, (void **)length1, (void **)length2}; return group_out(src, nRegs, 5, fill_rect2, "ddddd", o); }

int mvpSmallestCircle(MvpRegionStruct *src, double **row, double **column, double **radius, int *nRegs)
{ void **o[] = {(void **)row, (void **)column, (void **)radius}; return group_out(src, nRegs, 3, fill_circle, "ddd", o); }
int mvpInnerCircle(MvpRegionStruct *src, double **row, double **column, double **radius, int *nRegs)
{ void **o[] = {(void **)row, (void **)column, (void **)radius}; return group_out(src, nRegs, 3, fill_inner, "ddd", o); }
int mvpInnerRectangle1(MvpRegionStruct *src, int **row1, int **column1, int **row2, int **column2, int *nRegs)
{ void **o[] = {(void **)row1, (void **)column1, (void **)row2, (void **)column2}; return group_out(src, nRegs, 4, fill_inner_rect, "iiii", o); }
int mvpDiameterRegion(MvpRegionStruct *src, int **row1, int **column1, int **row2, int **column2, double **diameter, int *nRegs)
{ void **o[] = {(void **)row1, (void **)column1, (void **)row2, (void **)column2, (void **)diameter}; return group_out(src, nRegs, 5, fill_diameter, "iiiid", o); }

/* values region by region: all features of the first region, then of the second, ... */
int mvpRegionFeatures(MvpRegionStruct *src, const int *features, int featuresNum, double **value, int *nRegs)
{
    int i, j, n;
    RSRC(s, src);
    if (!features || featuresNum < 1) return RERR_VALUE;
    for (j = 0; j < featuresNum; j++)
        if (features[j] < 0 || features[j] >= F_COUNT) return RERR_VALUE;
    n = s->n * featuresNum;
    *nRegs = n;
    if (n < 1) return 0;
    *value = arr_new(n, sizeof(double));
    for (i = 0; i < s->n; i++) {
        Feat f;
        feat_init(&f, &s->r[i]);
        for (j = 0; j < featuresNum; j++) (*value)[i * featuresNum + j] = feat_value(&f, features[j]);
    }
    return 0;
}

/* operation 0: every feature within its range (and), 1: any of them (or) */
int mvpSelectShape(MvpRegionStruct *src, MvpRegionStruct *dst, const int *features, int featuresNum, int operation,
                   const float *min, int minNum, const float *max, int maxNum)
{
    RegionSet *d;
    int i, j;
    RSRC(s, src);
    if (!features || !min || !max || featuresNum < 1 || minNum < 1 || maxNum < 1) return RERR_VALUE;
    for (j = 0; j < featuresNum; j++)
        if (features[j] < 0 || features[j] >= F_COUNT) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Feat f;
        int pass = operation == 0;
        feat_init(&f, &s->r[i]);
        for (j = 0; j < featuresNum; j++) {
            double v = feat_value(&f, features[j]);
            float lo = min[j < minNum ? j : minNum - 1], hi = max[j < maxNum ? j : maxNum - 1];
            int in = v >= lo - 1e-6 * fabs(lo) && v <= hi + 1e-6 * fabs(hi);
            if (operation == 0) pass = pass && in; else pass = pass || in;
        }
        if (pass) reg_copy(rs_add(d), &s->r[i]);
    }
    return rs_out(dst, d);
}

int mvpSelectShapeSfea(MvpRegionStruct *src, MvpRegionStruct *dst, int features, float min, float max)
{
    return mvpSelectShape(src, dst, &features, 1, 0, &min, 1, &max, 1);
}

/* ---- points of the union: outer contour and convex hull (int16) ---- */
static int pts_out(MvpRegionStruct *src, short **rows, short **columns, int *n, int hull)
{
    Region u = {0};
    Pt *p;
    int k, i;
    RSRC(s, src);
    reg_union_set(s, &u);
    k = hull ? reg_hull(&u, &p) : reg_contour(&u, &p);
    *n = k;
    if (k > 0) {
        *rows = arr_new(k, sizeof(short));
        *columns = arr_new(k, sizeof(short));
        for (i = 0; i < k; i++) {
            (*rows)[i] = (short)p[i].r;
            (*columns)[i] = (short)p[i].c;
        }
    }
    free(p);
    reg_clear(&u);
    return 0;
}

int mvpGetRegionContour(MvpRegionStruct *src, short **rows, short **columns, int *nPoints) { return pts_out(src, rows, columns, nPoints, 0); }
int mvpGetRegionConvex(MvpRegionStruct *src, short **rows, short **columns, int *nConvex) { return pts_out(src, rows, columns, nConvex, 1); }

/* Ramer-Douglas-Peucker on p[a..b] (indices mod n): marks in keep the points farther than tol from the chords */
static void rdp(const Pt *p, int n, int a, int b, double tol, unsigned char *keep, int *st)
{
    int sp = 0;
    st[sp++] = a;
    st[sp++] = b;
    while (sp) {
        int j = st[--sp], i = st[--sp], k, far = -1;
        Pt u = p[i % n], v = p[j % n];
        double len = hypot(v.r - u.r, v.c - u.c), dmax = tol;
        for (k = i + 1; k < j; k++) {
            Pt w = p[k % n];
            double d = len > 0 ? fabs((v.r - u.r) * (w.c - u.c) - (v.c - u.c) * (w.r - u.r)) / len : hypot(w.r - u.r, w.c - u.c);
            if (d > dmax) { dmax = d; far = k; }
        }
        if (far < 0) continue;
        keep[far % n] = 1;
        st[sp++] = i; st[sp++] = far;
        st[sp++] = far; st[sp++] = j;
    }
}

/* the outer boundary of the union (as mvpGetRegionContour) cut at its first point and the point farthest
   from it, each half simplified within tolerance (int32) */
int mvpGetRegionPolygon(MvpRegionStruct *src, double tolerance, int **rows, int **columns, int *nPts)
{
    Region u = {0};
    Pt *p;
    unsigned char *keep;
    int *st, n, i, k = 0, far = 0;
    RSRC(s, src);
    if (!rows || !columns || !nPts) return RERR_NULL;
    if (tolerance < 0) return RERR_VALUE;
    reg_union_set(s, &u);
    n = reg_contour(&u, &p);
    keep = calloc((size_t)n + 1, 1);
    st = malloc(sizeof(int) * (2 * (size_t)n + 4));
    for (i = 1; i < n; i++)
        if (hypot(p[i].r - p[0].r, p[i].c - p[0].c) > hypot(p[far].r - p[0].r, p[far].c - p[0].c)) far = i;
    keep[0] = keep[far] = n > 0;
    if (far > 0) {
        rdp(p, n, 0, far, tolerance, keep, st);
        rdp(p, n, far, n, tolerance, keep, st);
    }
    for (i = 0; i < n; i++) k += keep[i];
    *nPts = k;
    if (k > 0) {
        *rows = arr_new(k, sizeof(int));
        *columns = arr_new(k, sizeof(int));
        for (i = 0, k = 0; i < n; i++)
            if (keep[i]) {
                (*rows)[k] = (int)p[i].r;
                (*columns)[k++] = (int)p[i].c;
            }
    }
    free(p);
    free(keep);
    free(st);
    reg_clear(&u);
    return 0;
}

/* ---- shape transformation, one region per region (ERegionShapeType): 0 convex hull, 1 ellipse of the same
   second moments, 2 smallest circle, 3 largest inner circle, 4 smallest axis-parallel rectangle, 5 smallest
   rotated rectangle, 6 largest axis-parallel inner rectangle, 7 inner centre: the one pixel farthest from
   the border (the inner circle's centre, the first in row order on a tie). An empty region stays empty. ---- */
int mvpShapeTrans(MvpRegionStruct *src, MvpRegionStruct *dst, int type)
{
    RegionSet *d;
    int i, n;
    RSRC(s, src);
    if (type < 0 || type > 7) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Region *r = rs_add(d);
        Feat f;
        double e[3];
        Pt *h;
        if (s->r[i].n < 1) continue;
        feat_init(&f, &s->r[i]);
        need_basic(&f);
        if (type == 2 || type == 5) need_hull(&f);
        if (type == 3 || type >= 6) need_inner(&f);
        switch (type) {
        case 0: n = reg_hull(f.r, &h); reg_convex_fill(h, n, r); free(h); break;
        case 1: feat_elliptic(&f, &e[0], &e[1], &e[2]); reg_rotated(r, f.row, f.col, e[2], e[0], e[1], 1); break;
        case 2: reg_rotated(r, f.circle[0], f.circle[1], 0, f.circle[2], f.circle[2], 1); break;
        case 3: reg_rotated(r, f.inner[0], f.inner[1], 0, f.inner[2], f.inner[2], 1); break;
        case 4: reg_rect(r, f.r1, f.c1, f.r2, f.c2); break;
        case 5: reg_rotated(r, f.rect2[0], f.rect2[1], f.rect2[2], f.rect2[3], f.rect2[4], 0); break;
        case 6: reg_rect(r, f.inner_rect[0], f.inner_rect[1], f.inner_rect[2], f.inner_rect[3]); break;
        default: reg_add_run(r, (int)f.inner[0], (int)f.inner[1], (int)f.inner[1]); break;
        }
        feat_free(&f);
    }
    return rs_out(dst, d);
}

/* ---- distances of the union's pixels from points and from lines ---- */
int mvpDistancePr(MvpRegionStruct *src, const double *row, const double *column, int nPts, double **distanceMin, double **distanceMax)
{
    Region u = {0};
    int i, j;
    RSRC(s, src);
    if (nPts < 1 || !row || !column) return RERR_VALUE;
    reg_union_set(s, &u);
    *distanceMin = arr_new(nPts, sizeof(double));
    *distanceMax = arr_new(nPts, sizeof(double));
    for (i = 0; i < nPts; i++) {
        double dmin = 1e300, dmax = 0;
        for (j = 0; j < u.n; j++) {
            double dr = u.runs[j].row - row[i], c = column[i] < u.runs[j].c1 ? u.runs[j].c1 : column[i] > u.runs[j].c2 ? u.runs[j].c2 : column[i];
            double dn = hypot(dr, c - column[i]), d1 = hypot(dr, u.runs[j].c1 - column[i]), d2 = hypot(dr, u.runs[j].c2 - column[i]);
            if (dn < dmin) dmin = dn;
            if (d1 > dmax) dmax = d1;
            if (d2 > dmax) dmax = d2;
        }
        (*distanceMin)[i] = u.n ? dmin : 0;
        (*distanceMax)[i] = dmax;
    }
    reg_clear(&u);
    return 0;
}

/* distance of the pixels from the line through (row1, column1) and (row2, column2) */
int mvpDistanceLr(MvpRegionStruct *src, const double *row1, const double *column1, const double *row2, const double *column2,
                  int nLine, double **distanceMin, double **distanceMax)
{
    Region u = {0};
    int i, j;
    RSRC(s, src);
    if (nLine < 1 || !row1 || !column1 || !row2 || !column2) return RERR_VALUE;
    reg_union_set(s, &u);
    *distanceMin = arr_new(nLine, sizeof(double));
    *distanceMax = arr_new(nLine, sizeof(double));
    for (i = 0; i < nLine; i++) {
        double nr = column2[i] - column1[i], nc = -(row2[i] - row1[i]), len = hypot(nr, nc), dmin = 1e300, dmax = 0;
        if (len < 1e-12) { nr = 1; nc = 0; len = 1; }
        for (j = 0; j < u.n; j++) {
            double a = ((u.runs[j].row - row1[i]) * nr + (u.runs[j].c1 - column1[i]) * nc) / len;
            double b = ((u.runs[j].row - row1[i]) * nr + (u.runs[j].c2 - column1[i]) * nc) / len;
            double lo = (a < 0) != (b < 0) ? 0 : fmin(fabs(a), fabs(b)), hi = fmax(fabs(a), fabs(b));
            if (lo < dmin) dmin = lo;
            if (hi > dmax) dmax = hi;
        }
        (*distanceMin)[i] = u.n ? dmin : 0;
        (*distanceMax)[i] = dmax;
    }
    reg_clear(&u);
    return 0;
}
