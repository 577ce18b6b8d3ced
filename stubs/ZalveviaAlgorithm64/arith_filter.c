/* Plain stand-in of the native engine (ZalveviaAlgorithm64): smoothing filters, edge amplitudes and gray
   morphology (MvpArithmeticApi; emphasize/illuminate of ToolInterfaceApi). Masks are centred on the pixel
   and the image is mirrored at its border; each channel is filtered on its own over the whole image.
   Sobel uses its 3x3 mask for every size; its amplitudes are divided by 4 (Prewitt by 3) so that a step
   of height h gives about h. Canny, non-maximum suppression, thinning, shock filter, skeleton tracing
   and the texture/entropy/LoG/derivative filters are not done here: they answer success and leave the
   output as the caller seeded it (defaults.c). */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define E_VALUE (-1107)   /* MVP_ERR_INPUT_CONTROL_VALUE */
#define E_FILTER (-1108)  /* MVP_ERR_FILTER_SIZE */
#define E_NULL (-1111)    /* MVP_ERR_INPUT_NULL_POINTER */

ImgMeta *ar_like(const ImgMeta *s, int w, int h, int dataType);
double  *ar_plane(const ImgMeta *m, int ch);
void     ar_put(ImgMeta *m, int ch, const double *p);

static int refl(int i, int n)
{
    if (n <= 1) return 0;
    while (i < 0 || i >= n) {
        if (i < 0) i = -i - 1;
        if (i >= n) i = 2 * n - i - 1;
    }
    return i;
}

/* runs fn on every channel plane of src into a new image of type dataType (-1: that of src) */
typedef void (*planefn)(const double *in, double *out, int w, int h, const void *ctx);

static int per_plane(const MvpImageStruct *src, MvpImageStruct *dst, int dataType, planefn fn, const void *ctx)
{
    ImgMeta *s = img_get(src), *d;
    size_t n;
    int ch;
    if (!s || !dst) return E_NULL;
    n = (size_t)s->width * s->height;
    d = ar_like(s, s->width, s->height, dataType < 0 ? s->dataType : dataType);
    for (ch = 0; ch < s->channel; ch++) {
        double *in = ar_plane(s, ch), *out = malloc((n ? n : 1) * sizeof(double));
        fn(in, out, s->width, s->height, ctx);
        ar_put(d, ch, out);
        free(in);
        free(out);
    }
    img_set(dst, d);
    return 0;
}

/* ---- separable linear filters ---- */
typedef struct { const double *kr; int nr; const double *kc; int nc; } Sep;   /* row (vertical) and column kernels */

static void sep_conv(const double *in, double *out, int w, int h, const void *ctx)
{
    const Sep *k = ctx;
    double *t = malloc(((size_t)w * h + 1) * sizeof(double));
    int r, c, i;
    for (r = 0; r < h; r++)
        for (c = 0; c < w; c++) {
            double s = 0;
            for (i = 0; i < k->nc; i++) s += k->kc[i] * in[(size_t)r * w + refl(c + i - k->nc / 2, w)];
            t[(size_t)r * w + c] = s;
        }
    for (r = 0; r < h; r++)
        for (c = 0; c < w; c++) {
            double s = 0;
            for (i = 0; i < k->nr; i++) s += k->kr[i] * t[(size_t)refl(r + i - k->nr / 2, h) * w + c];
            out[(size_t)r * w + c] = s;
        }
    free(t);
}

static double *box(int n)
{
    double *k = malloc(n * sizeof(double));
    int i;
    for (i = 0; i < n; i++) k[i] = 1.0 / n;
    return k;
}

static double *gauss1(int n, double sigma)
{
    double *k = malloc(n * sizeof(double)), s = 0;
    int i;
    if (sigma <= 0) sigma = 0.3 * ((n - 1) * 0.5 - 1) + 0.8;
    for (i = 0; i < n; i++) {
        double x = i - (n - 1) / 2.0;
        k[i] = exp(-x * x / (2 * sigma * sigma));
        s += k[i];
    }
    for (i = 0; i < n; i++) k[i] /= s;
    return k;
}

static double *binom(int n)
{
    double *k = malloc(n * sizeof(double)), s = 0;
    int i, j;
    k[0] = 1;
    for (i = 1; i < n; i++) {
        k[i] = 0;
        for (j = i; j > 0; j--) k[j] += k[j - 1];
    }
    for (i = 0; i < n; i++) s += k[i];
    for (i = 0; i < n; i++) k[i] /= s;
    return k;
}

static int sep_filter(const MvpImageStruct *src, MvpImageStruct *dst, double *kr, int nr, double *kc, int nc)
{
    Sep k = { kr, nr, kc, nc };
    int ret = per_plane(src, dst, -1, sep_conv, &k);
    free(kr);
    free(kc);
    return ret;
}

int mvpMeanImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth)
{
    if (maskHeight < 1 || maskWidth < 1) return E_FILTER;
    return sep_filter(imgSrc, imgDst, box(maskHeight), maskHeight, box(maskWidth), maskWidth);
}

/* sigma1 along the columns (X), sigma2 along the rows (Y); a sigma <= 0 follows from the mask size */
int mvpGaussImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth, float sigma1, float sigma2)
{
    if (maskHeight < 1 || maskWidth < 1) return E_FILTER;
    return sep_filter(imgSrc, imgDst, gauss1(maskHeight, sigma2), maskHeight, gauss1(maskWidth, sigma1), maskWidth);
}

int mvpBinomialFilter(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth)
{
    if (maskHeight < 1 || maskWidth < 1) return E_FILTER;
    return sep_filter(imgSrc, imgDst, binom(maskHeight), maskHeight, binom(maskWidth), maskWidth);
}

/* ---- mask shapes: EMvpMaskShape 1 circle, 7 octagon (ellipse); 3 inner, 6 rhombus; others rectangle ---- */
static unsigned char *shape_mask(int mh, int mw, int shape)
{
    unsigned char *m = malloc((size_t)mh * mw);
    double ry = mh / 2.0, rx = mw / 2.0;
    int y, x;
    for (y = 0; y < mh; y++)
        for (x = 0; x < mw; x++) {
            double dy = (y - (mh - 1) / 2.0) / ry, dx = (x - (mw - 1) / 2.0) / rx;
            int in = 1;
            if (shape == 1 || shape == 7) in = dy * dy + dx * dx <= 1.0 + 1e-9;
            else if (shape == 3 || shape == 6) in = fabs(dy) + fabs(dx) <= 1.0 + 1e-9;
            m[y * mw + x] = (unsigned char)in;
        }
    return m;
}

/* ---- rank filters (median, min, max) over a mask ---- */
typedef struct { int mh, mw; const unsigned char *mask; int op; } Rank;   /* op: 0 median, 1 min, 2 max */

static void swapd(double *a, double *b) { double t = *a; *a = *b; *b = t; }

static double kth(double *v, int n, int k)
{
    int lo = 0, hi = n - 1;
    while (lo < hi) {
        double p = v[(lo + hi) / 2];
        int i = lo, j = hi;
        while (i <= j) {
            while (v[i] < p) i++;
            while (v[j] > p) j--;
            if (i <= j) { swapd(&v[i], &v[j]); i++; j--; }
        }
        if (k <= j) hi = j;
        else if (k >= i) lo = i;
        else return v[k];
    }
    return v[k];
}

static void rank_filter(const double *in, double *out, int w, int h, const void *ctx)
{
    const Rank *k = ctx;
    double *v = malloc((size_t)k->mh * k->mw * sizeof(double));
    int r, c, y, x;
    for (r = 0; r < h; r++)
        for (c = 0; c < w; c++) {
            int n = 0;
            for (y = 0; y < k->mh; y++)
                for (x = 0; x < k->mw; x++)
                    if (!k->mask || k->mask[y * k->mw + x])
                        v[n++] = in[(size_t)refl(r + y - k->mh / 2, h) * w + refl(c + x - k->mw / 2, w)];
            if (k->op == 1 || k->op == 2) {
                double m = v[0];
                for (y = 1; y < n; y++)
                    if (k->op == 1 ? v[y] < m : v[y] > m) m = v[y];
                out[(size_t)r * w + c] = m;
            } else if (n % 2) {
                out[(size_t)r * w + c] = kth(v, n, n / 2);
            } else {
                double a = kth(v, n, n / 2 - 1), b = kth(v, n, n / 2);
                out[(size_t)r * w + c] = (a + b) / 2;
            }
        }
    free(v);
}

/* separable min/max for rectangles */
static void minmax_rect(const double *in, double *out, int w, int h, const void *ctx)
{
    const Rank *k = ctx;
    double *t = malloc(((size_t)w * h + 1) * sizeof(double));
    int r, c, i, mx = k->op == 2;
    for (r = 0; r < h; r++)
        for (c = 0; c < w; c++) {
            double m = in[(size_t)r * w + refl(c - k->mw / 2, w)];
            for (i = 1; i < k->mw; i++) {
                double v = in[(size_t)r * w + refl(c + i - k->mw / 2, w)];
                if (mx ? v > m : v < m) m = v;
            }
            t[(size_t)r * w + c] = m;
        }
    for (r = 0; r < h; r++)
        for (c = 0; c < w; c++) {
            double m = t[(size_t)refl(r - k->mh / 2, h) * w + c];
            for (i = 1; i < k->mh; i++) {
                double v = t[(size_t)refl(r + i - k->mh / 2, h) * w + c];
                if (mx ? v > m : v < m) m = v;
            }
            out[(size_t)r * w + c] = m;
        }
    free(t);
}

int mvpMedianRect(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth)
{
    Rank k = { maskHeight, maskWidth, NULL, 0 };
    if (maskHeight < 1 || maskWidth < 1) return E_FILTER;
    return per_plane(imgSrc, imgDst, -1, rank_filter, &k);
}

/* mask of 2*radius+1 pixels; maskType 1 (circle) gives a round mask, the others a square */
int mvpMedianImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskType, int radius)
{
    int n = 2 * radius + 1, ret;
    unsigned char *m;
    Rank k;
    if (radius < 0) return E_FILTER;
    m = shape_mask(n, n, maskType == 1 ? 1 : 2);
    k.mh = k.mw = n;
    k.mask = m;
    k.op = 0;
    ret = per_plane(imgSrc, imgDst, -1, rank_filter, &k);
    free(m);
    return ret;
}

/* gray morphology; op 1 erosion (min), 2 dilation (max); shape 0 = rectangle */
static int gray_morph(const MvpImageStruct *src, MvpImageStruct *dst, int mh, int mw, int shape, int op)
{
    unsigned char *m = NULL;
    Rank k;
    int ret;
    if (mh < 1 || mw < 1) return E_FILTER;
    if (shape == 1 || shape == 3 || shape == 6 || shape == 7) m = shape_mask(mh, mw, shape);
    k.mh = mh;
    k.mw = mw;
    k.mask = m;
    k.op = op;
    ret = per_plane(src, dst, -1, m ? rank_filter : minmax_rect, &k);
    free(m);
    return ret;
}

/* opening = dilation of the erosion, closing = erosion of the dilation */
static int gray_morph2(const MvpImageStruct *src, MvpImageStruct *dst, int mh, int mw, int shape, int first, int second)
{
    MvpImageStruct tmp;
    int ret;
    memset(&tmp, 0, sizeof(tmp));
    ret = gray_morph(src, &tmp, mh, mw, shape, first);
    if (ret) return ret;
    ret = gray_morph(&tmp, dst, mh, mw, shape, second);
    img_free(img_get(&tmp));
    return ret;
}

int mvpGrayErosionRect(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth)
{ return gray_morph(imgSrc, imgDst, maskHeight, maskWidth, 0, 1); }
int mvpGrayDilationRect(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth)
{ return gray_morph(imgSrc, imgDst, maskHeight, maskWidth, 0, 2); }
int mvpGrayOpeningRect(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth)
{ return gray_morph2(imgSrc, imgDst, maskHeight, maskWidth, 0, 1, 2); }
int mvpGrayClosingRect(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth)
{ return gray_morph2(imgSrc, imgDst, maskHeight, maskWidth, 0, 2, 1); }
int mvpGrayErosionShape(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth, int maskShape)
{ return gray_morph(imgSrc, imgDst, maskHeight, maskWidth, maskShape, 1); }
int mvpGrayDilationShape(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth, int maskShape)
{ return gray_morph(imgSrc, imgDst, maskHeight, maskWidth, maskShape, 2); }
int mvpGrayOpeningShape(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth, int maskShape)
{ return gray_morph2(imgSrc, imgDst, maskHeight, maskWidth, maskShape, 1, 2); }
int mvpGrayClosingShape(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth, int maskShape)
{ return gray_morph2(imgSrc, imgDst, maskHeight, maskWidth, maskShape, 2, 1); }

/* mean of the mask pixels whose gray value lies in [minThresh, maxThresh]; unchanged when there is none */
typedef struct { int mh, mw; double lo, hi; } MeanSp;

static void mean_sp(const double *in, double *out, int w, int h, const void *ctx)
{
    const MeanSp *k = ctx;
    int r, c, y, x;
    for (r = 0; r < h; r++)
        for (c = 0; c < w; c++) {
            double s = 0;
            int n = 0;
            for (y = 0; y < k->mh; y++)
                for (x = 0; x < k->mw; x++) {
                    double v = in[(size_t)refl(r + y - k->mh / 2, h) * w + refl(c + x - k->mw / 2, w)];
                    if (v >= k->lo && v <= k->hi) { s += v; n++; }
                }
            out[(size_t)r * w + c] = n ? s / n : in[(size_t)r * w + c];
        }
}

int mvpMeanSp(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskHeight, int maskWidth, int minThresh, int maxThresh)
{
    MeanSp k = { maskHeight, maskWidth, minThresh, maxThresh };
    if (maskHeight < 1 || maskWidth < 1) return E_FILTER;
    if (minThresh > maxThresh) return E_VALUE;
    return per_plane(imgSrc, imgDst, -1, mean_sp, &k);
}

/* emphasize: (g - mean) * factor + g; illuminate: (127 - mean) * factor + g */
typedef struct { int mh, mw; double factor; int illum; } Emph;

static void emph(const double *in, double *out, int w, int h, const void *ctx)
{
    const Emph *k = ctx;
    double *kr = box(k->mh), *kc = box(k->mw);
    Sep s = { kr, k->mh, kc, k->mw };
    size_t i, n = (size_t)w * h;
    sep_conv(in, out, w, h, &s);
    for (i = 0; i < n; i++)
        out[i] = k->illum ? (127 - out[i]) * k->factor + in[i] : (in[i] - out[i]) * k->factor + in[i];
    free(kr);
    free(kc);
}

int mvpEmphasize(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskWidth, int maskHeight, float factor)
{
    Emph k = { maskHeight, maskWidth, factor, 0 };
    if (maskHeight < 1 || maskWidth < 1) return E_FILTER;
    return per_plane(imgSrc, imgDst, -1, emph, &k);
}

int mvpIlluminate(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maskWidth, int maskHeight, float factor)
{
    Emph k = { maskHeight, maskWidth, factor, 1 };
    if (maskHeight < 1 || maskWidth < 1) return E_FILTER;
    return per_plane(imgSrc, imgDst, -1, emph, &k);
}

/* ---- edge amplitudes ---- */
enum { EDGE_SUM_SQRT, EDGE_SUM_ABS, EDGE_X, EDGE_Y, EDGE_ROBERTS_MAX, EDGE_GRADIENT_MAX, EDGE_GRADIENT_SUM };
enum { K_SOBEL, K_PREWITT, K_ROBERTS, K_ROBINSON, K_SOBEL_DIR };
typedef struct { int kind, type; } Edge;

#define PX(dr, dc) in[(size_t)refl(r + (dr), h) * w + refl(c + (dc), w)]

static double combine(double a, double b, int type)
{
    switch (type) {
    case EDGE_SUM_SQRT: return sqrt(a * a + b * b);
    case EDGE_X: return a;
    case EDGE_Y: return b;
    case EDGE_ROBERTS_MAX: return fabs(a) > fabs(b) ? fabs(a) : fabs(b);
    case EDGE_GRADIENT_MAX: return fabs(a + b) > fabs(a - b) ? fabs(a + b) : fabs(a - b);
    case EDGE_GRADIENT_SUM: return fabs(a + b) + fabs(a - b);
    default: return fabs(a) + fabs(b);
    }
}

static void edge(const double *in, double *out, int w, int h, const void *ctx)
{
    const Edge *k = ctx;
    int r, c;
    for (r = 0; r < h; r++)
        for (c = 0; c < w; c++) {
            double gr, gc, v;
            if (k->kind == K_ROBERTS) {
                gc = PX(0, 0) - PX(1, 1);                  /* the two diagonal differences */
                gr = PX(0, 1) - PX(1, 0);
                v = combine(gc, gr, k->type);
            } else if (k->kind == K_ROBINSON) {
                double m[4], best = 0;
                int i;
                m[0] = (PX(-1, 1) + 2 * PX(0, 1) + PX(1, 1) - PX(-1, -1) - 2 * PX(0, -1) - PX(1, -1)) / 4;
                m[1] = (PX(-1, 1) + 2 * PX(-1, 0) + PX(-1, -1) - PX(1, -1) - 2 * PX(1, 0) - PX(1, 1)) / 4;
                m[2] = (2 * PX(-1, 1) + PX(-1, 0) + PX(0, 1) - 2 * PX(1, -1) - PX(1, 0) - PX(0, -1)) / 4;
                m[3] = (2 * PX(-1, -1) + PX(-1, 0) + PX(0, -1) - 2 * PX(1, 1) - PX(1, 0) - PX(0, 1)) / 4;
                for (i = 0; i < 4; i++)
                    if (fabs(m[i]) > best) best = fabs(m[i]);
                v = best;
            } else {
                double wgt = k->kind == K_PREWITT ? 1 : 2, nrm = k->kind == K_PREWITT ? 3 : 4;
                gc = (PX(-1, 1) + wgt * PX(0, 1) + PX(1, 1) - PX(-1, -1) - wgt * PX(0, -1) - PX(1, -1)) / nrm;
                gr = (PX(1, -1) + wgt * PX(1, 0) + PX(1, 1) - PX(-1, -1) - wgt * PX(-1, 0) - PX(-1, 1)) / nrm;
                if (k->kind == K_SOBEL_DIR) v = atan2(-gr, gc);
                else if (k->kind == K_PREWITT) v = fabs(gr) + fabs(gc);
                else v = k->type == EDGE_X ? gc : k->type == EDGE_Y ? gr : combine(gc, gr, k->type);
            }
            out[(size_t)r * w + c] = v;
        }
}

int mvpSobelAmp(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int filterType, int size)
{
    Edge k = { K_SOBEL, filterType };
    if (size < 1) return E_FILTER;
    return per_plane(imgSrc, imgDst, -1, edge, &k);
}

/* amplitude as mvpSobelAmp; direction as a float image in radians, atan2(-dRow, dCol) */
int mvpSobelDir(const MvpImageStruct *imgSrc, MvpImageStruct *imgAmp, MvpImageStruct *imgDir, int filterType, int size)
{
    Edge a = { K_SOBEL, filterType }, d = { K_SOBEL_DIR, 0 };
    MvpImageStruct amp;
    int ret;
    if (size < 1) return E_FILTER;
    if (!imgAmp || !imgDir) return E_NULL;
    memset(&amp, 0, sizeof(amp));
    ret = per_plane(imgSrc, &amp, -1, edge, &a);        /* into a scratch struct: imgSrc may be imgAmp */
    if (ret) return ret;
    ret = per_plane(imgSrc, imgDir, DT_F32, edge, &d);
    if (ret) { img_free(img_get(&amp)); return ret; }
    img_set(imgAmp, img_get(&amp));
    return 0;
}

int mvpPrewittAmp(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst)
{
    Edge k = { K_PREWITT, EDGE_SUM_ABS };
    return per_plane(imgSrc, imgDst, -1, edge, &k);
}

int mvpRoberts(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int filterType)
{
    Edge k = { K_ROBERTS, filterType };
    return per_plane(imgSrc, imgDst, -1, edge, &k);
}

int mvpRobinsonAmp(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst)
{
    Edge k = { K_ROBINSON, 0 };
    return per_plane(imgSrc, imgDst, -1, edge, &k);
}
