/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the data-code reader (DataCodeApi), which
   also serves verification codes (codeType 4). A handle keeps its size, its config (a fresh one searches
   Data Matrix and QR, decodeNum 1, any polarity, versions DM 1..24, QR 1..40, VC 1..86, no timeout, no
   grading) and the codes of its last mvpDcProcess, valid until the next process or release. Reading is
   done by barcode_scan.c: QR by libzbar, Data Matrix by libdmtx, within the image domain and the ROI.
   Verification codes, micro QR, QR model 1 and PDF417 have no decoder and are never found; no code is
   graded (quality 0, the three quality item pointers NULL, edgeContrast 0); the QR version is 0 (not
   known). The result filter callback is stored, never called. Success is 0. */
#include "barcode_scan.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define MAGIC_DC 0x44434f44u
#define DC_DM 0x01
#define DC_QR 0x02

typedef struct { float x, y; } DcPoint2D32f;
typedef struct { int imgWidth, imgHeight; } DcChannelParam;
typedef struct {
    int codeType, decodeNum, decoderCapacity, presentationMode, signPolarity, codeMinWidth, codeMaxWidth,
        minSclIdx, maxSclIdx, versionMinDM, versionMaxDM, versionMinQR, versionMaxQR, versionMinVC, versionMaxVC,
        quality, qualityItemsDPM, qualityItemsISO, timeOut;
    void *callBackFunc;
    void *userData;
    int reserved[10];
} DcConfigParam;
typedef struct { MvpImageStruct *image; ScanRoi *roi; int reserved[28]; } DcProcessParam;
typedef struct {
    char *pData;
    int dataLen;
    DcPoint2D32f pPointPos[4];
    int quality, type;
    double angle;
    void *dpmQE, *iso15415QE, *semiQE;
    int signPolarity, version, signMirror;
    double edgeContrast, ppm;
    int reserved[16];
} DcCodeInfo;
typedef struct { int nDataCode; DcCodeInfo *pDataCode; } DcProcessResult;
_Static_assert(sizeof(DcConfigParam) == 136 && sizeof(DcProcessParam) == 128 && sizeof(DcCodeInfo) == 184
               && sizeof(DcProcessResult) == 16 && sizeof(ScanRoi) == 1040, "layouts of the C# structs");

typedef struct {
    unsigned magic;
    int width, height;
    DcConfigParam cfg;
    ScanHit *hits;          /* codes of the last process: the text they point to is handed out */
    int nHits;
    DcCodeInfo *codes;
} Dc;

static pthread_mutex_t dc_lock = PTHREAD_MUTEX_INITIALIZER;

static Dc *dc_get(void *h)
{
    Dc *d = h;
    return h && handle_live(h) && d->magic == MAGIC_DC ? d : NULL;
}

static void dc_clear(Dc *d)
{
    scan_free(d->hits, d->nHits);
    free(d->codes);
    d->hits = NULL;
    d->codes = NULL;
    d->nHits = 0;
}

int mvpDcCreate(void **handle, DcChannelParam *param)
{
    Dc *d;
    if (!handle || !param) return ERR_SCAN_NULL_POINTER;
    d = calloc(1, sizeof(Dc));
    d->magic = MAGIC_DC;
    d->width = param->imgWidth;
    d->height = param->imgHeight;
    d->cfg.codeType = DC_DM | DC_QR;
    d->cfg.decodeNum = 1;
    d->cfg.versionMinDM = 1;
    d->cfg.versionMaxDM = 24;
    d->cfg.versionMinQR = 1;
    d->cfg.versionMaxQR = 40;
    d->cfg.versionMinVC = 1;
    d->cfg.versionMaxVC = 86;
    handle_add(d);
    *handle = d;
    return MVP_OK;
}

/* handle plus the two gray copies of the image that a process makes */
long long dcCalcMemSize(DcChannelParam *param)
{
    if (!param) return ERR_SCAN_NULL_POINTER;
    return (long long)sizeof(Dc) + 2LL * param->imgWidth * param->imgHeight;
}

int mvpDcGetConfig(void *handle, DcConfigParam *param)
{
    Dc *d = dc_get(handle);
    if (!d || !param) return ERR_SCAN_NULL_POINTER;
    *param = d->cfg;
    return MVP_OK;
}

int mvpDcSetConfig(void *handle, DcConfigParam *param)
{
    Dc *d = dc_get(handle);
    if (!d || !param) return ERR_SCAN_NULL_POINTER;
    d->cfg = *param;
    return MVP_OK;
}

int mvpDcProcess(void *handle, DcProcessParam *param, DcProcessResult *result)
{
    Dc *d = dc_get(handle);
    unsigned char *gray;
    unsigned kinds = 0;
    int w, h, i;
    if (!d || !param || !result) return ERR_SCAN_NULL_POINTER;
    gray = scan_gray(param->image, param->roi, &w, &h);
    if (!gray) return ERR_SCAN_NULL_POINTER;
    dc_clear(d);
    if (d->cfg.codeType & DC_DM) kinds |= 1u << SCAN_DM;
    if (d->cfg.codeType & DC_QR) kinds |= 1u << SCAN_QR;
    scan_codes(gray, w, h, kinds, d->cfg.decodeNum, d->cfg.signPolarity, d->cfg.timeOut, &d->hits, &d->nHits);
    free(gray);
    d->codes = calloc(d->nHits ? d->nHits : 1, sizeof(DcCodeInfo));
    for (i = 0; i < d->nHits; i++) {
        ScanHit *t = &d->hits[i];
        DcCodeInfo *c = &d->codes[i];
        c->pData = t->text;
        c->dataLen = t->len;
        memcpy(c->pPointPos, t->pt, sizeof(t->pt));
        c->type = t->kind == SCAN_DM ? DC_DM : DC_QR;
        c->angle = t->angle;
        c->signPolarity = t->dark ? 1 : 2;
        c->version = t->version;
        c->ppm = t->ppm;
    }
    result->nDataCode = d->nHits;
    result->pDataCode = d->codes;
    return MVP_OK;
}

int mvpDcGetVersion(void *handle, char **version)
{
    static const char VERSION[] = "ZalveviaAlgorithm64 data code stand-in 1.0";
    if (!version) return ERR_SCAN_NULL_POINTER;
    *version = (char *)VERSION;
    return MVP_OK;
}

/* frees the handle once and clears the caller's variable; NULL, unknown or released handles are accepted */
int mvpDcRelease(void **handle)
{
    Dc *d;
    if (!handle) return MVP_OK;
    pthread_mutex_lock(&dc_lock);
    d = dc_get(*handle);
    if (d) handle_remove(d);
    pthread_mutex_unlock(&dc_lock);
    if (d) {
        dc_clear(d);
        d->magic = 0;
        free(d);
    }
    *handle = NULL;
    return MVP_OK;
}
