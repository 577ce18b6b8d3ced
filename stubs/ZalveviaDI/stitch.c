/* Plain stand-in of the native engine (ZalveviaDI): multi-camera board stitching. Registering the camera
   images and finding the boxes is more than a stand-in does: the stitch answers with the inputs placed
   side by side, left to right from the top-left corner, in the output image (clipped to it; an output
   of size 0 is made just wide and high enough), no result boxes, no block results and no gray info. */
#include <stdlib.h>
#include <string.h>
#include "core.h"

#define ERR_NULL (-1111)   /* MVP_ERR_INPUT_NULL_POINTER */
#define ERR_VALUE (-1107)  /* MVP_ERR_INPUT_CONTROL_VALUE */

/* MvpStitch.Params.MvpStitchparam (by value) */
typedef struct {
    int x1[100], y1[100], x2[100], y2[100];
    int num_rectandle, num_camrea, scale, type_board, img_width, img_height, img_single_width, img_single_height,
        img_space, img_space_y, middle_space, seam_space, seam_space_y, x_space, y_space, wire_space;
    double threshold;
    const char *xml_file, *bin_file;
    float thresh, iouthresh;
    int use_mean, save_label;
} MvpStitchparam;

/* MvpStitch.Params.MvpStitchRoi (by value) */
typedef struct { int x1[100], y1[100], x2[100], y2[100]; } MvpStitchRoi;

/* MvpStitch.Params.MvpStitchResBox */
typedef struct { int x1, y1, x2, y2; } MvpStitchResBox;

/* MvpStitch.Params.MvpStitchGrayInfo */
typedef struct { int idx, row, col; unsigned char *meandata, *rowmeandata; unsigned char meanval; } MvpStitchGrayInfo;

/* MelvaRa.MvpStitch.Params.MvpMTStitchBlockParamT (by value) */
typedef struct {
    int graydiffWithPanelTh, graydiffWithRowTh, nx, ny;
    float *ybPercents, *ybPercente, *xbPercents, *xbPercente;
} MvpMTStitchBlockParamT;

#define ST_MAGIC 0x53544348u
typedef struct {
    unsigned magic;
    MvpStitchparam param;      /* the paths are copied: xml_file, bin_file owned here */
    MvpStitchGrayInfo gray[1]; /* where mvpMTStitchAlgActionInspectGetGrayInfo points (no entries filled) */
} Stitch;

static Stitch *st_get(void *h)
{
    return (h && handle_live(h) && ((Stitch *)h)->magic == ST_MAGIC) ? h : NULL;
}

int mvpMTStitchCreate(void **pHandle, MvpStitchparam param)
{
    Stitch *s;
    if (!pHandle) return ERR_NULL;
    s = calloc(1, sizeof *s);
    s->magic = ST_MAGIC;
    s->param = param;
    s->param.xml_file = param.xml_file ? strdup(param.xml_file) : NULL;
    s->param.bin_file = param.bin_file ? strdup(param.bin_file) : NULL;
    handle_add(s);
    *pHandle = s;
    return MVP_OK;
}

int mvpMTStitchRelease(void **pHandle)
{
    Stitch *s;
    if (!pHandle) return MVP_OK;
    s = st_get(*pHandle);
    if (s) {
        handle_remove(s);
        free((char *)s->param.xml_file);
        free((char *)s->param.bin_file);
        free(s);
    }
    *pHandle = NULL;
    return MVP_OK;
}

int mvpMTStitchAlgActionEx(void *pHandle, MvpStitchRoi pparam, MvpImageStruct *img_input_vec, int inputImgNum,
                           MvpImageStruct *out_image, int mobile_num, MvpStitchResBox *resBoxes, int *resBoxesNum)
{
    ImgMeta *out;
    int k, y, x, c, x0 = 0, w = 0, h = 0;
    if (!st_get(pHandle) || !img_input_vec || !out_image || !resBoxesNum) return ERR_NULL;
    if (inputImgNum < 1) return ERR_VALUE;
    for (k = 0; k < inputImgNum; k++) {
        ImgMeta *m = img_get(&img_input_vec[k]);
        if (!m) return ERR_NULL;
        w += m->width;
        if (m->height > h) h = m->height;
    }
    out = img_get(out_image);
    if (!out || out->width < 1 || out->height < 1 || out->channel < 1) {
        out = img_new(w, h, DT_U8, 3, PF_PACKED);
        img_set(out_image, out);
    }
    for (k = 0; k < inputImgNum; k++) {
        ImgMeta *m = img_get(&img_input_vec[k]);
        for (y = 0; y < m->height && y < out->height; y++)
            for (x = 0; x < m->width && x0 + x < out->width; x++)
                for (c = 0; c < out->channel; c++)
                    img_setpx(out, y, x0 + x, c, img_px(m, y, x, c < m->channel ? c : 0));
        x0 += m->width;
    }
    *resBoxesNum = 0;
    return MVP_OK;
}

int mvpMTStitchAlgActionInspectBlock(void *pHandle, MvpMTStitchBlockParamT paramT, MvpImageStruct *in_image,
                                     MvpStitchResBox *resBoxes, int resBoxesNum, void *resInspects, int *resInspectsNum)
{
    if (!st_get(pHandle) || !resInspectsNum) return ERR_NULL;
    *resInspectsNum = 0;
    return MVP_OK;
}

int mvpMTStitchAlgActionInspectGetGrayInfo(void *pHandle, MvpStitchGrayInfo **param)
{
    Stitch *s = st_get(pHandle);
    if (!s || !param) return ERR_NULL;
    *param = s->gray;
    return MVP_OK;
}
