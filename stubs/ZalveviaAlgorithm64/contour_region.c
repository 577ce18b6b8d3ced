/* Plain stand-in of the native engine (ZalveviaAlgorithm64): contours from regions and back, and contours
   drawn into images (MvpContourApi, RegionApi.mvpGenRegionContourXld).
   Region -> contour, mode 0 (border) and 1 (border with holes): the polygon along the pixel edges, corners at
   pixel centre +-0.5, one closed contour per connected part (8-neighbourhood) and per hole; clockwise on
   screen for outer borders. Mode 2 (centre): the outer boundary through the pixel centres.
   Contour -> region, mode 0 (fill): the pixels whose centre lies inside the polygon (even-odd rule);
   mode 1 (margin): the pixels along the contour lines. So region -> border contour -> filled region gives the
   same region. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define E_VALUE (-1107)     /* MVP_ERR_INPUT_CONTROL_VALUE */
#define E_NULL (-1111)      /* MVP_ERR_INPUT_NULL_POINTER */
#define E_SIZE (-1104)      /* MVP_ERR_IMAGESIZE */

typedef struct { int n, cap; int *y, *x; } Path;

static void path_add(Path *p, int y, int x)
{
    if (p->n == p->cap) {
        p->cap = p->cap ? p->cap * 2 : 64;
        p->y = realloc(p->y, (size_t)p->cap * sizeof(int));
        p->x = realloc(p->x, (size_t)p->cap * sizeof(int));
    }
    p->y[p->n] = y;
    p->x[p->n] = x;
    p->n++;
}

/* appends the cyclic path as a closed contour without its straight-through points */
static void path_to_contour(ContourSet *s, const Path *p, double oy, double ox)
{
    int i, k = 0, n = p->n;
    Contour *c;
    int *keep = malloc(((size_t)n + 1) * sizeof(int));
    for (i = 0; i < n; i++) {
        int a = (i + n - 1) % n, b = (i + 1) % n;
        int dy1 = p->y[i] - p->y[a], dx1 = p->x[i] - p->x[a], dy2 = p->y[b] - p->y[i], dx2 = p->x[b] - p->x[i];
        if (n < 3 || dy1 * dx2 - dx1 * dy2 != 0 || dy1 * dy2 + dx1 * dx2 <= 0) keep[k++] = i;
    }
    if (k == 0) keep[k++] = 0;
    c = cs_add(s, k > 1 ? k + 1 : k);
    for (i = 0; i < c->n; i++) {
        c->row[i] = (float)(p->y[keep[i % k]] + oy);
        c->col[i] = (float)(p->x[keep[i % k]] + ox);
    }
    c->closed = c->n > 2;
    free(keep);
}

/* ---- pixel-edge tracing ---- */
static const int DY[4] = { 0, 1, 0, -1 }, DX[4] = { 1, 0, -1, 0 };   /* right, down, left, up */

static int turn_rank(int in, int out)   /* 0 left turn, 1 straight, 2 right turn */
{
    if (out == (in + 3) % 4) return 0;
    if (out == in) return 1;
    return 2;
}

static void trace_border(ContourSet *s, const unsigned char *m, int w, int h, double oy, double ox, int holes)
{
    int vw = w + 1, y, x, v;
    unsigned char *e = calloc((size_t)(h + 1) * vw, 1);   /* outgoing edge bits per vertex */
    Path p = { 0, 0, NULL, NULL };
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++) {
            if (!m[(size_t)y * w + x]) continue;
            if (y == 0 || !m[(size_t)(y - 1) * w + x]) e[(size_t)y * vw + x] |= 1;
            if (x == w - 1 || !m[(size_t)y * w + x + 1]) e[(size_t)y * vw + x + 1] |= 2;
            if (y == h - 1 || !m[(size_t)(y + 1) * w + x]) e[(size_t)(y + 1) * vw + x + 1] |= 4;
            if (x == 0 || !m[(size_t)y * w + x - 1]) e[(size_t)(y + 1) * vw + x] |= 8;
        }
    for (v = 0; v < (h + 1) * vw; v++)
        while (e[v]) {
            int d0 = 0, d, cur = v, k, area2 = 0;
            while (!(e[v] & (1 << d0))) d0++;
            d = d0;
            p.n = 0;
            for (;;) {
                int best = -1, br = 3;
                path_add(&p, cur / vw, cur % vw);
                e[cur] &= (unsigned char)~(1 << d);
                cur += DY[d] * vw + DX[d];
                for (k = 0; k < 4; k++)
                    if ((e[cur] & (1 << k)) && turn_rank(d, k) < br) { br = turn_rank(d, k); best = k; }
                if (cur == v && (best < 0 || turn_rank(d, d0) < br)) break;
                if (best < 0) break;   /* cannot happen for a consistent edge set */
                d = best;
            }
            for (k = 0; k < p.n; k++) {
                int a = (k + 1) % p.n;
                area2 += p.x[k] * p.y[a] - p.x[a] * p.y[k];
            }
            if (area2 > 0 || holes) path_to_contour(s, &p, oy - 0.5, ox - 0.5);
        }
    free(p.y);
    free(p.x);
    free(e);
}

/* ---- outer boundary through pixel centres (Moore neighbourhood, 8-connected parts) ---- */
static const int MY[8] = { 0, -1, -1, -1, 0, 1, 1, 1 }, MX[8] = { -1, -1, 0, 1, 1, 1, 0, -1 };   /* W NW N NE E SE S SW */

static void trace_center(ContourSet *s, const unsigned char *m, int w, int h, double oy, double ox)
{
    int *lab = calloc((size_t)w * h + 1, sizeof(int)), *stack = malloc(((size_t)w * h + 1) * sizeof(int));
    int y, x, next = 0;
    Path p = { 0, 0, NULL, NULL };
#define IN(yy, xx) ((yy) >= 0 && (xx) >= 0 && (yy) < h && (xx) < w && m[(size_t)(yy) * w + (xx)])
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++) {
            int sp = 0, cy = y, cx = x, b = 0, steps = 0, first = -1, k;
            if (!m[(size_t)y * w + x] || lab[(size_t)y * w + x]) continue;
            next++;
            lab[(size_t)y * w + x] = next;
            stack[sp++] = y * w + x;
            while (sp) {                       /* label the part */
                int q = stack[--sp], qy = q / w, qx = q % w;
                for (k = 0; k < 8; k++) {
                    int ny = qy + MY[k], nx = qx + MX[k];
                    if (IN(ny, nx) && !lab[(size_t)ny * w + nx]) {
                        lab[(size_t)ny * w + nx] = next;
                        stack[sp++] = ny * w + nx;
                    }
                }
            }
            p.n = 0;
            for (;;) {                         /* stops when the start pixel is left the same way again */
                int found = -1, py, px;
                for (k = 1; k <= 8; k++)
                    if (IN(cy + MY[(b + k) % 8], cx + MX[(b + k) % 8])) { found = (b + k) % 8; break; }
                if (steps > 0 && cy == y && cx == x && found == first) break;
                path_add(&p, cy, cx);
                if (found < 0) break;                         /* a single pixel */
                if (first < 0) first = found;
                py = cy + MY[(found + 7) % 8];                /* the last background neighbour looked at */
                px = cx + MX[(found + 7) % 8];
                cy += MY[found];
                cx += MX[found];
                for (b = 0; b < 8; b++)
                    if (cy + MY[b] == py && cx + MX[b] == px) break;
                if (++steps > 4 * w * h + 8) break;
            }
            path_to_contour(s, &p, oy, ox);
        }
#undef IN
    free(p.y);
    free(p.x);
    free(lab);
    free(stack);
}

/* model: EContoursModelType 0 border, 1 border with holes, 2 centre */
int mvpGenContourRegionXld(const MvpRegionStruct *regSrc, MvpContourStruct *contours, int model)
{
    RegionSet *rs = rs_get(regSrc);
    ContourSet *s;
    int i, k;
    if (!rs || !contours) return E_NULL;
    if (model < 0 || model > 2) return E_VALUE;
    s = cs_new();
    for (i = 0; i < rs->n; i++) {
        const Region *r = &rs->r[i];
        int r0, r1, c0, c1, w, h;
        unsigned char *m;
        if (r->n < 1) continue;
        r0 = r1 = r->runs[0].row;
        c0 = r->runs[0].c1;
        c1 = r->runs[0].c2;
        for (k = 0; k < r->n; k++) {
            if (r->runs[k].row < r0) r0 = r->runs[k].row;
            if (r->runs[k].row > r1) r1 = r->runs[k].row;
            if (r->runs[k].c1 < c0) c0 = r->runs[k].c1;
            if (r->runs[k].c2 > c1) c1 = r->runs[k].c2;
        }
        w = c1 - c0 + 1;
        h = r1 - r0 + 1;
        m = calloc((size_t)w * h, 1);
        for (k = 0; k < r->n; k++)
            memset(m + (size_t)(r->runs[k].row - r0) * w + (r->runs[k].c1 - c0), 1, (size_t)(r->runs[k].c2 - r->runs[k].c1 + 1));
        if (model == 2) trace_center(s, m, w, h, r0, c0);
        else trace_border(s, m, w, h, r0, c0, model == 1);
        free(m);
    }
    cs_set(contours, s);
    return 0;
}

/* ---- contour -> region ---- */
static int clampi(double v) { return v < -32768 ? -32768 : v > 32767 ? 32767 : (int)v; }

static int dcmp(const void *a, const void *b)
{
    double x = *(const double *)a, y = *(const double *)b;
    return (x > y) - (x < y);
}

static void fill_polygon(Region *reg, const Contour *c)
{
    double rmin = 1e300, rmax = -1e300, *xs = malloc(((size_t)c->n + 1) * sizeof(double));
    int i, y;
    for (i = 0; i < c->n; i++) { rmin = fmin(rmin, c->row[i]); rmax = fmax(rmax, c->row[i]); }
    for (y = clampi(ceil(rmin)); c->n > 2 && y <= clampi(floor(rmax)); y++) {
        int nx = 0;
        for (i = 0; i < c->n; i++) {
            double ar = c->row[i], ac = c->col[i], br = c->row[(i + 1) % c->n], bc = c->col[(i + 1) % c->n];
            if ((ar <= y) != (br <= y)) xs[nx++] = ac + (y - ar) * (bc - ac) / (br - ar);
        }
        qsort(xs, (size_t)nx, sizeof(double), dcmp);
        for (i = 0; i + 1 < nx; i += 2) {
            int a = clampi(ceil(xs[i])), b = clampi(ceil(xs[i + 1]) - 1);
            if (a <= b) reg_add_run(reg, y, a, b);
        }
    }
    free(xs);
}

/* pixels of the line from (r0, c0) to (r1, c1) (Bresenham on rounded end points) */
typedef void (*plotfn)(int y, int x, void *ctx);

static void line(double r0, double c0, double r1, double c1, plotfn plot, void *ctx)
{
    int y0 = (int)floor(r0 + 0.5), x0 = (int)floor(c0 + 0.5), y1 = (int)floor(r1 + 0.5), x1 = (int)floor(c1 + 0.5);
    int dx = abs(x1 - x0), dy = -abs(y1 - y0), sx = x0 < x1 ? 1 : -1, sy = y0 < y1 ? 1 : -1, err = dx + dy;
    for (;;) {
        plot(y0, x0, ctx);
        if (x0 == x1 && y0 == y1) break;
        if (2 * err >= dy) { err += dy; x0 += sx; }
        if (2 * err <= dx) { err += dx; y0 += sy; }
    }
}

static void plot_region(int y, int x, void *ctx) { reg_add_run(ctx, clampi(y), clampi(x), clampi(x)); }

/* mode: ERegionFillType 0 fill, 1 margin; one region per contour */
int mvpGenRegionContourXld(const MvpContourStruct *contour, MvpRegionStruct *region, int mode)
{
    ContourSet *s = cs_get(contour);
    RegionSet *rs;
    int i, k;
    if (!s || !region) return E_NULL;
    if (mode != 0 && mode != 1) return E_VALUE;
    rs = rs_new();
    for (i = 0; i < s->n; i++) {
        const Contour *c = &s->c[i];
        Region *r = rs_add(rs);
        if (mode == 0) fill_polygon(r, c);
        else
            for (k = 0; k < c->n; k++)
                line(c->row[k], c->col[k], c->row[k + 1 < c->n ? k + 1 : k], c->col[k + 1 < c->n ? k + 1 : k], plot_region, r);
        reg_normalize(r);
    }
    rs_set(region, rs);
    return 0;
}

/* ---- drawing (color: MvpColor {byte r, g, b, a}) ---- */
typedef struct { ImgMeta *m; double v[4]; } Pen;

static void plot_image(int y, int x, void *ctx)
{
    Pen *p = ctx;
    int ch;
    for (ch = 0; ch < p->m->channel && ch < 4; ch++) img_setpx(p->m, y, x, ch, p->v[ch]);
}

static void draw(ImgMeta *m, const ContourSet *s, const unsigned char *color)
{
    Pen p;
    int i, k;
    p.m = m;
    p.v[0] = color[0]; p.v[1] = color[1]; p.v[2] = color[2]; p.v[3] = color[3];
    if (m->channel >= 3 && m->colorSpace != CS_RGB) { p.v[0] = color[2]; p.v[2] = color[0]; }   /* BGR */
    for (i = 0; i < s->n; i++)
        for (k = 0; k < s->c[i].n; k++) {
            int b = k + 1 < s->c[i].n ? k + 1 : k;
            line(s->c[i].row[k], s->c[i].col[k], s->c[i].row[b], s->c[i].col[b], plot_image, &p);
        }
}

/* a new black byte image of width x height with `channel` channels, the contours drawn in */
int mvpContourXldToImage(const MvpContourStruct *contourSrc, MvpImageStruct *imgDst, int channel, const unsigned char *color, int width, int height)
{
    ContourSet *s = cs_get(contourSrc);
    ImgMeta *m;
    if (!s || !imgDst || !color) return E_NULL;
    if (width < 1 || height < 1) return E_SIZE;
    if (channel != 1 && channel != 3) return E_VALUE;
    m = img_new(width, height, DT_U8, channel, PF_PACKED);
    draw(m, s, color);
    img_set(imgDst, m);
    return 0;
}

/* a copy of imgSrc (a gray image is spread over 3 channels when channel is 3) with the contours drawn in */
int mvpDrawContourXld(const MvpContourStruct *contourSrc, const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int channel, const unsigned char *color)
{
    ContourSet *s = cs_get(contourSrc);
    ImgMeta *src = img_get(imgSrc), *m;
    int ch, r, c;
    if (!s || !src || !imgDst || !color) return E_NULL;
    if (channel != 1 && channel != 3) return E_VALUE;
    if (channel == 3 && src->channel == 1) {
        m = img_new(src->width, src->height, src->dataType, 3, PF_PACKED);
        for (ch = 0; ch < 3; ch++)
            for (r = 0; r < src->height; r++)
                for (c = 0; c < src->width; c++) img_setpx(m, r, c, ch, img_px(src, r, c, 0));
    } else {
        m = img_copy(src);
    }
    draw(m, s, color);
    img_set(imgDst, m);
    return 0;
}
