/* Plain stand-in of the native engine (ZalveviaDI64): the deep-learning prediction (smart predict).
   Inference with the maker's model format is not done here. A model file is read into a buffer and kept as
   given; the model info reports no task (the format is not read), so a model reports no labels. A handle
   keeps its image size and its configuration; process checks the handle, the image and that a model is set,
   then answers success with no object (count 0, no index image). Every pointer that the C# reads without a
   check is non-null: the version text, the JSON text (with "label number" 0), the label name and colour
   tables. Feature extraction, defect analysis, training and deployment answer success with no result. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <limits.h>
#include "core.h"

#define ERR_IMAGESIZE     (-1104)   /* MVP_ERR_IMAGESIZE */
#define ERR_VALUE         (-1107)   /* MVP_ERR_INPUT_CONTROL_VALUE */
#define ERR_NULL          (-1111)   /* MVP_ERR_INPUT_NULL_POINTER */
#define ERR_OPEN          (-2901)   /* MVP_IO_ERR_OPEN_FILE */
#define ERR_READ          (-2902)   /* MVP_IO_ERR_READ_FILE */
#define ERR_MODEL_INVALID (-3301)   /* MVP_SMARTDLXPRED_ERR_MODEL_INVALID */
#define ERR_MODEL_SET     (-3302)   /* MVP_SMARTDLXPRED_ERR_MODEL_SET_FAILED */
#define ERR_MODEL_OPEN    (-3306)   /* MVP_SMARTDLXPRED_OPEN_MODEL_FAILED */

#define SP_MAGIC    0x534d5031u
#define MODEL_MAGIC 0x4d444c31u

/* ---- structs shared with the C# (src/SmartPredict/Params) ---- */
typedef struct { int width, height, channel; } MvpSmartPredictChannelParam;
typedef struct {
    void *pSmartModel;
    int modelLen, deviceId, acceptThreshold, nmsThresholdPercent, nmsWithoutClass, maxObject;
    int sortMode;
    int xSlidStep, ySlidStep, xSlidOverlapPercent, ySlidOverlapPercent;
    int reserved[21];
} MvpSmartPredictConfigParam;
typedef struct { MvpImageStruct *img; void *pGraph[64]; void *maskRoi; int reserved[30]; } MvpSmartPredictProcessParam;
typedef struct { int type; void *graph; } MvpSmartPredictGraphBase;
typedef struct {
    int objId, fatherId, objCode, score, status;
    char content[256];
    MvpSmartPredictGraphBase pGraph;
} MvpSmartPredictObjProperty;
typedef struct { int numObject; MvpSmartPredictObjProperty *pObjProp; MvpImageStruct *pIndexImg; int resultType; } MvpSmartPredictProcessResult;
typedef struct {
    int tasktype, xSlidStep, ySlidStep, xSlidOverlapPercent, ySlidOverlapPercent, labelNum;
    char **labelName;
    int reserved[16];
} MvpSmartPredictModelInfo;
typedef struct { int num; int isNeedCalMem; MvpSmartPredictModelInfo modelsInfo[16]; } MvpSmartPredictModelsInfo;
typedef struct { int gpuID; char name[128]; int memoryUsed, memoryTotal; int reserved[16]; } MvpSmartPredictNvidiaMessage;
typedef struct { int num; MvpSmartPredictNvidiaMessage NGraphics[32]; } MvpSmartPredictNvidiaMessages;
typedef struct { int num; int supportedDevice[32]; } MvpSmartPredictDNNDeviceMessages;
typedef struct {
    int cudaVersion, driverVersion;
    MvpSmartPredictNvidiaMessages deviceNvidia;
    MvpSmartPredictDNNDeviceMessages deviceIntel;
    int reserved[32];
} MvpSmartPredictDeviceInfo;
typedef struct {
    MvpImageStruct *srcImg;
    int mode;
    float lrOffset, tbOffset, expandRatio, minArea;
    int cropMinHeight, cropMinWidth;
    int reserve[24];
} MvpSmartPredictExternelParam;
typedef struct { int defectNum; void *defects; } MvpSmartPredictExternelResults;
typedef struct { MvpImageStruct *img; int featureKey; char featureVal[256]; int reserve[30]; } MvpSmartPredictExtractFeatureParam;
typedef struct { float cx, cy, lx, ly, ra, ska; } MvpRectangle;
typedef struct { unsigned char r, g, b, a; } MvpColor;

/* unit direction of a user angle (system angle unit and orientation), from the core (measure.c) */
void lm_dir(double a, double *dx, double *dy);

/* ---- model buffers: the file bytes behind a registered header; the C# holds the data pointer ---- */
typedef struct { unsigned magic; int len; } ModelHdr;

static ModelHdr *model_get(const void *data)
{
    ModelHdr *h;
    if (!data || !handle_live(data)) return NULL;
    h = (ModelHdr *)((char *)data - sizeof(ModelHdr));
    return h->magic == MODEL_MAGIC ? h : NULL;
}

/* ---- prediction handles ---- */
typedef struct {
    unsigned magic;
    MvpSmartPredictChannelParam ch;
    MvpSmartPredictConfigParam cfg;
    MvpSmartPredictObjProperty *objs;   /* result array handed out by process (no entry filled) */
    MvpColor *colors;                   /* label colours handed out by GetLabelColor */
    int nColors;
    double *layer;                      /* layer data handed out by GetLayerMaps (none) */
    char json[256];
    int lastWidth, lastHeight;          /* size of the last processed image */
} SmartPredict;

static SmartPredict *sp_get(void *h)
{
    return (h && handle_live(h) && ((SmartPredict *)h)->magic == SP_MAGIC) ? h : NULL;
}

/* the image of a call: a live image no larger than the handle was made for */
static int sp_check_image(const SmartPredict *sp, const MvpImageStruct *s, ImgMeta **out)
{
    ImgMeta *m = s ? img_get(s) : NULL;
    if (!m || !m->data) return ERR_NULL;
    if (m->width > sp->ch.width || m->height > sp->ch.height || m->channel > sp->ch.channel) return ERR_IMAGESIZE;
    if (out) *out = m;
    return MVP_OK;
}

static int sp_check_channel(const MvpSmartPredictChannelParam *p)
{
    return p->width > 0 && p->height > 0 && p->channel > 0 ? MVP_OK : ERR_VALUE;
}

int mvpSmartPredictCreate(void **handle, MvpSmartPredictChannelParam param)
{
    SmartPredict *sp;
    int ret;
    if (!handle) return ERR_NULL;
    if ((ret = sp_check_channel(&param)) != MVP_OK) return ret;
    sp = calloc(1, sizeof(SmartPredict));
    sp->magic = SP_MAGIC;
    sp->ch = param;
    sp->cfg.deviceId = -1;
    sp->cfg.acceptThreshold = 50;
    sp->cfg.maxObject = 1024;
    sp->objs = calloc(1, sizeof(MvpSmartPredictObjProperty));
    handle_add(sp);
    *handle = sp;
    return MVP_OK;
}

int mvpSmartPredictResetHandle(void *handle, MvpSmartPredictChannelParam *param)
{
    SmartPredict *sp = sp_get(handle);
    int ret;
    if (!sp || !param) return ERR_NULL;
    if ((ret = sp_check_channel(param)) != MVP_OK) return ret;
    sp->ch = *param;
    return MVP_OK;
}

int mvpSmartPredictRelease(void **handle)
{
    SmartPredict *sp;
    if (!handle) return MVP_OK;
    sp = sp_get(*handle);
    *handle = NULL;
    if (!sp) return MVP_OK;
    handle_remove(sp);
    sp->magic = 0;
    free(sp->objs);
    free(sp->colors);
    free(sp->layer);
    free(sp);
    return MVP_OK;
}

int mvpSmartPredictGetConfig(void *handle, MvpSmartPredictConfigParam *param)
{
    SmartPredict *sp = sp_get(handle);
    if (!sp || !param) return ERR_NULL;
    *param = sp->cfg;
    return MVP_OK;
}

/* The model pointer is kept as given and never read again: the caller may free the model after this. */
int mvpSmartPredictSetConfig(void *handle, const MvpSmartPredictConfigParam *param)
{
    SmartPredict *sp = sp_get(handle);
    ModelHdr *m;
    if (!sp || !param) return ERR_NULL;
    if (param->pSmartModel) {
        m = model_get(param->pSmartModel);
        if (!m || param->modelLen > m->len) return ERR_MODEL_SET;
    }
    sp->cfg = *param;
    return MVP_OK;
}

int mvpSmartPredictProcess(void *handle, const MvpSmartPredictProcessParam *param, MvpSmartPredictProcessResult *result)
{
    SmartPredict *sp = sp_get(handle);
    ImgMeta *m;
    int ret;
    if (!sp || !param || !result) return ERR_NULL;
    if ((ret = sp_check_image(sp, param->img, &m)) != MVP_OK) return ret;
    if (!sp->cfg.pSmartModel || sp->cfg.modelLen <= 0) return ERR_MODEL_INVALID;
    sp->lastWidth = m->width;
    sp->lastHeight = m->height;
    result->numObject = 0;
    result->pObjProp = sp->objs;
    result->pIndexImg = NULL;
    result->resultType = 0;
    return MVP_OK;
}

int mvpSmartPredictExtractFeature(void *handle, const MvpSmartPredictExtractFeatureParam *param)
{
    SmartPredict *sp = sp_get(handle);
    if (!sp || !param) return ERR_NULL;
    return sp_check_image(sp, param->img, NULL);
}

int mvpSmartPredictGetVersion(const char **version)
{
    static const char v[] = "ZalveviaDI64 SmartPredict stand-in 1.0";
    if (!version) return ERR_NULL;
    *version = v;
    return MVP_OK;
}

/* Returns the length of the model read (> 0) or an error code (< 0). */
int mvpSmartPredictReadModel(void **modelHandle, const char *modelPath)
{
    FILE *f;
    long len;
    ModelHdr *h;
    if (!modelHandle || !modelPath) return ERR_NULL;
    f = fopen(modelPath, "rb");
    if (!f) return ERR_MODEL_OPEN;
    if (fseek(f, 0, SEEK_END) != 0 || (len = ftell(f)) < 0 || fseek(f, 0, SEEK_SET) != 0) {
        fclose(f);
        return ERR_READ;
    }
    if (len == 0 || len > INT_MAX - (long)sizeof(ModelHdr)) {
        fclose(f);
        return ERR_MODEL_INVALID;
    }
    h = malloc(sizeof(ModelHdr) + (size_t)len);
    if (!h || fread(h + 1, 1, (size_t)len, f) != (size_t)len) {
        free(h);
        fclose(f);
        return ERR_READ;
    }
    fclose(f);
    h->magic = MODEL_MAGIC;
    h->len = (int)len;
    handle_add(h + 1);
    *modelHandle = h + 1;
    return (int)len;
}

int mvpSmartPredictFreeModel(void **modelHandle)
{
    ModelHdr *h;
    if (!modelHandle) return MVP_OK;
    h = model_get(*modelHandle);
    *modelHandle = NULL;
    if (!h) return MVP_OK;
    handle_remove(h + 1);
    h->magic = 0;
    free(h);
    return MVP_OK;
}

/* The four corners of the rotated rectangle (centre, full side lengths lx along ra and ly across it, as
   MvpWindow reads MvpRectangle), in turn. */
int mvpSmartPredictGetRectangleVertex(const MvpRectangle *rect, MvpPoint *pts)
{
    static const int sx[4] = { -1, 1, 1, -1 }, sy[4] = { -1, -1, 1, 1 };
    double ux, uy;
    int i;
    if (!rect || !pts) return ERR_NULL;
    lm_dir(rect->ra, &ux, &uy);
    for (i = 0; i < 4; i++) {
        double ax = sx[i] * rect->lx / 2, ay = sy[i] * rect->ly / 2;
        pts[i].x = (int)lround(rect->cx + ax * ux - ay * uy);
        pts[i].y = (int)lround(rect->cy + ax * uy + ay * ux);
    }
    return MVP_OK;
}

/* The model has no labels of its own here, so the colours are all zero; the table belongs to the handle. */
int mvpSmartPredictGetLabelColor(void *handle, int num, MvpColor **color)
{
    SmartPredict *sp = sp_get(handle);
    if (!sp || !color) return ERR_NULL;
    if (num < 0) return ERR_VALUE;
    if (num > sp->nColors || !sp->colors) {
        MvpColor *c = calloc((size_t)(num > 0 ? num : 1), sizeof(MvpColor));
        free(sp->colors);
        sp->colors = c;
        sp->nColors = num;
    }
    *color = sp->colors;
    return MVP_OK;
}

/* No segmentation result: an empty image. */
int mvpSmartPredictGetSegmentColorImg(void *handle, MvpImageStruct *segImage)
{
    if (!sp_get(handle) || !segImage) return ERR_NULL;
    memset(segImage, 0, sizeof(*segImage));
    return MVP_OK;
}

/* The model info as read from the buffer: the stand-in reads no task from the maker's format. */
int mvpSmartPredictGetModelInfo(const void *model, MvpSmartPredictModelsInfo *modelInfo)
{
    if (!modelInfo) return ERR_NULL;
    if (!model_get(model)) return ERR_MODEL_INVALID;
    modelInfo->num = 0;
    return MVP_OK;
}

/* Nothing was allocated for the info above. */
int mvpSmartPredictFreeModelInfo(MvpSmartPredictModelsInfo *modelInfo)
{
    if (!modelInfo) return ERR_NULL;
    modelInfo->num = 0;
    return MVP_OK;
}

/* The last result as JSON text held by the handle: the image size and no label. */
int mvpSmartPredictResult2Json(void *handle, const char **jsonString)
{
    SmartPredict *sp = sp_get(handle);
    if (!sp || !jsonString) return ERR_NULL;
    snprintf(sp->json, sizeof(sp->json),
             "{\"image width\":%d,\"image height\":%d,\"label number\":0,\"labels\":{},\"date\":\"\",\"version\":\"\"}",
             sp->lastWidth, sp->lastHeight);
    *jsonString = sp->json;
    return MVP_OK;
}

int mvpSmartPredictGetLayerMaps(void *handle, const char *layerName, double **outPutData, int *outshape)
{
    SmartPredict *sp = sp_get(handle);
    if (!sp || !layerName || !outPutData || !outshape) return ERR_NULL;
    if (!sp->layer) sp->layer = calloc(1, sizeof(double));
    *outPutData = sp->layer;
    *outshape = 0;
    return MVP_OK;
}

/* Returns the number of labels (none) and a non-null, empty name table. */
int mvpSmartPredictGetLabelName(void *handle, const char *const **labelName)
{
    static const char *const none[1] = { NULL };
    if (!sp_get(handle) || !labelName) return ERR_NULL;
    *labelName = none;
    return 0;
}

int mvpSmartPredictGetExternelResult(void *handle, const MvpSmartPredictExternelParam *externelParam,
                                     MvpSmartPredictExternelResults *externelRes)
{
    SmartPredict *sp = sp_get(handle);
    int ret;
    if (!sp || !externelParam || !externelRes) return ERR_NULL;
    if ((ret = sp_check_image(sp, externelParam->srcImg, NULL)) != MVP_OK) return ret;
    externelRes->defectNum = 0;
    externelRes->defects = NULL;
    return MVP_OK;
}

int mvpSmartPredictReadFeatureModel(void *handle, const char *featureModelPath)
{
    FILE *f;
    if (!sp_get(handle) || !featureModelPath) return ERR_NULL;
    f = fopen(featureModelPath, "rb");
    if (!f) return ERR_OPEN;
    fclose(f);
    return MVP_OK;
}

int mvpSmartPredictWriteFeatureModel(void *handle, const char *featureModelPath)
{
    if (!sp_get(handle) || !featureModelPath) return ERR_NULL;
    return MVP_OK;
}

int mvpSmartPredictDeployModel(const char *srcModelPath, const char *dstModelPath)
{
    if (!srcModelPath || !dstModelPath) return ERR_NULL;
    return MVP_OK;
}

int mvpSmartPredictTrain(void *handle, const char *featureModelPath)
{
    if (!sp_get(handle) || !featureModelPath) return ERR_NULL;
    return MVP_OK;
}

/* No device is reported. */
int mvpSmartPredictGetDeviceInfo(void *handle, MvpSmartPredictDeviceInfo *device)
{
    if (!sp_get(handle) || !device) return ERR_NULL;
    memset(device, 0, sizeof(*device));
    return MVP_OK;
}
