/* Plain stand-in of the native engine (ZalveviaAlgorithm64): blob analysis (BlobApi).
   The handle keeps its channel size, its config and the last result (blob array and outlines stay owned
   by the handle until the next process or the release). mvpBlobProcess thresholds the gray image (hard
   threshold, or Otsu for MVP_BLOB_THRESHOLD_AUTO; light-on-dark takes the pixels above it, dark-on-light
   those below), restricted to the image domain and the ROI rectangles / mask, and labels the
   8-connected components. Holes are the 4-connected background parts that touch neither the image border
   nor the outside of the ROI. Per blob: area, centre of mass, bounding box, outline (Moore tracing of the
   border pixels), perimeter (length of the outline), circularity 4*pi*area/perimeter^2, smallest rotated
   rectangle (1 degree steps) and rectangularity. Morphology is not applied; the filter ranges whose max is
   above 0 must all hold; sortType 0 sorts by area, 1 by x, 2 by y, sortOrder 0 descending, else ascending;
   blobDetectNum > 0 caps the count. Success is 0. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define ERR_INPUT_NULL_POINTER (-1111)
#define MAGIC_BLOB 0x424c4f31u

typedef struct { short x, y; } MvpPoint2D16s;
typedef struct { int width, height, reserved[30]; } MvpBlobChannelParam;
typedef struct {
    int filterType, minArea, maxArea;
    float minCircularity, maxCircularity, minRectangularity, maxRectangularity;
    int minBoundWidth, maxBoundWidth, minBoundHeight, maxBoundHeight, reserved[10];
} MvpBlobFilter;
typedef struct {
    int blobDetectNum, polarity, blobDetectMode, resultOptions, thrType;
    int thrParam[32];                   /* union: thrParam[0] is the hard threshold */
    int blobmorph[32];
    MvpBlobFilter blobFilter;
    int sortType, sortOrder, reserved[21];
} MvpBlobConfigParam;
typedef struct { int width, height; unsigned char *imageData; int reserved[28]; } MvpMask;
typedef struct { int num; MvpRect rect[64]; MvpMask *mask; } MvpMaskRoi;
typedef struct { MvpImageStruct *img; MvpMaskRoi *imgRoi; int reserved[28]; } MvpBlobProcessParam;
typedef struct {
    int blobID, ishole, area;
    float perimeter, circularity, rectangularity;
    float massX, massY;
    MvpRect boundRect;
    float minRect[8];
    int contourSize;
    MvpPoint2D16s *contour;
    int reserved[16];
} MvpBlobInfo;
typedef struct { int nBlob; MvpBlobInfo *pBlob; int reserved[29]; } MvpBlobProcessResult;
_Static_assert(sizeof(MvpBlobConfigParam) == 452 && sizeof(MvpBlobInfo) == 160 && sizeof(MvpBlobProcessResult) == 136 &&
               sizeof(MvpMaskRoi) == 1040 && sizeof(MvpBlobProcessParam) == 128, "layouts of the C# structs");

enum { POLAR_DARK_ON_LIGHT = 0, POLAR_LIGHT_ON_DARK = 1 };
enum { DETECT_ALL = 0, DETECT_BLOB = 1, DETECT_HOLE = 2, DETECT_FILL = 3 };
enum { THRESHOLD_AUTO = 0, THRESHOLD_HARD = 1 };

typedef struct {
    unsigned magic;
    int width, height;
    MvpBlobConfigParam cfg;
    int n;
    MvpBlobInfo *blobs;
} Blob;

float *lm_gray_plane(const MvpImageStruct *s, int *w, int *h);

static Blob *blob_get(void *h)
{
    Blob *b = h;
    return h && handle_live(h) && b->magic == MAGIC_BLOB ? b : NULL;
}

static void blob_clear(Blob *b)
{
    int i;
    for (i = 0; i < b->n; i++) free(b->blobs[i].contour);
    free(b->blobs);
    b->blobs = NULL;
    b->n = 0;
}

int mvpBlobCreate(void **handle, MvpBlobChannelParam *param)
{
    Blob *b;
    if (!handle || !param) return ERR_INPUT_NULL_POINTER;
    b = calloc(1, sizeof(Blob));
    b->magic = MAGIC_BLOB;
    b->width = param->width;
    b->height = param->height;
    b->cfg.polarity = POLAR_LIGHT_ON_DARK;
    b->cfg.blobDetectMode = DETECT_BLOB;
    b->cfg.resultOptions = 0x3FFFFFFF;
    b->cfg.thrType = THRESHOLD_HARD;
    b->cfg.thrParam[0] = 128;
    handle_add(b);
    *handle = b;
    return MVP_OK;
}

int mvpBlobSetConfig(void *handle, MvpBlobConfigParam *param)
{
    Blob *b = blob_get(handle);
    if (!b || !param) return ERR_INPUT_NULL_POINTER;
    b->cfg = *param;
    return MVP_OK;
}

int mvpBlobGetConfig(void *handle, MvpBlobConfigParam *param)
{
    Blob *b = blob_get(handle);
    if (!b || !param) return ERR_INPUT_NULL_POINTER;
    *param = b->cfg;
    return MVP_OK;
}

int mvpBlobRelease(void **handle)
{
    Blob *b;
    if (!handle) return MVP_OK;
    b = blob_get(*handle);
    if (b) {
        handle_remove(b);
        blob_clear(b);
        b->magic = 0;
        free(b);
    }
    *handle = NULL;
    return MVP_OK;
}

/* which pixels take part: the image domain, the ROI rectangles and the mask */
static unsigned char *roi_mask(const MvpImageStruct *img, const MvpMaskRoi *roi, int w, int h)
{
    unsigned char *m = NULL;
    ImgMeta *meta = img_get(img);
    int x, y, i;
    if (meta && !meta->fullDomain) m = reg_to_mask(&meta->domain, w, h);
    if (!m) { m = malloc((size_t)w * h); memset(m, 1, (size_t)w * h); }
    if (!roi) return m;
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++) {
            unsigned char *p = &m[(size_t)y * w + x];
            if (!*p) continue;
            if (roi->num > 0) {
                int in = 0;
                for (i = 0; i < roi->num && i < 64 && !in; i++)
                    in = x >= roi->rect[i].x && x < roi->rect[i].x + roi->rect[i].width &&
                         y >= roi->rect[i].y && y < roi->rect[i].y + roi->rect[i].height;
                if (!in) *p = 0;
            }
            if (*p && roi->mask && roi->mask->imageData)
                *p = x < roi->mask->width && y < roi->mask->height && roi->mask->imageData[(size_t)y * roi->mask->width + x];
        }
    return m;
}

static int otsu(const float *g, const unsigned char *use, int n)
{
    double hist[256] = {0}, total = 0, sum = 0, sumB = 0, wB = 0, best = -1;
    int i, t = 128;
    for (i = 0; i < n; i++)
        if (use[i]) { int v = (int)g[i]; hist[v < 0 ? 0 : v > 255 ? 255 : v]++; total++; }
    for (i = 0; i < 256; i++) sum += i * hist[i];
    for (i = 0; i < 256; i++) {
        double wF, between;
        wB += hist[i];
        if (wB == 0) continue;
        wF = total - wB;
        if (wF == 0) break;
        sumB += i * hist[i];
        between = wB * wF * (sumB / wB - (sum - sumB) / wF) * (sumB / wB - (sum - sumB) / wF);
        if (between > best) { best = between; t = i; }
    }
    return t;
}

/* labels the connected pixels of class `cls` (cls[i] != 0) with conn 4 or 8; returns the count */
static int label(const unsigned char *cls, int *lab, int w, int h, int conn)
{
    int *stack = malloc(sizeof(int) * (size_t)w * h), n = 0, i;
    for (i = 0; i < w * h; i++) lab[i] = 0;
    for (i = 0; i < w * h; i++) {
        int sp = 0;
        if (!cls[i] || lab[i]) continue;
        lab[i] = ++n;
        stack[sp++] = i;
        while (sp) {
            int p = stack[--sp], x = p % w, y = p / w, dx, dy;
            for (dy = -1; dy <= 1; dy++)
                for (dx = -1; dx <= 1; dx++) {
                    int q;
                    if ((!dx && !dy) || (conn == 4 && dx && dy)) continue;
                    if (x + dx < 0 || y + dy < 0 || x + dx >= w || y + dy >= h) continue;
                    q = p + dy * w + dx;
                    if (cls[q] && !lab[q]) { lab[q] = n; stack[sp++] = q; }
                }
        }
    }
    free(stack);
    return n;
}

static const int DX[8] = { 1, 1, 0, -1, -1, -1, 0, 1 };     /* E, SE, S, SW, W, NW, N, NE: clockwise on screen */
static const int DY[8] = { 0, 1, 1, 1, 0, -1, -1, -1 };

static int dir_of(int dx, int dy)
{
    int d;
    for (d = 0; d < 8; d++) if (DX[d] == dx && DY[d] == dy) return d;
    return 4;
}

/* Moore tracing of the outer border of the pixels with lab == L, from its first pixel in raster order;
   it stops when the start pixel is left the same way as at first */
static int trace(const int *lab, int w, int h, int L, int start, MvpPoint2D16s **out)
{
    int cap = 64, n = 0, px = start % w, py = start / w, back = 4, second = -1;
    long steps = 0, maxSteps = 4L * w * h + 16;
    MvpPoint2D16s *c = malloc(sizeof(MvpPoint2D16s) * cap);
    c[n].x = (short)px; c[n].y = (short)py; n++;
    while (steps++ < maxSteps) {
        int i, d = -1, qx, qy, pd;
        for (i = 1; i <= 8 && d < 0; i++) {
            int k = (back + i) % 8, x = px + DX[k], y = py + DY[k];
            if (x >= 0 && y >= 0 && x < w && y < h && lab[y * w + x] == L) d = k;
        }
        if (d < 0) break;                                          /* a single pixel */
        qx = px + DX[d]; qy = py + DY[d];
        if (py * w + px == start && qy * w + qx == second) break;
        if (second < 0) second = qy * w + qx;
        pd = (d + 7) % 8;
        back = dir_of(px + DX[pd] - qx, py + DY[pd] - qy);
        px = qx; py = qy;
        if (py * w + px == start) continue;
        if (n == cap) { cap *= 2; c = realloc(c, sizeof(MvpPoint2D16s) * cap); }
        c[n].x = (short)px; c[n].y = (short)py; n++;
    }
    *out = c;
    return n;
}

static void min_rect(const MvpPoint2D16s *c, int n, float *corners, double *area)
{
    double best = -1, ba = 0;
    double bmin[2] = {0}, bmax[2] = {0};
    int k, i;
    for (k = 0; k < 180; k++) {
        double a = k * M_PI / 180, ca = cos(a), sa = sin(a), lo[2] = {1e30, 1e30}, hi[2] = {-1e30, -1e30}, ar;
        for (i = 0; i < n; i++) {
            double u = c[i].x * ca + c[i].y * sa, v = -c[i].x * sa + c[i].y * ca;
            if (u < lo[0]) lo[0] = u;
            if (u > hi[0]) hi[0] = u;
            if (v < lo[1]) lo[1] = v;
            if (v > hi[1]) hi[1] = v;
        }
        lo[0] -= 0.5; lo[1] -= 0.5; hi[0] += 0.5; hi[1] += 0.5;   /* pixel centres -> pixel edges */
        ar = (hi[0] - lo[0]) * (hi[1] - lo[1]);
        if (best < 0 || ar < best) {
            best = ar; ba = a;
            bmin[0] = lo[0]; bmin[1] = lo[1]; bmax[0] = hi[0]; bmax[1] = hi[1];
        }
    }
    {
        double us[4] = { bmin[0], bmax[0], bmax[0], bmin[0] }, vs[4] = { bmin[1], bmin[1], bmax[1], bmax[1] };
        for (i = 0; i < 4; i++) {
            corners[2 * i] = (float)(us[i] * cos(ba) - vs[i] * sin(ba));
            corners[2 * i + 1] = (float)(us[i] * sin(ba) + vs[i] * cos(ba));
        }
    }
    *area = best;
}

static int cmp_sort, cmp_desc;
static int blob_cmp(const void *a, const void *b)
{
    const MvpBlobInfo *x = a, *y = b;
    double u = cmp_sort == 1 ? x->massX : cmp_sort == 2 ? x->massY : x->area;
    double v = cmp_sort == 1 ? y->massX : cmp_sort == 2 ? y->massY : y->area;
    int r = u < v ? -1 : u > v ? 1 : 0;
    return cmp_desc ? -r : r;
}

static int passes(const MvpBlobFilter *f, const MvpBlobInfo *b)
{
    if (f->maxArea > 0 && (b->area < f->minArea || b->area > f->maxArea)) return 0;
    if (f->maxCircularity > 0 && (b->circularity < f->minCircularity || b->circularity > f->maxCircularity)) return 0;
    if (f->maxRectangularity > 0 && (b->rectangularity < f->minRectangularity || b->rectangularity > f->maxRectangularity)) return 0;
    if (f->maxBoundWidth > 0 && (b->boundRect.width < f->minBoundWidth || b->boundRect.width > f->maxBoundWidth)) return 0;
    if (f->maxBoundHeight > 0 && (b->boundRect.height < f->minBoundHeight || b->boundRect.height > f->maxBoundHeight)) return 0;
    return 1;
}

int mvpBlobProcess(void *handle, MvpBlobProcessParam *param, MvpBlobProcessResult *result)
{
    Blob *b = blob_get(handle);
    MvpBlobConfigParam *cfg;
    float *g;
    unsigned char *use, *fg, *bg;
    int *lab, *hlab, *owner, w, h, i, nf, nh, nb = 0, thr, mode;
    MvpBlobInfo *out;
    if (!b || !param || !result) return ERR_INPUT_NULL_POINTER;
    blob_clear(b);
    result->nBlob = 0;
    result->pBlob = NULL;
    cfg = &b->cfg;
    g = lm_gray_plane(param->img, &w, &h);
    if (!g) return ERR_INPUT_NULL_POINTER;
    use = roi_mask(param->img, param->imgRoi, w, h);
    thr = cfg->thrType == THRESHOLD_AUTO ? otsu(g, use, w * h) : cfg->thrParam[0];
    fg = calloc((size_t)w * h, 1);
    bg = calloc((size_t)w * h, 1);
    for (i = 0; i < w * h; i++) {
        int on = cfg->polarity == POLAR_LIGHT_ON_DARK ? g[i] > thr
                 : cfg->thrType == THRESHOLD_AUTO ? g[i] <= thr : g[i] < thr;
        fg[i] = use[i] && on;
        bg[i] = use[i] && !on;
    }
    lab = malloc(sizeof(int) * (size_t)w * h);
    hlab = malloc(sizeof(int) * (size_t)w * h);
    nf = label(fg, lab, w, h, 8);
    nh = label(bg, hlab, w, h, 4);
    /* a background part is a hole when it touches neither the border nor a pixel outside the ROI;
       owner[k] is the blob around hole k (the one above its first pixel), 0 when not a hole */
    owner = calloc((size_t)nh + 1, sizeof(int));
    for (i = 0; i < w * h; i++) {
        int k = hlab[i], x = i % w, y = i / w;
        if (!k || owner[k] < 0) continue;
        if (x == 0 || y == 0 || x == w - 1 || y == h - 1 || !use[i - 1] || !use[i + 1] || !use[i - w] || !use[i + w])
            owner[k] = -1;
        else if (!owner[k])
            owner[k] = lab[i - w];
    }
    mode = cfg->blobDetectMode;
    /* statistics in one pass: labels 1..nf are blobs, nf+1..nf+nh holes; filled blobs take their holes */
    {
        int nl = nf + nh + 1;
        long *area = calloc(nl, sizeof(long));
        double *sx = calloc(nl, sizeof(double)), *sy = calloc(nl, sizeof(double));
        int *first = malloc(sizeof(int) * nl), *bx0 = malloc(sizeof(int) * nl), *by0 = malloc(sizeof(int) * nl);
        int *bx1 = malloc(sizeof(int) * nl), *by1 = malloc(sizeof(int) * nl);
        for (i = 0; i < nl; i++) { first[i] = -1; bx0[i] = w; by0[i] = h; bx1[i] = by1[i] = -1; }
        for (i = 0; i < w * h; i++) {
            int ks[2], nk = 0, j, x = i % w, y = i / w;
            if (lab[i]) ks[nk++] = lab[i];
            if (hlab[i] && owner[hlab[i]] > 0) {
                ks[nk++] = nf + hlab[i];
                if (mode == DETECT_FILL) ks[nk++] = owner[hlab[i]];
            }
            for (j = 0; j < nk; j++) {
                int k = ks[j];
                if (first[k] < 0) first[k] = i;
                area[k]++; sx[k] += x; sy[k] += y;
                if (x < bx0[k]) bx0[k] = x;
                if (x > bx1[k]) bx1[k] = x;
                if (y < by0[k]) by0[k] = y;
                if (y > by1[k]) by1[k] = y;
            }
        }
        out = calloc((size_t)nl, sizeof(MvpBlobInfo));
        for (i = 1; i < nl; i++) {
            int isHole = i > nf, L = isHole ? i - nf : i, j;
            double rarea;
            MvpBlobInfo *o = &out[nb];
            if (isHole && (owner[L] <= 0 || mode == DETECT_BLOB || mode == DETECT_FILL)) continue;
            if (!isHole && mode == DETECT_HOLE) continue;
            o->ishole = isHole;
            o->area = (int)area[i];
            o->massX = (float)(sx[i] / area[i]);
            o->massY = (float)(sy[i] / area[i]);
            o->boundRect.x = bx0[i]; o->boundRect.y = by0[i];
            o->boundRect.width = bx1[i] - bx0[i] + 1; o->boundRect.height = by1[i] - by0[i] + 1;
            o->contourSize = trace(isHole ? hlab : lab, w, h, L, first[i], &o->contour);
            for (j = 0; j < o->contourSize; j++) {
                const MvpPoint2D16s *p = &o->contour[j], *q = &o->contour[(j + 1) % o->contourSize];
                o->perimeter += (float)hypot(q->x - p->x, q->y - p->y);
            }
            o->circularity = o->perimeter > 0 ? (float)fmin(1.0, 4 * M_PI * o->area / ((double)o->perimeter * o->perimeter)) : 1;
            min_rect(o->contour, o->contourSize, o->minRect, &rarea);
            o->rectangularity = rarea > 0 ? (float)fmin(1.0, o->area / rarea) : 1;
            if (!passes(&cfg->blobFilter, o)) { free(o->contour); memset(o, 0, sizeof(*o)); continue; }
            nb++;
        }
        free(area); free(sx); free(sy); free(first); free(bx0); free(by0); free(bx1); free(by1);
    }
    cmp_sort = cfg->sortType;
    cmp_desc = cfg->sortOrder == 0;
    qsort(out, nb, sizeof(MvpBlobInfo), blob_cmp);
    if (cfg->blobDetectNum > 0 && nb > cfg->blobDetectNum) {
        for (i = cfg->blobDetectNum; i < nb; i++) free(out[i].contour);
        nb = cfg->blobDetectNum;
    }
    for (i = 0; i < nb; i++) out[i].blobID = i;
    b->blobs = out;
    b->n = nb;
    result->nBlob = nb;
    result->pBlob = out;
    free(g); free(use); free(fg); free(bg); free(lab); free(hlab); free(owner);
    return MVP_OK;
}
