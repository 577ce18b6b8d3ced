/* Plain stand-in of the native engine (ZalveviaAlgorithm64): gray statistics over regions (first
   channel), gray selection, painting regions into images, and region <-> binary / label images. */
#include "region.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

void img_dom(const ImgMeta *m, Region *out)
{
    Region box = {0};
    img_domain(m, out);
    reg_normalize(out);
    if (m->width > 0 && m->height > 0) reg_rect(&box, 0, 0, m->height - 1, m->width - 1);
    reg_intersect(out, &box, out);
    reg_clear(&box);
}

void img_each(const ImgMeta *m, const Region *r, PixFn fn, void *ctx)
{
    int i, c;
    for (i = 0; i < r->n; i++) {
        int y = r->runs[i].row, a = r->runs[i].c1, b = r->runs[i].c2;
        if (y < 0 || y >= m->height || m->channel < 1) continue;
        if (a < 0) a = 0;
        if (b >= m->width) b = m->width - 1;
        for (c = a; c <= b; c++) fn(ctx, y, c, img_px(m, y, c, 0));
    }
}

/* ---- all gray values of one region with their positions ---- */
typedef struct { int n, cap; int *row, *col; double *v; } Pix;

static void pix_add(void *ctx, int row, int col, double v)
{
    Pix *p = ctx;
    if (p->n == p->cap) {
        p->cap = p->cap ? p->cap * 2 : 256;
        p->row = realloc(p->row, sizeof(int) * p->cap);
        p->col = realloc(p->col, sizeof(int) * p->cap);
        p->v = realloc(p->v, sizeof(double) * p->cap);
    }
    p->row[p->n] = row;
    p->col[p->n] = col;
    p->v[p->n] = v;
    p->n++;
}

static void pix_free(Pix *p) { free(p->row); free(p->col); free(p->v); }

static int dbl_cmp(const void *a, const void *b)
{
    double x = *(const double *)a, y = *(const double *)b;
    return (x > y) - (x < y);
}

static int bin_of(double v) { return v < 0 ? 0 : v > 255 ? 255 : (int)floor(v + 0.5); }

/* all gray features of one region (ERegionGrayType order) */
static void gray_feats(const ImgMeta *m, const Region *r, double *g)
{
    Pix p = {0};
    double sum = 0, sum2 = 0, wr = 0, wc = 0, hist[256] = {0}, ent = 0, part = 0, cum = 0;
    double srr = 0, scc = 0, src = 0, srg = 0, scg = 0, r0 = 0, c0 = 0, det, res = 0, *sorted;
    double w20 = 0, w02 = 0, w11 = 0;
    int i, k = -1;
    memset(g, 0, sizeof(double) * G_COUNT);
    img_each(m, r, pix_add, &p);
    if (p.n < 1) return;
    g[G_MIN] = g[G_MAX] = p.v[0];
    for (i = 0; i < p.n; i++) {
        sum += p.v[i];
        sum2 += p.v[i] * p.v[i];
        wr += p.v[i] * p.row[i];
        wc += p.v[i] * p.col[i];
        r0 += p.row[i];
        c0 += p.col[i];
        if (p.v[i] < g[G_MIN]) g[G_MIN] = p.v[i];
        if (p.v[i] > g[G_MAX]) g[G_MAX] = p.v[i];
        hist[bin_of(p.v[i])] += 1;
    }
    r0 /= p.n;
    c0 /= p.n;
    g[G_AREA] = sum;
    g[G_MEAN] = sum / p.n;
    g[G_DEVIATION] = sqrt(fmax(0, sum2 / p.n - g[G_MEAN] * g[G_MEAN]));
    g[G_ROW] = sum != 0 ? wr / sum : r0;
    g[G_COLUMN] = sum != 0 ? wc / sum : c0;
    /* gray-weighted ellipse, as for shapes */
    for (i = 0; i < p.n; i++) {
        double dr = p.row[i] - g[G_ROW], dc = p.col[i] - g[G_COLUMN];
        w20 += p.v[i] * dr * dr;
        w02 += p.v[i] * dc * dc;
        w11 += p.v[i] * dr * dc;
    }
    if (sum != 0) {
        double root;
        w20 /= sum; w02 /= sum; w11 /= sum;
        root = sqrt((w20 - w02) * (w20 - w02) + 4 * w11 * w11);
        g[G_RA] = sqrt(fmax(0, 2 * (w20 + w02 + root)));
        g[G_RB] = sqrt(fmax(0, 2 * (w20 + w02 - root)));
        g[G_PHI] = -0.5 * atan2(2 * w11, w02 - w20);
        if (g[G_PHI] <= -M_PI / 2 + 1e-12) g[G_PHI] += M_PI;
    }
    /* histogram: entropy, anisotropy (share of the entropy up to the median bin) */
    for (i = 0; i < 256; i++) {
        double q = hist[i] / p.n;
        if (q > 0) ent -= q * log2(q);
        cum += q;
        if (k < 0 && q > 0) part -= q * log2(q);
        if (k < 0 && cum >= 0.5) k = i;
    }
    g[G_ENTROPY] = ent;
    g[G_ANISOTROPY] = ent > 0 ? part / ent : 0;
    sorted = malloc(sizeof(double) * p.n);
    memcpy(sorted, p.v, sizeof(double) * p.n);
    qsort(sorted, (size_t)p.n, sizeof(double), dbl_cmp);
    g[G_MEDIAN] = sorted[p.n / 2];
    free(sorted);
    /* plane g = alpha (r - r0) + beta (c - c0) + mean by least squares */
    for (i = 0; i < p.n; i++) {
        double dr = p.row[i] - r0, dc = p.col[i] - c0, dg = p.v[i] - g[G_MEAN];
        srr += dr * dr; scc += dc * dc; src += dr * dc; srg += dr * dg; scg += dc * dg;
    }
    g[G_MOMENTS_ROW] = srg / p.n;
    g[G_MOMENTS_COLUMN] = scg / p.n;
    det = srr * scc - src * src;
    if (fabs(det) > 1e-12) {
        g[G_MOMENTS_ALPHA] = (srg * scc - scg * src) / det;
        g[G_MOMENTS_BETA] = (scg * srr - srg * src) / det;
    }
    for (i = 0; i < p.n; i++) {
        double e = p.v[i] - (g[G_MOMENTS_ALPHA] * (p.row[i] - r0) + g[G_MOMENTS_BETA] * (p.col[i] - c0) + g[G_MEAN]);
        res += e * e;
    }
    g[G_PLANE_DEVIATION] = sqrt(res / p.n);
    pix_free(&p);
}

/* k outputs (type 'u' uint32 or 'd' double) of gray features feats per region */
static int gray_out(MvpRegionStruct *regions, MvpImageStruct *image, int *nRegs, int k, const int *feats, const char *types, void **o[])
{
    ImgMeta *m;
    void *arr[8];
    int i, j;
    RSRC(s, regions);
    if (!(m = img_get(image))) return RERR_NULL;
    *nRegs = s->n;
    if (s->n < 1) return 0;
    for (j = 0; j < k; j++) arr[j] = arr_new(s->n, types[j] == 'd' ? sizeof(double) : sizeof(unsigned));
    for (i = 0; i < s->n; i++) {
        double g[G_COUNT];
        gray_feats(m, &s->r[i], g);
        for (j = 0; j < k; j++)
            if (types[j] == 'd') ((double *)arr[j])[i] = g[feats[j]];
            else ((unsigned *)arr[j])[i] = (unsigned)(g[feats[j]] > 0 ? floor(g[feats[j]] + 0.5) : 0);
    }
    for (j = 0; j < k; j++) *o[j] = arr[j];
    return 0;
}

#define FEATS(...) (const int[]){__VA_ARGS__}
#define OUTS(...) (void **[]){__VA_ARGS__}

int mvpRegionIntensity(MvpRegionStruct *regions, MvpImageStruct *image, double **mean, double **deviation, int *nRegs)
{ return gray_out(regions, image, nRegs, 2, FEATS(G_MEAN, G_DEVIATION), "dd", OUTS((void **)mean, (void **)deviation)); }
int mvpAreaCenterGray(MvpRegionStruct *regions, MvpImageStruct *image, unsigned **area, double **row, double **column, int *nRegs)
{ return gray_out(regions, image, nRegs, 3, FEATS(G_AREA, G_ROW, G_COLUMN), "udd", OUTS((void **)area, (void **)row, (void **)column)); }
int mvpEllipticAxisGray(MvpRegionStruct *regions, MvpImageStruct *image, double **ra, double **rb, double **phi, int *nRegs)
{ return gray_out(regions, image, nRegs, 3, FEATS(G_RA, G_RB, G_PHI), "ddd", OUTS((void **)ra, (void **)rb, (void **)phi)); }
int mvpEntropyGray(MvpRegionStruct *regions, MvpImageStruct *image, double **entropy, double **anisotropy, int *nRegs)
{ return gray_out(regions, image, nRegs, 2, FEATS(G_ENTROPY, G_ANISOTROPY), "dd", OUTS((void **)entropy, (void **)anisotropy)); }
int mvpMomentsGrayPlane(MvpRegionStruct *regions, MvpImageStruct *image, double **mRow, double **mCol, double **alpha, double **beta, double **mean, int *nRegs)
{
    return gray_out(regions, image, nRegs, 5, FEATS(G_MOMENTS_ROW, G_MOMENTS_COLUMN, G_MOMENTS_ALPHA, G_MOMENTS_BETA, G_MEAN), "ddddd",
                    OUTS((void **)mRow, (void **)mCol, (void **)alpha, (void **)beta, (void **)mean));
}
int mvpPlaneDeviation(MvpRegionStruct *regions, MvpImageStruct *image, double **deviation, int *nRegs)
{ return gray_out(regions, image, nRegs, 1, FEATS(G_PLANE_DEVIATION), "d", OUTS((void **)deviation)); }

/* min and max after dropping percent % of the pixels at each end */
int mvpMinMaxGray(MvpRegionStruct *regions, MvpImageStruct *image, double percent, double **minv, double **maxv, double **range, int *nRegs)
{
    ImgMeta *m;
    int i;
    RSRC(s, regions);
    if (!(m = img_get(image))) return RERR_NULL;
    if (percent < 0 || percent > 50) return RERR_VALUE;
    *nRegs = s->n;
    if (s->n < 1) return 0;
    *minv = arr_new(s->n, sizeof(double));
    *maxv = arr_new(s->n, sizeof(double));
    *range = arr_new(s->n, sizeof(double));
    for (i = 0; i < s->n; i++) {
        Pix p = {0};
        img_each(m, &s->r[i], pix_add, &p);
        if (p.n > 0) {
            int lo = (int)floor(p.n * percent / 100.0), hi = p.n - 1 - lo;
            qsort(p.v, (size_t)p.n, sizeof(double), dbl_cmp);
            if (hi < lo) hi = lo;
            (*minv)[i] = p.v[lo];
            (*maxv)[i] = p.v[hi];
            (*range)[i] = p.v[hi] - p.v[lo];
        }
        pix_free(&p);
    }
    return 0;
}

/* 256 bins over all regions together (values rounded and clipped to 0..255) */
int mvpRegionGrayHisto(MvpRegionStruct *regions, MvpImageStruct *image, int **absoluteHisto, double **relativeHisto, int *nVals)
{
    ImgMeta *m;
    Region u = {0};
    Pix p = {0};
    int i;
    RSRC(s, regions);
    if (!(m = img_get(image))) return RERR_NULL;
    reg_union_set(s, &u);
    img_each(m, &u, pix_add, &p);
    *absoluteHisto = arr_new(256, sizeof(int));
    *relativeHisto = arr_new(256, sizeof(double));
    *nVals = 256;
    for (i = 0; i < p.n; i++) (*absoluteHisto)[bin_of(p.v[i])]++;
    for (i = 0; i < 256; i++) (*relativeHisto)[i] = p.n ? (double)(*absoluteHisto)[i] / p.n : 0;
    pix_free(&p);
    reg_clear(&u);
    return 0;
}

/* mean gray value of each row and each column of the union's box (both modes alike) */
int mvpGrayProjections(MvpRegionStruct *regions, MvpImageStruct *image, int mode, double **horProjection, double **vertProjection, int *nHors, int *nVers)
{
    ImgMeta *m;
    Region u = {0};
    Pix p = {0};
    int r1, c1, r2, c2, i, h, w;
    double *hn, *vn;
    RSRC(s, regions);
    if (!(m = img_get(image))) return RERR_NULL;
    reg_union_set(s, &u);
    img_each(m, &u, pix_add, &p);
    reg_clear(&u);
    *nHors = *nVers = 0;
    if (p.n < 1) { pix_free(&p); return 0; }
    r1 = r2 = p.row[0]; c1 = c2 = p.col[0];
    for (i = 1; i < p.n; i++) {
        if (p.row[i] < r1) r1 = p.row[i];
        if (p.row[i] > r2) r2 = p.row[i];
        if (p.col[i] < c1) c1 = p.col[i];
        if (p.col[i] > c2) c2 = p.col[i];
    }
    h = r2 - r1 + 1; w = c2 - c1 + 1;
    *horProjection = arr_new(h, sizeof(double));
    *vertProjection = arr_new(w, sizeof(double));
    hn = calloc((size_t)h, sizeof(double));
    vn = calloc((size_t)w, sizeof(double));
    for (i = 0; i < p.n; i++) {
        (*horProjection)[p.row[i] - r1] += p.v[i]; hn[p.row[i] - r1]++;
        (*vertProjection)[p.col[i] - c1] += p.v[i]; vn[p.col[i] - c1]++;
    }
    for (i = 0; i < h; i++) if (hn[i] > 0) (*horProjection)[i] /= hn[i];
    for (i = 0; i < w; i++) if (vn[i] > 0) (*vertProjection)[i] /= vn[i];
    *nHors = h;
    *nVers = w;
    free(hn); free(vn);
    pix_free(&p);
    return 0;
}

/* values region by region, as for shape features */
int mvpGrayFeatures(MvpRegionStruct *regions, MvpImageStruct *image, const int *features, int featuresNum, double **value, int *nRegs)
{
    ImgMeta *m;
    int i, j, n;
    RSRC(s, regions);
    if (!(m = img_get(image))) return RERR_NULL;
    if (!features || featuresNum < 1) return RERR_VALUE;
    for (j = 0; j < featuresNum; j++)
        if (features[j] < 0 || features[j] >= G_COUNT) return RERR_VALUE;
    n = s->n * featuresNum;
    *nRegs = n;
    if (n < 1) return 0;
    *value = arr_new(n, sizeof(double));
    for (i = 0; i < s->n; i++) {
        double g[G_COUNT];
        gray_feats(m, &s->r[i], g);
        for (j = 0; j < featuresNum; j++) (*value)[i * featuresNum + j] = g[features[j]];
    }
    return 0;
}

/* operation 0: all features in range (and), 1: any (or) */
int mvpSelectGray(MvpRegionStruct *src, MvpImageStruct *img, MvpRegionStruct *dst, const int *features, int featuresNum, int operation,
                  const double *min, int minNum, const double *max, int maxNum)
{
    ImgMeta *m;
    RegionSet *d;
    int i, j;
    RSRC(s, src);
    if (!(m = img_get(img))) return RERR_NULL;
    if (!features || !min || !max || featuresNum < 1 || minNum < 1 || maxNum < 1) return RERR_VALUE;
    for (j = 0; j < featuresNum; j++)
        if (features[j] < 0 || features[j] >= G_COUNT) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        double g[G_COUNT];
        int pass = operation == 0;
        gray_feats(m, &s->r[i], g);
        for (j = 0; j < featuresNum; j++) {
            double v = g[features[j]];
            int in = v >= min[j < minNum ? j : minNum - 1] && v <= max[j < maxNum ? j : maxNum - 1];
            if (operation == 0) pass = pass && in; else pass = pass || in;
        }
        if (pass) reg_copy(rs_add(d), &s->r[i]);
    }
    return rs_out(dst, d);
}

int mvpSelectGraySfea(MvpRegionStruct *src, MvpImageStruct *img, MvpRegionStruct *dst, int features, double min, double max)
{
    return mvpSelectGray(src, img, dst, &features, 1, 0, &min, 1, &max, 1);
}

/* ---- painting ---- */
/* grayValue: one value per channel for all regions, or one per channel and region (n == regions * channels) */
static void paint(ImgMeta *m, const RegionSet *s, const int *gv, int n, int type)
{
    Region t = {0}, b = {0};
    int i, j, c, x, perRegion = s->n > 1 && n == s->n * m->channel;
    if (!gv || n < 1) return;
    for (i = 0; i < s->n; i++) {
        const Region *r = &s->r[i];
        if (type == FILL_MARGIN) {
            morph_circle(r, 1, 0, &t);
            reg_diff(r, &t, &b);
            r = &b;
        }
        for (j = 0; j < r->n; j++) {
            int y = r->runs[j].row, a = r->runs[j].c1, e = r->runs[j].c2;
            if (y < 0 || y >= m->height) continue;
            if (a < 0) a = 0;
            if (e >= m->width) e = m->width - 1;
            for (c = 0; c < m->channel; c++) {
                int v = perRegion ? gv[i * m->channel + c] : gv[c < n ? c : n - 1];
                for (x = a; x <= e; x++) img_setpx(m, y, x, c, v);
            }
        }
    }
    reg_clear(&t);
    reg_clear(&b);
}

int mvpPaintRegion(MvpRegionStruct *regions, MvpImageStruct *image, MvpImageStruct *imageResult, const int *grayValue, int grayValueNum, int type)
{
    ImgMeta *m, *d;
    RSRC(s, regions);
    if (!(m = img_get(image)) || !imageResult) return RERR_NULL;
    d = img_copy(m);
    paint(d, s, grayValue, grayValueNum, type);
    img_set(imageResult, d);
    return 0;
}

int mvpOverpaintRegion(MvpImageStruct *image, MvpRegionStruct *regions, const int *grayValue, int grayValueNum, int type)
{
    ImgMeta *m;
    RSRC(s, regions);
    if (!(m = img_get(image))) return RERR_NULL;
    paint(m, s, grayValue, grayValueNum, type);
    return 0;
}

/* ---- region -> binary / label images ---- */
static int to_image(const RegionSet *s, MvpImageStruct *out, int dataType, int width, int height, double fg, double bg, int label)
{
    ImgMeta *m;
    int i, j, x;
    if (!out) return RERR_NULL;
    if (width < 1 || height < 1) return RERR_VALUE;
    m = img_new(width, height, dataType, 1, PF_PACKED);
    if (bg != 0)
        for (j = 0; j < height; j++)
            for (x = 0; x < width; x++) img_setpx(m, j, x, 0, bg);
    for (i = 0; i < s->n; i++)
        for (j = 0; j < s->r[i].n; j++)
            for (x = s->r[i].runs[j].c1; x <= s->r[i].runs[j].c2; x++)
                img_setpx(m, s->r[i].runs[j].row, x, 0, label ? i + 1 : fg);
    img_set(out, m);
    return 0;
}

int mvpRegionToBin(MvpRegionStruct *src, MvpImageStruct *imgBin, unsigned char foregroundGray, unsigned char backgroundGray, int width, int height)
{
    RSRC(s, src);
    return to_image(s, imgBin, DT_U8, width, height, foregroundGray, backgroundGray, 0);
}

/* 255 on 0, as large as the lower right corner of the regions */
int mvpRegionToBinary(MvpRegionStruct *src, MvpImageStruct *imgBin)
{
    Region u = {0};
    int r1, c1, r2, c2;
    RSRC(s, src);
    reg_union_set(s, &u);
    reg_bbox(&u, &r1, &c1, &r2, &c2);
    reg_clear(&u);
    return to_image(s, imgBin, DT_U8, c2 + 1 > 1 ? c2 + 1 : 1, r2 + 1 > 1 ? r2 + 1 : 1, 255, 0, 0);
}

/* region i gets label i + 1, the rest 0; type is the data type (EMvpImgDataType) */
int mvpRegionToLabel(MvpRegionStruct *src, MvpImageStruct *imgLabel, int type, int width, int height)
{
    RSRC(s, src);
    if (type < DT_U8 || type > DT_F64) return RERR_VALUE;
    return to_image(s, imgLabel, type, width, height, 0, 0, 1);
}

/* ---- binary / label images -> regions (first channel, inside the domain) ---- */
static int nonzero(double v, const double *p) { (void)p; return v != 0; }

int mvpBinaryToRegion(MvpImageStruct *imgBin, MvpRegionStruct *dst)
{
    ImgMeta *m;
    Region dom = {0};
    RegionSet *d;
    if (!(m = img_get(imgBin))) return RERR_NULL;
    img_dom(m, &dom);
    d = rs_new();
    threshold_region(m, &dom, nonzero, NULL, rs_add(d));
    reg_clear(&dom);
    return rs_out(dst, d);
}

typedef struct { RegionSet *set; int max; } LabelCtx;

static void label_add(void *ctx, int row, int col, double v)
{
    LabelCtx *l = ctx;
    int k = (int)floor(v + 0.5);
    if (k < 1 || k > l->max) return;
    while (l->set->n < k) rs_add(l->set);
    reg_add_run(&l->set->r[k - 1], row, col, col);
}

/* region k - 1 holds the pixels labelled k (k >= 1; labels that do not occur give empty regions) */
int mvpLabelToRegion(MvpImageStruct *imgLabel, MvpRegionStruct *dst)
{
    ImgMeta *m;
    Region dom = {0};
    LabelCtx l;
    int i;
    if (!(m = img_get(imgLabel))) return RERR_NULL;
    img_dom(m, &dom);
    l.set = rs_new();
    l.max = 1 << 20;
    img_each(m, &dom, label_add, &l);
    for (i = 0; i < l.set->n; i++) reg_normalize(&l.set->r[i]);
    reg_clear(&dom);
    return rs_out(dst, l.set);
}

/* 8-connected components of the non-zero pixels, labelled 1, 2, ... in an int32 image */
int mvpImageToLabel(MvpImageStruct *imgBin, MvpImageStruct *imgLabel)
{
    ImgMeta *m, *o;
    Region dom = {0}, fg = {0};
    RegionSet *c;
    int i, j, x;
    if (!(m = img_get(imgBin))) return RERR_NULL;
    if (!imgLabel) return RERR_NULL;
    img_dom(m, &dom);
    threshold_region(m, &dom, nonzero, NULL, &fg);
    c = rs_new();
    reg_components(&fg, 1, c);
    o = img_new(m->width, m->height, DT_S32, 1, PF_PACKED);
    for (i = 0; i < c->n; i++)
        for (j = 0; j < c->r[i].n; j++)
            for (x = c->r[i].runs[j].c1; x <= c->r[i].runs[j].c2; x++) img_setpx(o, c->r[i].runs[j].row, x, 0, i + 1);
    rs_free(c);
    reg_clear(&dom);
    reg_clear(&fg);
    img_set(imgLabel, o);
    return 0;
}
