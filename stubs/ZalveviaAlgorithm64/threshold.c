/* Plain stand-in of the native engine (ZalveviaAlgorithm64): segmentation of an image's first channel
   into a region (plain, variable, local, dynamic, automatic thresholds). The ...Ex entry points work
   inside the image's domain, the others inside the given domain regions (all of the image when
   that set is missing or empty). */
#include "region.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

void threshold_region(const ImgMeta *m, const Region *dom, int (*test)(double v, const double *p), const double *p, Region *out)
{
    int i, c;
    out->n = 0;
    for (i = 0; i < dom->n; i++) {
        int y = dom->runs[i].row, start = -1;
        for (c = dom->runs[i].c1; c <= dom->runs[i].c2 + 1; c++) {
            int in = c <= dom->runs[i].c2 && test(img_px(m, y, c, 0), p);
            if (in && start < 0) start = c;
            if (!in && start >= 0) { reg_add_run(out, y, start, c - 1); start = -1; }
        }
    }
    reg_normalize(out);
}

/* the domain: the image's own, or the union of the regions behind domain clipped to the image */
static void dom_of(const ImgMeta *m, const MvpRegionStruct *domain, Region *out)
{
    RegionSet *s = domain ? rs_get(domain) : NULL;
    Region box = {0};
    if (!s || s->n < 1) {
        img_dom(m, out);
        return;
    }
    reg_union_set(s, out);
    if (m->width > 0 && m->height > 0) reg_rect(&box, 0, 0, m->height - 1, m->width - 1);
    reg_intersect(out, &box, out);
    reg_clear(&box);
}

/* one output region from the pixels of dom that pass */
static int thr_out(const ImgMeta *m, const Region *dom, int (*test)(double, const double *), const double *p, MvpRegionStruct *dst)
{
    RegionSet *d = rs_new();
    threshold_region(m, dom, test, p, rs_add(d));
    return rs_out(dst, d);
}

/* ---- plain ---- */
static int in_range(double v, const double *p) { return v >= p[0] && v <= p[1]; }

static int threshold(MvpImageStruct *img, const MvpRegionStruct *domain, int ex, MvpRegionStruct *dst, int minGray, int maxGray)
{
    ImgMeta *m = img_get(img);
    Region dom = {0};
    double p[2] = {minGray, maxGray};
    int r;
    if (!m) return RERR_NULL;
    if (ex) img_dom(m, &dom); else dom_of(m, domain, &dom);
    r = thr_out(m, &dom, in_range, p, dst);
    reg_clear(&dom);
    return r;
}

int mvpThresholdDomainEx(MvpImageStruct *imgSrc, MvpRegionStruct *regDst, int minGray, int maxGray)
{ return threshold(imgSrc, NULL, 1, regDst, minGray, maxGray); }
int mvpThresholdDomain(MvpImageStruct *image, const MvpRegionStruct *domain, MvpRegionStruct *regDst, int minGray, int maxGray)
{ return threshold(image, domain, 0, regDst, minGray, maxGray); }

/* ---- per-pixel comparisons against a second image: p = {offset, mode} and the reference image ---- */
typedef struct { const ImgMeta *m, *ref; double a, b, c; int mode, local; double *sum, *sq; int w, h; } Cmp;

/* mean and standard deviation of the w x h window (clipped to the image) around (y, x) */
static void window_stats(const Cmp *k, int y, int x, double *mean, double *dev)
{
    int W = k->m->width + 1, y0 = y - (k->h - 1) / 2, x0 = x - (k->w - 1) / 2, y1 = y0 + k->h, x1 = x0 + k->w;
    double n, s, q;
    if (y0 < 0) y0 = 0;
    if (x0 < 0) x0 = 0;
    if (y1 > k->m->height) y1 = k->m->height;
    if (x1 > k->m->width) x1 = k->m->width;
    n = (double)(y1 - y0) * (x1 - x0);
    s = k->sum[y1 * W + x1] - k->sum[y0 * W + x1] - k->sum[y1 * W + x0] + k->sum[y0 * W + x0];
    q = k->sq[y1 * W + x1] - k->sq[y0 * W + x1] - k->sq[y1 * W + x0] + k->sq[y0 * W + x0];
    *mean = s / n;
    *dev = sqrt(fmax(0, q / n - *mean * *mean));
}

static int cmp_mode(double g, double lo, double hi, int mode)
{
    if (mode == THR_LIGHT) return g >= hi;
    if (mode == THR_DARK) return g <= lo;
    if (mode == THR_NOT_EQUAL) return g < lo || g > hi;
    return g >= lo && g <= hi;
}

static void cmp_run(const Cmp *k, const Region *dom, Region *out)
{
    int i, c;
    out->n = 0;
    for (i = 0; i < dom->n; i++) {
        int y = dom->runs[i].row, start = -1;
        for (c = dom->runs[i].c1; c <= dom->runs[i].c2 + 1; c++) {
            int in = 0;
            if (c <= dom->runs[i].c2) {
                double g = img_px(k->m, y, c, 0), lo, hi;
                if (k->ref) {   /* dynamic: the reference pixel -/+ offset */
                    double t = img_px(k->ref, y, c, 0);
                    lo = t - k->a; hi = t + k->a;
                } else {
                    double mean, dev, v;
                    window_stats(k, y, c, &mean, &dev);
                    if (k->local) {   /* Sauvola: mean (1 + scale (dev / range - 1)) */
                        lo = hi = mean * (1 + k->a * (dev / k->b - 1));
                    } else {          /* variable: mean -/+ max(scale dev, abs) */
                        v = k->a >= 0 ? fmax(k->a * dev, k->b) : fmin(k->a * dev, k->b);
                        lo = mean - v; hi = mean + v;
                    }
                }
                in = cmp_mode(g, lo, hi, k->mode);
            }
            if (in && start < 0) start = c;
            if (!in && start >= 0) { reg_add_run(out, y, start, c - 1); start = -1; }
        }
    }
    reg_normalize(out);
}

static void integrals(Cmp *k)
{
    int W = k->m->width + 1, y, x;
    k->sum = calloc((size_t)W * (k->m->height + 1), sizeof(double));
    k->sq = calloc((size_t)W * (k->m->height + 1), sizeof(double));
    for (y = 0; y < k->m->height; y++)
        for (x = 0; x < k->m->width; x++) {
            double g = img_px(k->m, y, x, 0);
            size_t i = (size_t)(y + 1) * W + x + 1;
            k->sum[i] = g + k->sum[i - 1] + k->sum[i - W] - k->sum[i - W - 1];
            k->sq[i] = g * g + k->sq[i - 1] + k->sq[i - W] - k->sq[i - W - 1];
        }
}

/* variable (local = 0: stdDevScale in tenths of sigma, absOrRange the absolute threshold) or local
   (1: Sauvola with k = stdDevScale and the deviation range absOrRange) threshold */
static int var_thr(MvpImageStruct *image, const MvpRegionStruct *domain, int ex, MvpRegionStruct *dst, int maskWidth, int maskHeight,
                   double stdDevScale, double absOrRange, int lightOrDark, int local)
{
    Cmp k;
    Region dom = {0};
    RegionSet *d;
    memset(&k, 0, sizeof(k));
    if (!(k.m = img_get(image))) return RERR_NULL;
    if (maskWidth < 1 || maskHeight < 1 || lightOrDark < THR_LIGHT || lightOrDark > THR_NOT_EQUAL || (local && absOrRange <= 0)) return RERR_VALUE;
    k.w = maskWidth;
    k.h = maskHeight;
    k.a = local ? stdDevScale : stdDevScale / 10.0;
    k.b = absOrRange;
    k.mode = lightOrDark;
    k.local = local;
    integrals(&k);
    if (ex) img_dom(k.m, &dom); else dom_of(k.m, domain, &dom);
    d = rs_new();
    cmp_run(&k, &dom, rs_add(d));
    free(k.sum);
    free(k.sq);
    reg_clear(&dom);
    return rs_out(dst, d);
}

int mvpVarThresholdDomainEx(MvpImageStruct *image, MvpRegionStruct *regDst, int maskWidth, int maskHeight, double stdDevScale, int absThreshold, int lightOrDark)
{ return var_thr(image, NULL, 1, regDst, maskWidth, maskHeight, stdDevScale, absThreshold, lightOrDark, 0); }
int mvpVarThresholdDomain(MvpImageStruct *image, const MvpRegionStruct *domain, MvpRegionStruct *regDst, int maskWidth, int maskHeight, double stdDevScale, int absThreshold, int lightOrDark)
{ return var_thr(image, domain, 0, regDst, maskWidth, maskHeight, stdDevScale, absThreshold, lightOrDark, 0); }
int mvpLocalThresholdDomainEx(MvpImageStruct *image, MvpRegionStruct *regDst, int maskWidth, int maskHeight, double stdDevScale, int lightOrDark)
{ return var_thr(image, NULL, 1, regDst, maskWidth, maskHeight, stdDevScale, 128, lightOrDark, 1); }
int mvpLocalThresholdDomain(MvpImageStruct *image, const MvpRegionStruct *domain, MvpRegionStruct *regDst, int maskWidth, int maskHeight, double stdDevScale, int lightOrDark)
{ return var_thr(image, domain, 0, regDst, maskWidth, maskHeight, stdDevScale, 128, lightOrDark, 1); }

/* EMvpLocalThresholdMethod 0 (adapted standard deviation) is the Sauvola threshold above, in the image's
   domain, with the EMvpGenParamName values: 0 mask size (square, default 15), 1 scale (default 0.2),
   2 range of the deviation (default 128) */
int mvpLocalThreshold(MvpImageStruct *imgSrc, MvpRegionStruct *regDst, int method, int lightOrDark,
                      const int *genParamName, const double *genParamValue, int genParamLength)
{
    double v[3] = {15, 0.2, 128};
    int i;
    if (method != 0 || genParamLength < 0) return RERR_VALUE;
    if (genParamLength > 0 && (!genParamName || !genParamValue)) return RERR_NULL;
    for (i = 0; i < genParamLength; i++) {
        if (genParamName[i] < 0 || genParamName[i] > 2) return RERR_VALUE;
        v[genParamName[i]] = genParamValue[i];
    }
    return var_thr(imgSrc, NULL, 1, regDst, (int)floor(v[0] + 0.5), (int)floor(v[0] + 0.5), v[1], v[2], lightOrDark, 1);
}

static int dyn_thr(MvpImageStruct *imgOrig, MvpImageStruct *imgThreshold, const MvpRegionStruct *domain, int ex, MvpRegionStruct *dst, int offset, int lightOrDark)
{
    Cmp k;
    Region dom = {0}, box = {0};
    RegionSet *d;
    memset(&k, 0, sizeof(k));
    if (!(k.m = img_get(imgOrig)) || !(k.ref = img_get(imgThreshold))) return RERR_NULL;
    if (lightOrDark < THR_LIGHT || lightOrDark > THR_NOT_EQUAL) return RERR_VALUE;
    k.a = offset;
    k.mode = lightOrDark;
    if (ex) img_dom(k.m, &dom); else dom_of(k.m, domain, &dom);
    if (k.ref->width > 0 && k.ref->height > 0) reg_rect(&box, 0, 0, k.ref->height - 1, k.ref->width - 1);
    reg_intersect(&dom, &box, &dom);
    d = rs_new();
    cmp_run(&k, &dom, rs_add(d));
    reg_clear(&dom);
    reg_clear(&box);
    return rs_out(dst, d);
}

int mvpDynThresholdDomainEx(MvpImageStruct *imgOrig, MvpImageStruct *imgThreshold, MvpRegionStruct *regDst, int offset, int lightOrDark)
{ return dyn_thr(imgOrig, imgThreshold, NULL, 1, regDst, offset, lightOrDark); }
int mvpDynThresholdDomain(MvpImageStruct *imgOrig, MvpImageStruct *imgThreshold, const MvpRegionStruct *domain, MvpRegionStruct *regDst, int offset, int lightOrDark)
{ return dyn_thr(imgOrig, imgThreshold, domain, 0, regDst, offset, lightOrDark); }

/* ---- automatic thresholds over the 256-bin histogram (values rounded and clipped to 0..255) ---- */
static void histo(const ImgMeta *m, const Region *dom, double *h)
{
    int i, c;
    memset(h, 0, 256 * sizeof(double));
    for (i = 0; i < dom->n; i++)
        for (c = dom->runs[i].c1; c <= dom->runs[i].c2; c++) {
            double v = img_px(m, dom->runs[i].row, c, 0);
            h[v < 0 ? 0 : v > 255 ? 255 : (int)floor(v + 0.5)] += 1;
        }
}

/* Otsu: the split t (class 0 = 0..t) with the largest between-class variance; the middle of a tie */
static int otsu(const double *h)
{
    double n = 0, sum = 0, w0 = 0, s0 = 0, best = -1;
    int t, first = 0, last = 0;
    for (t = 0; t < 256; t++) { n += h[t]; sum += t * h[t]; }
    for (t = 0; t < 255; t++) {
        double w1, m0, m1, v;
        w0 += h[t];
        s0 += t * h[t];
        w1 = n - w0;
        if (w0 <= 0 || w1 <= 0) continue;
        m0 = s0 / w0;
        m1 = (sum - s0) / w1;
        v = w0 * w1 * (m0 - m1) * (m0 - m1);
        if (v > best * (1 + 1e-12)) { best = v; first = last = t; }
        else if (v >= best * (1 - 1e-12)) last = t;
    }
    return (first + last) / 2;
}

/* smooth the histogram until it has two maxima; the minimum between them (Otsu when it keeps one) */
static int smooth_histo(const double *h0)
{
    double h[256], t[256];
    int it, i, peaks[256], np = 0;
    memcpy(h, h0, sizeof(h));
    for (it = 0; it < 2000; it++) {
        np = 0;
        for (i = 0; i < 256; i++) {
            double l = i > 0 ? h[i - 1] : -1, r = i < 255 ? h[i + 1] : -1;
            if (h[i] > l && h[i] >= r && h[i] > 0) peaks[np++] = i;
        }
        if (np <= 2) break;
        for (i = 0; i < 256; i++) t[i] = (h[i > 0 ? i - 1 : 0] + 2 * h[i] + h[i < 255 ? i + 1 : 255]) / 4;
        memcpy(h, t, sizeof(h));
    }
    if (np == 2) {   /* the middle of the lowest stretch between the peaks */
        int first = peaks[0], last;
        for (i = peaks[0]; i <= peaks[1]; i++)
            if (h[i] < h[first]) first = i;
        for (last = first; last + 1 <= peaks[1] && h[last + 1] <= h[first]; last++) {}
        return (first + last) / 2;
    }
    return otsu(h0);
}

static int at_most(double v, const double *p) { return floor(v + 0.5) <= p[0]; }
static int above(double v, const double *p) { return !at_most(v, p); }

static int binary_thr(MvpImageStruct *image, const MvpRegionStruct *domain, int ex, MvpRegionStruct *dst, int method, int lightOrDark, int *usedThreshold)
{
    ImgMeta *m = img_get(image);
    Region dom = {0};
    double h[256], p[1];
    int t, r;
    if (!m) return RERR_NULL;
    if (method < THR_MAX_SEPARABILITY || method > THR_SMOOTH_HISTO || lightOrDark < THR_LIGHT || lightOrDark > THR_DARK) return RERR_VALUE;
    if (ex) img_dom(m, &dom); else dom_of(m, domain, &dom);
    histo(m, &dom, h);
    t = method == THR_MAX_SEPARABILITY ? otsu(h) : smooth_histo(h);
    if (usedThreshold) *usedThreshold = t;
    p[0] = t;
    r = thr_out(m, &dom, lightOrDark == THR_DARK ? at_most : above, p, dst);
    reg_clear(&dom);
    return r;
}

int mvpBinaryThresholdDomainEx(MvpImageStruct *image, MvpRegionStruct *regDst, int method, int lightOrDark, int *usedThreshold)
{ return binary_thr(image, NULL, 1, regDst, method, lightOrDark, usedThreshold); }
int mvpBinaryThresholdDomain(MvpImageStruct *image, const MvpRegionStruct *domain, MvpRegionStruct *regDst, int method, int lightOrDark, int *usedThreshold)
{ return binary_thr(image, domain, 0, regDst, method, lightOrDark, usedThreshold); }

/* the dark part below the smoothed histogram's minimum (binary threshold, smooth_histo, dark) */
int mvpBinThresholdDomainEx(MvpImageStruct *image, MvpRegionStruct *regDst)
{
    int t;
    return binary_thr(image, NULL, 1, regDst, THR_SMOOTH_HISTO, THR_DARK, &t);
}
int mvpBinThresholdDomain(MvpImageStruct *image, const MvpRegionStruct *domain, MvpRegionStruct *regDst)
{
    int t;
    return binary_thr(image, domain, 0, regDst, THR_SMOOTH_HISTO, THR_DARK, &t);
}
