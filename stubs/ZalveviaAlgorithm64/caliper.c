/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the caliper tool (CaliperToolApi).
   The handle keeps its channel size, its config and the last result (the C# reads it before the next call).
   mvpCpProcess samples the gray profile along the rectangle's x axis (angle ra, length lx), averaged across
   its width ly, takes the difference of the means of filterHalfSize samples on either side as the gradient,
   and reports the gradient peaks of at least contrastThresh with the asked polarity (dark-to-light is a rise
   along the scan). The homography of the config is kept but not applied.
   Also here, shared with blob and metrology: lm_gray_plane (an image as a float gray plane) and
   lm_profile_edges (edges along one scan line). Success is 0. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define ERR_INPUT_NULL_POINTER (-1111)
#define MAGIC_CP 0x43414c31u

typedef struct { float cx, cy, lx, ly, ra, ska; } MvpRectangle;
typedef struct { int caliperWidth, caliperHeight; } MvpCpChannelParam;
typedef struct {
    int edgeMode, edgeSingle, edgeDouble[2], method, contrastThresh, filterHalfSize, exceptedWidth, maxResNum;
    float homography[9];
    int edgeDoubleMode, lightThreshLow, lightThreshHigh, darkThreshLow, darkThreshHigh, reserved[18];
} MvpCpConfigParam;
typedef struct { MvpImageStruct *image; MvpRectangle roiRect; int reserved[32]; } MvpCpProcessParam;
typedef struct { unsigned edgeID; float position, positionX, positionY, contrast, score; } MvpCpEdgeInfo;
typedef struct { MvpCpEdgeInfo edge0, edge1; float edgeWidth, position, positionX, positionY, score; } MvpCpEdgePairInfo;
typedef struct { unsigned nEdge; MvpCpEdgeInfo *edgeInfo; MvpCpEdgePairInfo *pairInfo; int reserved[32]; } MvpCpProcessResult;
_Static_assert(sizeof(MvpCpConfigParam) == 164 && sizeof(MvpCpProcessParam) == 160 && sizeof(MvpCpProcessResult) == 152 &&
               sizeof(MvpCpEdgeInfo) == 24 && sizeof(MvpCpEdgePairInfo) == 68, "layouts of the C# structs");

enum { CP_EDGE_SINGLE = 1, CP_EDGE_DOUBLE = 2 };
enum { CP_DARK2LIGHT = 1, CP_LIGHT2DARK = 2, CP_IGNORE = 3 };

typedef struct {
    unsigned magic;
    int width, height;
    MvpCpConfigParam cfg;
    MvpCpEdgeInfo *edges;
    MvpCpEdgePairInfo *pairs;
} Caliper;

/* an edge along a scan line: position from the scan start, point, signed gradient (rise > 0) */
typedef struct { double pos, x, y, amp; } LmEdge;

void lm_dir(double a, double *dx, double *dy);

/* ---- shared: the image as a gray plane (mean of the channels), malloc'd; NULL when there is none ---- */
float *lm_gray_plane(const MvpImageStruct *s, int *w, int *h)
{
    ImgMeta *m = s ? img_get(s) : NULL;
    float *g;
    int x, y, c;
    if (m) {
        if (m->width <= 0 || m->height <= 0 || m->channel <= 0) return NULL;
        *w = m->width; *h = m->height;
        g = malloc(sizeof(float) * m->width * m->height);
        for (y = 0; y < m->height; y++)
            for (x = 0; x < m->width; x++) {
                double v = 0;
                for (c = 0; c < m->channel; c++) v += img_px(m, y, x, c);
                g[(size_t)y * m->width + x] = (float)(v / m->channel);
            }
        return g;
    }
    if (!s || !s->imageData || s->width <= 0 || s->height <= 0 || s->dataType != DT_U8) return NULL;
    {   /* a plain packed 8-bit image that is not a live handle */
        const unsigned char *d = s->imageData;
        int ch = s->channel > 0 ? s->channel : 1;
        *w = s->width; *h = s->height;
        g = malloc(sizeof(float) * s->width * s->height);
        for (y = 0; y < s->height; y++)
            for (x = 0; x < s->width; x++) {
                double v = 0;
                for (c = 0; c < ch; c++) v += d[((size_t)y * s->width + x) * ch + c];
                g[(size_t)y * s->width + x] = (float)(v / ch);
            }
        return g;
    }
}

/* bilinear gray value, clamped to the image */
static double gray_at(const float *g, int w, int h, double x, double y)
{
    int x0, y0, x1, y1;
    double fx, fy;
    if (x < 0) x = 0;
    if (y < 0) y = 0;
    if (x > w - 1) x = w - 1;
    if (y > h - 1) y = h - 1;
    x0 = (int)floor(x); y0 = (int)floor(y);
    x1 = x0 + 1 < w ? x0 + 1 : x0; y1 = y0 + 1 < h ? y0 + 1 : y0;
    fx = x - x0; fy = y - y0;
    return (1 - fy) * ((1 - fx) * g[(size_t)y0 * w + x0] + fx * g[(size_t)y0 * w + x1]) +
           fy * ((1 - fx) * g[(size_t)y1 * w + x0] + fx * g[(size_t)y1 * w + x1]);
}

/* ---- shared: edges along the scan from (x0, y0) in the unit direction (ux, uy) over len pixels,
   averaged over +-halfWidth across it; gradient peaks of at least thresh. *out is malloc'd. ---- */
int lm_profile_edges(const float *g, int w, int h, double x0, double y0, double ux, double uy, double len,
                     double halfWidth, int halfSize, double thresh, LmEdge **out)
{
    int n = (int)floor(len) + 1, m = (int)floor(halfWidth), i, j, k, ne = 0;
    double *p, *gr;
    LmEdge *e;
    if (n < 2) n = 2;
    if (halfSize < 1) halfSize = 1;
    p = malloc(sizeof(double) * n);
    gr = malloc(sizeof(double) * n);
    e = malloc(sizeof(LmEdge) * n);
    for (i = 0; i < n; i++) {
        double v = 0;
        for (j = -m; j <= m; j++) v += gray_at(g, w, h, x0 + ux * i - uy * j, y0 + uy * i + ux * j);
        p[i] = v / (2 * m + 1);
    }
    for (i = 0; i < n - 1; i++) {                     /* gradient at i + 0.5 */
        double a = 0, b = 0;
        int na = 0, nb = 0;
        for (k = 1; k <= halfSize; k++) {
            if (i + k < n) { a += p[i + k]; na++; }
            if (i + 1 - k >= 0) { b += p[i + 1 - k]; nb++; }
        }
        gr[i] = a / na - b / nb;
    }
    for (i = 0; i < n - 1; i++) {
        double c = fabs(gr[i]), l = i > 0 ? fabs(gr[i - 1]) : 0, r = i < n - 2 ? fabs(gr[i + 1]) : 0, d = 0;
        if (c < thresh || c <= 0 || c < l || c <= r) continue;
        if (i > 0 && (gr[i - 1] > 0) != (gr[i] > 0)) l = 0;
        if (i < n - 2 && (gr[i + 1] > 0) != (gr[i] > 0)) r = 0;
        if (l - 2 * c + r != 0) d = 0.5 * (l - r) / (l - 2 * c + r);
        e[ne].pos = i + 0.5 + d;
        e[ne].x = x0 + ux * e[ne].pos;
        e[ne].y = y0 + uy * e[ne].pos;
        e[ne].amp = gr[i];
        ne++;
    }
    free(p);
    free(gr);
    *out = e;
    return ne;
}

/* ---- the caliper handle ---- */
static Caliper *cp_get(void *h)
{
    Caliper *c = h;
    return h && handle_live(h) && c->magic == MAGIC_CP ? c : NULL;
}

int mvpCpCreate(void **handle, MvpCpChannelParam *param)
{
    Caliper *c;
    if (!handle || !param) return ERR_INPUT_NULL_POINTER;
    c = calloc(1, sizeof(Caliper));
    c->magic = MAGIC_CP;
    c->width = param->caliperWidth;
    c->height = param->caliperHeight;
    c->cfg.edgeMode = CP_EDGE_SINGLE;
    c->cfg.edgeSingle = CP_IGNORE;
    c->cfg.edgeDouble[0] = CP_DARK2LIGHT;
    c->cfg.edgeDouble[1] = CP_LIGHT2DARK;
    c->cfg.method = 1;
    c->cfg.contrastThresh = 20;
    c->cfg.filterHalfSize = 1;
    c->cfg.maxResNum = 10;
    c->cfg.homography[0] = c->cfg.homography[4] = c->cfg.homography[8] = 1;
    handle_add(c);
    *handle = c;
    return MVP_OK;
}

int mvpCpSetConfig(void *handle, MvpCpConfigParam *param)
{
    Caliper *c = cp_get(handle);
    if (!c || !param) return ERR_INPUT_NULL_POINTER;
    c->cfg = *param;
    return MVP_OK;
}

int mvpCpGetConfig(void *handle, MvpCpConfigParam *param)
{
    Caliper *c = cp_get(handle);
    if (!c || !param) return ERR_INPUT_NULL_POINTER;
    *param = c->cfg;
    return MVP_OK;
}

int mvpCpGetVersion(void *handle, const char **version)
{
    static const char v[] = "caliper stand-in 1.0";
    if (!version) return ERR_INPUT_NULL_POINTER;
    *version = v;
    return MVP_OK;
}

int mvpCpRelease(void **handle)
{
    Caliper *c;
    if (!handle) return MVP_OK;
    c = cp_get(*handle);
    if (c) {
        handle_remove(c);
        free(c->edges);
        free(c->pairs);
        c->magic = 0;
        free(c);
    }
    *handle = NULL;
    return MVP_OK;
}

static int polarity_ok(int polarity, double amp)
{
    if (polarity == CP_DARK2LIGHT) return amp > 0;
    if (polarity == CP_LIGHT2DARK) return amp < 0;
    return 1;
}

static int by_strength(const void *a, const void *b)
{
    double x = fabs(((const LmEdge *)a)->amp), y = fabs(((const LmEdge *)b)->amp);
    return x < y ? 1 : x > y ? -1 : 0;
}

static int by_pos(const void *a, const void *b)
{
    double x = ((const LmEdge *)a)->pos, y = ((const LmEdge *)b)->pos;
    return x < y ? -1 : x > y ? 1 : 0;
}

static MvpCpEdgeInfo edge_info(const LmEdge *e, unsigned id)
{
    MvpCpEdgeInfo i;
    i.edgeID = id;
    i.position = (float)e->pos;
    i.positionX = (float)e->x;
    i.positionY = (float)e->y;
    i.contrast = (float)fabs(e->amp);
    i.score = (float)(fabs(e->amp) / 255.0 > 1 ? 1 : fabs(e->amp) / 255.0);
    return i;
}

typedef struct { int a, b; double score; } Pair;

static int pair_by_score(const void *a, const void *b)
{
    double x = ((const Pair *)a)->score, y = ((const Pair *)b)->score;
    return x < y ? 1 : x > y ? -1 : 0;
}

int mvpCpProcess(void *handle, MvpCpProcessParam *param, MvpCpProcessResult *result)
{
    Caliper *c = cp_get(handle);
    MvpCpConfigParam *cfg;
    MvpRectangle r;
    LmEdge *e;
    float *g;
    int w, h, n, i, k, ne = 0;
    double ux, uy;
    if (!c || !param || !result) return ERR_INPUT_NULL_POINTER;
    cfg = &c->cfg;
    free(c->edges); c->edges = NULL;
    free(c->pairs); c->pairs = NULL;
    result->nEdge = 0;
    result->edgeInfo = NULL;
    result->pairInfo = NULL;
    g = lm_gray_plane(param->image, &w, &h);
    if (!g) return ERR_INPUT_NULL_POINTER;
    r = param->roiRect;
    lm_dir(r.ra, &ux, &uy);
    n = lm_profile_edges(g, w, h, r.cx - ux * r.lx / 2, r.cy - uy * r.lx / 2, ux, uy, r.lx, r.ly / 2,
                         cfg->filterHalfSize, cfg->contrastThresh, &e);
    free(g);
    if (cfg->edgeMode != CP_EDGE_DOUBLE) {
        for (i = 0; i < n; i++)
            if (polarity_ok(cfg->edgeSingle, e[i].amp)) e[ne++] = e[i];
        qsort(e, ne, sizeof(LmEdge), by_strength);
        if (cfg->maxResNum > 0 && ne > cfg->maxResNum) ne = cfg->maxResNum;
        qsort(e, ne, sizeof(LmEdge), by_pos);
        c->edges = calloc(ne ? ne : 1, sizeof(MvpCpEdgeInfo));
        for (i = 0; i < ne; i++) c->edges[i] = edge_info(&e[i], (unsigned)i);
    } else {
        /* pairs: an edge of the first polarity followed by one of the second; score from the weaker
           contrast and, with an expected width, from how close the width comes to it. Mode 0 keeps
           the best pair, mode 1 all pairs that share no edge. */
        Pair *p = malloc(sizeof(Pair) * (n > 0 ? n * n : 1));
        int np = 0, keep = 0, *used = calloc((size_t)(n > 0 ? n : 1), sizeof(int));
        for (i = 0; i < n; i++)
            for (k = i + 1; k < n; k++) {
                double width = e[k].pos - e[i].pos, s;
                if (!polarity_ok(cfg->edgeDouble[0], e[i].amp) || !polarity_ok(cfg->edgeDouble[1], e[k].amp)) continue;
                s = fmin(fabs(e[i].amp), fabs(e[k].amp)) / 255.0;
                if (s > 1) s = 1;
                if (cfg->exceptedWidth > 0) s *= fmax(0, 1 - fabs(width - cfg->exceptedWidth) / cfg->exceptedWidth);
                if (s <= 0) continue;
                p[np].a = i; p[np].b = k; p[np].score = s; np++;
            }
        qsort(p, np, sizeof(Pair), pair_by_score);
        for (i = 0; i < np; i++) {
            if (used[p[i].a] || used[p[i].b]) continue;
            used[p[i].a] = used[p[i].b] = 1;
            p[keep++] = p[i];
            if (cfg->edgeDoubleMode == 0 || (cfg->maxResNum > 0 && keep >= cfg->maxResNum)) break;
        }
        for (i = 1; i < keep; i++)                               /* by position of the first edge */
            for (k = i; k > 0 && e[p[k].a].pos < e[p[k - 1].a].pos; k--) { Pair t = p[k]; p[k] = p[k - 1]; p[k - 1] = t; }
        c->edges = calloc(keep ? keep : 1, sizeof(MvpCpEdgeInfo));
        c->pairs = calloc(keep ? keep : 1, sizeof(MvpCpEdgePairInfo));
        for (i = 0; i < keep; i++) {
            MvpCpEdgePairInfo *q = &c->pairs[i];
            LmEdge mid;
            q->edge0 = edge_info(&e[p[i].a], (unsigned)i);
            q->edge1 = edge_info(&e[p[i].b], (unsigned)i);
            mid.pos = (e[p[i].a].pos + e[p[i].b].pos) / 2;
            mid.x = (e[p[i].a].x + e[p[i].b].x) / 2;
            mid.y = (e[p[i].a].y + e[p[i].b].y) / 2;
            mid.amp = fmin(fabs(e[p[i].a].amp), fabs(e[p[i].b].amp));
            q->edgeWidth = (float)(e[p[i].b].pos - e[p[i].a].pos);
            q->position = (float)mid.pos;
            q->positionX = (float)mid.x;
            q->positionY = (float)mid.y;
            q->score = (float)p[i].score;
            c->edges[i] = edge_info(&mid, (unsigned)i);
            c->edges[i].score = q->score;
        }
        ne = keep;
        free(p);
        free(used);
    }
    free(e);
    result->nEdge = (unsigned)ne;
    result->edgeInfo = c->edges;
    result->pairInfo = c->pairs;
    return MVP_OK;
}
