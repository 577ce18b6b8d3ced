/* Plain stand-in of the native engine (ZalveviaAlgorithm64): NCC template matching (MvpNccMatchingApi).
   A channel handle keeps its size, its config (a fresh one holds angles 0..0, maxMatching 1, minScore 700,
   maxOverlap 0.5) and, for mvpNccProcess, the pattern trained into it and the matches of its last search.
   A model keeps the template that mvpNccTraining cut from the image (its domain; the roi's first rect and
   mask when given) with the angle range and origin of the training handle. Matching is the brute-force
   search of ncc_search.c; scores are on the 0..1000 scale of minScore; angles in degrees. Model and
   pattern files hold the template and read back to the same model. Success is 0. */
#include "ncc_match.h"
#include <stdlib.h>
#include <string.h>

#define MAGIC_NCC 0x4e434331u
#define MAGIC_NCCM 0x4e43434du
#define ERR_INPUT_MODE (-1112)

static const char FILE_MAGIC[8] = { 'M', 'V', 'P', 'N', 'C', 'C', '0', '1' };

typedef struct { int width, height, reserved[32]; } NccChannelParam;
typedef struct {
    float minAngle, maxAngle;
    int maxMatching;
    float minScore;
    int ignorePolarity, maxPyrlevel;
    float originX, originY;
    int subpixel;
    float maxOverlap;
    int lastLevel, reserved[32];
} NccConfigParam;
typedef struct { int mode; MvpImageStruct *imgSrc; MvpMaskRoi *roi; int reserved[32]; } NccProcessParam;
typedef struct { float score; MvpPoint2D32f pt[4]; MvpPoint2D32f pos; float angle; int reserved[4]; } NccMatchingInfo;
typedef NccResult NccProcessResult;       /* pMatching: NccMatchingInfo */
_Static_assert(sizeof(NccChannelParam) == 136 && sizeof(NccConfigParam) == 172 && sizeof(NccProcessParam) == 152
               && sizeof(NccMatchingInfo) == 64 && sizeof(NccProcessResult) == 16 && sizeof(MvpMaskRoi) == 1040
               && offsetof(NccMatchingInfo, reserved) == sizeof(NccHit), "layouts of the C# structs");

typedef struct {
    unsigned magic;
    int width, height;
    NccConfigParam cfg;
    NccTpl *tpl;                 /* pattern of mvpNccProcess / mvpReadNccPatternParam */
    NccMatchingInfo *hits;       /* matches of the last mvpNccProcess, owned here */
} Ncc;

static Ncc *ncc_get(void *h)
{
    return magic_get(h, MAGIC_NCC);
}

int mvpNccCreate(void **handle, NccChannelParam *param)
{
    Ncc *n;
    if (!handle || !param) return ERR_INPUT_NULL_POINTER;
    n = magic_new(sizeof(Ncc), MAGIC_NCC);
    n->width = param->width;
    n->height = param->height;
    n->cfg.maxMatching = 1;
    n->cfg.minScore = 700;
    n->cfg.maxOverlap = 0.5f;
    *handle = n;
    return MVP_OK;
}

long long mvpNccCalcMemSize(void *handle, long long *memsize)
{
    Ncc *n = ncc_get(handle);
    if (!n || !memsize) return ERR_INPUT_NULL_POINTER;
    *memsize = (long long)sizeof(Ncc) + 3LL * n->width * n->height * sizeof(float);
    return *memsize;
}

int mvpNccSetConfig(void *handle, NccConfigParam *param)
{
    Ncc *n = ncc_get(handle);
    if (!n || !param) return ERR_INPUT_NULL_POINTER;
    n->cfg = *param;
    return MVP_OK;
}

int mvpNccGetConfig(void *handle, NccConfigParam *param)
{
    Ncc *n = ncc_get(handle);
    if (!n || !param) return ERR_INPUT_NULL_POINTER;
    *param = n->cfg;
    return MVP_OK;
}

int mvpNccGetDebug(void *handle, int *param)
{
    if (!ncc_get(handle) || !param) return ERR_INPUT_NULL_POINTER;
    *param = 0;
    return MVP_OK;
}

int mvpNccGetVersion(void *handle, char **version)
{
    if (!version) return ERR_INPUT_NULL_POINTER;
    *version = strdup("ZalveviaAlgorithm64 NCC stand-in 1.0");
    return MVP_OK;
}

/* search with the handle's config; hits converted to the 0..1000 score scale, malloc'd */
static int ncc_search(Ncc *n, const NccTpl *t, MvpImageStruct *image, MvpMaskRoi *roi, NccMatchingInfo **out, int *count)
{
    NccSearch s = { n->cfg.minAngle, n->cfg.maxAngle, n->cfg.minScore / 1000.0f, n->cfg.maxMatching,
                    n->cfg.ignorePolarity, n->cfg.subpixel, n->cfg.maxOverlap };
    NccHit *hits;
    int err = tpl_match(t, image, roi, &s, &hits, count);
    if (err) return err;
    *out = hits_export(hits, *count, sizeof(NccMatchingInfo), 1000.0f);
    free(hits);
    return MVP_OK;
}

int mvpNccProcess(void *handle, NccProcessParam *param, NccProcessResult *result)
{
    Ncc *n = ncc_get(handle);
    ImgMeta *img;
    if (!n || !param || !result || !(img = img_get(param->imgSrc))) return ERR_INPUT_NULL_POINTER;
    if (param->mode == 0) {
        int err = tpl_train(&n->tpl, img, param->roi, n->cfg.minAngle, n->cfg.maxAngle, n->cfg.originX, n->cfg.originY);
        if (err) return err;
        result->nMatching = 0;
        result->pMatching = NULL;
        return MVP_OK;
    }
    if (param->mode == 1) {
        NccMatchingInfo *hits;
        int count, err = ncc_search(n, n->tpl, param->imgSrc, param->roi, &hits, &count);
        if (err) return err;
        free(n->hits);
        n->hits = hits;
        result->nMatching = count;
        result->pMatching = count ? hits : NULL;
        return MVP_OK;
    }
    return ERR_INPUT_MODE;
}

int mvpNccRelease(void **handle)
{
    Ncc *n;
    if (!handle) return MVP_OK;
    n = ncc_get(*handle);
    if (n) {
        tpl_free(n->tpl);
        free(n->hits);
        magic_free(n);
    }
    *handle = NULL;
    return MVP_OK;
}

int mvpReadNccPatternParam(void *handle, const char *fileName)
{
    Ncc *n = ncc_get(handle);
    if (!n) return ERR_INPUT_NULL_POINTER;
    return tpl_load(&n->tpl, fileName, FILE_MAGIC);
}

int mvpWriteNccPatternParam(void *handle, const char *fileName)
{
    Ncc *n = ncc_get(handle);
    if (!n) return ERR_INPUT_NULL_POINTER;
    return tpl_write(fileName, FILE_MAGIC, n->tpl);
}

int mvpNccGetModelWidth(const char *fileName)
{
    return tpl_file_size(fileName, FILE_MAGIC, 0);
}

int mvpNccGetModelHeight(const char *fileName)
{
    return tpl_file_size(fileName, FILE_MAGIC, 1);
}

int mvpNccCreateModel(void **model)
{
    return model_create(model, MAGIC_NCCM);
}

int mvpNccReleaseModel(void **model)
{
    return model_release(model, MAGIC_NCCM);
}

int mvpNccTraining(void *handle, MvpImageStruct *image, MvpMaskRoi *maskRoi, void *model)
{
    Ncc *n = ncc_get(handle);
    if (!n) return ERR_INPUT_NULL_POINTER;
    return model_train(model, MAGIC_NCCM, image, maskRoi, n->cfg.minAngle, n->cfg.maxAngle, n->cfg.originX, n->cfg.originY);
}

int mvpNccMatching(void *handle, MvpImageStruct *image, MvpMaskRoi *roi, void *model, NccProcessResult *result)
{
    Ncc *n = ncc_get(handle);
    NccModel *m = magic_get(model, MAGIC_NCCM);
    NccMatchingInfo *hits;
    int count, err;
    if (!n || !m || !result) return ERR_INPUT_NULL_POINTER;
    if ((err = ncc_search(n, m->tpl, image, roi, &hits, &count))) return err;
    result->nMatching = count;
    result->pMatching = hits;
    return MVP_OK;
}

int mvpNccReadModel(void *model, const char *modelpath)
{
    return model_read(model, MAGIC_NCCM, FILE_MAGIC, modelpath);
}

int mvpNccWriteModel(void *model, const char *modelpath)
{
    return model_write(model, MAGIC_NCCM, FILE_MAGIC, modelpath);
}

int mvpNccCreateResult(NccProcessResult *result)
{
    return result_create(result);
}

int mvpNccReleaseResult(NccProcessResult *result)
{
    return result_release(result);
}
