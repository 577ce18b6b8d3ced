/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the DL code reader (MvpCodeReaderDlApi).
   A handle keeps its size, a table of the 52 configuration keys with their values (numbers, kept as
   text) and the codes of its last mvpCodeProcess, valid until the next process or release. Reading is
   done by barcode_scan.c: the enabled linear codes (up to decNum1D) by libzbar, QR by libzbar and Data
   Matrix by libdmtx (up to decNum2D together), within the image domain. INDUSTRIAL25, MSI, MATRIX2OF5,
   MicroQR and QRModel1 have no decoder and are never found; no code is graded (qualityType 0, ppm 0
   except for Data Matrix). The C# passes names (and most values) without a terminating NUL: a name is
   the longest key its bytes start with; a value is the number its bytes start with. Success is 0. */
#include "barcode_scan.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define MAGIC_DL 0x444c4344u
#define NKEYS 52
#define VALUE_LEN 256

/* the keys (the nameStr list of CMvpDlCodeTool) and the values of a fresh handle */
static const char *const KEYS[NKEYS][2] = {
    { "EAN13", "1" }, { "CODE128", "1" }, { "CODE39", "1" }, { "EAN8", "1" }, { "UPCA", "1" }, { "UPCE", "1" },
    { "CODE93", "1" }, { "ITF25", "1" }, { "INDUSTRIAL25", "1" }, { "MSI", "1" }, { "MATRIX2OF5", "1" },
    { "DM", "1" }, { "QR", "1" }, { "MicroQR", "0" }, { "QRModel1", "0" }, { "DMECC140", "0" },
    { "decNum1D", "1" }, { "decNum2D", "1" }, { "decMode", "0" }, { "polarity", "0" }, { "timeout", "0" },
    { "checkSumITF25", "0" }, { "checkSumCode39", "0" },
    { "versionMinQR", "1" }, { "versionMaxQR", "40" }, { "versionMinDM", "1" }, { "versionMaxDM", "24" },
    { "qualityType2D", "0" }, { "quality2DSCC", "0" }, { "quality2DCMOD", "0" }, { "quality2DRM", "0" },
    { "quality2DFPD", "0" }, { "quality2DAN", "0" }, { "quality2DGN", "0" }, { "quality2DPGH", "0" },
    { "quality2DPGV", "0" }, { "quality2DUEC", "0" }, { "quality2DDEC", "0" }, { "quality2DFID", "0" },
    { "quality2DVID", "0" }, { "qualityType1D", "0" }, { "quality1DDEC", "0" }, { "quality1DSC", "0" },
    { "quality1DDCD", "0" }, { "quality1DMINE", "0" }, { "quality1DMOD", "0" }, { "quality1DMINR", "0" },
    { "quality1DDEF", "0" }, { "quality1DEDGE", "0" }, { "quality1DQZ", "0" }, { "restoration", "0" },
    { "lowPPM", "0" }
};
enum { K_DM = 11, K_QR = 12, K_DECNUM1D = 16, K_DECNUM2D = 17, K_POLARITY = 19, K_TIMEOUT = 20 };

static const char HELP[] =
    "EAN13 CODE128 CODE39 EAN8 UPCA UPCE CODE93 ITF25 INDUSTRIAL25 MSI MATRIX2OF5 DM QR MicroQR QRModel1 DMECC140:"
    " 1 read the code type, 0 not\n"
    "decNum1D, decNum2D: most linear / 2D codes read\n"
    "decMode: decoding mode\n"
    "polarity: 0 any, 1 dark code on light ground, 2 light on dark\n"
    "timeout: milliseconds, 0 none\n"
    "checkSumITF25, checkSumCode39: 1 check the check digit\n"
    "versionMinQR, versionMaxQR, versionMinDM, versionMaxDM: symbol versions searched\n"
    "qualityType2D (0 none, 2 ISO 15415, 3 ISO 29158), quality2D*: grading of 2D codes\n"
    "qualityType1D (0 none, 1 ISO 15416), quality1D*: grading of linear codes\n"
    "restoration, lowPPM: 1 on, 0 off\n";

typedef struct { int imgWidth, imgHeight; } DlChannelParam;
typedef struct { MvpImageStruct *image; int reserved[29]; } DlProcessParam;
typedef struct {
    char type[32];
    int polar;
    float ppm, angle;
    char *content;
    MvpPoint pos[4];
    int qualityType;
    unsigned char qualityRes[32];
    int reserved[32];
} DlCodeInfo;
typedef struct { int nCode; DlCodeInfo *pCode; } DlProcessResult;
_Static_assert(sizeof(DlProcessParam) == 128 && sizeof(DlCodeInfo) == 256 && sizeof(DlProcessResult) == 16
               && offsetof(DlCodeInfo, content) == 48 && offsetof(DlCodeInfo, qualityRes) == 92,
               "layouts of the C# structs");

typedef struct {
    unsigned magic;
    int width, height;
    char value[NKEYS][VALUE_LEN];
    ScanHit *hits;          /* codes of the last process: the text they point to is handed out */
    int nHits;
    DlCodeInfo *codes;
} Dl;

static pthread_mutex_t dl_lock = PTHREAD_MUTEX_INITIALIZER;

static Dl *dl_get(void *h)
{
    Dl *d = h;
    return h && handle_live(h) && d->magic == MAGIC_DL ? d : NULL;
}

static void dl_clear(Dl *d)
{
    scan_free(d->hits, d->nHits);
    free(d->codes);
    d->hits = NULL;
    d->codes = NULL;
    d->nHits = 0;
}

/* index of the longest key that name starts with, or -1; reads no byte past the first mismatch */
static int key_of(const char *name)
{
    int k, best = -1, bestLen = 0;
    for (k = 0; k < NKEYS; k++) {
        const char *key = KEYS[k][0];
        int i = 0;
        while (key[i] && name[i] == key[i]) i++;
        if (!key[i] && i > bestLen) { best = k; bestLen = i; }
    }
    return best;
}

int mvpCodeCreate(void **handle, DlChannelParam *param)
{
    Dl *d;
    int k;
    if (!handle || !param) return ERR_SCAN_NULL_POINTER;
    d = calloc(1, sizeof(Dl));
    d->magic = MAGIC_DL;
    d->width = param->imgWidth;
    d->height = param->imgHeight;
    for (k = 0; k < NKEYS; k++) strcpy(d->value[k], KEYS[k][1]);
    handle_add(d);
    *handle = d;
    return MVP_OK;
}

int mvpCodeSetConfig(void *handle, const char *name, const char *value)
{
    Dl *d = dl_get(handle);
    int k, n = 0;
    if (!d || !name || !value) return ERR_SCAN_NULL_POINTER;
    k = key_of(name);
    if (k < 0) return ERR_SCAN_INVALID_PARAM;
    /* the number value starts with: sign, digits and a point */
    if (value[n] == '-' || value[n] == '+') n++;
    while (n < VALUE_LEN - 1 && ((value[n] >= '0' && value[n] <= '9') || value[n] == '.')) n++;
    if (n == 0 || !((value[n - 1] >= '0' && value[n - 1] <= '9') || value[n - 1] == '.')) return ERR_SCAN_INVALID_PARAM;
    memcpy(d->value[k], value, (size_t)n);
    d->value[k][n] = 0;
    return MVP_OK;
}

int mvpCodeGetConfig(void *handle, const char *name, char *value)
{
    Dl *d = dl_get(handle);
    int k;
    if (!d || !name || !value) return ERR_SCAN_NULL_POINTER;
    k = key_of(name);
    if (k < 0) return ERR_SCAN_INVALID_PARAM;
    strcpy(value, d->value[k]);
    return MVP_OK;
}

int mvpCodeShowConfigHelp(void *handle, char **msg)
{
    if (!msg) return ERR_SCAN_NULL_POINTER;
    *msg = (char *)HELP;
    return MVP_OK;
}

static int num(const Dl *d, int k) { return atoi(d->value[k]); }

int mvpCodeProcess(void *handle, DlProcessParam *param, DlProcessResult *result)
{
    Dl *d = dl_get(handle);
    unsigned char *gray;
    unsigned linear = 0, matrix = 0;
    int w, h, i, k, pol, timeout;
    if (!d || !param || !result) return ERR_SCAN_NULL_POINTER;
    gray = scan_gray(param->image, NULL, &w, &h);
    if (!gray) return ERR_SCAN_NULL_POINTER;
    dl_clear(d);
    for (k = 0; k <= SCAN_MATRIX2OF5; k++)
        if (num(d, k)) linear |= 1u << k;
    if (num(d, K_DM)) matrix |= 1u << SCAN_DM;
    if (num(d, K_QR)) matrix |= 1u << SCAN_QR;
    pol = num(d, K_POLARITY);
    timeout = num(d, K_TIMEOUT);
    scan_codes(gray, w, h, linear, num(d, K_DECNUM1D), pol, timeout, &d->hits, &d->nHits);
    scan_codes(gray, w, h, matrix, num(d, K_DECNUM2D), pol, timeout, &d->hits, &d->nHits);
    free(gray);
    d->codes = calloc(d->nHits ? d->nHits : 1, sizeof(DlCodeInfo));
    for (i = 0; i < d->nHits; i++) {
        ScanHit *t = &d->hits[i];
        DlCodeInfo *c = &d->codes[i];
        strcpy(c->type, t->kind == SCAN_DM ? KEYS[K_DM][0] : t->kind == SCAN_QR ? KEYS[K_QR][0] : KEYS[t->kind][0]);
        c->polar = t->dark ? 1 : 2;
        c->ppm = (float)t->ppm;
        c->angle = (float)t->angle;
        c->content = t->text;
        for (k = 0; k < 4; k++) {
            c->pos[k].x = (int)(t->pt[k].x + 0.5f);
            c->pos[k].y = (int)(t->pt[k].y + 0.5f);
        }
    }
    result->nCode = d->nHits;
    result->pCode = d->codes;
    return MVP_OK;
}

/* frees the handle once and clears the caller's variable; NULL, unknown or released handles are accepted */
int mvpCodeRelease(void **handle)
{
    Dl *d;
    if (!handle) return MVP_OK;
    pthread_mutex_lock(&dl_lock);
    d = dl_get(*handle);
    if (d) handle_remove(d);
    pthread_mutex_unlock(&dl_lock);
    if (d) {
        dl_clear(d);
        d->magic = 0;
        free(d);
    }
    *handle = NULL;
    return MVP_OK;
}
