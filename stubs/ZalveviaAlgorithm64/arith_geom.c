/* Plain stand-in of the native engine (ZalveviaAlgorithm64): geometric image transforms (affine, projective,
   rotate, mirror, zoom, polar) and tiling (MvpArithmeticApi; tile operators of ToolInterfaceApi).
   Matrices follow hommat.c (row-major 3x3 on (row, col, 1)) and map pixel centres (r, c) directly, as the
   region transform does.
   Interpolation: 0 nearest, anything else bilinear (bicubic is done as bilinear). Pixels that fall outside
   the source are 0. Results get a full domain. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define E_VALUE (-1107)          /* MVP_ERR_INPUT_CONTROL_VALUE */
#define E_NULL (-1111)           /* MVP_ERR_INPUT_NULL_POINTER */
#define E_SIZE (-1104)           /* MVP_ERR_IMAGESIZE */
#define E_NOT_INVERTIBLE (-3001) /* MVP_MAT_ERR_NOT_INVERTIBLE */

double *ar_plane(const ImgMeta *m, int ch);
void    ar_put(ImgMeta *m, int ch, const double *p);
int     hm_inv(const double *m, double *out);
void    hm_mul(const double *a, const double *b, double *out);

/* value at pixel-index coordinates (r, c) of a w*h plane; 0 outside (half a pixel of slack at the border) */
static double sample(const double *p, int w, int h, double r, double c, int interp)
{
    int r0, c0, r1, c1;
    double fr, fc;
    if (r < -0.5 || c < -0.5 || r > h - 0.5 || c > w - 0.5 || w < 1 || h < 1) return 0;
    if (interp == 0) {
        r0 = (int)floor(r + 0.5);
        c0 = (int)floor(c + 0.5);
        if (r0 >= h) r0 = h - 1;
        if (c0 >= w) c0 = w - 1;
        return p[(size_t)r0 * w + c0];
    }
    if (r < 0) r = 0;
    if (c < 0) c = 0;
    if (r > h - 1) r = h - 1;
    if (c > w - 1) c = w - 1;
    r0 = (int)floor(r);
    c0 = (int)floor(c);
    r1 = r0 + 1 < h ? r0 + 1 : r0;
    c1 = c0 + 1 < w ? c0 + 1 : c0;
    fr = r - r0;
    fc = c - c0;
    return (1 - fr) * ((1 - fc) * p[(size_t)r0 * w + c0] + fc * p[(size_t)r0 * w + c1])
         + fr * ((1 - fc) * p[(size_t)r1 * w + c0] + fc * p[(size_t)r1 * w + c1]);
}

/* a new image of size w*h like s but with a full domain */
static ImgMeta *like_full(const ImgMeta *s, int w, int h)
{
    ImgMeta *d = img_new(w, h, s->dataType, s->channel, s->pixelFormat);
    d->colorSpace = s->colorSpace;
    return d;
}

/* dst pixel (r, c) takes the source value at map(r, c); map gives source pixel-index coordinates */
typedef void (*mapfn)(double r, double c, double *sr, double *sc, const void *ctx);

static int remap(const MvpImageStruct *src, MvpImageStruct *dst, int w, int h, int interp, mapfn map, const void *ctx)
{
    ImgMeta *s = img_get(src), *d;
    int ch, r, c;
    if (!s || !dst) return E_NULL;
    if (w < 0 || h < 0) return E_SIZE;
    d = like_full(s, w, h);
    for (ch = 0; ch < s->channel; ch++) {
        double *in = ar_plane(s, ch), *out = malloc(((size_t)w * h + 1) * sizeof(double));
        for (r = 0; r < h; r++)
            for (c = 0; c < w; c++) {
                double sr, sc;
                map(r, c, &sr, &sc, ctx);
                out[(size_t)r * w + c] = sample(in, s->width, s->height, sr, sc, interp);
            }
        ar_put(d, ch, out);
        free(in);
        free(out);
    }
    img_set(dst, d);
    return 0;
}

/* ---- affine / projective ---- */
static void map_hom(double r, double c, double *sr, double *sc, const void *ctx)
{
    const double *m = ctx;   /* inverse matrix */
    double rr = m[0] * r + m[1] * c + m[2], cc = m[3] * r + m[4] * c + m[5], ww = m[6] * r + m[7] * c + m[8];
    if (ww != 0 && ww != 1) { rr /= ww; cc /= ww; }
    *sr = rr;
    *sc = cc;
}

/* size holding the transformed image (its pixels reach half a pixel beyond their centres) when it is
   anchored at (0, 0) */
static void fit_size(const double *m, int w, int h, int *ow, int *oh)
{
    double pts[4][2] = { { -0.5, -0.5 }, { -0.5, w - 0.5 }, { h - 0.5, -0.5 }, { h - 0.5, w - 0.5 } }, mr = 0, mc = 0;
    int i;
    for (i = 0; i < 4; i++) {
        double r = m[0] * pts[i][0] + m[1] * pts[i][1] + m[2], c = m[3] * pts[i][0] + m[4] * pts[i][1] + m[5];
        double ww = m[6] * pts[i][0] + m[7] * pts[i][1] + m[8];
        if (ww != 0 && ww != 1) { r /= ww; c /= ww; }
        if (r > mr) mr = r;
        if (c > mc) mc = c;
    }
    *oh = (int)ceil(mr - 1e-6);
    *ow = (int)ceil(mc - 1e-6);
    if (*oh < 1) *oh = 1;
    if (*ow < 1) *ow = 1;
}

static int hom_image(const MvpImageStruct *src, MvpImageStruct *dst, const MvpHomMatStruct *homMat, int interp, int adapt, int w, int h)
{
    ImgMeta *s = img_get(src);
    double inv[9];
    if (!s || !dst || !homMat) return E_NULL;
    if (hm_inv(homMat->mat, inv)) return E_NOT_INVERTIBLE;
    if (w < 0) {
        w = s->width;
        h = s->height;
        if (adapt) fit_size(homMat->mat, s->width, s->height, &w, &h);
    }
    return remap(src, dst, w, h, interp, map_hom, inv);
}

/* adaptImageSize = 1: the output grows (right and down) to hold the whole transformed image */
int mvpAffineTransImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, const MvpHomMatStruct *homMat, int interpolation, int adaptImageSize)
{
    return hom_image(imgSrc, imgDst, homMat, interpolation, adaptImageSize, -1, -1);
}

int mvpAffineTransImageSize(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, const MvpHomMatStruct *homMat, int height, int width, int interpolation)
{
    if (width < 1 || height < 1) return E_SIZE;
    return hom_image(imgSrc, imgDst, homMat, interpolation, 0, width, height);
}

int mvpProjectiveTransImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, const MvpHomMatStruct *homMat, int interpolation, int adaptImageSize, int transFormDomain)
{
    return hom_image(imgSrc, imgDst, homMat, interpolation, adaptImageSize, -1, -1);
}

/* counterclockwise by angle (radians) about the image centre; the size is kept, width and height swap
   for a quarter turn */
int mvpRotateImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, float angle, int interpolation)
{
    ImgMeta *s = img_get(imgSrc);
    double a = angle, q, m[9], t1[9], t2[9], r[9];
    int w, h;
    if (!s || !imgDst) return E_NULL;
    w = s->width;
    h = s->height;
    q = fmod(fabs(a), M_PI);
    if (fabs(q - M_PI / 2) < 1e-6) { w = s->height; h = s->width; }
    /* forward: T(dst centre) * R(a) * T(-src centre); the remap needs the inverse */
    memset(t1, 0, sizeof(t1)); t1[0] = t1[4] = t1[8] = 1; t1[2] = (h - 1) / 2.0; t1[5] = (w - 1) / 2.0;
    memset(t2, 0, sizeof(t2)); t2[0] = t2[4] = t2[8] = 1; t2[2] = -(s->height - 1) / 2.0; t2[5] = -(s->width - 1) / 2.0;
    memset(r, 0, sizeof(r)); r[0] = cos(a); r[1] = -sin(a); r[3] = sin(a); r[4] = cos(a); r[8] = 1;
    hm_mul(t1, r, m);
    hm_mul(m, t2, m);
    hm_inv(m, m);
    return remap(imgSrc, imgDst, w, h, interpolation, map_hom, m);
}

/* 0 (MVP_MIRROR_HORIZONTAL): columns reversed; 1 or -1 (VERTICAL): rows reversed; 2 (DIAGONAL): transposed */
typedef struct { int mode, w, h; } Mirror;

static void map_mirror(double r, double c, double *sr, double *sc, const void *ctx)
{
    const Mirror *k = ctx;
    *sr = r;
    *sc = c;
    if (k->mode == 0) *sc = k->w - 1 - c;
    else if (k->mode == 2) { *sr = c; *sc = r; }
    else *sr = k->h - 1 - r;
}

int mvpMirrorImage(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int direction)
{
    ImgMeta *s = img_get(imgSrc);
    Mirror k;
    if (!s || !imgDst) return E_NULL;
    if (direction < -1 || direction > 2) return E_VALUE;
    k.mode = direction;
    k.w = s->width;
    k.h = s->height;
    if (direction == 2) return remap(imgSrc, imgDst, s->height, s->width, 0, map_mirror, &k);
    return remap(imgSrc, imgDst, s->width, s->height, 0, map_mirror, &k);
}

/* ---- zoom ---- */
typedef struct { double fr, fc; } Zoom;   /* source pixels per destination pixel */

static void map_zoom(double r, double c, double *sr, double *sc, const void *ctx)
{
    const Zoom *k = ctx;
    *sr = (r + 0.5) * k->fr - 0.5;
    *sc = (c + 0.5) * k->fc - 0.5;
}

int mvpZoomImageSize(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int height, int width, int interpolation)
{
    ImgMeta *s = img_get(imgSrc);
    Zoom k;
    if (!s || !imgDst) return E_NULL;
    if (width < 1 || height < 1) return E_SIZE;
    k.fr = (double)s->height / height;
    k.fc = (double)s->width / width;
    return remap(imgSrc, imgDst, width, height, interpolation, map_zoom, &k);
}

int mvpZoomImageFactor(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, float scaleHeight, float scaleWidth, int interpolation)
{
    ImgMeta *s = img_get(imgSrc);
    int w, h;
    if (!s || !imgDst) return E_NULL;
    if (scaleHeight <= 0 || scaleWidth <= 0) return E_VALUE;
    h = (int)floor(s->height * (double)scaleHeight + 0.5);
    w = (int)floor(s->width * (double)scaleWidth + 0.5);
    if (w < 1) w = 1;
    if (h < 1) h = 1;
    return mvpZoomImageSize(imgSrc, imgDst, h, w, interpolation);
}

/* ---- polar transforms: angle counterclockwise from the column axis, point = (row - r sin a, col + r cos a) ---- */
typedef struct { double row, col, a0, a1, r0, r1; int w, h, sw, sh; } Polar;

/* output row i <-> radius, column j <-> angle */
static void map_polar(double r, double c, double *sr, double *sc, const void *ctx)
{
    const Polar *k = ctx;
    double rad = k->r0 + (k->h > 1 ? (k->r1 - k->r0) * r / (k->h - 1) : 0);
    double ang = k->a0 + (k->w > 1 ? (k->a1 - k->a0) * c / (k->w - 1) : 0);
    *sr = k->row - rad * sin(ang);
    *sc = k->col + rad * cos(ang);
}

/* back from a polar image (radius along its rows, angle along its columns) to Cartesian pixels */
static void map_polar_inv(double r, double c, double *sr, double *sc, const void *ctx)
{
    const Polar *k = ctx;
    double dr = k->row - r, dc = c - k->col, rad = hypot(dr, dc), ang = atan2(dr, dc), span = k->a1 - k->a0;
    if (span >= 0) { while (ang < k->a0) ang += 2 * M_PI; while (ang >= k->a0 + 2 * M_PI) ang -= 2 * M_PI; }
    else { while (ang > k->a0) ang -= 2 * M_PI; while (ang <= k->a0 - 2 * M_PI) ang += 2 * M_PI; }
    *sr = k->r1 != k->r0 ? (rad - k->r0) / (k->r1 - k->r0) * (k->sh - 1) : -1e9;
    *sc = span != 0 ? (ang - k->a0) / span * (k->sw - 1) : -1e9;
}

int mvpPolarTransImageExt(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int row, int col, float angleStart, float angleEnd, int radiusStart, int radiusEnd, int height, int width, int interpolation)
{
    Polar k = { row, col, angleStart, angleEnd, radiusStart, radiusEnd, width, height, 0, 0 };
    if (width < 1 || height < 1) return E_SIZE;
    return remap(imgSrc, imgDst, width, height, interpolation, map_polar, &k);
}

int mvpPolarTransImageInv(const MvpImageStruct *imgSrc, MvpImageStruct *imgDst, int row, int col, float angleStart, float angleEnd, int radiusStart, int radiusEnd, int width, int height, int interpolation)
{
    ImgMeta *s = img_get(imgSrc);
    Polar k = { row, col, angleStart, angleEnd, radiusStart, radiusEnd, width, height, 0, 0 };
    if (!s || !imgDst) return E_NULL;
    if (width < 1 || height < 1) return E_SIZE;
    k.sw = s->width;
    k.sh = s->height;
    return remap(imgSrc, imgDst, width, height, interpolation, map_polar_inv, &k);
}

/* ---- tiling (ToolInterfaceApi): the images come as an array of MvpImageStruct ---- */
static void paste(ImgMeta *d, const ImgMeta *s, int r1, int c1, int r2, int c2, int offRow, int offCol)
{
    int ch, r, c;
    for (ch = 0; ch < d->channel && ch < s->channel; ch++)
        for (r = r1; r <= r2; r++)
            for (c = c1; c <= c2; c++) img_setpx(d, offRow + r, offCol + c, ch, img_px(s, r, c, ch));
}

/* tileOrder 0: row by row, 1: column by column; every cell is as large as the largest image */
int mvpTileImages(const MvpImageStruct *imgSrcs, int picNum, MvpImageStruct *imgDst, int numColumns, int tileOrder)
{
    ImgMeta *first, *d;
    int i, cw = 0, ch = 0, rows;
    if (!imgSrcs || !imgDst) return E_NULL;
    if (picNum < 1 || numColumns < 1) return E_VALUE;
    for (i = 0; i < picNum; i++) {
        ImgMeta *m = img_get(&imgSrcs[i]);
        if (!m) return E_NULL;
        if (m->width > cw) cw = m->width;
        if (m->height > ch) ch = m->height;
    }
    first = img_get(&imgSrcs[0]);
    rows = (picNum + numColumns - 1) / numColumns;
    d = like_full(first, cw * numColumns, ch * rows);
    for (i = 0; i < picNum; i++) {
        ImgMeta *m = img_get(&imgSrcs[i]);
        int gr = tileOrder == 1 ? i % rows : i / numColumns, gc = tileOrder == 1 ? i / rows : i % numColumns;
        paste(d, m, 0, 0, m->height - 1, m->width - 1, gr * ch, gc * cw);
    }
    img_set(imgDst, d);
    return 0;
}

/* image i is placed with its origin at (offsetRow[i], offsetCol[i]); only its part row1..row2, col1..col2 is
   copied (-1 for all four: the whole image) */
int mvpTileImageOffset(const MvpImageStruct *imgSrcs, int num, MvpImageStruct *imgDst, const int *offsetRow, const int *offsetCol,
                       const int *row1, const int *col1, const int *row2, const int *col2, int width, int height)
{
    ImgMeta *d;
    int i;
    if (!imgSrcs || !imgDst || !offsetRow || !offsetCol || !row1 || !col1 || !row2 || !col2) return E_NULL;
    if (num < 1) return E_VALUE;
    if (width < 1 || height < 1) return E_SIZE;
    for (i = 0; i < num; i++)
        if (!img_get(&imgSrcs[i])) return E_NULL;
    d = like_full(img_get(&imgSrcs[0]), width, height);
    for (i = 0; i < num; i++) {
        ImgMeta *m = img_get(&imgSrcs[i]);
        int r1 = row1[i], c1 = col1[i], r2 = row2[i], c2 = col2[i];
        if (r1 == -1 && c1 == -1 && r2 == -1 && c2 == -1) { r1 = c1 = 0; r2 = m->height - 1; c2 = m->width - 1; }
        if (r1 < 0) r1 = 0;
        if (c1 < 0) c1 = 0;
        if (r2 >= m->height) r2 = m->height - 1;
        if (c2 >= m->width) c2 = m->width - 1;
        paste(d, m, r1, c1, r2, c2, offsetRow[i], offsetCol[i]);
    }
    img_set(imgDst, d);
    return 0;
}
