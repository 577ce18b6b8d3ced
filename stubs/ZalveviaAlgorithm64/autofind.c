/* Plain stand-in of the native engine (ZalveviaAlgorithm64): auto-find circle, line and rectangle
   (AutoFindCircleApi, AutoFindLineAPI, AutoFindRectangleAPI). The handles are real: they keep their
   channel size, their config (a fresh handle holds polarity 0, maxNum 1, sortMode 0) and a copy of the
   reference image and ROI. Finding the shape again in a new image needs a shape search that this plain
   stand-in does not have: process answers success with no shape found (num = 0). Success is 0. */
#include "core.h"
#include <stdlib.h>
#include <string.h>

#define ERR_INPUT_NULL_POINTER (-1111)
#define MAGIC_AF 0x41464e31u

typedef struct { float cx, cy, lx, ly, ra, ska; } MvpRectangle;
typedef struct { int width, height, reserved[8]; } AfChannelParam;
typedef struct { int polarity, maxNum, sortMode, reserved[32]; } AfConfigParam;
typedef struct { MvpImageStruct *image; MvpRect roi; int reserved[32]; } AfProcessParam;
typedef struct { int num; void *info; int reserved[32]; } AfProcessResult;
_Static_assert(sizeof(AfConfigParam) == 140 && sizeof(AfProcessParam) == 152 && sizeof(AfProcessResult) == 144,
               "layouts of the C# structs");

typedef struct {
    unsigned magic;
    int kind;                       /* 0 circle, 1 line, 2 rectangle */
    int width, height;
    AfConfigParam cfg;
    ImgMeta *ref;
    MvpRectangle roi;
} AutoFind;

static AutoFind *af_get(void *h, int kind)
{
    AutoFind *a = h;
    return h && handle_live(h) && a->magic == MAGIC_AF && a->kind == kind ? a : NULL;
}

static int af_create(void **handle, AfChannelParam *param, int kind)
{
    AutoFind *a;
    if (!handle || !param) return ERR_INPUT_NULL_POINTER;
    a = calloc(1, sizeof(AutoFind));
    a->magic = MAGIC_AF;
    a->kind = kind;
    a->width = param->width;
    a->height = param->height;
    a->cfg.maxNum = 1;
    handle_add(a);
    *handle = a;
    return MVP_OK;
}

static int af_set_config(void *handle, AfConfigParam *param, int kind)
{
    AutoFind *a = af_get(handle, kind);
    if (!a || !param) return ERR_INPUT_NULL_POINTER;
    a->cfg = *param;
    return MVP_OK;
}

static int af_get_config(void *handle, AfConfigParam *param, int kind)
{
    AutoFind *a = af_get(handle, kind);
    if (!a || !param) return ERR_INPUT_NULL_POINTER;
    *param = a->cfg;
    return MVP_OK;
}

static int af_set_reference(void *handle, MvpImageStruct *image, MvpRectangle roi, int kind)
{
    AutoFind *a = af_get(handle, kind);
    ImgMeta *m = img_get(image);
    if (!a || !m) return ERR_INPUT_NULL_POINTER;
    img_free(a->ref);
    a->ref = img_copy(m);
    a->roi = roi;
    return MVP_OK;
}

static int af_process(void *handle, AfProcessParam *param, AfProcessResult *result, int kind)
{
    AutoFind *a = af_get(handle, kind);
    if (!a || !param || !result) return ERR_INPUT_NULL_POINTER;
    result->num = 0;
    result->info = NULL;
    return MVP_OK;
}

static int af_release(void **handle, int kind)
{
    AutoFind *a;
    if (!handle) return MVP_OK;
    a = af_get(*handle, kind);
    if (a) {
        handle_remove(a);
        img_free(a->ref);
        a->magic = 0;
        free(a);
    }
    *handle = NULL;
    return MVP_OK;
}

#define AUTOFIND(P, K) \
    int P##Create(void **h, AfChannelParam *p) { return af_create(h, p, K); } \
    int P##SetConfig(void *h, AfConfigParam *p) { return af_set_config(h, p, K); } \
    int P##GetConfig(void *h, AfConfigParam *p) { return af_get_config(h, p, K); } \
    int P##SetReference(void *h, MvpImageStruct *i, MvpRectangle roi) { return af_set_reference(h, i, roi, K); } \
    int P##Process(void *h, AfProcessParam *p, AfProcessResult *r) { return af_process(h, p, r, K); } \
    int P##Release(void **h) { return af_release(h, K); }

AUTOFIND(mvpAutofc, 0)
AUTOFIND(mvpAutoFl, 1)
AUTOFIND(mvpAutoFRect, 2)
