/* Plain stand-in of the native engine (ZalveviaAlgorithm64): helpers shared by the region*.c and
   threshold.c files. Regions are run lists (core.h); the enum values below are those of
   the enums of src/Region/Params, which reach these entry points as int. */
#ifndef MVP_STUB_REGION_H
#define MVP_STUB_REGION_H

#include "core.h"

#define RERR_NULL   (-1111)   /* MVP_ERR_INPUT_NULL_POINTER: a dead or missing handle */
#define RERR_VALUE  (-1107)   /* MVP_ERR_INPUT_CONTROL_VALUE */
#define RERR_IO     (-5)      /* MVP_SYS_EIO */

/* ERegionFillType, EMvpRegBoundaryType, ERegionGridType, ERegionMirrorType, ESeparateLighType,
   ESeparatemethodType, ERegionSortType, ERegionModeProjType, ERegionShapeType */
enum { FILL_FILL = 0, FILL_MARGIN = 1 };
enum { BOUND_INNER = 0, BOUND_INNER_FILLED = 1, BOUND_OUTER = 2 };
enum { GRID_LINES = 0, GRID_POINTS = 1 };
enum { MIRROR_ROW = 0, MIRROR_COLUMN = 1, MIRROR_DIAGONAL = 2 };
enum { THR_LIGHT = 0, THR_DARK = 1, THR_EQUAL = 2, THR_NOT_EQUAL = 3 };
enum { THR_MAX_SEPARABILITY = 0, THR_SMOOTH_HISTO = 1 };
enum { SORT_CHARACTER, SORT_FIRST_POINT, SORT_LAST_POINT, SORT_UPPER_LEFT, SORT_UPPER_RIGHT, SORT_LOWER_LEFT, SORT_LOWER_RIGHT };

/* ERegionType (shape features, in the order of the C# enum, 0..63) */
enum {
    F_AREA, F_ROW, F_COLUMN, F_WIDTH, F_HEIGHT, F_RATIO, F_ROW1, F_COLUMN1, F_ROW2, F_COLUMN2,
    F_CIRCULARITY, F_COMPACTNESS, F_CONTLENGTH, F_CONVEXITY, F_RECTANGULARITY, F_RA, F_RB, F_PHI,
    F_ANISOMETRY, F_BULKINESS, F_STRUCT_FACTOR, F_OUTER_RADIUS, F_INNER_RADIUS, F_INNER_WIDTH,
    F_INNER_HEIGHT, F_DIST_MEAN, F_DIST_DEVIATION, F_ROUNDNESS, F_NUM_SIDES, F_CONNECT_NUM,
    F_HOLES_NUM, F_AREA_HOLES, F_MAX_DIAMETER, F_ORIENTATION, F_EULER_NUMBER, F_RECT2_PHI,
    F_RECT2_LEN1, F_RECT2_LEN2, F_M11, F_M20, F_M02, F_IA, F_IB, F_M11_INVAR, F_M20_INVAR,
    F_M02_INVAR, F_PHI1, F_PHI2, F_M21, F_M12, F_M03, F_M30, F_M21_INVAR, F_M12_INVAR,
    F_M03_INVAR, F_M30_INVAR, F_I1, F_I2, F_I3, F_I4, F_PSI1, F_PSI2, F_PSI3, F_PSI4, F_COUNT
};
/* ERegionGrayType (gray features, 0..17) */
enum {
    G_AREA, G_ROW, G_COLUMN, G_RA, G_RB, G_PHI, G_MIN, G_MAX, G_MEAN, G_DEVIATION, G_PLANE_DEVIATION,
    G_ANISOTROPY, G_ENTROPY, G_MEDIAN, G_MOMENTS_ROW, G_MOMENTS_COLUMN, G_MOMENTS_ALPHA, G_MOMENTS_BETA, G_COUNT
};

/* ---- handles ---- */
/* the live set behind an input struct, or return RERR_NULL from the calling entry point */
#define RSRC(s, rs) RegionSet *s = rs_get(rs); if (!s) return RERR_NULL
/* stores s as the output (freeing what the output held before, unless it is an input); 0 or RERR_NULL */
int  rs_out(MvpRegionStruct *dst, RegionSet *s);
/* malloc'd output arrays (NULL for n == 0, which the C# neither reads nor frees) */
void *arr_new(int n, size_t elem);

/* ---- plain region algebra (inputs normalized; results normalized) ---- */
void reg_bbox(const Region *r, int *r1, int *c1, int *r2, int *c2);   /* 0,0,-1,-1 when empty */
void reg_union_set(const RegionSet *s, Region *out);                 /* all regions of s in one */
void reg_union2(const Region *a, const Region *b, Region *out);
void reg_intersect(const Region *a, const Region *b, Region *out);
void reg_diff(const Region *a, const Region *b, Region *out);
void reg_shift(const Region *a, int dr, int dc, Region *out);
int  reg_equal(const Region *a, const Region *b);
int  reg_contains(const Region *r, int row, int col);
void reg_rect(Region *r, int r1, int c1, int r2, int c2);             /* appends the runs of a rectangle */

/* ---- morphology ---- */
void morph_rect(const Region *a, int w, int h, int dilate, Region *out);
void morph_circle(const Region *a, double radius, int dilate, Region *out);
void reg_fill_up(const Region *a, Region *out);
/* connected components of a (8- or 4-neighbourhood), appended to set in order of their first pixel */
void reg_components(const Region *a, int conn8, RegionSet *set);

/* ---- geometry ---- */
typedef struct { double r, c; } Pt;
int  reg_contour(const Region *a, Pt **pts);          /* outer boundary of the first component, malloc'd */
int  reg_hull(const Region *a, Pt **pts);             /* convex hull of the pixel centres, malloc'd */
void reg_polygon_fill(const Pt *p, int n, Region *out); /* filled polygon including its outline */
void reg_convex_fill(const Pt *p, int n, Region *out);  /* pixels whose centre lies in a convex polygon */
void reg_line(Region *out, int r0, int c0, int r1, int c1);
/* pixels whose centre lies in the rotated rectangle (half lengths a, b) or ellipse (radii a, b) */
void reg_rotated(Region *r, double row, double col, double phi, double a, double b, int ellipse);

/* ---- shape features ---- */
typedef struct {
    const Region *r;
    int have;                         /* bit set of the groups computed so far */
    double area, row, col;
    int r1, c1, r2, c2;
    double mu[4][4];                  /* central moments mu[p][q], p for rows, q for columns */
    double contlen, dist_mean, dist_dev;
    double rect2[5];                  /* row, col, phi, len1, len2 */
    double circle[3];                 /* smallest circle: row, col, radius */
    double inner[3];                  /* inner circle: row, col, radius */
    int inner_rect[4];
    double hull_area, diameter[5];    /* hull pixels; r1, c1, r2, c2, length */
    int connect, holes;
    double area_holes;
} Feat;
void   feat_init(Feat *f, const Region *r);
double feat_value(Feat *f, int feature);
void   feat_elliptic(Feat *f, double *ra, double *rb, double *phi);
void   feat_free(Feat *f);

/* ---- images ---- */
/* pixels of image channel 0 in region r clipped to the image, handed to fn */
typedef void (*PixFn)(void *ctx, int row, int col, double v);
void img_each(const ImgMeta *m, const Region *r, PixFn fn, void *ctx);
/* the domain region of an image clipped to its size */
void img_dom(const ImgMeta *m, Region *out);
/* the region of the pixels of m (channel 0) inside dom that pass test(v, a, b) */
void threshold_region(const ImgMeta *m, const Region *dom, int (*test)(double v, const double *p), const double *p, Region *out);

#endif
