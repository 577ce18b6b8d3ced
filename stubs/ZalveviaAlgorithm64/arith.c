/* Plain stand-in of the native engine (ZalveviaAlgorithm64): image arithmetic and point operators
   (MvpArithmeticApi, and the gamma/LUT/exp operators of ToolInterfaceApi). Every channel is processed on its
   own, over the whole image; results keep the size, channels, pixel format and domain of the (first) input
   and its data type unless said otherwise, and are clamped/rounded to that type. The helpers ar_* are shared
   with arith_filter.c and arith_geom.c. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define E_VALUE (-1107)   /* MVP_ERR_INPUT_CONTROL_VALUE */
#define E_NULL (-1111)    /* MVP_ERR_INPUT_NULL_POINTER */
#define E_SIZE (-1104)    /* MVP_ERR_IMAGESIZE */

/* ---- shared helpers ---- */

/* a new image of the given size and type with the channels, pixel format and colour space of s;
   the domain of s is kept when the size is the same */
ImgMeta *ar_like(const ImgMeta *s, int w, int h, int dataType)
{
    ImgMeta *d = img_new(w, h, dataType, s->channel, s->pixelFormat);
    d->colorSpace = s->colorSpace;
    if (w == s->width && h == s->height && !s->fullDomain) {
        d->fullDomain = 0;
        reg_copy(&d->domain, &s->domain);
    }
    return d;
}

/* channel ch of m as width*height doubles (malloc) */
double *ar_plane(const ImgMeta *m, int ch)
{
    size_t n = (size_t)m->width * m->height, i = 0;
    double *p = malloc((n ? n : 1) * sizeof(double));
    int r, c;
    for (r = 0; r < m->height; r++)
        for (c = 0; c < m->width; c++) p[i++] = img_px(m, r, c, ch);
    return p;
}

void ar_put(ImgMeta *m, int ch, const double *p)
{
    size_t i = 0;
    int r, c;
    for (r = 0; r < m->height; r++)
        for (c = 0; c < m->width; c++) img_setpx(m, r, c, ch, p[i++]);
}

/* largest value of an integer type, 255 for the others */
double ar_maxval(int dataType)
{
    switch (dataType) {
    case DT_S8: return 127;
    case DT_U16: return 65535;
    case DT_S16: return 32767;
    case DT_S32: return 2147483647.0;
    case DT_U32: return 4294967295.0;
    default: return 255;
    }
}

/* 256-bin histogram of one channel (values rounded, clamped to 0..255) */
static void histo(const double *p, size_t n, double *h)
{
    size_t i;
    memset(h, 0, 256 * sizeof(double));
    for (i = 0; i < n; i++) {
        double v = floor(p[i] + 0.5);
        h[v < 0 ? 0 : v > 255 ? 255 : (int)v] += 1;
    }
}

/* ---- generic unary / binary operators ---- */
typedef double (*unop)(double v, const double *k);
typedef double (*binop)(double a, double b, const double *k);

static int unary(const MvpImageStruct *src, MvpImageStruct *dst, int dataType, unop f, const double *k)
{
    ImgMeta *s = img_get(src), *d;
    int ch, r, c;
    if (!s || !dst) return E_NULL;
    d = ar_like(s, s->width, s->height, dataType < 0 ? s->dataType : dataType);
    for (ch = 0; ch < s->channel; ch++)
        for (r = 0; r < s->height; r++)
            for (c = 0; c < s->width; c++) img_setpx(d, r, c, ch, f(img_px(s, r, c, ch), k));
    img_set(dst, d);
    return 0;
}

static int binary(const MvpImageStruct *src1, const MvpImageStruct *src2, MvpImageStruct *dst, binop f, const double *k)
{
    ImgMeta *a = img_get(src1), *b = img_get(src2), *d;
    int ch, r, c;
    if (!a || !b || !dst) return E_NULL;
    if (a->width != b->width || a->height != b->height || a->channel != b->channel) return E_SIZE;
    d = ar_like(a, a->width, a->height, a->dataType);
    for (ch = 0; ch < a->channel; ch++)
        for (r = 0; r < a->height; r++)
            for (c = 0; c < a->width; c++) img_setpx(d, r, c, ch, f(img_px(a, r, c, ch), img_px(b, r, c, ch), k));
    img_set(dst, d);
    return 0;
}

static double f_add(double a, double b, const double *k) { return (a + b) * k[0] + k[1]; }
static double f_sub(double a, double b, const double *k) { return (a - b) * k[0] + k[1]; }
static double f_mul(double a, double b, const double *k) { return a * b * k[0] + k[1]; }
static double f_div(double a, double b, const double *k) { return b == 0 ? 0 : a / b * k[0] + k[1]; }
static double f_absdiff(double a, double b, const double *k) { return fabs(a - b) * k[0]; }
static double f_max(double a, double b, const double *k) { return a > b ? a : b; }
static double f_min(double a, double b, const double *k) { return a < b ? a : b; }
/* k[0] = 0: clip to the type; 1: mark results below zero with the smallest value of the type */
static double f_submodel(double a, double b, const double *k) { return (k[0] == 1 && a - b < 0) ? k[1] : a - b; }

static double f_scale(double v, const double *k) { return v * k[0] + k[1]; }
static double f_abs(double v, const double *k) { return fabs(v); }
static double f_sqrt(double v, const double *k) { return v > 0 ? sqrt(v) : 0; }
static double f_pow(double v, const double *k) { return pow(v, k[0]); }
static double f_exp(double v, const double *k) { return pow(k[0], v); }
static double f_invert(double v, const double *k) { return k[0] - v; }
static double f_range(double v, const double *k) { return (v - k[0]) * k[1]; }
static double f_thresh(double v, const double *k) { return (v >= k[0] && v <= k[1]) ? k[2] : 0; }

/* ---- MvpArithmeticApi: two images ---- */
int mvpAddImage(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst, float mult, float add)
{
    double k[2] = { mult, add };
    return binary(imgSrc1, imgSrc2, imgDst, f_add, k);
}

int mvpSubImage(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst, float mult, float add)
{
    double k[2] = { mult, add };
    return binary(imgSrc1, imgSrc2, imgDst, f_sub, k);
}

int mvpMultImage(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst, float mult, float add)
{
    double k[2] = { mult, add };
    return binary(imgSrc1, imgSrc2, imgDst, f_mul, k);
}

int mvpDivImage(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst, float mult, float add)
{
    double k[2] = { mult, add };
    return binary(imgSrc1, imgSrc2, imgDst, f_div, k);
}

int mvpAbsDiffImage(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst, float mult)
{
    double k[1] = { mult };
    return binary(imgSrc1, imgSrc2, imgDst, f_absdiff, k);
}

int mvpMaxImage(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst)
{
    return binary(imgSrc1, imgSrc2, imgDst, f_max, NULL);
}

int mvpMinImage(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst)
{
    return binary(imgSrc1, imgSrc2, imgDst, f_min, NULL);
}

int mvpSubImageModel(const MvpImageStruct *imgSrc1, const MvpImageStruct *imgSrc2, MvpImageStruct *imgDst, int overFlowModel)
{
    ImgMeta *a = img_get(imgSrc1);
    double k[2] = { overFlowModel, 0 };
    if (!a) return E_NULL;
    if (a->dataType == DT_S8) k[1] = -128;
    else if (a->dataType == DT_S16) k[1] = -32768;
    else if (a->dataType == DT_S32) k[1] = -2147483648.0;
    else if (a->dataType == DT_F32 || a->dataType == DT_F64) k[1] = -3.4e38;
    return binary(imgSrc1, imgSrc2, imgDst, f_submodel, k);
}

/* ---- one image ---- */
int mvpScaleImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, float mult, float add)
{
    double k[2] = { mult, add };
    return unary(imgSrc, imgDst, -1, f_scale, k);
}

int mvpAbsImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst)
{
    return unary(imgSrc, imgDst, -1, f_abs, NULL);
}

int mvpSqrtImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst)
{
    return unary(imgSrc, imgDst, -1, f_sqrt, NULL);
}

int mvpPowImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, double exponent)
{
    double k[1] = { exponent };
    return unary(imgSrc, imgDst, -1, f_pow, k);
}

/* ToolInterfaceApi: result = baseVal ^ gray value */
int mvpExpImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, double baseVal)
{
    double k[1] = { baseVal };
    return unary(imgSrc, imgDst, -1, f_exp, k);
}

/* unsigned types: max - g; signed and real types: -g */
int mvpInvertImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst)
{
    ImgMeta *s = img_get(imgSrc);
    double k[1] = { 0 };
    if (!s) return E_NULL;
    if (s->dataType == DT_U8 || s->dataType == DT_U16 || s->dataType == DT_U32) k[0] = ar_maxval(s->dataType);
    return unary(imgSrc, imgDst, -1, f_invert, k);
}

/* pixels in [threshold1, threshold2] get maxval, the others 0 */
int mvpThreshold(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int threshold1, int threshold2, int maxval)
{
    double k[3] = { threshold1, threshold2, maxval };
    return unary(imgSrc, imgDst, -1, f_thresh, k);
}

/* Otsu threshold t per channel; pixels above t get maxval, the others 0 */
int mvpThreshOtsu(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int maxval)
{
    ImgMeta *s = img_get(imgSrc), *d;
    size_t n, i;
    int ch, t;
    if (!s || !imgDst) return E_NULL;
    n = (size_t)s->width * s->height;
    d = ar_like(s, s->width, s->height, s->dataType);
    for (ch = 0; ch < s->channel; ch++) {
        double *p = ar_plane(s, ch), h[256], sum = 0, sumB = 0, wB = 0, best = -1;
        int thr = 0;
        histo(p, n, h);
        for (t = 0; t < 256; t++) sum += t * h[t];
        for (t = 0; t < 256; t++) {
            double wF, mB, mF, v;
            wB += h[t];
            if (wB == 0) continue;
            wF = n - wB;
            if (wF == 0) break;
            sumB += t * h[t];
            mB = sumB / wB;
            mF = (sum - sumB) / wF;
            v = wB * wF * (mB - mF) * (mB - mF);
            if (v > best) { best = v; thr = t; }
        }
        for (i = 0; i < n; i++) p[i] = p[i] > thr ? maxval : 0;
        ar_put(d, ch, p);
        free(p);
    }
    img_set(imgDst, d);
    return 0;
}

/* cumulative histogram equalisation to 0..255 */
int mvpEquHistoImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst)
{
    ImgMeta *s = img_get(imgSrc), *d;
    size_t n, i;
    int ch, t;
    if (!s || !imgDst) return E_NULL;
    n = (size_t)s->width * s->height;
    d = ar_like(s, s->width, s->height, s->dataType);
    for (ch = 0; ch < s->channel; ch++) {
        double *p = ar_plane(s, ch), h[256], cdf[256], acc = 0, cmin = 0;
        histo(p, n, h);
        for (t = 0; t < 256; t++) {
            acc += h[t];
            cdf[t] = acc;
            if (cmin == 0 && acc > 0) cmin = acc;
        }
        for (i = 0; i < n; i++) {
            double v = floor(p[i] + 0.5);
            int g = v < 0 ? 0 : v > 255 ? 255 : (int)v;
            p[i] = n > cmin ? (cdf[g] - cmin) / (n - cmin) * 255 : p[i];
        }
        ar_put(d, ch, p);
        free(p);
    }
    img_set(imgDst, d);
    return 0;
}

/* maps [lo, hi] of each channel linearly onto 0..255 */
static int stretch(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, double left, double right, int useHisto, double fixLo, double fixHi)
{
    ImgMeta *s = img_get(imgSrc), *d;
    size_t n, i;
    int ch;
    if (!s || !imgDst) return E_NULL;
    n = (size_t)s->width * s->height;
    d = ar_like(s, s->width, s->height, s->dataType);
    for (ch = 0; ch < s->channel; ch++) {
        double *p = ar_plane(s, ch), lo = fixLo, hi = fixHi;
        if (useHisto) {                       /* clip the given fractions at both ends of the histogram */
            double h[256], acc = 0;
            int t;
            histo(p, n, h);
            lo = 0;
            hi = 255;
            for (t = 0; t < 256; t++) { acc += h[t]; if (acc > left * n) { lo = t; break; } }
            acc = 0;
            for (t = 255; t >= 0; t--) { acc += h[t]; if (acc > right * n) { hi = t; break; } }
        } else {
            double mn = n ? p[0] : 0, mx = mn;
            for (i = 1; i < n; i++) { if (p[i] < mn) mn = p[i]; if (p[i] > mx) mx = p[i]; }
            if (lo < 0) lo = mn;
            if (hi < 0) hi = mx;
        }
        if (hi > lo) {
            double k[2] = { lo, 255.0 / (hi - lo) };
            for (i = 0; i < n; i++) p[i] = f_range(p[i], k);
        }
        ar_put(d, ch, p);
        free(p);
    }
    img_set(imgDst, d);
    return 0;
}

int mvpScaleImageMax(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst)
{
    return stretch(imgSrc, imgDst, 0, 0, 0, -1, -1);
}

/* a negative bound is replaced by the image's own minimum / maximum */
int mvpScaleImageRange(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int minGray, int maxGray)
{
    return stretch(imgSrc, imgDst, 0, 0, 0, minGray, maxGray);
}

/* leftRatio / rightRatio: fractions (0..1) of the pixels clipped at the dark / bright end */
int mvpHistStretch(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, float leftRatio, float rightRatio)
{
    double l = leftRatio, r = rightRatio;
    if (l < 0 || r < 0 || l + r >= 1) return E_VALUE;
    return stretch(imgSrc, imgDst, l, r, 1, 0, 0);
}

/* ---- ToolInterfaceApi point operators ---- */
int mvpLutTrans(const MvpImageStruct *imgSrc, MvpImageStruct *imageResult, int lutNum, const unsigned char *lut)
{
    ImgMeta *s = img_get(imgSrc), *d;
    int ch, r, c;
    if (!s || !imageResult || !lut) return E_NULL;
    if (lutNum < 1) return E_VALUE;
    d = ar_like(s, s->width, s->height, s->dataType);
    for (ch = 0; ch < s->channel; ch++)
        for (r = 0; r < s->height; r++)
            for (c = 0; c < s->width; c++) {
                double v = img_px(s, r, c, ch);
                long g = (long)floor(v + 0.5);
                img_setpx(d, r, c, ch, (g >= 0 && g < lutNum) ? lut[g] : v);
            }
    img_set(imageResult, d);
    return 0;
}

/* encode: y = (1+offset) x^gamma - offset above the threshold, linear below (continuous);
   decode (encode = 0): the inverse; x = g / maxGray, result y * maxGray */
int mvpGammaImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, double gamma, double offset, double threshold, double maxGray, int encode)
{
    ImgMeta *s = img_get(imgSrc), *d;
    double slope;
    int ch, r, c;
    if (!s || !imgDst) return E_NULL;
    if (gamma <= 0 || maxGray <= 0 || threshold < 0 || offset <= -1) return E_VALUE;
    slope = threshold > 0 ? ((1 + offset) * pow(threshold, gamma) - offset) / threshold : 0;
    d = ar_like(s, s->width, s->height, s->dataType);
    for (ch = 0; ch < s->channel; ch++)
        for (r = 0; r < s->height; r++)
            for (c = 0; c < s->width; c++) {
                double x = img_px(s, r, c, ch) / maxGray, y;
                if (encode)
                    y = x < threshold ? x * slope : (1 + offset) * pow(x, gamma) - offset;
                else if (x < threshold * slope)
                    y = slope > 0 ? x / slope : 0;
                else
                    y = pow((x + offset) / (1 + offset), 1 / gamma);
                img_setpx(d, r, c, ch, y * maxGray);
            }
    img_set(imgDst, d);
    return 0;
}
