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
typedef struct { int nMatching; NccMatchingInfo *pMatching; } NccProcessResult;
_Static_assert(sizeof(NccChannelParam) == 136 && sizeof(NccConfigParam) == 172 && sizeof(NccProcessParam) == 152
               && sizeof(NccMatchingInfo) == 64 && sizeof(NccProcessResult) == 16 && sizeof(MvpMaskRoi) == 1040,
               "layouts of the C# structs");

typedef struct {
    unsigned magic;
    int width, height;
    NccConfigParam cfg;
    NccTpl *tpl;                 /* pattern of mvpNccProcess / mvpReadNccPatternParam */
    NccMatchingInfo *hits;       /* matches of the last mvpNccProcess, owned here */
} Ncc;

typedef struct { unsigned magic; NccTpl *tpl; } NccModel;

static Ncc *ncc_get(void *h)
{
    Ncc *n = h;
    return h && handle_live(h) && n->magic == MAGIC_NCC ? n : NULL;
}

static NccModel *model_get(void *h)
{
    NccModel *m = h;
    return h && handle_live(h) && m->magic == MAGIC_NCCM ? m : NULL;
}

int mvpNccCreate(void **handle, NccChannelParam *param)
{
    Ncc *n;
    if (!handle || !param) return ERR_INPUT_NULL_POINTER;
    n = calloc(1, sizeof(Ncc));
    n->magic = MAGIC_NCC;
    n->width = param->width;
    n->height = param->height;
    n->cfg.maxMatching = 1;
    n->cfg.minScore = 700;
    n->cfg.maxOverlap = 0.5f;
    handle_add(n);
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
    ImgMeta *img = img_get(image);
    NccSearch s;
    NccHit *hits;
    int i, err;
    if (!img) return ERR_INPUT_NULL_POINTER;
    if (!t) return ERR_FILTER_SIZE;
    s.minAngle = n->cfg.minAngle;
    s.maxAngle = n->cfg.maxAngle;
    s.minScore = n->cfg.minScore / 1000.0f;
    s.maxMatching = n->cfg.maxMatching;
    s.ignorePolarity = n->cfg.ignorePolarity;
    s.subpixel = n->cfg.subpixel;
    s.maxOverlap = n->cfg.maxOverlap;
    err = tpl_search(t, img, roi, &s, &hits, count);
    if (err) return err;
    *out = calloc(*count ? *count : 1, sizeof(NccMatchingInfo));
    for (i = 0; i < *count; i++) {
        (*out)[i].score = hits[i].score * 1000.0f;
        memcpy((*out)[i].pt, hits[i].pt, sizeof(hits[i].pt));
        (*out)[i].pos = hits[i].pos;
        (*out)[i].angle = hits[i].angle;
    }
    free(hits);
    return MVP_OK;
}

int mvpNccProcess(void *handle, NccProcessParam *param, NccProcessResult *result)
{
    Ncc *n = ncc_get(handle);
    ImgMeta *img;
    if (!n || !param || !result || !(img = img_get(param->imgSrc))) return ERR_INPUT_NULL_POINTER;
    if (param->mode == 0) {
        NccTpl *t = tpl_cut(img, param->roi, n->cfg.minAngle, n->cfg.maxAngle, n->cfg.originX, n->cfg.originY);
        if (!t) return ERR_FILTER_SIZE;
        tpl_free(n->tpl);
        n->tpl = t;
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
        handle_remove(n);
        tpl_free(n->tpl);
        free(n->hits);
        n->magic = 0;
        free(n);
    }
    *handle = NULL;
    return MVP_OK;
}

int mvpReadNccPatternParam(void *handle, const char *fileName)
{
    Ncc *n = ncc_get(handle);
    NccTpl *t;
    int err;
    if (!n) return ERR_INPUT_NULL_POINTER;
    if ((err = tpl_read(fileName, FILE_MAGIC, &t))) return err;
    tpl_free(n->tpl);
    n->tpl = t;
    return MVP_OK;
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
    NccModel *m;
    if (!model) return ERR_INPUT_NULL_POINTER;
    m = calloc(1, sizeof(NccModel));
    m->magic = MAGIC_NCCM;
    handle_add(m);
    *model = m;
    return MVP_OK;
}

int mvpNccReleaseModel(void **model)
{
    NccModel *m;
    if (!model) return MVP_OK;
    m = model_get(*model);
    if (m) {
        handle_remove(m);
        tpl_free(m->tpl);
        m->magic = 0;
        free(m);
    }
    *model = NULL;
    return MVP_OK;
}

int mvpNccTraining(void *handle, MvpImageStruct *image, MvpMaskRoi *maskRoi, void *model)
{
    Ncc *n = ncc_get(handle);
    NccModel *m = model_get(model);
    ImgMeta *img = img_get(image);
    NccTpl *t;
    if (!n || !m || !img) return ERR_INPUT_NULL_POINTER;
    t = tpl_cut(img, maskRoi, n->cfg.minAngle, n->cfg.maxAngle, n->cfg.originX, n->cfg.originY);
    if (!t) return ERR_FILTER_SIZE;
    tpl_free(m->tpl);
    m->tpl = t;
    return MVP_OK;
}

int mvpNccMatching(void *handle, MvpImageStruct *image, MvpMaskRoi *roi, void *model, NccProcessResult *result)
{
    Ncc *n = ncc_get(handle);
    NccModel *m = model_get(model);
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
    NccModel *m = model_get(model);
    NccTpl *t;
    int err;
    if (!m) return ERR_INPUT_NULL_POINTER;
    if ((err = tpl_read(modelpath, FILE_MAGIC, &t))) return err;
    tpl_free(m->tpl);
    m->tpl = t;
    return MVP_OK;
}

int mvpNccWriteModel(void *model, const char *modelpath)
{
    NccModel *m = model_get(model);
    if (!m) return ERR_INPUT_NULL_POINTER;
    return tpl_write(modelpath, FILE_MAGIC, m->tpl);
}

int mvpNccCreateResult(NccProcessResult *result)
{
    if (!result) return ERR_INPUT_NULL_POINTER;
    result->nMatching = 0;
    result->pMatching = NULL;
    return MVP_OK;
}

int mvpNccReleaseResult(NccProcessResult *result)
{
    if (!result) return ERR_INPUT_NULL_POINTER;
    free(result->pMatching);
    result->nMatching = 0;
    result->pMatching = NULL;
    return MVP_OK;
}
