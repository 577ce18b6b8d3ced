/* Plain stand-in of the native engine (ZalveviaAlgorithm64): code reading shared by the code readers
   (see barcode_scan.h). libzbar reads the linear codes and QR, libdmtx Data Matrix. */
#include "barcode_scan.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <zbar.h>
#include <dmtx.h>

/* zbar symbology of each linear kind and QR; 0 = no decoder */
static const int ZBAR_OF[SCAN_KINDS] = {
    ZBAR_EAN13, ZBAR_CODE128, ZBAR_CODE39, ZBAR_EAN8, ZBAR_UPCA, ZBAR_UPCE, ZBAR_CODE93, ZBAR_I25,
    0, 0, 0, ZBAR_QRCODE, 0
};

unsigned char *scan_gray(const MvpImageStruct *img, const ScanRoi *roi, int *w, int *h)
{
    ImgMeta *m = img_get(img);
    unsigned char *g, *dom = NULL;
    int x, y, c, i;
    if (!m) return NULL;
    *w = m->width;
    *h = m->height;
    g = malloc((size_t)m->width * m->height + 1);
    if (!m->fullDomain) dom = reg_to_mask(&m->domain, m->width, m->height);
    for (y = 0; y < m->height; y++)
        for (x = 0; x < m->width; x++) {
            size_t k = (size_t)y * m->width + x;
            int in = !dom || dom[k];
            double v = 0;
            if (in && roi && roi->num > 0) {
                for (in = 0, i = 0; i < roi->num && i < 64 && !in; i++)
                    in = x >= roi->rect[i].x && x < roi->rect[i].x + roi->rect[i].width &&
                         y >= roi->rect[i].y && y < roi->rect[i].y + roi->rect[i].height;
            }
            if (in && roi && roi->mask && roi->mask->imageData)
                in = x < roi->mask->width && y < roi->mask->height && roi->mask->imageData[(size_t)y * roi->mask->width + x];
            if (!in) { g[k] = 255; continue; }
            for (c = 0; c < m->channel; c++) v += img_px(m, y, x, c);
            v /= m->channel;
            g[k] = v < 0 ? 0 : v > 255 ? 255 : (unsigned char)(v + 0.5);
        }
    free(dom);
    return g;
}

static ScanHit *hit_add(ScanHit **hits, int *n, int kind, const char *text, int len, int dark)
{
    ScanHit *t;
    *hits = realloc(*hits, (size_t)(*n + 1) * sizeof(ScanHit));
    t = &(*hits)[(*n)++];
    memset(t, 0, sizeof(*t));
    t->kind = kind;
    t->text = malloc((size_t)len + 1);
    memcpy(t->text, text, (size_t)len);
    t->text[len] = 0;
    t->len = len;
    t->dark = dark;
    return t;
}

static void hit_angle(ScanHit *t)
{
    t->angle = atan2(-(t->pt[1].y - t->pt[0].y), t->pt[1].x - t->pt[0].x) * 180.0 / M_PI;
}

static void scan_zbar(const unsigned char *gray, int w, int h, unsigned kinds, int max, int dark, ScanHit **hits, int *n)
{
    zbar_image_scanner_t *sc = zbar_image_scanner_create();
    zbar_image_t *im = zbar_image_create();
    const zbar_symbol_t *s;
    int k, found = 0;
    zbar_image_scanner_set_config(sc, 0, ZBAR_CFG_ENABLE, 0);
    for (k = 0; k < SCAN_KINDS; k++)
        if ((kinds >> k & 1) && ZBAR_OF[k]) zbar_image_scanner_set_config(sc, ZBAR_OF[k], ZBAR_CFG_ENABLE, 1);
    zbar_image_set_format(im, zbar_fourcc('Y', '8', '0', '0'));
    zbar_image_set_size(im, w, h);
    zbar_image_set_data(im, gray, (unsigned long)w * h, NULL);
    if (zbar_scan_image(sc, im) > 0)
        for (s = zbar_image_first_symbol(im); s && (max <= 0 || found < max); s = zbar_symbol_next(s)) {
            int type = zbar_symbol_get_type(s), kind = -1, i, np = zbar_symbol_get_loc_size(s);
            ScanHit *t;
            for (k = 0; k < SCAN_KINDS; k++)
                if (ZBAR_OF[k] == type && (kinds >> k & 1)) kind = k;
            if (kind < 0) continue;
            t = hit_add(hits, n, kind, zbar_symbol_get_data(s), (int)zbar_symbol_get_data_length(s), dark);
            if (kind == SCAN_QR && np == 4) {
                /* zbar gives the corners counter-clockwise from the top left */
                static const int ORDER[4] = { 0, 3, 2, 1 };
                for (i = 0; i < 4; i++) {
                    t->pt[i].x = zbar_symbol_get_loc_x(s, ORDER[i]);
                    t->pt[i].y = zbar_symbol_get_loc_y(s, ORDER[i]);
                }
            } else if (np > 0) {
                /* a linear code: the box of the points where the scan lines crossed it */
                float x0 = 1e30f, y0 = 1e30f, x1 = -1e30f, y1 = -1e30f;
                for (i = 0; i < np; i++) {
                    float x = zbar_symbol_get_loc_x(s, i), y = zbar_symbol_get_loc_y(s, i);
                    if (x < x0) x0 = x;
                    if (x > x1) x1 = x;
                    if (y < y0) y0 = y;
                    if (y > y1) y1 = y;
                }
                t->pt[0].x = x0; t->pt[0].y = y0;
                t->pt[1].x = x1; t->pt[1].y = y0;
                t->pt[2].x = x1; t->pt[2].y = y1;
                t->pt[3].x = x0; t->pt[3].y = y1;
            }
            hit_angle(t);
            found++;
        }
    zbar_image_destroy(im);
    zbar_image_scanner_destroy(sc);
}

/* gray value of g at the fitted-grid point (u, v) of reg */
static int grid_px(const unsigned char *g, int w, int h, DmtxRegion *reg, double u, double v)
{
    DmtxVector2 p = { u, v };
    int x, y;
    dmtxMatrix3VMultiplyBy(&p, reg->fit2raw);
    x = (int)(p.X + 0.5);
    y = h - 1 - (int)(p.Y + 0.5);
    x = x < 0 ? 0 : x >= w ? w - 1 : x;
    y = y < 0 ? 0 : y >= h ? h - 1 : y;
    return g[(size_t)y * w + x];
}

/* libdmtx reads either polarity: the corner module of the finder, darker than the quiet zone beside it,
   tells a dark code; a code of the other polarity than asked for is dropped */
static void scan_dmtx(unsigned char *gray, int w, int h, int max, int timeoutMs, int dark, int polarity,
                      ScanHit **hits, int *n)
{
    DmtxImage *img = dmtxImageCreate(gray, w, h, DmtxPack8bppK);
    DmtxDecode *dec;
    DmtxTime end;
    DmtxRegion *reg;
    int found = 0;
    if (!img) return;
    dmtxImageSetProp(img, DmtxPropImageFlip, DmtxFlipNone);
    dec = dmtxDecodeCreate(img, 1);
    if (timeoutMs > 0) end = dmtxTimeAdd(dmtxTimeNow(), timeoutMs);
    while ((max <= 0 || found < max) && (reg = dmtxRegionFindNext(dec, timeoutMs > 0 ? &end : NULL)) != NULL) {
        DmtxMessage *msg = dmtxDecodeMatrixRegion(dec, reg, DmtxUndefined);
        int cols = dmtxGetSymbolAttribute(DmtxSymAttribSymbolCols, reg->sizeIdx);
        int rows = dmtxGetSymbolAttribute(DmtxSymAttribSymbolRows, reg->sizeIdx);
        int darkHere = grid_px(gray, w, h, reg, 0.5 / cols, 0.5 / rows) < grid_px(gray, w, h, reg, -0.5 / cols, 0.5 / rows);
        int isDark = dark ? darkHere : !darkHere;
        if (msg && (polarity == 0 || (polarity == 1) == isDark)) {
            /* corners of the fitted grid; libdmtx counts rows from the bottom */
            DmtxVector2 p[4] = { { 0, 1 }, { 1, 1 }, { 1, 0 }, { 0, 0 } };
            ScanHit *t = hit_add(hits, n, SCAN_DM, (const char *)msg->output, (int)msg->outputIdx, isDark);
            int i;
            for (i = 0; i < 4; i++) {
                dmtxMatrix3VMultiplyBy(&p[i], reg->fit2raw);
                t->pt[i].x = (float)p[i].X;
                t->pt[i].y = (float)(h - 1 - p[i].Y);
            }
            hit_angle(t);
            t->ppm = cols > 0 ? hypot(t->pt[2].x - t->pt[3].x, t->pt[2].y - t->pt[3].y) / cols : 0;
            t->version = reg->sizeIdx + 1;
            found++;
        }
        if (msg) dmtxMessageDestroy(&msg);
        dmtxRegionDestroy(&reg);
    }
    dmtxDecodeDestroy(&dec);
    dmtxImageDestroy(&img);
}

static void scan_pass(const unsigned char *gray, int w, int h, unsigned kinds, int max, int dark, int polarity,
                      int timeoutMs, ScanHit **hits, int *n)
{
    size_t i, len = (size_t)w * h;
    unsigned char *g = malloc(len + 1);
    int before = *n;
    for (i = 0; i < len; i++) g[i] = dark ? gray[i] : 255 - gray[i];
    if (kinds & ~(1u << SCAN_DM)) scan_zbar(g, w, h, kinds, max, dark, hits, n);
    if ((kinds >> SCAN_DM & 1) && (max <= 0 || *n - before < max))
        scan_dmtx(g, w, h, max <= 0 ? 0 : max - (*n - before), timeoutMs, dark, polarity, hits, n);
    free(g);
}

/* the same code: kind and text equal, centres closer than half the first one's diagonal */
static int same_hit(const ScanHit *a, const ScanHit *b)
{
    double dx = (a->pt[0].x + a->pt[2].x - b->pt[0].x - b->pt[2].x) / 2;
    double dy = (a->pt[0].y + a->pt[2].y - b->pt[0].y - b->pt[2].y) / 2;
    double diag = hypot(a->pt[2].x - a->pt[0].x, a->pt[2].y - a->pt[0].y);
    return a->kind == b->kind && a->len == b->len && !memcmp(a->text, b->text, a->len) && hypot(dx, dy) <= diag / 2;
}

void scan_codes(const unsigned char *gray, int w, int h, unsigned kinds, int max, int polarity, int timeoutMs,
                ScanHit **hits, int *n)
{
    int before = *n, first, i, j, k;
    if (!gray || w <= 0 || h <= 0 || !kinds) return;
    if (polarity != 2) scan_pass(gray, w, h, kinds, max, 1, polarity, timeoutMs, hits, n);
    first = *n;
    if (polarity != 1 && (max <= 0 || first - before < max))
        scan_pass(gray, w, h, kinds, max, 0, polarity, timeoutMs, hits, n);
    /* with polarity 0 both passes ran: a code found in both is kept once, up to max codes in all */
    for (i = k = first; i < *n; i++) {
        for (j = before; j < first && !same_hit(&(*hits)[j], &(*hits)[i]); j++) ;
        if (j < first || (max > 0 && k - before >= max)) free((*hits)[i].text); else (*hits)[k++] = (*hits)[i];
    }
    *n = k;
}

void scan_free(ScanHit *hits, int n)
{
    int i;
    for (i = 0; i < n; i++) free(hits[i].text);
    free(hits);
}
