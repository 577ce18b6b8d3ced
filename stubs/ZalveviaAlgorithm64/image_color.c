/* Plain stand-in of the native engine (ZalveviaAlgorithm64): channels and colour. Access/append channels,
   decompose/compose, gray <-> BGR, BGR -> RGB/HSV, colour-space transforms, data type and pixel format
   conversion. Three-channel images keep B, G, R unless their colour space says RGB. */
#include "image_int.h"
#include <math.h>
#include <string.h>

/* a single-channel copy of channel c of m */
static ImgMeta *take_channel(const ImgMeta *m, int c)
{
    ImgMeta *d = img_like(m, 1, m->dataType);
    int y, x;
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++) img_setpx(d, y, x, 0, img_px(m, y, x, c));
    return d;
}

static int same_shape(const ImgMeta *a, const ImgMeta *b)
{
    return a->width == b->width && a->height == b->height && a->dataType == b->dataType;
}

/* channel is counted from 1 */
int mvpAccessChannel(MvpImageStruct *src, MvpImageStruct *dst, int channel)
{
    SRC(m, src);
    if (channel < 1 || channel > m->channel) return ERR_INPUT_VALUE;
    return img_out(dst, take_channel(m, channel - 1));
}

int mvpAppendChannel(MvpImageStruct *multiChannelImage, MvpImageStruct *image, MvpImageStruct *imageExtended)
{
    ImgMeta *d;
    int y, x, c;
    SRC(a, multiChannelImage);
    SRC(b, image);
    if (!same_shape(a, b)) return ERR_IMAGESIZE;
    d = img_like(a, a->channel + b->channel, a->dataType);
    for (y = 0; y < a->height; y++)
        for (x = 0; x < a->width; x++) {
            for (c = 0; c < a->channel; c++) img_setpx(d, y, x, c, img_px(a, y, x, c));
            for (c = 0; c < b->channel; c++) img_setpx(d, y, x, a->channel + c, img_px(b, y, x, c));
        }
    return img_out(imageExtended, d);
}

int mvpDecompose3(MvpImageStruct *src, MvpImageStruct *img1, MvpImageStruct *img2, MvpImageStruct *img3)
{
    ImgMeta *o1, *o2, *o3;
    SRC(m, src);
    if (m->channel != 3) return ERR_IMAGE_TYPE;
    if (!img1 || !img2 || !img3) return ERR_NULL_POINTER;
    o1 = take_channel(m, 0);
    o2 = take_channel(m, 1);
    o3 = take_channel(m, 2);
    img_out(img1, o1);
    img_out(img2, o2);
    img_out(img3, o3);
    return MVP_OK;
}

static int compose3(MvpImageStruct *i1, MvpImageStruct *i2, MvpImageStruct *i3, MvpImageStruct *dst, int pf)
{
    ImgMeta *d;
    const ImgMeta *in[3];
    int y, x, c;
    SRC(a, i1);
    SRC(b, i2);
    SRC(e, i3);
    if (a->channel != 1 || b->channel != 1 || e->channel != 1) return ERR_IMAGE_TYPE;
    if (!same_shape(a, b) || !same_shape(a, e)) return ERR_IMAGESIZE;
    in[0] = a; in[1] = b; in[2] = e;
    d = img_new(a->width, a->height, a->dataType, 3, pf);
    d->colorSpace = CS_BGR;
    img_copy_domain(d, a);
    for (c = 0; c < 3; c++)
        for (y = 0; y < a->height; y++)
            for (x = 0; x < a->width; x++) img_setpx(d, y, x, c, img_px(in[c], y, x, 0));
    return img_out(dst, d);
}

int mvpCompose3(MvpImageStruct *i1, MvpImageStruct *i2, MvpImageStruct *i3, MvpImageStruct *dst)
{
    return compose3(i1, i2, i3, dst, PF_PACKED);
}

int mvpCompose3Planar(MvpImageStruct *i1, MvpImageStruct *i2, MvpImageStruct *i3, MvpImageStruct *dst)
{
    return compose3(i1, i2, i3, dst, PF_PLANAR);
}

static int gray_to_bgr(MvpImageStruct *src, MvpImageStruct *dst, int pf)
{
    ImgMeta *d;
    int y, x, c;
    SRC(m, src);
    if (m->channel != 1) return ERR_IMAGE_TYPE;
    d = img_new(m->width, m->height, m->dataType, 3, pf);
    d->colorSpace = CS_BGR;
    img_copy_domain(d, m);
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++) {
            double v = img_px(m, y, x, 0);
            for (c = 0; c < 3; c++) img_setpx(d, y, x, c, v);
        }
    return img_out(dst, d);
}

int mvpGrayToBgr(MvpImageStruct *src, MvpImageStruct *dst) { return gray_to_bgr(src, dst, PF_PACKED); }
int mvpGrayToBgrPlanar(MvpImageStruct *src, MvpImageStruct *dst) { return gray_to_bgr(src, dst, PF_PLANAR); }

int mvpBgrToGray(MvpImageStruct *src, MvpImageStruct *dst)
{
    ImgMeta *d;
    int y, x, r, b;
    SRC(m, src);
    if (m->channel == 1) return img_out(dst, img_copy(m));
    if (m->channel != 3) return ERR_IMAGE_TYPE;
    r = ch_red(m);
    b = ch_blue(m);
    d = img_like(m, 1, m->dataType);
    d->pixelFormat = PF_PACKED;
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++)
            img_setpx(d, y, x, 0, 0.299 * img_px(m, y, x, r) + 0.587 * img_px(m, y, x, 1) + 0.114 * img_px(m, y, x, b));
    return img_out(dst, d);
}

int mvpBgrToRgb(MvpImageStruct *src, MvpImageStruct *dst)
{
    ImgMeta *d;
    int y, x, c;
    SRC(m, src);
    if (m->channel != 3) return ERR_IMAGE_TYPE;
    d = img_like(m, 3, m->dataType);
    d->colorSpace = m->colorSpace == CS_RGB ? CS_BGR : CS_RGB;
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++)
            for (c = 0; c < 3; c++) img_setpx(d, y, x, c, img_px(m, y, x, 2 - c));
    return img_out(dst, d);
}

/* ---- colour spaces. Values are on the scale of the input (255 for bytes); hue and saturation are
   scaled to that range too (hue 0..360 degrees -> 0..scale). YUV puts U and V around scale/2. ---- */
static double dt_scale(int dt) { return dt == DT_U16 ? 65535.0 : dt == DT_F32 || dt == DT_F64 ? 1.0 : 255.0; }

static void rgb_to(int space, double r, double g, double b, double s, double out[3])
{
    double mx = fmax(r, fmax(g, b)), mn = fmin(r, fmin(g, b)), d = mx - mn, h = 0;
    if (space == 0 || space == 1) {           /* HSV, HSI: hue in degrees */
        if (d > 0) {
            if (mx == r) h = 60 * fmod((g - b) / d, 6);
            else if (mx == g) h = 60 * ((b - r) / d + 2);
            else h = 60 * ((r - g) / d + 4);
            if (h < 0) h += 360;
        }
        out[0] = h / 360 * s;
        if (space == 0) {
            out[1] = mx > 0 ? d / mx * s : 0;
            out[2] = mx;
        } else {
            double i = (r + g + b) / 3;
            out[1] = i > 0 ? (1 - mn / i) * s : 0;
            out[2] = i;
        }
    } else if (space == 2) {                  /* YUV */
        double y = 0.299 * r + 0.587 * g + 0.114 * b;
        out[0] = y;
        out[1] = 0.492 * (b - y) + s / 2;
        out[2] = 0.877 * (r - y) + s / 2;
    } else if (space == CS_BGR) {
        out[0] = b; out[1] = g; out[2] = r;
    } else {
        out[0] = r; out[1] = g; out[2] = b;
    }
}

static void to_rgb(int space, const double in[3], double s, double *r, double *g, double *b)
{
    if (space == 0) {                         /* HSV */
        double h = in[0] / s * 360, sat = in[1] / s, v = in[2];
        double c = v * sat, hp = fmod(h / 60, 6), x = c * (1 - fabs(fmod(hp, 2) - 1)), m = v - c;
        double rr = 0, gg = 0, bb = 0;
        if (hp < 1) { rr = c; gg = x; } else if (hp < 2) { rr = x; gg = c; } else if (hp < 3) { gg = c; bb = x; }
        else if (hp < 4) { gg = x; bb = c; } else if (hp < 5) { rr = x; bb = c; } else { rr = c; bb = x; }
        *r = rr + m; *g = gg + m; *b = bb + m;
    } else if (space == 1) {                  /* HSI */
        double h = in[0] / s * 2 * M_PI, sat = in[1] / s, i = in[2];
        double a = i * (1 - sat), k;
        int sector = (int)(h / (2 * M_PI / 3));
        double hh = h - sector * (2 * M_PI / 3);
        k = i * (1 + sat * cos(hh) / cos(M_PI / 3 - hh));
        if (sector == 0) { *b = a; *r = k; *g = 3 * i - (*r + *b); }
        else if (sector == 1) { *r = a; *g = k; *b = 3 * i - (*r + *g); }
        else { *g = a; *b = k; *r = 3 * i - (*g + *b); }
    } else if (space == 2) {                  /* YUV */
        double y = in[0], u = in[1] - s / 2, v = in[2] - s / 2;
        *r = y + v / 0.877;
        *b = y + u / 0.492;
        *g = (y - 0.299 * *r - 0.114 * *b) / 0.587;
    } else if (space == CS_BGR) {
        *b = in[0]; *g = in[1]; *r = in[2];
    } else {
        *r = in[0]; *g = in[1]; *b = in[2];
    }
}

static int check_space(int space) { return space >= 0 && space <= CS_BGR; }

int mvpTransFromRgb(MvpImageStruct *imgR, MvpImageStruct *imgG, MvpImageStruct *imgB,
                    MvpImageStruct *dst1, MvpImageStruct *dst2, MvpImageStruct *dst3, int colorSpace)
{
    ImgMeta *o[3];
    int y, x, c;
    double s, v[3];
    SRC(r, imgR);
    SRC(g, imgG);
    SRC(b, imgB);
    if (!check_space(colorSpace)) return ERR_INPUT_VALUE;
    if (r->channel != 1 || g->channel != 1 || b->channel != 1) return ERR_IMAGE_TYPE;
    if (!same_shape(r, g) || !same_shape(r, b)) return ERR_IMAGESIZE;
    if (!dst1 || !dst2 || !dst3) return ERR_NULL_POINTER;
    s = dt_scale(r->dataType);
    for (c = 0; c < 3; c++) o[c] = img_like(r, 1, r->dataType);
    for (y = 0; y < r->height; y++)
        for (x = 0; x < r->width; x++) {
            rgb_to(colorSpace, img_px(r, y, x, 0), img_px(g, y, x, 0), img_px(b, y, x, 0), s, v);
            for (c = 0; c < 3; c++) img_setpx(o[c], y, x, 0, v[c]);
        }
    img_out(dst1, o[0]);
    img_out(dst2, o[1]);
    img_out(dst3, o[2]);
    return MVP_OK;
}

int mvpTransToRgb(MvpImageStruct *src1, MvpImageStruct *src2, MvpImageStruct *src3,
                  MvpImageStruct *imgR, MvpImageStruct *imgG, MvpImageStruct *imgB, int colorSpace)
{
    ImgMeta *o[3];
    int y, x, c;
    double s, v[3], rgb[3];
    SRC(a, src1);
    SRC(b, src2);
    SRC(e, src3);
    if (!check_space(colorSpace)) return ERR_INPUT_VALUE;
    if (a->channel != 1 || b->channel != 1 || e->channel != 1) return ERR_IMAGE_TYPE;
    if (!same_shape(a, b) || !same_shape(a, e)) return ERR_IMAGESIZE;
    if (!imgR || !imgG || !imgB) return ERR_NULL_POINTER;
    s = dt_scale(a->dataType);
    for (c = 0; c < 3; c++) o[c] = img_like(a, 1, a->dataType);
    for (y = 0; y < a->height; y++)
        for (x = 0; x < a->width; x++) {
            v[0] = img_px(a, y, x, 0);
            v[1] = img_px(b, y, x, 0);
            v[2] = img_px(e, y, x, 0);
            to_rgb(colorSpace, v, s, &rgb[0], &rgb[1], &rgb[2]);
            for (c = 0; c < 3; c++) img_setpx(o[c], y, x, 0, rgb[c]);
        }
    img_out(imgR, o[0]);
    img_out(imgG, o[1]);
    img_out(imgB, o[2]);
    return MVP_OK;
}

int mvpBgrToHsv(MvpImageStruct *src, MvpImageStruct *imgH, MvpImageStruct *imgS, MvpImageStruct *imgV)
{
    ImgMeta *o[3];
    int y, x, c, r, b;
    double s, v[3];
    SRC(m, src);
    if (m->channel != 3) return ERR_IMAGE_TYPE;
    if (!imgH || !imgS || !imgV) return ERR_NULL_POINTER;
    r = ch_red(m);
    b = ch_blue(m);
    s = dt_scale(m->dataType);
    for (c = 0; c < 3; c++) {
        o[c] = img_like(m, 1, m->dataType);
        o[c]->pixelFormat = PF_PACKED;
    }
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++) {
            rgb_to(0, img_px(m, y, x, r), img_px(m, y, x, 1), img_px(m, y, x, b), s, v);
            for (c = 0; c < 3; c++) img_setpx(o[c], y, x, 0, v[c]);
        }
    img_out(imgH, o[0]);
    img_out(imgS, o[1]);
    img_out(imgV, o[2]);
    return MVP_OK;
}

/* ---- data type and pixel format ---- */
int mvpConvertImageDataType(MvpImageStruct *src, MvpImageStruct *dst, int dataType)
{
    ImgMeta *d;
    int y, x, c;
    SRC(m, src);
    if (dataType < DT_U8 || dataType > DT_F64) return ERR_IMAGEDATA_TYPE;
    d = img_like(m, m->channel, dataType);
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++)
            for (c = 0; c < m->channel; c++) img_setpx(d, y, x, c, img_px(m, y, x, c));
    return img_out(dst, d);
}

/* any format other than planar (packed, chunky, mono) gives the interleaved layout */
int mvpConvertImagePixelFormat(MvpImageStruct *src, MvpImageStruct *dst, int pixelFormat)
{
    SRC(m, src);
    return img_out(dst, img_to_format(m, pixelFormat));
}
