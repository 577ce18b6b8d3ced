/* Plain stand-in of the native engine (ZalveviaAlgorithm64): images. Create, release, copy, read and
   write files (through stb; gray BMPs here), generate from caller memory, size/type/pointer getters, gray values,
   error texts, the millisecond counter and the system settings. */
#include "image_int.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <stb/stb_image.h>
#include <stb/stb_image_write.h>

/* ---- shared helpers (image_int.h) ---- */
int img_out(MvpImageStruct *dst, ImgMeta *m)
{
    if (!dst) {
        img_free(m);
        return ERR_NULL_POINTER;
    }
    img_set(dst, m);
    return MVP_OK;
}

void img_copy_domain(ImgMeta *dst, const ImgMeta *src)
{
    dst->fullDomain = src->fullDomain;
    reg_copy(&dst->domain, &src->domain);
}

ImgMeta *img_like(const ImgMeta *m, int channel, int dataType)
{
    ImgMeta *d = img_new(m->width, m->height, dataType, channel, m->pixelFormat);
    d->colorSpace = m->colorSpace;
    img_copy_domain(d, m);
    return d;
}

int ch_red(const ImgMeta *m) { return m->colorSpace == CS_RGB ? 0 : 2; }
int ch_blue(const ImgMeta *m) { return m->colorSpace == CS_RGB ? 2 : 0; }

ImgMeta *img_to_format(const ImgMeta *m, int pf)
{
    ImgMeta *d;
    int y, x, c;
    pf = pf == PF_PLANAR ? PF_PLANAR : PF_PACKED;
    d = img_new(m->width, m->height, m->dataType, m->channel, pf);
    d->colorSpace = m->colorSpace;
    img_copy_domain(d, m);
    if ((m->pixelFormat == PF_PLANAR) == (pf == PF_PLANAR) || m->channel == 1) {
        memcpy(d->data, m->data, (size_t)m->width * m->height * m->channel * dt_size(m->dataType));
        return d;
    }
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++)
            for (c = 0; c < m->channel; c++)
                img_setpx(d, y, x, c, img_px(m, y, x, c));
    return d;
}

static int dt_valid(int dt) { return dt >= DT_U8 && dt <= DT_F64; }

/* ---- create, release, copy ---- */
int mvpCreateEmptyImage(MvpImageStruct *img)
{
    if (!img) return ERR_NULL_POINTER;
    img_set(img, img_new(0, 0, DT_U8, 0, PF_PACKED));
    return MVP_OK;
}

int mvpCreateImageEx(MvpImageStruct *img, int height, int width, int dataType, int channel, int pixelFormat)
{
    if (!img) return ERR_NULL_POINTER;
    if (!dt_valid(dataType)) return ERR_IMAGEDATA_TYPE;
    if (width < 0 || height < 0 || channel < 1) return ERR_INPUT_VALUE;
    img_set(img, img_new(width, height, dataType, channel, pixelFormat == PF_PLANAR ? PF_PLANAR : PF_PACKED));
    return MVP_OK;
}

int mvpCreateImage(MvpImageStruct *img, int height, int width, int dataType, int channel)
{
    return mvpCreateImageEx(img, height, width, dataType, channel, PF_PACKED);
}

int mvpCreateImagePlanar(MvpImageStruct *img, int height, int width, int dataType, int channel)
{
    return mvpCreateImageEx(img, height, width, dataType, channel, PF_PLANAR);
}

int mvpReleaseImage(MvpImageStruct *img)
{
    ImgMeta *m;
    if (!img || !img->meta) return MVP_OK;
    m = img_get(img);
    if (!m) return ERR_SYS_EFREE;       /* already released or never ours: nothing is touched */
    img_free(m);
    img->meta = NULL;
    img->imageData = NULL;
    img->width = img->height = img->channel = 0;
    return MVP_OK;
}

int mvpCopyImage(MvpImageStruct *src, MvpImageStruct *dst)
{
    SRC(m, src);
    return img_out(dst, img_copy(m));
}

/* ---- files ---- */
/* stb writes a one-channel BMP as 24-bit and reads an 8-bit one as colour: a gray image is written as an
   8-bit BMP with a gray palette, and such a file is read back with one channel */
static void put32(unsigned char *p, unsigned v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }
static unsigned get32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (unsigned)p[3] << 24; }

static int bmp_write_gray(const char *fileName, int w, int h, const unsigned char *px)
{
    int stride = (w + 3) & ~3, y, i, ok;
    unsigned char hd[54] = { 'B', 'M' }, pal[1024], *row = calloc(stride, 1);
    FILE *f = fopen(fileName, "wb");
    if (!f) { free(row); return 0; }
    put32(hd + 2, 54 + 1024 + stride * h);   /* file size */
    put32(hd + 10, 54 + 1024);               /* offset of the pixels */
    put32(hd + 14, 40);                      /* info header size */
    put32(hd + 18, w);
    put32(hd + 22, h);
    hd[26] = 1;                              /* planes */
    hd[28] = 8;                              /* bits per pixel */
    put32(hd + 34, stride * h);              /* pixel bytes */
    put32(hd + 46, 256);                     /* palette entries */
    for (i = 0; i < 256; i++) { pal[4 * i] = pal[4 * i + 1] = pal[4 * i + 2] = (unsigned char)i; pal[4 * i + 3] = 0; }
    ok = fwrite(hd, 1, 54, f) == 54 && fwrite(pal, 1, 1024, f) == 1024;
    for (y = h - 1; y >= 0 && ok; y--) {            /* rows bottom up */
        memcpy(row, px + (size_t)y * w, w);
        ok = fwrite(row, 1, stride, f) == (size_t)stride;
    }
    free(row);
    return fclose(f) == 0 && ok;
}

static int bmp_is_gray8(const char *fileName)
{
    unsigned char hd[54], e[4];
    unsigned int hsize, n, i, gray = 0;
    FILE *f = fopen(fileName, "rb");
    if (!f) return 0;
    if (fread(hd, 1, 54, f) == 54 && hd[0] == 'B' && hd[1] == 'M' && hd[28] == 8 && hd[29] == 0) {
        hsize = get32(hd + 14);
        n = get32(hd + 46);
        if (!n || n > 256) n = 256;
        gray = hsize >= 40 && fseek(f, 14 + hsize, SEEK_SET) == 0;
        for (i = 0; i < n && gray; i++)
            gray = fread(e, 1, 4, f) == 4 && e[0] == e[1] && e[1] == e[2];
    }
    fclose(f);
    return gray;
}

static int read_file(const char *fileName, MvpImageStruct *img, int pf)
{
    int w, h, n, c, comp, y, x, dt;
    void *px;
    ImgMeta *m;
    if (!fileName || !img) return ERR_NULL_POINTER;
    if (!stbi_info(fileName, &w, &h, &n)) return ERR_READ_IMAGE;
    comp = (n == 1 || n == 2 || bmp_is_gray8(fileName)) ? 1 : 3;
    if (stbi_is_16_bit(fileName)) {
        px = stbi_load_16(fileName, &w, &h, &n, comp);
        dt = DT_U16;
    } else {
        px = stbi_load(fileName, &w, &h, &n, comp);
        dt = DT_U8;
    }
    if (!px) return ERR_READ_IMAGE;
    m = img_new(w, h, dt, comp, pf == PF_PLANAR ? PF_PLANAR : PF_PACKED);
    m->colorSpace = CS_BGR;
    /* the file holds R, G, B; the image keeps B, G, R */
    if (dt == DT_U8 && m->pixelFormat == PF_PACKED) {
        unsigned char *d = m->data, *q = px;
        size_t i, n = (size_t)w * h;
        if (comp == 1) memcpy(d, q, n);
        else
            for (i = 0; i < n; i++, d += 3, q += 3) { d[0] = q[2]; d[1] = q[1]; d[2] = q[0]; }
    } else
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++)
            for (c = 0; c < comp; c++) {
                size_t i = ((size_t)y * w + x) * comp + c;
                double v = dt == DT_U16 ? ((unsigned short *)px)[i] : ((unsigned char *)px)[i];
                img_setpx(m, y, x, comp == 3 ? 2 - c : c, v);
            }
    stbi_image_free(px);
    img_set(img, m);
    return MVP_OK;
}

int mvpReadImage(const char *fileName, MvpImageStruct *img) { return read_file(fileName, img, PF_PACKED); }
int mvpReadImagePlanar(const char *fileName, MvpImageStruct *img) { return read_file(fileName, img, PF_PLANAR); }

int mvpWriteImage(const char *fileName, MvpImageStruct *img)
{
    const char *ext;
    unsigned char *buf;
    int comp, y, x, c, ok;
    SRC(m, img);
    if (!fileName) return ERR_NULL_POINTER;
    if (m->width < 1 || m->height < 1 || m->channel < 1 || m->channel > 4) return ERR_IMAGE_TYPE;
    ext = strrchr(fileName, '.');
    if (!ext || strchr(ext, '/')) return ERR_IMAGE_FORMAT;
    comp = m->channel;
    buf = malloc((size_t)m->width * m->height * comp);
    /* 8-bit samples, colour in file order R, G, B */
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++)
            for (c = 0; c < comp; c++) {
                int sc = (comp == 3 && m->colorSpace != CS_RGB) ? 2 - c : c;
                double v = img_px(m, y, x, sc);
                v = v < 0 ? 0 : v > 255 ? 255 : v + 0.5;
                buf[((size_t)y * m->width + x) * comp + c] = (unsigned char)v;
            }
    if (!strcasecmp(ext, ".png"))
        ok = stbi_write_png(fileName, m->width, m->height, comp, buf, m->width * comp);
    else if (!strcasecmp(ext, ".bmp"))
        ok = comp == 1 ? bmp_write_gray(fileName, m->width, m->height, buf)
                       : stbi_write_bmp(fileName, m->width, m->height, comp, buf);
    else if (!strcasecmp(ext, ".jpg") || !strcasecmp(ext, ".jpeg"))
        ok = stbi_write_jpg(fileName, m->width, m->height, comp, buf, 95);
    else if (!strcasecmp(ext, ".tga"))
        ok = stbi_write_tga(fileName, m->width, m->height, comp, buf);
    else {
        free(buf);
        return ERR_IMAGE_FORMAT;
    }
    free(buf);
    return ok ? MVP_OK : ERR_WRITE_FILE;
}

/* ---- generate from caller memory ---- */
int mvpGenImage1(MvpImageStruct *img, int dataType, int height, int width, const void *pixels)
{
    ImgMeta *m;
    if (!img || !pixels) return ERR_NULL_POINTER;
    if (!dt_valid(dataType)) return ERR_IMAGEDATA_TYPE;
    if (width < 1 || height < 1) return ERR_INPUT_VALUE;
    m = img_new(width, height, dataType, 1, PF_PACKED);
    memcpy(m->data, pixels, (size_t)width * height * dt_size(dataType));
    return img_out(img, m);
}

static int gen3(MvpImageStruct *img, int dataType, int height, int width,
                const void *r, const void *g, const void *b, int pf)
{
    ImgMeta *m, *p;
    size_t plane;
    if (!img || !r || !g || !b) return ERR_NULL_POINTER;
    if (!dt_valid(dataType)) return ERR_IMAGEDATA_TYPE;
    if (width < 1 || height < 1) return ERR_INPUT_VALUE;
    plane = (size_t)width * height * dt_size(dataType);
    p = img_new(width, height, dataType, 3, PF_PLANAR);   /* B, G, R planes */
    memcpy(p->data, b, plane);
    memcpy((char *)p->data + plane, g, plane);
    memcpy((char *)p->data + 2 * plane, r, plane);
    if (pf == PF_PLANAR) return img_out(img, p);
    m = img_to_format(p, PF_PACKED);
    img_free(p);
    return img_out(img, m);
}

int mvpGenImage3(MvpImageStruct *img, int dataType, int height, int width, const void *r, const void *g, const void *b)
{
    return gen3(img, dataType, height, width, r, g, b, PF_PACKED);
}

int mvpGenImage3Planar(MvpImageStruct *img, int dataType, int height, int width, const void *r, const void *g, const void *b)
{
    return gen3(img, dataType, height, width, r, g, b, PF_PLANAR);
}

/* Interleaved source memory: srcType is the colour layout (EColorSpace: RGB 3, BGR 4, RGBX 5, BGRX 6; any
   other value reads one gray sample per pixel), rows padded to `alignment` bytes; a dstWidth x dstHeight
   window from (startRow, startColumn) is taken (0 = the rest of the source). Integer samples are shifted
   right by bitShift and masked to bitsPerChannel bits when these are given. */
static ImgMeta *interleaved(const void *px, int srcType, int srcDataType, int srcWidth, int srcHeight, int alignment,
                            int dstDataType, int dstWidth, int dstHeight, int startRow, int startColumn,
                            int bitsPerChannel, int bitShift, int *err)
{
    int spp, rgb, y, x, c, ch, ds;
    size_t stride;
    ImgMeta *m;
    *err = MVP_OK;
    if (!px) { *err = ERR_NULL_POINTER; return NULL; }
    if (!dt_valid(srcDataType) || !dt_valid(dstDataType)) { *err = ERR_IMAGEDATA_TYPE; return NULL; }
    spp = srcType == CS_RGB || srcType == CS_BGR ? 3 : srcType == 5 || srcType == 6 ? 4 : 1;
    rgb = srcType == CS_RGB || srcType == 5;
    ch = spp == 1 ? 1 : 3;
    if (dstWidth <= 0) dstWidth = srcWidth - startColumn;
    if (dstHeight <= 0) dstHeight = srcHeight - startRow;
    if (srcWidth < 1 || srcHeight < 1 || startRow < 0 || startColumn < 0 || dstWidth < 1 || dstHeight < 1 ||
        startRow + dstHeight > srcHeight || startColumn + dstWidth > srcWidth) { *err = ERR_INPUT_VALUE; return NULL; }
    ds = dt_size(srcDataType);
    stride = (size_t)srcWidth * spp * ds;
    if (alignment > 1) stride = (stride + alignment - 1) / alignment * alignment;
    m = img_new(dstWidth, dstHeight, dstDataType, ch, PF_PACKED);
    m->colorSpace = CS_BGR;
    for (y = 0; y < dstHeight; y++) {
        const char *row = (const char *)px + (size_t)(y + startRow) * stride;
        for (x = 0; x < dstWidth; x++)
            for (c = 0; c < ch; c++) {
                const char *s = row + ((size_t)(x + startColumn) * spp + c) * ds;
                double v = 0;
                long long iv;
                switch (srcDataType) {
                case DT_U8: v = *(const unsigned char *)s; break;
                case DT_S8: v = *(const signed char *)s; break;
                case DT_S16: v = *(const short *)s; break;
                case DT_U16: v = *(const unsigned short *)s; break;
                case DT_S32: v = *(const int *)s; break;
                case DT_U32: v = *(const unsigned int *)s; break;
                case DT_F32: v = *(const float *)s; break;
                case DT_F64: v = *(const double *)s; break;
                }
                if (srcDataType != DT_F32 && srcDataType != DT_F64 && (bitShift > 0 || (bitsPerChannel > 0 && bitsPerChannel < 32))) {
                    iv = (long long)v;
                    if (bitShift > 0) iv >>= bitShift;
                    if (bitsPerChannel > 0 && bitsPerChannel < 32) iv &= (1LL << bitsPerChannel) - 1;
                    v = (double)iv;
                }
                img_setpx(m, y, x, ch == 3 && rgb ? 2 - c : c, v);
            }
    }
    return m;
}

int mvpGenImageInterleaved(MvpImageStruct *img, const void *px, int srcType, int srcDataType, int srcWidth, int srcHeight,
                           int alignment, int dstDataType, int dstWidth, int dstHeight, int startRow, int startColumn,
                           int bitsPerChannel, int bitShift)
{
    int err;
    ImgMeta *m;
    if (!img) return ERR_NULL_POINTER;
    m = interleaved(px, srcType, srcDataType, srcWidth, srcHeight, alignment, dstDataType, dstWidth, dstHeight,
                    startRow, startColumn, bitsPerChannel, bitShift, &err);
    return m ? img_out(img, m) : err;
}

int mvpGenImageInterleavedPlanar(MvpImageStruct *img, const void *px, int srcType, int srcDataType, int srcWidth, int srcHeight,
                                 int alignment, int dstDataType, int dstWidth, int dstHeight, int startRow, int startColumn,
                                 int bitsPerChannel, int bitShift)
{
    int err;
    ImgMeta *m, *p;
    if (!img) return ERR_NULL_POINTER;
    m = interleaved(px, srcType, srcDataType, srcWidth, srcHeight, alignment, dstDataType, dstWidth, dstHeight,
                    startRow, startColumn, bitsPerChannel, bitShift, &err);
    if (!m) return err;
    p = img_to_format(m, PF_PLANAR);
    img_free(m);
    return img_out(img, p);
}

int mvpGenRGBImageInterleaved(MvpImageStruct *imgR, MvpImageStruct *imgG, MvpImageStruct *imgB, const void *px,
                              int srcType, int srcDataType, int srcWidth, int srcHeight, int alignment, int dstDataType,
                              int dstWidth, int dstHeight, int startRow, int startColumn, int bitsPerChannel, int bitShift)
{
    int err, c, y, x;
    ImgMeta *m, *o[3];
    MvpImageStruct *out[3];
    if (!imgR || !imgG || !imgB) return ERR_NULL_POINTER;
    m = interleaved(px, srcType, srcDataType, srcWidth, srcHeight, alignment, dstDataType, dstWidth, dstHeight,
                    startRow, startColumn, bitsPerChannel, bitShift, &err);
    if (!m) return err;
    if (m->channel != 3) { img_free(m); return ERR_IMAGE_TYPE; }
    out[0] = imgR; out[1] = imgG; out[2] = imgB;
    for (c = 0; c < 3; c++) {
        int sc = c == 0 ? ch_red(m) : c == 1 ? 1 : ch_blue(m);
        o[c] = img_like(m, 1, m->dataType);
        for (y = 0; y < m->height; y++)
            for (x = 0; x < m->width; x++) img_setpx(o[c], y, x, 0, img_px(m, y, x, sc));
    }
    img_free(m);
    for (c = 0; c < 3; c++) img_out(out[c], o[c]);
    return MVP_OK;
}

/* ---- getters ---- */
int mvpGetImageSize(MvpImageStruct *img, int *height, int *width)
{
    SRC(m, img);
    if (height) *height = m->height;
    if (width) *width = m->width;
    return MVP_OK;
}

int mvpCountChannels(MvpImageStruct *img, int *channels)
{
    SRC(m, img);
    if (channels) *channels = m->channel;
    return MVP_OK;
}

int mvpGetImagePixelFormat(MvpImageStruct *img, int *pixelFormat)
{
    SRC(m, img);
    if (pixelFormat) *pixelFormat = m->pixelFormat;
    return MVP_OK;
}

int mvpGetImageTypeInternal(MvpImageStruct *img, int *type)
{
    SRC(m, img);
    if (type) *type = m->colorSpace;
    return MVP_OK;
}

/* first sample of channel c: a plane for planar images, interleaved samples for packed ones */
static void *chan_ptr(const ImgMeta *m, int c)
{
    size_t off = m->pixelFormat == PF_PLANAR ? (size_t)c * m->width * m->height : (size_t)c;
    return (char *)m->data + off * dt_size(m->dataType);
}

int mvpGetImagePointer1(MvpImageStruct *img, void **pointer, int *dataType, int *width, int *height)
{
    SRC(m, img);
    if (m->width * m->height == 0) return ERR_IMAGESIZE;
    if (pointer) *pointer = m->data;
    if (dataType) *dataType = m->dataType;
    if (width) *width = m->width;
    if (height) *height = m->height;
    return MVP_OK;
}

int mvpGetImagePointer3(MvpImageStruct *img, void **red, void **green, void **blue, int *dataType, int *width, int *height)
{
    SRC(m, img);
    if (m->channel != 3) return ERR_IMAGE_TYPE;
    if (red) *red = chan_ptr(m, ch_red(m));
    if (green) *green = chan_ptr(m, 1);
    if (blue) *blue = chan_ptr(m, ch_blue(m));
    if (dataType) *dataType = m->dataType;
    if (width) *width = m->width;
    if (height) *height = m->height;
    return MVP_OK;
}

/* ---- gray values ---- */
int mvpGetGrayVal(MvpImageStruct *img, int row, int column, int *grayval)
{
    int c;
    SRC(m, img);
    if (!grayval) return ERR_NULL_POINTER;
    if (row < 0 || column < 0 || row >= m->height || column >= m->width) return ERR_INPUT_VALUE;
    for (c = 0; c < m->channel; c++) grayval[c] = (int)img_px(m, row, column, c);
    return MVP_OK;
}

/* one value per point for all channels, or one value per point and channel, or one value for all */
int mvpSetGrayval(MvpImageStruct *img, const int *row, const int *column, int nPts, const int *grayval, int grayvalNum)
{
    int i, c;
    SRC(m, img);
    if (!row || !column || !grayval) return ERR_NULL_POINTER;
    if (nPts < 0 || grayvalNum < 1) return ERR_INPUT_VALUE;
    for (i = 0; i < nPts; i++)
        if (row[i] < 0 || column[i] < 0 || row[i] >= m->height || column[i] >= m->width) return ERR_INPUT_VALUE;
    for (i = 0; i < nPts; i++)
        for (c = 0; c < m->channel; c++) {
            int v = grayvalNum >= nPts * m->channel && m->channel > 1 ? grayval[i * m->channel + c]
                  : grayvalNum >= nPts ? grayval[i] : grayval[0];
            img_setpx(m, row[i], column[i], c, v);
        }
    return MVP_OK;
}

/* ---- error text, timer, system settings ---- */
struct err_text { int code; const char *text; };
#include "image_errors.h"

int mvpGetErrorInfo(int errCode, const char **errInfo)
{
    size_t i;
    if (!errInfo) return ERR_NULL_POINTER;
    for (i = 0; i < sizeof(err_texts) / sizeof(err_texts[0]); i++)
        if (err_texts[i].code == errCode) {
            *errInfo = err_texts[i].text;
            return MVP_OK;
        }
    *errInfo = "Unknown error code";
    return MVP_OK;
}

int mvpCountSeconds(double *milliSeconds)
{
    struct timespec ts;
    if (!milliSeconds) return ERR_NULL_POINTER;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *milliSeconds = ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
    return MVP_OK;
}

int mvpSetSystem(int sysFeature, int sysParam)
{
    sys_set(sysFeature, sysParam);
    return MVP_OK;
}
