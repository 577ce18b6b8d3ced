/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the barcode reader (BarCodeApi).
   A handle keeps its size, its config (a fresh one searches every linear code type, decodeNum 1, no
   timeout, no grading) and the codes of its last mvpBcProcess, valid until the next process or release.
   Reading is done by barcode_scan.c (libzbar); INDUSTRIAL25, MSI and MATRIX2OF5 are never found, and no
   code is graded (iso15416QE NULL, edgeContrast, ppm and symbolIntegrity 0). Success is 0. */
#include "barcode_scan.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define MAGIC_BC 0x42434f44u

typedef struct { float x, y; } BcPoint2D32f;
typedef struct { int imgWidth, imgHeight; } BcChannelParam;
typedef struct { int codeType, decodeNum, timeOut, quality; } BcConfigParam;
typedef struct { MvpImageStruct *img; int reserved[34]; } BcProcessParam;
typedef struct {
    char *code;
    int len, type;
    BcPoint2D32f pts[4];
    double edgeContrast, ppm, symbolIntegrity;
    void *iso15416QE;
} BcCodeInfo;
typedef struct { int nBarCode; BcCodeInfo *pBarCode; } BcProcessResult;
_Static_assert(sizeof(BcConfigParam) == 16 && sizeof(BcProcessParam) == 144 && sizeof(BcCodeInfo) == 80
               && sizeof(BcProcessResult) == 16, "layouts of the C# structs");

typedef struct {
    unsigned magic;
    int width, height;
    BcConfigParam cfg;
    ScanHit *hits;          /* codes of the last process: the text they point to is handed out */
    int nHits;
    BcCodeInfo *codes;
} Bc;

static pthread_mutex_t bc_lock = PTHREAD_MUTEX_INITIALIZER;

static Bc *bc_get(void *h)
{
    Bc *b = h;
    return h && handle_live(h) && b->magic == MAGIC_BC ? b : NULL;
}

static void bc_clear(Bc *b)
{
    scan_free(b->hits, b->nHits);
    free(b->codes);
    b->hits = NULL;
    b->codes = NULL;
    b->nHits = 0;
}

int mvpBcCreate(void **handle, BcChannelParam *param)
{
    Bc *b;
    if (!handle || !param) return ERR_SCAN_NULL_POINTER;
    b = calloc(1, sizeof(Bc));
    b->magic = MAGIC_BC;
    b->width = param->imgWidth;
    b->height = param->imgHeight;
    b->cfg.codeType = (int)SCAN_LINEAR;
    b->cfg.decodeNum = 1;
    handle_add(b);
    *handle = b;
    return MVP_OK;
}

/* handle plus the gray copy of the image that a process makes */
int bcCalMemSize(BcChannelParam *param)
{
    if (!param) return ERR_SCAN_NULL_POINTER;
    return (int)sizeof(Bc) + param->imgWidth * param->imgHeight * 2;
}

int mvpBcGetConfig(void *handle, BcConfigParam *param)
{
    Bc *b = bc_get(handle);
    if (!b || !param) return ERR_SCAN_NULL_POINTER;
    *param = b->cfg;
    return MVP_OK;
}

int mvpBcSetConfig(void *handle, BcConfigParam *param)
{
    Bc *b = bc_get(handle);
    if (!b || !param) return ERR_SCAN_NULL_POINTER;
    b->cfg = *param;
    return MVP_OK;
}

int mvpBcProcess(void *handle, BcProcessParam *param, BcProcessResult *result)
{
    Bc *b = bc_get(handle);
    unsigned char *gray;
    int w, h, i;
    if (!b || !param || !result) return ERR_SCAN_NULL_POINTER;
    gray = scan_gray(param->img, NULL, &w, &h);
    if (!gray) return ERR_SCAN_NULL_POINTER;
    bc_clear(b);
    scan_codes(gray, w, h, (unsigned)b->cfg.codeType & SCAN_LINEAR, b->cfg.decodeNum, 0, b->cfg.timeOut,
               &b->hits, &b->nHits);
    free(gray);
    b->codes = calloc(b->nHits ? b->nHits : 1, sizeof(BcCodeInfo));
    for (i = 0; i < b->nHits; i++) {
        ScanHit *t = &b->hits[i];
        b->codes[i].code = t->text;
        b->codes[i].len = t->len;
        b->codes[i].type = 1 << t->kind;
        memcpy(b->codes[i].pts, t->pt, sizeof(t->pt));
    }
    result->nBarCode = b->nHits;
    result->pBarCode = b->codes;
    return MVP_OK;
}

int mvpBcGetVersion(void *handle, char **version)
{
    static const char VERSION[] = "ZalveviaAlgorithm64 barcode stand-in 1.0";
    if (!version) return ERR_SCAN_NULL_POINTER;
    *version = (char *)VERSION;
    return MVP_OK;
}

/* frees the handle once and clears the caller's variable; NULL, unknown or released handles are accepted */
int mvpBcRelease(void **handle)
{
    Bc *b;
    if (!handle) return MVP_OK;
    pthread_mutex_lock(&bc_lock);
    b = bc_get(*handle);
    if (b) handle_remove(b);
    pthread_mutex_unlock(&bc_lock);
    if (b) {
        bc_clear(b);
        b->magic = 0;
        free(b);
    }
    *handle = NULL;
    return MVP_OK;
}
