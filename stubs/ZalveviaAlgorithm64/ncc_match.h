/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the template search shared by NCC matching
   (ncc.c) and shape matching (shape.c). A template is the gray values of the trained image part (with a
   mask of the pixels that count); the search is a brute-force normalized cross-correlation of it over the
   search image, for each angle of the range, keeping the best matches above the minimum score that do
   not overlap, best first. */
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

#endif
