/* Plain stand-in of the native engine (MvsSupport64): the system settings read back (shared with
   ZalveviaAlgorithm64's mvpSetSystem through core.h), the ROI channel handles of ImageRoi, and the
   bounding box of an image's domain. ROI processing is a heavy algorithm here: it answers success
   with an empty result (no rectangles, an all-zero mask of the channel's size). */
#include "core.h"
#include <stdlib.h>
#include <string.h>
#include <limits.h>

#define ERR_SYS_EFREE    (-2)
#define ERR_INPUT_VALUE  (-1107)
#define ERR_NULL_POINTER (-1111)

int mvsGetSystem(int sysFeature, int *sysParam)
{
    if (!sysParam) return ERR_NULL_POINTER;
    *sysParam = sys_get(sysFeature);
    return MVP_OK;
}

/* ---- ImageRoi (src/ImageRoi/Params/MvpStruct.cs, MVPStruct.cs) ---- */
typedef struct { int width, height; int reserved[30]; } MvpRoiChannelParam;
typedef struct { int x, y, width, height; } MvpRect2D32s;
typedef struct { int num; MvpRect2D32s rect[64]; } MvpRoi;
typedef struct { int width, height; unsigned char *imageData; int reserved[28]; } MvpMask;
typedef struct { MvpRoi maskRoi; MvpMask *mask; } MvpMaskRoi;
typedef struct { MvpRect maxRect; MvpMaskRoi roi; int reserved[32]; } MvpRoiResult;

typedef struct { unsigned magic; MvpMask mask; } RoiHandle;
#define MAGIC_ROI 0x524f4931u

static RoiHandle *roi_get(void *h)
{
    RoiHandle *r = h;
    return handle_live(r) && r->magic == MAGIC_ROI ? r : NULL;
}

int mvpRoiCreate(void **handle, MvpRoiChannelParam *param)
{
    RoiHandle *r;
    if (!handle || !param) return ERR_NULL_POINTER;
    if (param->width < 1 || param->height < 1) return ERR_INPUT_VALUE;
    r = calloc(1, sizeof(RoiHandle));
    r->magic = MAGIC_ROI;
    r->mask.width = param->width;
    r->mask.height = param->height;
    r->mask.imageData = calloc((size_t)param->width * param->height, 1);
    handle_add(r);
    *handle = r;
    return MVP_OK;
}

static int roi_empty(void *handle, MvpRoiResult *result)
{
    RoiHandle *r = roi_get(handle);
    if (!r) return ERR_NULL_POINTER;
    if (!result) return ERR_NULL_POINTER;
    memset(result, 0, sizeof(*result));
    memset(r->mask.imageData, 0, (size_t)r->mask.width * r->mask.height);
    result->roi.mask = &r->mask;
    return MVP_OK;
}

int mvpRoiProcess(void *handle, void *param, MvpRoiResult *result) { return roi_empty(handle, result); }
int mvpRoiProcessExt(void *handle, void *param, MvpRoiResult *result) { return roi_empty(handle, result); }

int mvpRoiRelease(void **handle)
{
    RoiHandle *r;
    if (!handle || !*handle) return MVP_OK;
    r = roi_get(*handle);
    if (!r) return ERR_SYS_EFREE;
    handle_remove(r);
    r->magic = 0;
    free(r->mask.imageData);
    free(r);
    *handle = NULL;
    return MVP_OK;
}

/* smallest axis-parallel rectangle around the image's domain (all -1 for an empty domain) */
int mvpSmallestRectangle(MvpImageStruct *img, int *row1, int *column1, int *row2, int *column2)
{
    Region d = {0};
    int i, r0 = INT_MAX, c0 = INT_MAX, r1 = -1, c1 = -1;
    ImgMeta *m = img_get(img);
    if (!m) return ERR_NULL_POINTER;
    img_domain(m, &d);
    for (i = 0; i < d.n; i++) {
        if (d.runs[i].row < r0) r0 = d.runs[i].row;
        if (d.runs[i].row > r1) r1 = d.runs[i].row;
        if (d.runs[i].c1 < c0) c0 = d.runs[i].c1;
        if (d.runs[i].c2 > c1) c1 = d.runs[i].c2;
    }
    if (d.n == 0) r0 = c0 = -1;
    reg_clear(&d);
    if (row1) *row1 = r0;
    if (column1) *column1 = c0;
    if (row2) *row2 = r1;
    if (column2) *column2 = c1;
    return MVP_OK;
}
