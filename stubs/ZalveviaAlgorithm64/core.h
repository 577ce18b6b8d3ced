/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the shared plumbing.
   The struct layouts mirror the C# declarations (src/Common/Params/MVPStruct.cs, MvpRegionStruct,
   MvpContourStruct). Images, regions and contours live behind the opaque pointers `meta`, `pRegions`
   and `pContours`; every such handle is registered while it lives, so that a stale or doubled release
   is refused instead of crashing. The other stand-in libraries link to this one and use these helpers. */
#ifndef MVP_STUB_CORE_H
#define MVP_STUB_CORE_H

#include <stddef.h>

/* ---- structs shared with the C# ---- */
typedef struct { int channel; int dataType; int width; int height; void *imageData; void *meta; int reserved[24]; } MvpImageStruct;
typedef struct { int nImage; MvpImageStruct *pImage; } MvpImagesStruct;
typedef struct { int nRegions; void *pRegions; int reserved[6]; } MvpRegionStruct;
typedef struct { int nContours; void *pContours; int reserved[6]; } MvpContourStruct;
typedef struct { double mat[9]; int reserved[18]; } MvpHomMatStruct;      /* row-major 3x3 */
typedef struct { double x, y; } MvpPoint2D64f;                            /* x = column, y = row */
typedef struct { double x, y, z; } MvpPoint3D64f;
typedef struct { int x, y; } MvpPoint;
typedef struct { int width, height; } MvpSize;
typedef struct { int x, y, width, height; } MvpRect;

enum { DT_U8, DT_S8, DT_S32, DT_U32, DT_S16, DT_U16, DT_F32, DT_F64 };  /* MvpImgDataType */
enum { PF_PACKED, PF_PLANAR };                                           /* EMvpImgPixelFormat */
enum { CS_RGB = 3, CS_BGR = 4 };                                         /* mvpGetImageTypeInternal */

/* error codes (src/Common/ErrorInfoEnum.cs) */
#define MVP_OK 0
#define MVP_ERR_FAIL (-1)

/* ---- handle registry ---- */
void handle_add(void *h);
int  handle_live(const void *h);          /* 1 when h was added and not yet removed */
void handle_remove(void *h);

/* ---- regions: each region is a sorted list of runs (row, c1..c2 inclusive), merged, no overlap ---- */
typedef struct { short row, c1, c2; } Run;
typedef struct { int n, cap; Run *runs; } Region;
typedef struct { unsigned magic; int n, cap; Region *r; } RegionSet;   /* behind pRegions */

RegionSet *rs_new(void);
void       rs_free(RegionSet *s);
Region    *rs_add(RegionSet *s);                         /* appends an empty region, returns it */
RegionSet *rs_get(const MvpRegionStruct *rs);            /* NULL when not a live handle */
void       rs_set(MvpRegionStruct *rs, RegionSet *s);    /* frees the old live set (unless it is s), stores s */
RegionSet *rs_copy(const RegionSet *s);
int        rs_count(void);                               /* region sets alive (created, not yet freed) */
void       reg_add_run(Region *r, int row, int c1, int c2);
void       reg_normalize(Region *r);                     /* sort and merge runs */
void       reg_copy(Region *dst, const Region *src);
void       reg_clear(Region *r);
long       reg_area(const Region *r);
void       reg_center(const Region *r, double *row, double *col);
/* mask <-> region: mask is h*w bytes, non-zero = inside */
void       reg_from_mask(Region *r, const unsigned char *mask, int w, int h);
unsigned char *reg_to_mask(const Region *r, int w, int h);  /* malloc'd, clipped to w*h */

/* ---- images: behind meta ---- */
typedef struct {
    unsigned magic;
    int width, height, channel, dataType, pixelFormat, colorSpace;
    void *data;              /* packed: rows of width*channel pixels; planar: channel planes; no padding */
    Region domain;           /* domain.n == 0 with fullDomain = 1 means the whole image */
    int fullDomain;
} ImgMeta;

int      dt_size(int dataType);
ImgMeta *img_new(int width, int height, int dataType, int channel, int pixelFormat);  /* zeroed pixels */
void     img_free(ImgMeta *m);
ImgMeta *img_get(const MvpImageStruct *s);               /* NULL when not a live handle */
void     img_set(MvpImageStruct *s, ImgMeta *m);         /* frees the old live image (unless it is m), fills all fields */
ImgMeta *img_copy(const ImgMeta *m);
double   img_px(const ImgMeta *m, int row, int col, int ch);
void     img_setpx(ImgMeta *m, int row, int col, int ch, double v);   /* clamps/rounds to the data type */
void     img_domain(const ImgMeta *m, Region *out);      /* the domain as a region (whole image when full) */

/* ---- contours (XLD): behind pContours ---- */
typedef struct { int n; float *row, *col; int closed; } Contour;
typedef struct { unsigned magic; int n, cap; Contour *c; } ContourSet;

ContourSet *cs_new(void);
void        cs_free(ContourSet *s);
Contour    *cs_add(ContourSet *s, int npts);             /* appends a contour with npts points allocated */
ContourSet *cs_get(const MvpContourStruct *c);
void        cs_set(MvpContourStruct *c, ContourSet *s);
ContourSet *cs_copy(const ContourSet *s);

/* ---- output arrays handed to the C#: malloc'd, freed by mvpClearRegionTuple / mvpClearContourXldTuple / mvpClearTuple ---- */
void *out_alloc(size_t bytes);

/* ---- system state: mvpSetSystem writes, mvsGetSystem (MvsSupport64) reads ---- */
int  sys_get(int param);
void sys_set(int param, int value);

#endif
