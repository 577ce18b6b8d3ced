/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the template search shared by NCC matching
   (ncc.c) and shape matching (shape.c). A template is the gray values of the trained image part (with a
   mask of the pixels that count); the search is a brute-force normalized cross-correlation of it over the
   search image, for each angle of the range, keeping the best matches above the minimum score that do
   not overlap, best first. Also shared: the handles of both (a struct that starts with its magic), the model
   handle that keeps one template, and the match result. */
#ifndef MVP_STUB_NCC_MATCH_H
#define MVP_STUB_NCC_MATCH_H

#include "core.h"
#include <stdio.h>

#define ERR_INPUT_NULL_POINTER (-1111)
#define ERR_FILTER_SIZE (-1108)        /* no template trained or read */
#define ERR_OPEN_FILE (-2901)
#define ERR_READ_FILE (-2902)
#define ERR_WRITE_FILE (-2903)

/* ROI structs of src/Common/Params/MVPStruct.cs */
typedef struct { int width, height; unsigned char *imageData; int reserved[28]; } MvpMask;
typedef struct { int num; MvpRect rect[64]; } MvpRoi;
typedef struct { MvpRoi maskRoi; MvpMask *mask; } MvpMaskRoi;
typedef struct { float x, y; } MvpPoint2D32f;

typedef struct {
    int w, h;
    float *px;                 /* h*w gray values */
    unsigned char *mask;       /* h*w, non-zero = the pixel counts */
    float minAngle, maxAngle;  /* trained angle range, degrees */
    float originX, originY;    /* reference point, offset from the template centre */
} NccTpl;

typedef struct {
    float minAngle, maxAngle;  /* degrees, counter-clockwise as shown */
    float minScore;            /* 0..1 */
    int maxMatching;           /* 0 = no limit */
    int ignorePolarity, subpixel;
    float maxOverlap;          /* 0..1 of the template box */
} NccSearch;

typedef struct { float score; MvpPoint2D32f pt[4]; MvpPoint2D32f pos; float angle; } NccHit;  /* score 0..1 */

/* model handle of mvpNccCreateModel / mvpAlignCreateModel: the template of a training or a model file */
typedef struct { unsigned magic; NccTpl *tpl; } NccModel;
/* result struct of both C# sides: a count and the malloc'd matches */
typedef struct { int nMatching; void *pMatching; } NccResult;

/* Template from the image part inside its domain, narrowed to roi->maskRoi.rect[0] and roi->mask when given. */
NccTpl *tpl_cut(const ImgMeta *img, const MvpMaskRoi *roi, float minAngle, float maxAngle, float originX, float originY);
NccTpl *tpl_copy(const NccTpl *t);
void    tpl_free(NccTpl *t);
int     tpl_write(const char *path, const char magic[8], const NccTpl *t);
int     tpl_read(const char *path, const char magic[8], NccTpl **out);
/* width (height = 0) or height (height = 1) of the template in a model file, or the read error */
int     tpl_file_size(const char *path, const char magic[8], int height);
/* Search t in img (inside its domain's bounding box, or inside the roi rects when given); *hits is malloc'd. */
int     tpl_search(const NccTpl *t, const ImgMeta *img, const MvpMaskRoi *roi, const NccSearch *s, NccHit **hits, int *n);
/* tpl_search in an image handle: ERR_INPUT_NULL_POINTER when it is not live, ERR_FILTER_SIZE without a template */
int     tpl_match(const NccTpl *t, MvpImageStruct *image, const MvpMaskRoi *roi, const NccSearch *s, NccHit **hits, int *n);
/* the hits as n elements of size bytes (at least 1) that start like NccHit, score times scale; malloc'd */
void   *hits_export(const NccHit *hits, int n, size_t size, float scale);
/* *slot takes the template cut from img (ERR_FILTER_SIZE when none) or read from a file */
int     tpl_train(NccTpl **slot, const ImgMeta *img, const MvpMaskRoi *roi, float minAngle, float maxAngle, float originX, float originY);
int     tpl_load(NccTpl **slot, const char *path, const char magic[8]);

/* handles whose struct starts with an unsigned magic: new is zeroed and registered, get is NULL unless h is
   live with that magic, free unregisters and frees */
void   *magic_new(size_t size, unsigned magic);
void   *magic_get(void *h, unsigned magic);
void    magic_free(void *h);

/* the model handle; magic tells NCC and shape models apart, file is the tag of their files */
int     model_create(void **model, unsigned magic);
int     model_release(void **model, unsigned magic);
int     model_train(void *model, unsigned magic, MvpImageStruct *image, const MvpMaskRoi *roi,
                    float minAngle, float maxAngle, float originX, float originY);
int     model_read(void *model, unsigned magic, const char file[8], const char *path);
int     model_write(void *model, unsigned magic, const char file[8], const char *path);

int     result_create(NccResult *result);
int     result_release(NccResult *result);

#endif
