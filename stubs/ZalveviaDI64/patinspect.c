/* Plain stand-in of the native engine (ZalveviaDI64): the variation model (pattern inspection).
   Training keeps the good images; the model is their per-pixel mean and standard deviation ("standard")
   or median and scaled median absolute deviation ("robust"). Prepare turns the model into a lower and an
   upper threshold image: mean -/+ max(absolute threshold, variation threshold * deviation). Compare marks
   (255) the pixels outside those bounds and replaces the input with the difference to the mean. The model
   and its thresholds are written to and read from a small binary file. Single-channel images only. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include "core.h"

#define ERR_IMAGE_TYPE (-1102)   /* MVP_ERR_IMAGE_TYPE */
#define ERR_IMAGESIZE  (-1104)   /* MVP_ERR_IMAGESIZE */
#define ERR_VALUE      (-1107)   /* MVP_ERR_INPUT_CONTROL_VALUE */
#define ERR_CONFIG     (-1109)   /* MVP_ERR_CONFIG_CONTROL_VALUE: model not trained / not prepared */
#define ERR_NULL       (-1111)   /* MVP_ERR_INPUT_NULL_POINTER */
#define ERR_MODE       (-1112)   /* MVP_ERR_INPUT_MODE */
#define ERR_OPEN       (-2901)   /* MVP_IO_ERR_OPEN_FILE */
#define ERR_READ       (-2902)   /* MVP_IO_ERR_READ_FILE */
#define ERR_WRITE      (-2903)   /* MVP_IO_ERR_WRITE_FILE */

enum { VM_STANDARD, VM_ROBUST, VM_DIRECT };
#define VM_MAGIC 0x564d4f44u
static const char FILE_TAG[8] = { 'M', 'V', 'P', 'V', 'A', 'R', 'M', '1' };

/* MvpPatInspectChannelParam_C */
typedef struct { int imgWidth; int imgHeight; char mode[256]; int reserve[30]; } MvpPatInspectChannelParam_C;

typedef struct {
    unsigned magic;
    int w, h, mode, refType;
    int nTrain;
    float *samples;            /* nTrain images of w*h, kept so that training can go on over several calls */
    float *ref, *var, *lo, *hi; /* NULL until trained (or prepared directly / read), resp. prepared */
    MvpImageStruct refS, varS; /* model-owned images handed out by mvpGetVariationModel */
    int imgsStale;
} VarModel;

static VarModel *vm_get(void *h)
{
    return (h && handle_live(h) && ((VarModel *)h)->magic == VM_MAGIC) ? h : NULL;
}

static void vm_reset(VarModel *vm)
{
    free(vm->samples); free(vm->ref); free(vm->var); free(vm->lo); free(vm->hi);
    vm->samples = vm->ref = vm->var = vm->lo = vm->hi = NULL;
    vm->nTrain = 0;
    vm->imgsStale = 1;
}

/* a live single-channel image of the model's size, or an error code in *err */
static ImgMeta *vm_image(const VarModel *vm, const MvpImageStruct *s, int *err)
{
    ImgMeta *m = img_get(s);
    *err = !m ? ERR_NULL : m->channel != 1 ? ERR_IMAGE_TYPE : (m->width != vm->w || m->height != vm->h) ? ERR_IMAGESIZE : 0;
    return *err ? NULL : m;
}

int mvpCreateVariationModel(void **handle, MvpPatInspectChannelParam_C *param)
{
    VarModel *vm;
    int mode;
    if (!handle || !param) return ERR_NULL;
    if (!strncmp(param->mode, "standard", 256)) mode = VM_STANDARD;
    else if (!strncmp(param->mode, "robust", 256)) mode = VM_ROBUST;
    else if (!strncmp(param->mode, "direct", 256)) mode = VM_DIRECT;
    else return ERR_MODE;
    if (param->imgWidth < 1 || param->imgHeight < 1) return ERR_VALUE;
    vm = calloc(1, sizeof *vm);
    vm->magic = VM_MAGIC;
    vm->w = param->imgWidth;
    vm->h = param->imgHeight;
    vm->mode = mode;
    vm->imgsStale = 1;
    handle_add(vm);
    *handle = vm;
    return MVP_OK;
}

int mvpClearVariationModel(void **handle)
{
    VarModel *vm;
    if (!handle) return MVP_OK;
    vm = vm_get(*handle);
    if (vm) {
        handle_remove(vm);
        vm_reset(vm);
        img_free(img_get(&vm->refS));
        img_free(img_get(&vm->varS));
        free(vm);
    }
    *handle = NULL;
    return MVP_OK;
}

static int fcmp(const void *a, const void *b)
{
    float x = *(const float *)a, y = *(const float *)b;
    return (x > y) - (x < y);
}

static float median(float *v, int n)
{
    qsort(v, (size_t)n, sizeof(float), fcmp);
    return n % 2 ? v[n / 2] : 0.5f * (v[n / 2 - 1] + v[n / 2]);
}

int mvpTrainVariationModel(void *handle, MvpImageStruct *idealImgs, int imgNums)
{
    VarModel *vm = vm_get(handle);
    size_t np, i;
    int k, n, err;
    float *col;
    if (!vm || !idealImgs) return ERR_NULL;
    if (vm->mode == VM_DIRECT) return ERR_MODE;   /* a direct model is only prepared from its images */
    if (imgNums < 1) return ERR_VALUE;
    np = (size_t)vm->w * vm->h;
    for (k = 0; k < imgNums; k++)
        if (!vm_image(vm, &idealImgs[k], &err)) return err;
    if (!vm->nTrain) vm->refType = img_get(&idealImgs[0])->dataType;
    vm->samples = realloc(vm->samples, (vm->nTrain + imgNums) * np * sizeof(float));
    for (k = 0; k < imgNums; k++) {
        ImgMeta *m = img_get(&idealImgs[k]);
        float *d = vm->samples + (vm->nTrain + k) * np;
        for (i = 0; i < np; i++) d[i] = (float)img_px(m, (int)(i / vm->w), (int)(i % vm->w), 0);
    }
    n = vm->nTrain += imgNums;
    if (!vm->ref) vm->ref = malloc(np * sizeof(float));
    if (!vm->var) vm->var = malloc(np * sizeof(float));
    col = malloc((size_t)n * sizeof(float));
    for (i = 0; i < np; i++) {
        double s = 0, s2 = 0;
        for (k = 0; k < n; k++) col[k] = vm->samples[k * np + i];
        if (vm->mode == VM_ROBUST) {
            vm->ref[i] = median(col, n);
            for (k = 0; k < n; k++) col[k] = fabsf(col[k] - vm->ref[i]);
            vm->var[i] = 1.4826f * median(col, n);   /* scaled to estimate the standard deviation */
        } else {
            for (k = 0; k < n; k++) { s += col[k]; s2 += (double)col[k] * col[k]; }
            vm->ref[i] = (float)(s / n);
            vm->var[i] = (float)sqrt(fmax(0, s2 / n - (s / n) * (s / n)));
        }
    }
    free(col);
    free(vm->lo); free(vm->hi);
    vm->lo = vm->hi = NULL;      /* thresholds of the old model no longer hold */
    vm->imgsStale = 1;
    return MVP_OK;
}

/* the bounds from the model and the thresholds: 1 value serves both sides, else {lower, upper} */
static int vm_prepare(VarModel *vm, const unsigned char *absT, int nAbs, const float *varT, int nVar)
{
    size_t np = (size_t)vm->w * vm->h, i;
    double aLo, aHi, vLo, vHi;
    if (!absT || !varT) return ERR_NULL;
    if (nAbs < 1 || nAbs > 2 || nVar < 1 || nVar > 2) return ERR_VALUE;
    if (!vm->ref) return ERR_CONFIG;
    aLo = absT[0]; aHi = absT[nAbs - 1];
    vLo = varT[0]; vHi = varT[nVar - 1];
    if (!vm->lo) vm->lo = malloc(np * sizeof(float));
    if (!vm->hi) vm->hi = malloc(np * sizeof(float));
    for (i = 0; i < np; i++) {
        vm->lo[i] = (float)(vm->ref[i] - fmax(aLo, vLo * vm->var[i]));
        vm->hi[i] = (float)(vm->ref[i] + fmax(aHi, vHi * vm->var[i]));
    }
    return MVP_OK;
}

int mvpPrepareVariationModel(void *handle, unsigned char *AbsThreshold, int AbsThresNum, float *VarThreshold, int VarThresNum)
{
    VarModel *vm = vm_get(handle);
    if (!vm) return ERR_NULL;
    return vm_prepare(vm, AbsThreshold, AbsThresNum, VarThreshold, VarThresNum);
}

int mvpPrepareDirectVariationModel(MvpImageStruct *refImage, MvpImageStruct *varImage, void *handle,
                                   unsigned char *AbsThreshold, int AbsThresNum, float *VarThreshold, int VarThresNum)
{
    VarModel *vm = vm_get(handle);
    ImgMeta *r, *v;
    size_t np, i;
    int err;
    if (!vm) return ERR_NULL;
    if (!(r = vm_image(vm, refImage, &err)) || !(v = vm_image(vm, varImage, &err))) return err;
    if (!AbsThreshold || !VarThreshold) return ERR_NULL;
    np = (size_t)vm->w * vm->h;
    vm_reset(vm);
    vm->refType = r->dataType;
    vm->ref = malloc(np * sizeof(float));
    vm->var = malloc(np * sizeof(float));
    for (i = 0; i < np; i++) {
        vm->ref[i] = (float)img_px(r, (int)(i / vm->w), (int)(i % vm->w), 0);
        vm->var[i] = (float)img_px(v, (int)(i / vm->w), (int)(i % vm->w), 0);
    }
    return vm_prepare(vm, AbsThreshold, AbsThresNum, VarThreshold, VarThresNum);
}

/* light: above the upper bound; dark: below the lower one; absolute: either */
enum { CMP_LIGHT = 1, CMP_DARK = 2, CMP_ABS = 3 };

static int vm_compare(void *handle, MvpImageStruct *image, MvpImageStruct *resMask, int how)
{
    VarModel *vm = vm_get(handle);
    ImgMeta *m, *diff, *mask;
    int y, x, err;
    if (!vm || !resMask) return ERR_NULL;
    if (!(m = vm_image(vm, image, &err))) return err;
    if (!vm->lo) return ERR_CONFIG;
    diff = img_new(vm->w, vm->h, vm->refType, 1, PF_PACKED);
    mask = img_new(vm->w, vm->h, DT_U8, 1, PF_PACKED);
    for (y = 0; y < vm->h; y++)
        for (x = 0; x < vm->w; x++) {
            size_t i = (size_t)y * vm->w + x;
            double g = img_px(m, y, x, 0), d = g - vm->ref[i];
            int bad = ((how & CMP_LIGHT) && g > vm->hi[i]) || ((how & CMP_DARK) && g < vm->lo[i]);
            img_setpx(diff, y, x, 0, how == CMP_LIGHT ? fmax(d, 0) : how == CMP_DARK ? fmax(-d, 0) : fabs(d));
            img_setpx(mask, y, x, 0, bad ? 255 : 0);
        }
    img_set(image, diff);
    img_set(resMask, mask);
    return MVP_OK;
}

int mvpCompareVariationModel(void *handle, MvpImageStruct *image, MvpImageStruct *resMask)
{
    return vm_compare(handle, image, resMask, CMP_ABS);
}

int mvpCompareExtVariationModel(void *handle, MvpImageStruct *image, MvpImageStruct *resMask, const char *mode)
{
    if (!mode) return ERR_NULL;
    if (!strcmp(mode, "light")) return vm_compare(handle, image, resMask, CMP_LIGHT);
    if (!strcmp(mode, "dark")) return vm_compare(handle, image, resMask, CMP_DARK);
    if (!strcmp(mode, "absolute")) return vm_compare(handle, image, resMask, CMP_ABS);
    return ERR_MODE;
}

static ImgMeta *float_image(const VarModel *vm, const float *p, int dataType)
{
    ImgMeta *m = img_new(vm->w, vm->h, dataType, 1, PF_PACKED);
    size_t i;
    for (i = 0; i < (size_t)vm->w * vm->h; i++) img_setpx(m, (int)(i / vm->w), (int)(i % vm->w), 0, p[i]);
    return m;
}

/* new images for the caller: the lower and the upper bound (float) */
int mvpGetThreshImagesVariationModel(void *handle, MvpImageStruct *minImage, MvpImageStruct *maxImage)
{
    VarModel *vm = vm_get(handle);
    if (!vm || !minImage || !maxImage) return ERR_NULL;
    if (!vm->lo) return ERR_CONFIG;
    img_set(minImage, float_image(vm, vm->lo, DT_F32));
    img_set(maxImage, float_image(vm, vm->hi, DT_F32));
    return MVP_OK;
}

/* the model's own images (valid until the model changes or is cleared): mean in the training type, deviation float */
int mvpGetVariationModel(void *handle, MvpImageStruct **RefImage, MvpImageStruct **VarImage)
{
    VarModel *vm = vm_get(handle);
    if (!vm || !RefImage || !VarImage) return ERR_NULL;
    if (!vm->ref) return ERR_CONFIG;
    if (vm->imgsStale) {
        img_set(&vm->refS, float_image(vm, vm->ref, vm->refType));
        img_set(&vm->varS, float_image(vm, vm->var, DT_F32));
        vm->imgsStale = 0;
    }
    *RefImage = &vm->refS;
    *VarImage = &vm->varS;
    return MVP_OK;
}

/* file: tag, w, h, mode, refType, hasThresholds, then ref, var (and lo, hi) as w*h floats each */
int mvpWriteVariationModel(void *handle, const char *filePath)
{
    VarModel *vm = vm_get(handle);
    size_t np;
    int head[5], ok;
    FILE *f;
    if (!vm || !filePath) return ERR_NULL;
    if (!vm->ref) return ERR_CONFIG;
    if (!(f = fopen(filePath, "wb"))) return ERR_OPEN;
    np = (size_t)vm->w * vm->h;
    head[0] = vm->w; head[1] = vm->h; head[2] = vm->mode; head[3] = vm->refType; head[4] = vm->lo != NULL;
    ok = fwrite(FILE_TAG, 1, 8, f) == 8 && fwrite(head, sizeof(int), 5, f) == 5
        && fwrite(vm->ref, sizeof(float), np, f) == np && fwrite(vm->var, sizeof(float), np, f) == np
        && (!vm->lo || (fwrite(vm->lo, sizeof(float), np, f) == np && fwrite(vm->hi, sizeof(float), np, f) == np));
    if (fclose(f)) ok = 0;
    return ok ? MVP_OK : ERR_WRITE;
}

int mvpReadVariationModel(void *handle, const char *filePath)
{
    VarModel *vm = vm_get(handle);
    char tag[8];
    int head[5], ok, t;
    size_t np;
    float *a[4] = { NULL, NULL, NULL, NULL };
    FILE *f;
    if (!vm || !filePath) return ERR_NULL;
    if (!(f = fopen(filePath, "rb"))) return ERR_OPEN;
    ok = fread(tag, 1, 8, f) == 8 && !memcmp(tag, FILE_TAG, 8) && fread(head, sizeof(int), 5, f) == 5
        && head[0] > 0 && head[1] > 0 && (size_t)head[0] * head[1] <= (1u << 28);
    if (ok) {
        np = (size_t)head[0] * head[1];
        for (t = 0; t < (head[4] ? 4 : 2) && ok; t++) {
            a[t] = malloc(np * sizeof(float));
            ok = fread(a[t], sizeof(float), np, f) == np;
        }
    }
    fclose(f);
    if (!ok) {
        for (t = 0; t < 4; t++) free(a[t]);
        return ERR_READ;
    }
    vm_reset(vm);
    vm->w = head[0]; vm->h = head[1]; vm->mode = head[2]; vm->refType = head[3];
    vm->ref = a[0]; vm->var = a[1]; vm->lo = a[2]; vm->hi = a[3];
    return MVP_OK;
}
