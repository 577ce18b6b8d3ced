/* Plain stand-in of the native engine (ZalveviaDI64): OCR (src/OCR, class OCRApi).
   A handle keeps its channel size and the config it was given; the model files are read as they are and
   kept byte for byte (their format is not interpreted): SetConfig copies the model data into the handle,
   GetConfig hands back pointers to those copies. Recognition is done by libtesseract (English): each
   region (the detection graphs, else the ROI rectangles, else the whole image) is read line by line, and
   the lines, their characters, confidences (0..100) and bounding boxes are the result. A line whose score
   is below acceptRecThreshold gets the status NG. The other config fields are kept but not used; the
   character images and the debug image are empty. Results live in the handle until its next process
   or its release. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <ctype.h>
#include <pthread.h>
#include <tesseract/capi.h>
#include "core.h"

#define ERR_NULL       (-1111)   /* MVP_ERR_INPUT_NULL_POINTER */
#define ERR_NOT_INIT   (-1204)   /* MVP_MEM_ERR_NOT_INITIALIZED: no recognition model set */
#define ERR_SET_MODEL  (-2602)   /* MVP_OCR_ERR_SET_MODEL */
#define ERR_OPEN       (-2901)   /* MVP_IO_ERR_OPEN_FILE */
#define ERR_READ       (-2902)   /* MVP_IO_ERR_READ_FILE */

#define OCR_MAGIC 0x4f435248u
#define CONTENTS 1024

/* ---- structs shared with the C# (src/OCR/Params) ---- */
typedef struct { int imgWidth, imgHeight, imgChannel; int reserved[29]; } MvpOCRChannelParam;
typedef struct {
    int recFlag, detFlag;
    unsigned char *modelTextDetData; int modelLenTextDet;
    unsigned char *modelTextRecData; int modelLenTextRec;
    int detNmsThreshold, acceptDetThreshold, acceptRecThreshold, segmentMode, segmentPolarity, segmentWidthType,
        minConstrast, eliminateBorderBlob, minWidth, maxWidth, minHeight, maxHeight, insertSpace, noiseFliter,
        angleRange, skewRange, fragMergeMode, isHaveOverlap, minCharSize, maxCharSize, minStrokeWid, maxStrokeWid,
        device, slidOverlapVerPercent, slidOverlapHorPercent, slidVerStep, slidHorStep, lrRecOffsetPercent,
        tbRecOffsetPercent;
    int gpuId[16];
    int reserved[16];
} MvpOCRConfigParam;
typedef struct { float cx, cy, lx, ly, ra, ska; } MvpRectangle;          /* lx, ly: full side lengths */
typedef struct { int type; MvpRectangle *graph; } MvpOCRGraphBase;
typedef struct { char contents[CONTENTS]; int score; MvpOCRGraphBase charRect; MvpImageStruct img; int reserved[29]; } MvpOCRCharInfo;
typedef struct {
    MvpOCRGraphBase pGraph; char contents[CONTENTS]; unsigned charNum; MvpOCRCharInfo *pCharInfo;
    int status; int score; int reserved[30];
} MvpOCRTextInfo;
typedef struct { int nObject; MvpOCRTextInfo *pTextInfo; } MvpOCRProcessResult;
typedef struct { int num; MvpRect rect[64]; void *mask; } MvpMaskRoi;
typedef struct { MvpImageStruct *pImg; MvpMaskRoi *maskRoi; MvpOCRGraphBase *pDetectionGraph[16]; int manualSegmentFlag; int reserved[13]; } MvpOCRProcessParam;
typedef struct { void *imgBin; int reserved[31]; } MvpOCRDebugParam;
typedef struct { int gpuID; char name[256]; int memoryUsed, memoryTotal; } MvpOCRNvidiaMessage;
typedef struct { int num; MvpOCRNvidiaMessage NGraphics[16]; } MvpOCRNvidiaMessages;
typedef struct { int num; int supportedDevice[32]; int reserved[32]; } MvpOCRDNNDeviceMessages;
typedef struct { int cudaVersion, driverVersion; MvpOCRNvidiaMessages deviceNvidia; MvpOCRDNNDeviceMessages deviceIntel; int reserved[32]; } MvpOCRDeviceInfo;

_Static_assert(sizeof(MvpOCRConfigParam) == 280, "MvpOCRConfigParam");
_Static_assert(sizeof(MvpOCRChannelParam) == 128, "MvpOCRChannelParam");
_Static_assert(sizeof(MvpOCRDebugParam) == 136, "MvpOCRDebugParam");
_Static_assert(sizeof(MvpOCRCharInfo) == 1296 && sizeof(MvpOCRTextInfo) == 1184, "MvpOCRCharInfo, MvpOCRTextInfo");
_Static_assert(sizeof(MvpOCRProcessParam) == 200 && sizeof(MvpMaskRoi) == 1040, "MvpOCRProcessParam, MvpMaskRoi");
_Static_assert(sizeof(MvpOCRDeviceInfo) == 4688, "MvpOCRDeviceInfo");

enum { STATUS_OK, STATUS_NG };   /* MvpOCRTextStatus */

typedef struct {
    unsigned magic;
    MvpOCRChannelParam ch;
    MvpOCRConfigParam cfg;       /* model pointers point at the handle's own copies */
    MvpOCRTextInfo *lines;       /* last result */
    MvpOCRCharInfo *chars;
    MvpRectangle *rects;
    char *json;
} OcrHandle;

static OcrHandle *ocr_get(void *h)
{
    OcrHandle *o = h;
    return handle_live(o) && o->magic == OCR_MAGIC ? o : NULL;
}

static void ocr_clear_result(OcrHandle *o)
{
    free(o->lines); free(o->chars); free(o->rects);
    o->lines = NULL; o->chars = NULL; o->rects = NULL;
}

int mvpOCRCreate(void **handle, MvpOCRChannelParam *param)
{
    OcrHandle *o;
    if (!handle || !param) return ERR_NULL;
    o = calloc(1, sizeof *o);
    o->magic = OCR_MAGIC;
    o->ch = *param;
    handle_add(o);
    *handle = o;
    return MVP_OK;
}

int mvpOCRResetHandle(void *handle, MvpOCRChannelParam *param)
{
    OcrHandle *o = ocr_get(handle);
    if (!o || !param) return ERR_NULL;
    o->ch = *param;
    return MVP_OK;
}

int mvpOCRRelease(void **handle)
{
    OcrHandle *o;
    if (!handle) return MVP_OK;
    o = ocr_get(*handle);
    if (o) {
        handle_remove(o);
        ocr_clear_result(o);
        free(o->cfg.modelTextRecData);
        free(o->cfg.modelTextDetData);
        free(o->json);
        o->magic = 0;
        free(o);
    }
    *handle = NULL;
    return MVP_OK;
}

/* copy of n bytes at src (NULL when there are none) */
static unsigned char *model_copy(const unsigned char *src, int n)
{
    unsigned char *p;
    if (!src || n <= 0) return NULL;
    p = malloc(n);
    memcpy(p, src, n);
    return p;
}

int mvpOCRSetConfig(void *handle, MvpOCRConfigParam *param)
{
    OcrHandle *o = ocr_get(handle);
    unsigned char *rec, *det;
    if (!o || !param) return ERR_NULL;
    if ((param->modelLenTextRec > 0 && !param->modelTextRecData) || (param->modelLenTextDet > 0 && !param->modelTextDetData))
        return ERR_SET_MODEL;
    /* copied before the old copies go: the caller may hand back what GetConfig gave it */
    rec = model_copy(param->modelTextRecData, param->modelLenTextRec);
    det = model_copy(param->modelTextDetData, param->modelLenTextDet);
    free(o->cfg.modelTextRecData);
    free(o->cfg.modelTextDetData);
    o->cfg = *param;
    o->cfg.modelTextRecData = rec;
    o->cfg.modelTextDetData = det;
    if (!rec) o->cfg.modelLenTextRec = 0;
    if (!det) o->cfg.modelLenTextDet = 0;
    return MVP_OK;
}

int mvpOCRGetConfig(void *handle, MvpOCRConfigParam *param)
{
    OcrHandle *o = ocr_get(handle);
    if (!o || !param) return ERR_NULL;
    *param = o->cfg;
    return MVP_OK;
}

int mvpOCRGetDebug(void *handle, MvpOCRDebugParam *param)
{
    if (!ocr_get(handle) || !param) return ERR_NULL;
    param->imgBin = NULL;
    return MVP_OK;
}

/* ---- model files: the bytes of the file, malloc'd; the return value is their count ---- */
int mvpOCRReadModel(void **modelHandle, const char *fileName)
{
    FILE *f;
    long n;
    unsigned char *buf;
    if (!modelHandle || !fileName) return ERR_NULL;
    f = fopen(fileName, "rb");
    if (!f) return ERR_OPEN;
    if (fseek(f, 0, SEEK_END) != 0 || (n = ftell(f)) <= 0 || n > 0x7fffffffL || fseek(f, 0, SEEK_SET) != 0) {
        fclose(f);
        return ERR_READ;
    }
    buf = malloc(n);
    if (fread(buf, 1, n, f) != (size_t)n) {
        free(buf);
        fclose(f);
        return ERR_READ;
    }
    fclose(f);
    *modelHandle = buf;
    return (int)n;
}

int mvpOCRFreeModel(void **modelHandle)
{
    if (modelHandle) {
        free(*modelHandle);
        *modelHandle = NULL;
    }
    return MVP_OK;
}

/* the model bytes carry no version that this stand-in could read: the version is left as it is */
int mvpOCRGetModelFileVersion(const char *modelPath, char **version)
{
    FILE *f;
    if (!modelPath) return ERR_NULL;
    f = fopen(modelPath, "rb");
    if (!f) return ERR_OPEN;
    fclose(f);
    return MVP_OK;
}

int mvpOCRGetModelVersion(void **modelHandle, char **version)
{
    return modelHandle && *modelHandle ? MVP_OK : ERR_NULL;
}

int mvpOCRGetModelLabels(void *handle, char ***labels, int modelType)
{
    static char *none[1] = { NULL };
    if (!ocr_get(handle) || !labels) return ERR_NULL;
    *labels = none;
    return 0;
}

int mvpOCRGetDeviceInfo(void *handle, MvpOCRDeviceInfo *device)
{
    if (!ocr_get(handle) || !device) return ERR_NULL;
    memset(device, 0, sizeof *device);
    return MVP_OK;
}

int mvpOCRGetVersion(const char **version)
{
    static char text[96];
    if (!version) return ERR_NULL;
    if (!text[0]) snprintf(text, sizeof text, "OCR stand-in (tesseract %s)", TessVersion());
    *version = text;
    return MVP_OK;
}

/* ---- graphs ---- */
/* corners of r, top-left first and clockwise on screen; the angle turns counter-clockwise on screen */
static void rect_corners(const MvpRectangle *r, double a, double x[4], double y[4])
{
    static const double sx[4] = { -0.5, 0.5, 0.5, -0.5 }, sy[4] = { -0.5, -0.5, 0.5, 0.5 };
    double c = cos(a), s = sin(a);
    int i;
    for (i = 0; i < 4; i++) {
        double dx = sx[i] * r->lx, dy = sy[i] * r->ly;
        x[i] = r->cx + dx * c + dy * s;
        y[i] = r->cy - dx * s + dy * c;
    }
}

int mvpOCRGraph2Vertex(MvpOCRGraphBase *graph, MvpPoint *pts, int isAngle)
{
    double x[4], y[4];
    int i;
    if (!graph || !graph->graph || !pts) return ERR_NULL;
    rect_corners(graph->graph, isAngle ? graph->graph->ra * M_PI / 180.0 : graph->graph->ra, x, y);
    for (i = 0; i < 4; i++) {
        pts[i].x = (int)lround(x[i]);
        pts[i].y = (int)lround(y[i]);
    }
    return MVP_OK;
}

/* the bounding box of r clipped to [0,w] x [0,h] */
static void rect_clip(const MvpRectangle *r, int w, int h, double *x0, double *y0, double *x1, double *y1)
{
    double x[4], y[4];
    int i;
    rect_corners(r, r->ra, x, y);
    *x0 = *x1 = x[0];
    *y0 = *y1 = y[0];
    for (i = 1; i < 4; i++) {
        if (x[i] < *x0) *x0 = x[i];
        if (x[i] > *x1) *x1 = x[i];
        if (y[i] < *y0) *y0 = y[i];
        if (y[i] > *y1) *y1 = y[i];
    }
    *x0 = fmax(0, fmin(w, *x0)); *x1 = fmax(0, fmin(w, *x1));
    *y0 = fmax(0, fmin(h, *y0)); *y1 = fmax(0, fmin(h, *y1));
}

int mvpOCRResetGraphROI(MvpOCRGraphBase *graph, int width, int height, MvpOCRGraphBase *out)
{
    double x0, y0, x1, y1;
    if (!graph || !graph->graph || !out || !out->graph) return ERR_NULL;
    rect_clip(graph->graph, width, height, &x0, &y0, &x1, &y1);
    out->type = graph->type;
    out->graph->cx = (float)((x0 + x1) / 2);
    out->graph->cy = (float)((y0 + y1) / 2);
    out->graph->lx = (float)(x1 - x0);
    out->graph->ly = (float)(y1 - y0);
    out->graph->ra = 0;
    out->graph->ska = 0;
    return MVP_OK;
}

/* ---- recognition ---- */
static pthread_mutex_t tess_lock = PTHREAD_MUTEX_INITIALIZER;
static TessBaseAPI *tess;
static int tess_failed;

/* the English reader; tessdata from TESSDATA_PREFIX or the library's default, else Debian's folders */
static TessBaseAPI *tess_get(void)
{
    static const char *dirs[] = { NULL, "/usr/share/tesseract-ocr/5/tessdata", "/usr/share/tesseract-ocr/4.00/tessdata",
                                  "/usr/share/tessdata" };
    size_t i;
    if (tess || tess_failed) return tess;
    tess = TessBaseAPICreate();
    for (i = 0; i < sizeof dirs / sizeof dirs[0]; i++)
        if (TessBaseAPIInit3(tess, dirs[i], "eng") == 0) break;
    if (i == sizeof dirs / sizeof dirs[0]) {
        TessBaseAPIDelete(tess);
        tess = NULL;
        tess_failed = 1;
        return NULL;
    }
    TessBaseAPISetVariable(tess, "user_defined_dpi", "300");
    TessBaseAPISetVariable(tess, "debug_file", "/dev/null");
    TessBaseAPISetPageSegMode(tess, PSM_AUTO);
    return tess;
}

typedef struct { char text[CONTENTS]; int score; int l, t, r, b; int first, n; } Item;
typedef struct { int n, cap; Item *v; } Items;

static Item *items_add(Items *a)
{
    if (a->n == a->cap) {
        a->cap = a->cap ? a->cap * 2 : 16;
        a->v = realloc(a->v, a->cap * sizeof *a->v);
    }
    memset(&a->v[a->n], 0, sizeof *a->v);
    return &a->v[a->n++];
}

/* text of the iterator's element at level, without surrounding white space; 0 when there is none */
static int item_read(TessResultIterator *ri, const TessPageIterator *pi, TessPageIteratorLevel level, Item *it)
{
    char *s = TessResultIteratorGetUTF8Text(ri, level);
    char *p = s;
    size_t n;
    if (!s) return 0;
    while (*p && isspace((unsigned char)*p)) p++;
    n = strlen(p);
    while (n && isspace((unsigned char)p[n - 1])) n--;
    if (n >= CONTENTS) n = CONTENTS - 1;
    memcpy(it->text, p, n);
    it->text[n] = 0;
    TessDeleteText(s);
    if (!n) return 0;
    it->score = (int)lround(TessResultIteratorConfidence(ri, level));
    TessPageIteratorBoundingBox(pi, level, &it->l, &it->t, &it->r, &it->b);
    return 1;
}

/* reads the lines of one rectangle of the image set in api */
static void read_region(TessBaseAPI *api, int l, int t, int w, int h, Items *lines, Items *chars)
{
    TessResultIterator *ri;
    const TessPageIterator *pi;
    TessBaseAPISetRectangle(api, l, t, w, h);
    if (TessBaseAPIRecognize(api, NULL) != 0) return;
    ri = TessBaseAPIGetIterator(api);
    if (!ri) return;
    pi = TessResultIteratorGetPageIteratorConst(ri);
    do {
        Item *line = items_add(lines);
        if (!item_read(ri, pi, RIL_TEXTLINE, line)) {
            lines->n--;
            continue;
        }
        line->first = chars->n;
        do {
            Item *c = items_add(chars);
            if (!item_read(ri, pi, RIL_SYMBOL, c)) chars->n--;
            if (TessPageIteratorIsAtFinalElement(pi, RIL_TEXTLINE, RIL_SYMBOL)) break;
        } while (TessResultIteratorNext(ri, RIL_SYMBOL));
        line->n = chars->n - line->first;
    } while (TessResultIteratorNext(ri, RIL_TEXTLINE));
    TessResultIteratorDelete(ri);
}

static void rect_of(const Item *it, MvpRectangle *r)
{
    r->cx = (it->l + it->r) / 2.0f;
    r->cy = (it->t + it->b) / 2.0f;
    r->lx = (float)(it->r - it->l);
    r->ly = (float)(it->b - it->t);
    r->ra = 0;
    r->ska = 0;
}

/* the image as 8-bit gray (mean of the channels), malloc'd */
static unsigned char *gray8(const ImgMeta *m)
{
    unsigned char *g = malloc((size_t)m->width * m->height);
    int r, c, k;
    for (r = 0; r < m->height; r++)
        for (c = 0; c < m->width; c++) {
            double v = 0;
            for (k = 0; k < m->channel; k++) v += img_px(m, r, c, k);
            v /= m->channel;
            g[(size_t)r * m->width + c] = (unsigned char)(v < 0 ? 0 : v > 255 ? 255 : v + 0.5);
        }
    return g;
}

int mvpOCRProcess(void *handle, MvpOCRProcessParam *param, MvpOCRProcessResult *result)
{
    OcrHandle *o = ocr_get(handle);
    ImgMeta *m;
    TessBaseAPI *api;
    unsigned char *g;
    Items lines = { 0 }, chars = { 0 };
    int boxes[80][4], nb = 0, i, j;
    if (!o || !param || !result) return ERR_NULL;
    ocr_clear_result(o);
    result->nObject = 0;
    result->pTextInfo = NULL;
    m = img_get(param->pImg);
    if (!m) return ERR_NULL;
    if (!o->cfg.modelTextRecData) return ERR_NOT_INIT;

    /* regions: the detection graphs, else the ROI rectangles, else the whole image */
    for (i = 0; i < 16; i++) {
        MvpOCRGraphBase *gb = param->pDetectionGraph[i];
        double x0, y0, x1, y1;
        if (!gb || !gb->graph) continue;
        rect_clip(gb->graph, m->width, m->height, &x0, &y0, &x1, &y1);
        boxes[nb][0] = (int)floor(x0); boxes[nb][1] = (int)floor(y0);
        boxes[nb][2] = (int)ceil(x1) - boxes[nb][0]; boxes[nb][3] = (int)ceil(y1) - boxes[nb][1];
        nb++;
    }
    if (!nb && param->maskRoi)
        for (i = 0; i < param->maskRoi->num && i < 64; i++) {
            MvpRect q = param->maskRoi->rect[i];
            int x0 = q.x < 0 ? 0 : q.x, y0 = q.y < 0 ? 0 : q.y;
            int x1 = q.x + q.width > m->width ? m->width : q.x + q.width;
            int y1 = q.y + q.height > m->height ? m->height : q.y + q.height;
            boxes[nb][0] = x0; boxes[nb][1] = y0; boxes[nb][2] = x1 - x0; boxes[nb][3] = y1 - y0;
            nb++;
        }
    if (!nb) {
        boxes[0][0] = boxes[0][1] = 0; boxes[0][2] = m->width; boxes[0][3] = m->height;
        nb = 1;
    }

    pthread_mutex_lock(&tess_lock);
    api = tess_get();
    if (!api) {
        pthread_mutex_unlock(&tess_lock);
        return MVP_ERR_FAIL;
    }
    g = gray8(m);
    TessBaseAPISetImage(api, g, m->width, m->height, 1, m->width);
    for (i = 0; i < nb; i++)
        if (boxes[i][2] > 0 && boxes[i][3] > 0) read_region(api, boxes[i][0], boxes[i][1], boxes[i][2], boxes[i][3], &lines, &chars);
    TessBaseAPIClear(api);
    pthread_mutex_unlock(&tess_lock);
    free(g);

    if (lines.n) {
        o->lines = calloc(lines.n, sizeof *o->lines);
        o->chars = calloc(chars.n ? chars.n : 1, sizeof *o->chars);
        o->rects = calloc(lines.n + chars.n, sizeof *o->rects);
        for (j = 0; j < chars.n; j++) {
            MvpOCRCharInfo *c = &o->chars[j];
            memcpy(c->contents, chars.v[j].text, CONTENTS);
            c->score = chars.v[j].score;
            c->charRect.type = 0;   /* MVP_GRAPH_RECT */
            c->charRect.graph = &o->rects[lines.n + j];
            rect_of(&chars.v[j], c->charRect.graph);
        }
        for (i = 0; i < lines.n; i++) {
            MvpOCRTextInfo *t = &o->lines[i];
            memcpy(t->contents, lines.v[i].text, CONTENTS);
            t->score = lines.v[i].score;
            t->status = t->score < o->cfg.acceptRecThreshold ? STATUS_NG : STATUS_OK;
            t->charNum = lines.v[i].n;
            t->pCharInfo = &o->chars[lines.v[i].first];
            t->pGraph.type = 0;
            t->pGraph.graph = &o->rects[i];
            rect_of(&lines.v[i], t->pGraph.graph);
        }
        result->nObject = lines.n;
        result->pTextInfo = o->lines;
    }
    free(lines.v);
    free(chars.v);
    return MVP_OK;
}

/* ---- JSON ---- */
static void json_str(FILE *f, const char *s)
{
    fputc('"', f);
    for (; *s; s++) {
        unsigned char c = *s;
        if (c == '"' || c == '\\') fprintf(f, "\\%c", c);
        else if (c < 0x20) fprintf(f, "\\u%04x", c);
        else fputc(c, f);
    }
    fputc('"', f);
}

static void json_rect(FILE *f, const MvpOCRGraphBase *g)
{
    const MvpRectangle *r = g->graph;
    if (!r) { fputs("null", f); return; }
    fprintf(f, "{\"type\":%d,\"cx\":%g,\"cy\":%g,\"lx\":%g,\"ly\":%g,\"ra\":%g,\"ska\":%g}", g->type, r->cx, r->cy,
            r->lx, r->ly, r->ra, r->ska);
}

int mvpOCRResult2Json(void *handle, MvpOCRProcessResult *result, char **jsonString)
{
    OcrHandle *o = ocr_get(handle);
    FILE *f;
    char *buf = NULL;
    size_t len = 0;
    int i;
    unsigned j;
    if (!o || !result || !jsonString) return ERR_NULL;
    f = open_memstream(&buf, &len);
    fprintf(f, "{\"nObject\":%d,\"textInfo\":[", result->nObject);
    for (i = 0; i < result->nObject && result->pTextInfo; i++) {
        const MvpOCRTextInfo *t = &result->pTextInfo[i];
        fputs(i ? ",{\"contents\":" : "{\"contents\":", f);
        json_str(f, t->contents);
        fprintf(f, ",\"score\":%d,\"status\":%d,\"graph\":", t->score, t->status);
        json_rect(f, &t->pGraph);
        fputs(",\"charInfo\":[", f);
        for (j = 0; j < t->charNum; j++) {
            const MvpOCRCharInfo *c = &t->pCharInfo[j];
            fputs(j ? ",{\"contents\":" : "{\"contents\":", f);
            json_str(f, c->contents);
            fprintf(f, ",\"score\":%d,\"charRect\":", c->score);
            json_rect(f, &c->charRect);
            fputc('}', f);
        }
        fputs("]}", f);
    }
    fputs("]}", f);
    fclose(f);
    free(o->json);
    o->json = buf;
    *jsonString = buf;
    return MVP_OK;
}
