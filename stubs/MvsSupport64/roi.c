/* Plain stand-in of the native engine (MvsSupport64): the ROI channel handles of ImageRoi.
   A handle keeps a mask of the channel's width x height. mvpRoiProcess(Ext) paints the graphs in order
   into it (operation ADD sets 255, DELETE clears to 0, over the pixels whose centre lies in the shape) and
   answers the mask, its bounding box (maxRect) and the bounding boxes of its 8-connected parts (at most 64).
   Shapes: x = column, y = row; rectangle: centre, full side lengths lx along ra and ly across it; ellipse:
   radii rx along ra and ry across it; annulus section: the ring innerR..outerR from startAngle to endAngle
   (the whole ring when both are equal or they span a full turn); polygon: its points (Ext only). Angles
   follow the system settings (lm_ang_in); the skew angle ska is not applied. Success is 0. */
#include "core.h"
#include "region.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define ERR_SYS_EFREE    (-2)
#define ERR_INPUT_VALUE  (-1107)
#define ERR_NULL_POINTER (-1111)
#define MAX_GRAPH 32

double lm_ang_in(double a);   /* ZalveviaAlgorithm64 (measure.c): user angle -> radians in the image frame */

/* src/ImageRoi/Params/MvpStruct.cs, src/Common/Params/MVPStruct.cs */
typedef struct { int width, height; int reserved[30]; } MvpRoiChannelParam;
typedef struct { int x, y, width, height; } MvpRect2D32s;
typedef struct { int num; MvpRect2D32s rect[64]; } MvpRoi;
typedef struct { int width, height; unsigned char *imageData; int reserved[28]; } MvpMask;
typedef struct { MvpRoi maskRoi; MvpMask *mask; } MvpMaskRoi;
typedef struct { MvpRect maxRect; MvpMaskRoi roi; int reserved[32]; } MvpRoiResult;
typedef struct { float cx, cy, lx, ly, ra, ska; } MvpRectangle;
typedef struct { float cx, cy, radius; } MvpCircle;
typedef struct { float cx, cy, rx, ry, ra, ska; } MvpEllipse;
typedef struct { int num; struct { float x, y; } pts[128]; char reserved[124]; } MvpPolygon;
typedef struct { float cx, cy, innerR, outerR, startAngle, endAngle; char reserved[104]; } MvpAnnulusSection;
typedef struct { MvpRectangle rect; MvpCircle circle; MvpEllipse ellipse; MvpPolygon polygon; MvpAnnulusSection annulusSection; int reserved[32]; } MvpGraphObj;
typedef struct {
    int type, operation;
    union { MvpRectangle rect; MvpCircle circle; MvpEllipse ellipse; MvpAnnulusSection annulusSection; char raw[128]; } shape;
    int reserved[30];
} MvpRoiGraph;
typedef struct { int nGraph; MvpRoiGraph pGraph[MAX_GRAPH]; int reserved[31]; } MvpRoiProcessParam;
typedef struct { int type, operation; MvpGraphObj shape; int reserved[30]; } MvpRoiGraphExt;
typedef struct { int nGraph; MvpRoiGraphExt pGraph[MAX_GRAPH]; int reserved[31]; } MvpRoiProcessParamEx;
_Static_assert(sizeof(MvpGraphObj) == 1468 && sizeof(MvpRoiGraph) == 256 && sizeof(MvpRoiProcessParam) == 8320 &&
               sizeof(MvpRoiGraphExt) == 1596 && sizeof(MvpRoiProcessParamEx) == 51200 && sizeof(MvpRoiResult) == 1184,
               "layouts of the C# structs");

enum { G_RECT, G_CIRCLE, G_ELLIPSE, G_POLYGON, G_ANNULUS };   /* EMvpGraphType */
enum { OP_DELETE, OP_ADD };                                   /* MvpGraphOperation */

/* one graph: its type and operation, the shape views that type may use, its box (columns, rows) */
typedef struct {
    int type, add;
    const MvpRectangle *rect; const MvpCircle *circle; const MvpEllipse *ellipse;
    const MvpPolygon *poly; const MvpAnnulusSection *ann;
    double cs, sn, x0, y0, x1, y1;
} Graph;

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

/* the rotation and the box of g; 0, or ERR_INPUT_VALUE for a type it can't hold */
static int graph_setup(Graph *g)
{
    double cx, cy, e = 0, a = 0;
    int i;
    switch (g->type) {
    case G_RECT: cx = g->rect->cx; cy = g->rect->cy; a = g->rect->ra; e = hypot(g->rect->lx, g->rect->ly) / 2; break;
    case G_CIRCLE: cx = g->circle->cx; cy = g->circle->cy; e = fabs(g->circle->radius); break;
    case G_ELLIPSE: cx = g->ellipse->cx; cy = g->ellipse->cy; a = g->ellipse->ra; e = fmax(fabs(g->ellipse->rx), fabs(g->ellipse->ry)); break;
    case G_ANNULUS: cx = g->ann->cx; cy = g->ann->cy; e = fabs(g->ann->outerR); break;
    case G_POLYGON:
        if (!g->poly || g->poly->num < 0 || g->poly->num > 128) return ERR_INPUT_VALUE;
        g->x0 = g->y0 = 1e30; g->x1 = g->y1 = -1e30;
        for (i = 0; i < g->poly->num; i++) {
            g->x0 = fmin(g->x0, g->poly->pts[i].x); g->x1 = fmax(g->x1, g->poly->pts[i].x);
            g->y0 = fmin(g->y0, g->poly->pts[i].y); g->y1 = fmax(g->y1, g->poly->pts[i].y);
        }
        return MVP_OK;
    default: return ERR_INPUT_VALUE;
    }
    a = lm_ang_in(a);
    g->cs = cos(a); g->sn = sin(a);
    g->x0 = cx - e; g->x1 = cx + e; g->y0 = cy - e; g->y1 = cy + e;
    return MVP_OK;
}

/* 1 when the pixel centre (x, y) lies in g */
static int graph_inside(const Graph *g, double x, double y)
{
    double dx, dy, u, v, d2, s, t, span, full = 2 * M_PI;
    int i, j, in = 0;
    switch (g->type) {
    case G_RECT:
        dx = x - g->rect->cx; dy = y - g->rect->cy; u = dx * g->cs + dy * g->sn; v = dy * g->cs - dx * g->sn;
        return fabs(u) <= fabs(g->rect->lx) / 2 + 1e-9 && fabs(v) <= fabs(g->rect->ly) / 2 + 1e-9;
    case G_CIRCLE:
        dx = x - g->circle->cx; dy = y - g->circle->cy;
        return dx * dx + dy * dy <= (double)g->circle->radius * g->circle->radius + 1e-9;
    case G_ELLIPSE:
        if (g->ellipse->rx == 0 || g->ellipse->ry == 0) return 0;
        dx = x - g->ellipse->cx; dy = y - g->ellipse->cy;
        u = (dx * g->cs + dy * g->sn) / g->ellipse->rx; v = (dy * g->cs - dx * g->sn) / g->ellipse->ry;
        return u * u + v * v <= 1 + 1e-9;
    case G_ANNULUS:
        dx = x - g->ann->cx; dy = y - g->ann->cy; d2 = dx * dx + dy * dy;
        if (d2 < (double)g->ann->innerR * g->ann->innerR - 1e-9 || d2 > (double)g->ann->outerR * g->ann->outerR + 1e-9) return 0;
        s = lm_ang_in(g->ann->startAngle);
        span = lm_ang_in(g->ann->endAngle) - s;
        if (span == 0 || fabs(span) >= full - 1e-9 || d2 == 0) return 1;
        t = atan2(dy, dx) - s;   /* swept from start towards end, in the user's direction */
        if (lm_ang_in(1) < 0) { t = -t; span = -span; }
        t = fmod(fmod(t, full) + full, full);
        span = fmod(fmod(span, full) + full, full);
        return t <= span + 1e-9;
    case G_POLYGON:   /* even-odd rule */
        for (i = 0, j = g->poly->num - 1; i < g->poly->num; j = i++) {
            double xi = g->poly->pts[i].x, yi = g->poly->pts[i].y, xj = g->poly->pts[j].x, yj = g->poly->pts[j].y;
            if ((yi > y) != (yj > y) && x < xi + (y - yi) * (xj - xi) / (yj - yi)) in = !in;
        }
        return in;
    }
    return 0;
}

/* paints the n graphs into the handle's mask and fills the result */
static int roi_paint(void *handle, Graph *g, int n, MvpRoiResult *result)
{
    RoiHandle *r = roi_get(handle);
    int w, h, i, x, y, r1, c1, r2, c2;
    Region all = {0};
    RegionSet *parts;
    if (!r || !result) return ERR_NULL_POINTER;
    for (i = 0; i < n; i++)
        if (graph_setup(&g[i]) != MVP_OK) return ERR_INPUT_VALUE;
    w = r->mask.width; h = r->mask.height;
    memset(r->mask.imageData, 0, (size_t)w * h);
    for (i = 0; i < n; i++) {
        int xa = (int)fmin(w, fmax(0, ceil(g[i].x0 - 1e-6))), xb = (int)fmax(-1, fmin(w - 1, floor(g[i].x1 + 1e-6)));
        int ya = (int)fmin(h, fmax(0, ceil(g[i].y0 - 1e-6))), yb = (int)fmax(-1, fmin(h - 1, floor(g[i].y1 + 1e-6)));
        for (y = ya; y <= yb; y++)
            for (x = xa; x <= xb; x++)
                if (graph_inside(&g[i], x, y)) r->mask.imageData[(size_t)y * w + x] = g[i].add ? 255 : 0;
    }
    memset(result, 0, sizeof(*result));
    result->roi.mask = &r->mask;
    reg_from_mask(&all, r->mask.imageData, w, h);
    if (all.n == 0) return MVP_OK;
    reg_bbox(&all, &r1, &c1, &r2, &c2);
    result->maxRect = (MvpRect){ c1, r1, c2 - c1 + 1, r2 - r1 + 1 };
    parts = rs_new();
    reg_components(&all, 1, parts);
    for (i = 0; i < parts->n && i < 64; i++) {
        reg_bbox(&parts->r[i], &r1, &c1, &r2, &c2);
        result->roi.maskRoi.rect[i] = (MvpRect2D32s){ c1, r1, c2 - c1 + 1, r2 - r1 + 1 };
    }
    result->roi.maskRoi.num = i;
    rs_free(parts);
    reg_clear(&all);
    return MVP_OK;
}

int mvpRoiProcess(void *handle, MvpRoiProcessParam *param, MvpRoiResult *result)
{
    Graph g[MAX_GRAPH] = {{0}};
    int i;
    if (!param) return ERR_NULL_POINTER;
    if (param->nGraph < 0 || param->nGraph > MAX_GRAPH) return ERR_INPUT_VALUE;
    for (i = 0; i < param->nGraph; i++) {   /* the union holds no polygon */
        const MvpRoiGraph *p = &param->pGraph[i];
        g[i] = (Graph){ p->type, p->operation == OP_ADD, &p->shape.rect, &p->shape.circle, &p->shape.ellipse, NULL, &p->shape.annulusSection };
    }
    return roi_paint(handle, g, param->nGraph, result);
}

int mvpRoiProcessExt(void *handle, MvpRoiProcessParamEx *param, MvpRoiResult *result)
{
    Graph g[MAX_GRAPH] = {{0}};
    int i;
    if (!param) return ERR_NULL_POINTER;
    if (param->nGraph < 0 || param->nGraph > MAX_GRAPH) return ERR_INPUT_VALUE;
    for (i = 0; i < param->nGraph; i++) {
        const MvpRoiGraphExt *p = &param->pGraph[i];
        g[i] = (Graph){ p->type, p->operation == OP_ADD, &p->shape.rect, &p->shape.circle, &p->shape.ellipse, &p->shape.polygon, &p->shape.annulusSection };
    }
    return roi_paint(handle, g, param->nGraph, result);
}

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
