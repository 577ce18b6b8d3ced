/* Plain stand-in of the native engine (ZalveviaAlgorithm64): shape matching (ShapeMatchingApi). It has no
   edge model: mvpAlignTraining keeps the template cut from the image (as NCC does, see ncc.c) and
   mvpAlignMatching runs the same brute-force correlation search (ncc_search.c) with the channel's config:
   scores 0..1 (minScore on that scale), angles in degrees, scale always 1, then sorted by sortMode. A fresh
   channel holds minScore 0.5, angles 0..0, scales 1..1, maxOverlap 0.5, maxMatching 0 (no limit),
   edgeContrast 30, minContrast 10. The channel remembers, for mvpDrawShapeModel, the template's edge
   pixels (gradient of at least edgeContrast) placed at each match of its last search; drawing sets them
   to 255. mvpAlignProcess, the edge queries and the training-threshold helpers answer success with an
   empty result. Model and pattern files hold the template and read back to the same model. Success is 0. */
#define _GNU_SOURCE
#include "ncc_match.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

#define MAGIC_ALIGN 0x414c4e31u
#define MAGIC_ALIGNM 0x414c4e4du

static const char FILE_MAGIC[8] = { 'M', 'V', 'P', 'S', 'H', 'P', '0', '1' };

typedef struct { int width, height; } AlignChannelParam;
typedef struct {
    float minScore, minAngle, maxAngle, minScale, maxScale, maxOverlap, originX, originY;
    int maxMatching, sortMode, subpixel, lastLevel, maxPyrlevel, edgeThresh, edgeContrast, minContrast,
        compThresh, ignorePolarity, onBoundary, elasticity, considerClutter, clutterWeight;
    int reserved[23];
} AlignConfigParam;
typedef struct { int mode; MvpImageStruct *imgSrc; MvpMaskRoi *roi; int reserved[32]; } AlignProcessParam;
typedef struct { float score; MvpPoint2D32f pt[4]; MvpPoint2D32f pos; float angle; float scale; } EdgeMatchingInfo;
typedef NccResult AlignProcessResult;     /* pMatching: EdgeMatchingInfo */
typedef struct { int nPixel; void *pixels; } AlignPatternEdge;
_Static_assert(sizeof(AlignConfigParam) == 180 && sizeof(AlignProcessParam) == 152 && sizeof(EdgeMatchingInfo) == 52
               && sizeof(AlignProcessResult) == 16 && sizeof(AlignPatternEdge) == 16
               && offsetof(EdgeMatchingInfo, scale) == sizeof(NccHit), "layouts of the C# structs");

typedef struct {
    unsigned magic;
    int width, height;
    AlignConfigParam cfg;
    NccTpl *tpl;                 /* pattern of mvpReadPatternParam */
    int nDraw;                   /* model edge pixels at the matches of the last search */
    float *drawX, *drawY;
} Align;

static Align *align_get(void *h)
{
    return magic_get(h, MAGIC_ALIGN);
}

int mvpAlignCreate(void **handle, AlignChannelParam *param)
{
    Align *a;
    if (!handle || !param) return ERR_INPUT_NULL_POINTER;
    a = magic_new(sizeof(Align), MAGIC_ALIGN);
    a->width = param->width;
    a->height = param->height;
    a->cfg.minScore = 0.5f;
    a->cfg.minScale = a->cfg.maxScale = 1;
    a->cfg.maxOverlap = 0.5f;
    a->cfg.edgeContrast = 30;
    a->cfg.minContrast = 10;
    *handle = a;
    return MVP_OK;
}

long long mvpAlignCalcMemSize(AlignChannelParam *param)
{
    if (!param) return ERR_INPUT_NULL_POINTER;
    return (long long)sizeof(Align) + 3LL * param->width * param->height * sizeof(float);
}

int mvpAlignSetConfig(void *handle, AlignConfigParam *param)
{
    Align *a = align_get(handle);
    if (!a || !param) return ERR_INPUT_NULL_POINTER;
    a->cfg = *param;
    return MVP_OK;
}

int mvpAlignGetConfig(void *handle, AlignConfigParam *param)
{
    Align *a = align_get(handle);
    if (!a || !param) return ERR_INPUT_NULL_POINTER;
    *param = a->cfg;
    return MVP_OK;
}

int mvpAlignProcess(void *handle, AlignProcessParam *param, AlignProcessResult *result)
{
    if (!align_get(handle) || !param || !result) return ERR_INPUT_NULL_POINTER;
    result->nMatching = 0;
    result->pMatching = NULL;
    return MVP_OK;
}

int mvpAlignGetVersion(char **version)
{
    if (!version) return ERR_INPUT_NULL_POINTER;
    *version = strdup("ZalveviaAlgorithm64 shape matching stand-in 1.0");
    return MVP_OK;
}

int mvpAlignRelease(void **handle)
{
    Align *a;
    if (!handle) return MVP_OK;
    a = align_get(*handle);
    if (a) {
        tpl_free(a->tpl);
        free(a->drawX);
        free(a->drawY);
        magic_free(a);
    }
    *handle = NULL;
    return MVP_OK;
}

int mvpReadPatternParam(void *handle, const char *fileName)
{
    Align *a = align_get(handle);
    if (!a) return ERR_INPUT_NULL_POINTER;
    return tpl_load(&a->tpl, fileName, FILE_MAGIC);
}

int mvpWritePatternParam(void *handle, const char *fileName)
{
    Align *a = align_get(handle);
    if (!a) return ERR_INPUT_NULL_POINTER;
    return tpl_write(fileName, FILE_MAGIC, a->tpl);
}

int mvpAlignGetTrainingCenter(const char *fileName, float *originX, float *originY)
{
    NccTpl *t;
    int err;
    if (!originX || !originY) return ERR_INPUT_NULL_POINTER;
    if ((err = tpl_read(fileName, FILE_MAGIC, &t))) return err;
    *originX = (t->w - 1) / 2.0f + t->originX;
    *originY = (t->h - 1) / 2.0f + t->originY;
    tpl_free(t);
    return MVP_OK;
}

int mvpGetTrainingThresh(void *handle, MvpImageStruct *image, void *mask, MvpRect roi, int *edgeThresh, int *compThresh)
{
    return align_get(handle) ? MVP_OK : ERR_INPUT_NULL_POINTER;
}

static int empty_edge(void *handle, AlignPatternEdge *edge)
{
    if (!align_get(handle) || !edge) return ERR_INPUT_NULL_POINTER;
    edge->nPixel = 0;
    edge->pixels = NULL;
    return MVP_OK;
}

int mvpGetPatternTrainingEdge(void *handle, MvpImageStruct *image, MvpImageStruct *mask, MvpRect roi,
                              AlignPatternEdge *edge, int subpixel)
{
    return empty_edge(handle, edge);
}

int mvpGetPatternModelEdge(void *handle, AlignPatternEdge *edge) { return empty_edge(handle, edge); }
int mvpGetPatternMatchingEdge(void *handle, AlignPatternEdge *edge) { return empty_edge(handle, edge); }

int mvpDrawTrainingEdge(void *handle, MvpImageStruct *image, MvpImageStruct *mask, MvpRect roi, MvpImageStruct *drawImage)
{
    return align_get(handle) ? MVP_OK : ERR_INPUT_NULL_POINTER;
}

int mvpDrawShapeModel(void *handle, MvpImageStruct *drawImage)
{
    Align *a = align_get(handle);
    ImgMeta *img = img_get(drawImage);
    int i, ch;
    if (!a || !img) return ERR_INPUT_NULL_POINTER;
    for (i = 0; i < a->nDraw; i++) {
        int x = (int)floor(a->drawX[i] + 0.5), y = (int)floor(a->drawY[i] + 0.5);
        if (x < 0 || y < 0 || x >= img->width || y >= img->height) continue;
        for (ch = 0; ch < img->channel; ch++) img_setpx(img, y, x, ch, 255);
    }
    return MVP_OK;
}

int mvpAlignGetModelWidth(const char *fileName)
{
    return tpl_file_size(fileName, FILE_MAGIC, 0);
}

int mvpAlignGetModelHeight(const char *fileName)
{
    return tpl_file_size(fileName, FILE_MAGIC, 1);
}

int mvpAlignCreateModel(void **model)
{
    return model_create(model, MAGIC_ALIGNM);
}

int mvpAlignReleaseModel(void **model)
{
    return model_release(model, MAGIC_ALIGNM);
}

int mvpAlignTraining(void *handle, MvpImageStruct *image, MvpMaskRoi *maskRoi, void *model)
{
    Align *a = align_get(handle);
    if (!a) return ERR_INPUT_NULL_POINTER;
    return model_train(model, MAGIC_ALIGNM, image, maskRoi, a->cfg.minAngle, a->cfg.maxAngle, a->cfg.originX, a->cfg.originY);
}

int mvpAlignReadModel(void *model, const char *fileName)
{
    return model_read(model, MAGIC_ALIGNM, FILE_MAGIC, fileName);
}

int mvpAlignWriteModel(void *model, const char *fileName)
{
    return model_write(model, MAGIC_ALIGNM, FILE_MAGIC, fileName);
}

/* sortMode 1 bottom to top, 2 top to bottom, 3 left to right, 4 right to left; ties and 0 by score */
static int hit_cmp(const void *p, const void *q, void *mode)
{
    const NccHit *a = p, *b = q;
    int sort_mode = *(const int *)mode;
    float d = sort_mode == 1 ? b->pos.y - a->pos.y : sort_mode == 2 ? a->pos.y - b->pos.y
            : sort_mode == 3 ? a->pos.x - b->pos.x : sort_mode == 4 ? b->pos.x - a->pos.x : 0;
    if (d != 0) return d < 0 ? -1 : 1;
    return a->score > b->score ? -1 : a->score < b->score ? 1 : 0;
}

/* the template's edge pixels (gradient of at least edgeContrast) placed at each hit */
static void keep_drawing(Align *a, const NccTpl *t, const NccHit *hits, int n)
{
    int i, j, k, e = 0;
    double cx = (t->w - 1) / 2.0, cy = (t->h - 1) / 2.0;
    int *ex = malloc(((size_t)t->w * t->h + 1) * sizeof(int)), *ey = malloc(((size_t)t->w * t->h + 1) * sizeof(int));
    for (i = 1; i < t->h - 1; i++)
        for (j = 1; j < t->w - 1; j++) {
            const float *p = t->px + (size_t)i * t->w + j;
            int w = t->w;
            double gx = (p[-w + 1] + 2 * p[1] + p[w + 1]) - (p[-w - 1] + 2 * p[-1] + p[w - 1]);
            double gy = (p[w - 1] + 2 * p[w] + p[w + 1]) - (p[-w - 1] + 2 * p[-w] + p[-w + 1]);
            if (t->mask[(size_t)i * t->w + j] && sqrt(gx * gx + gy * gy) / 4 >= a->cfg.edgeContrast) {
                ex[e] = j;
                ey[e] = i;
                e++;
            }
        }
    free(a->drawX);
    free(a->drawY);
    a->nDraw = e * n;
    a->drawX = malloc(((size_t)a->nDraw + 1) * sizeof(float));
    a->drawY = malloc(((size_t)a->nDraw + 1) * sizeof(float));
    for (k = 0; k < n; k++) {
        double xc = (hits[k].pt[0].x + hits[k].pt[2].x) / 2, yc = (hits[k].pt[0].y + hits[k].pt[2].y) / 2;
        double c = cos(hits[k].angle * M_PI / 180), s = sin(hits[k].angle * M_PI / 180);
        for (i = 0; i < e; i++) {
            double dx = ex[i] - cx, dy = ey[i] - cy;
            a->drawX[k * e + i] = (float)(xc + dx * c + dy * s);
            a->drawY[k * e + i] = (float)(yc - dx * s + dy * c);
        }
    }
    free(ex);
    free(ey);
}

int mvpAlignMatching(void *handle, MvpImageStruct *image, MvpMaskRoi *roi, void *model, AlignProcessResult *result)
{
    Align *a = align_get(handle);
    NccModel *m = magic_get(model, MAGIC_ALIGNM);
    NccSearch s;
    EdgeMatchingInfo *out;
    NccHit *hits;
    int i, n, err;
    if (!a || !m || !result) return ERR_INPUT_NULL_POINTER;
    s = (NccSearch){ a->cfg.minAngle, a->cfg.maxAngle, a->cfg.minScore, a->cfg.maxMatching,
                     a->cfg.ignorePolarity, a->cfg.subpixel, a->cfg.maxOverlap };
    if ((err = tpl_match(m->tpl, image, roi, &s, &hits, &n))) return err;
    qsort_r(hits, n, sizeof(NccHit), hit_cmp, &a->cfg.sortMode);
    keep_drawing(a, m->tpl, hits, n);
    out = hits_export(hits, n, sizeof(EdgeMatchingInfo), 1);
    for (i = 0; i < n; i++) out[i].scale = 1;
    result->nMatching = n;
    result->pMatching = out;
    free(hits);
    return MVP_OK;
}

int mvpAlignCreateResult(AlignProcessResult *result)
{
    return result_create(result);
}

int mvpAlignReleaseResult(AlignProcessResult *result)
{
    return result_release(result);
}
