/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the metrology model (MetrologyApi).
   The model keeps its objects (lines from begin to end point, circles by centre and radius) with their
   parameters, and after mvpApplyMetrologyModel their measures and fits. Apply lays calipers across each
   object's border (NUM_MEASURES of them, or one every 10 pixels; each 2*MEASURE_LENGTH_1 long across the
   border and 2*MEASURE_LENGTH_2 wide along it; circles are scanned outwards, lines along the normal
   (-dy, dx) of their direction), takes in each caliper the strongest edge of at least MEASURE_THRESHOLD
   with the asked transition (MVP_METROLOGY_POSITIVE: light to dark, NEGATIVE: dark to light, ALL: both)
   and fits a line or circle by least squares (NUM_IGNORE worst points dropped). A fit needs 2 (line) or
   3 (circle) edges and a score (edges found / calipers) of at least MIN_SCORE (default 0.7).
   Arrays handed to the C# stay owned by the model until the next call of the same kind or the clear.
   Parameter codes follow EMvpMetrologyConfigParam, result codes EMvpMetrologyGenParamValue. Success is 0. */
#include "core.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define ERR_INPUT_NULL_POINTER (-1111)
#define ERR_INPUT_CONTROL_VALUE (-1107)
#define MAGIC_MET 0x4d455431u

enum { P_NUM_MEASURES, P_TRANSITION, P_MIN_SCORE, P_OBJECT_PARAMS, P_LENGTH_1, P_LENGTH_2, P_GAUSS_SIZE,
       P_OBJECT_TYPE, P_THRESHOLD, P_NUM_IGNORE };
enum { R_ALL, R_ROW_BEGIN, R_COLUMN_BEGIN, R_ROW_END, R_COLUMN_END, R_ROW, R_COLUMN, R_RADIUS,
       R_FIT_ROW, R_FIT_COLUMN, R_FIT_AMPLITUDE, R_SCORE, R_RMS };
enum { T_POSITIVE = 1, T_NEGATIVE = 2, T_ALL = 3 };

typedef struct { double pos, x, y, amp; } LmEdge;
int lm_profile_edges(const float *g, int w, int h, double x0, double y0, double ux, double uy, double len,
                     double halfWidth, int halfSize, double thresh, LmEdge **out);
float *lm_gray_plane(const MvpImageStruct *s, int *w, int *h);
int lm_fit_line(const double *x, const double *y, int n, double *px, double *py, double *dx, double *dy, double *rms);
int lm_fit_circle(const double *x, const double *y, int n, double *cx, double *cy, double *r, double *rms);

typedef struct {
    int isCircle;
    double shape[4];                        /* line: row1, col1, row2, col2; circle: row, col, radius */
    double len1, len2, thresh, minScore;
    int halfSize, numMeasures, transition, numIgnore;
    /* after apply */
    int ncal;
    double *cal;                            /* per caliper: centre x, y and scan direction ux, uy */
    int npts;
    double *px, *py, *amp;                  /* edge points (x = column, y = row) */
    int ok;
    double fit[4], score, rms;              /* line: row1, col1, row2, col2; circle: row, col, radius */
} Obj;

typedef struct {
    unsigned magic;
    int width, height;
    int n, cap;
    Obj *obj;
    int nidx;
    int **idx;                              /* index arrays handed out by the add calls */
    float *vals, *rows, *cols;              /* the last value / measure outputs */
} Model;

static Model *model_get(void *h)
{
    Model *m = h;
    return h && handle_live(h) && m->magic == MAGIC_MET ? m : NULL;
}

static void obj_clear_result(Obj *o)
{
    free(o->cal); free(o->px); free(o->py); free(o->amp);
    o->cal = o->px = o->py = o->amp = NULL;
    o->ncal = o->npts = o->ok = 0;
}

int mvpCreateMetrologyModel(void **handle)
{
    Model *m;
    if (!handle) return ERR_INPUT_NULL_POINTER;
    m = calloc(1, sizeof(Model));
    m->magic = MAGIC_MET;
    handle_add(m);
    *handle = m;
    return MVP_OK;
}

int mvpClearMetrologyModel(void **handle)
{
    Model *m;
    int i;
    if (!handle) return MVP_OK;
    m = model_get(*handle);
    if (m) {
        handle_remove(m);
        for (i = 0; i < m->n; i++) obj_clear_result(&m->obj[i]);
        for (i = 0; i < m->nidx; i++) free(m->idx[i]);
        free(m->idx); free(m->obj); free(m->vals); free(m->rows); free(m->cols);
        m->magic = 0;
        free(m);
    }
    *handle = NULL;
    return MVP_OK;
}

int mvpSetMetrologyModelImageSize(void *handle, int width, int height)
{
    Model *m = model_get(handle);
    if (!m) return ERR_INPUT_NULL_POINTER;
    m->width = width;
    m->height = height;
    return MVP_OK;
}

static void set_param(Obj *o, int name, double v)
{
    switch (name) {
    case P_NUM_MEASURES: o->numMeasures = (int)v; break;
    case P_TRANSITION: o->transition = (int)v; break;
    case P_MIN_SCORE: o->minScore = v; break;
    case P_LENGTH_1: o->len1 = v; break;
    case P_LENGTH_2: o->len2 = v; break;
    case P_GAUSS_SIZE: o->halfSize = (int)v; break;
    case P_THRESHOLD: o->thresh = v; break;
    case P_NUM_IGNORE: o->numIgnore = (int)v; break;
    }
}

/* calipers an apply would lay on the object */
static int caliper_count(const Obj *o)
{
    double len = o->isCircle ? 2 * M_PI * o->shape[2] : hypot(o->shape[3] - o->shape[1], o->shape[2] - o->shape[0]);
    int n = (int)floor(len / 10 + 0.5);
    if (o->numMeasures > 0) return o->numMeasures;
    return n < (o->isCircle ? 3 : 2) ? (o->isCircle ? 3 : 2) : n;
}

static int add_objects(Model *m, int isCircle, const float *a, const float *b, const float *c, const float *d, int num,
                       float len1, float len2, int halfSize, float thresh, const int *names, const float *values,
                       int nparam, int **index)
{
    int i, j, *idx;
    if (!m || !index) return ERR_INPUT_NULL_POINTER;
    if (num < 0 || (num > 0 && (!a || !b || !c || (!isCircle && !d)))) return ERR_INPUT_CONTROL_VALUE;
    if (m->n + num > m->cap) {
        m->cap = (m->n + num) * 2;
        m->obj = realloc(m->obj, sizeof(Obj) * m->cap);
    }
    idx = malloc(sizeof(int) * (num ? num : 1));
    m->idx = realloc(m->idx, sizeof(int *) * (m->nidx + 1));
    m->idx[m->nidx++] = idx;
    for (i = 0; i < num; i++) {
        Obj *o = &m->obj[m->n];
        memset(o, 0, sizeof(*o));
        o->isCircle = isCircle;
        o->shape[0] = a[i]; o->shape[1] = b[i]; o->shape[2] = c[i]; o->shape[3] = isCircle ? 0 : d[i];
        o->len1 = len1; o->len2 = len2; o->halfSize = halfSize; o->thresh = thresh;
        o->transition = T_ALL; o->minScore = 0.7;
        for (j = 0; j < nparam && names && values; j++) set_param(o, names[j], values[j]);
        idx[i] = m->n++;
    }
    *index = idx;
    return MVP_OK;
}

int mvpAddMetrologyObjectLineMeasure(void *handle, float *rowBegin, float *columnBegin, float *rowEnd, float *columnEnd,
                                     int lineObjNum, float measureLength1, float measureLength2, int filterHalfSize,
                                     float measureThreshold, int *genParamName, float *genParamValue, int paramNum,
                                     int **index)
{
    return add_objects(model_get(handle), 0, rowBegin, columnBegin, rowEnd, columnEnd, lineObjNum, measureLength1,
                       measureLength2, filterHalfSize, measureThreshold, genParamName, genParamValue, paramNum, index);
}

int mvpAddMetrologyObjectCircleMeasure(void *handle, float *row, float *column, float *radius, int circleObjNum,
                                       float measureLength1, float measureLength2, int filterHalfSize,
                                       float measureThreshold, int *genParamName, float *genParamValue, int paramNum,
                                       int **index)
{
    return add_objects(model_get(handle), 1, row, column, radius, NULL, circleObjNum, measureLength1,
                       measureLength2, filterHalfSize, measureThreshold, genParamName, genParamValue, paramNum, index);
}

static Obj *obj_at(Model *m, int i) { return i >= 0 && i < m->n ? &m->obj[i] : NULL; }

int mvpSetMetrologyObjectParam(void *handle, int *index, int indexNum, int *genParamName, int inParamNum,
                               float *genParamValue)
{
    Model *m = model_get(handle);
    int i, j;
    if (!m || !index || !genParamName || !genParamValue) return ERR_INPUT_NULL_POINTER;
    for (i = 0; i < indexNum; i++)
        if (!obj_at(m, index[i])) return ERR_INPUT_CONTROL_VALUE;
    for (i = 0; i < indexNum; i++)
        for (j = 0; j < inParamNum; j++) set_param(obj_at(m, index[i]), genParamName[j], genParamValue[j]);
    return MVP_OK;
}

/* growable float output owned by the model */
typedef struct { float *v; int n, cap; } Out;
static void out_push(Out *o, double v)
{
    if (o->n == o->cap) { o->cap = o->cap ? o->cap * 2 : 16; o->v = realloc(o->v, sizeof(float) * o->cap); }
    o->v[o->n++] = (float)v;
}

int mvpGetMetrologyObjectParam(void *handle, int *index, int indexNum, int *genParamName, int inParamNum,
                               float **genParamValue, int *outParamNum)
{
    Model *m = model_get(handle);
    Out out = { 0 };
    int i, j, k;
    if (!m || !index || !genParamName || !genParamValue || !outParamNum) return ERR_INPUT_NULL_POINTER;
    for (i = 0; i < indexNum; i++) {
        Obj *o = obj_at(m, index[i]);
        if (!o) { free(out.v); return ERR_INPUT_CONTROL_VALUE; }
        for (j = 0; j < inParamNum; j++)
            switch (genParamName[j]) {
            case P_NUM_MEASURES: out_push(&out, caliper_count(o)); break;
            case P_TRANSITION: out_push(&out, o->transition); break;
            case P_MIN_SCORE: out_push(&out, o->minScore); break;
            case P_OBJECT_PARAMS: for (k = 0; k < (o->isCircle ? 3 : 4); k++) out_push(&out, o->shape[k]); break;
            case P_LENGTH_1: out_push(&out, o->len1); break;
            case P_LENGTH_2: out_push(&out, o->len2); break;
            case P_GAUSS_SIZE: out_push(&out, o->halfSize); break;
            case P_OBJECT_TYPE: out_push(&out, o->isCircle); break;
            case P_THRESHOLD: out_push(&out, o->thresh); break;
            case P_NUM_IGNORE: out_push(&out, o->numIgnore); break;
            default: free(out.v); return ERR_INPUT_CONTROL_VALUE;
            }
    }
    free(m->vals);
    m->vals = out.v;
    *genParamValue = out.v;
    *outParamNum = out.n;
    return MVP_OK;
}

/* drops the numIgnore points farthest from the fit and fits again */
static void measure_object(Obj *o, const float *g, int w, int h)
{
    int n = caliper_count(o), k, used;
    double *res;
    obj_clear_result(o);
    o->ncal = n;
    o->cal = malloc(sizeof(double) * 4 * n);
    o->px = malloc(sizeof(double) * n);
    o->py = malloc(sizeof(double) * n);
    o->amp = malloc(sizeof(double) * n);
    for (k = 0; k < n; k++) {
        double cx, cy, ux, uy, best = 0;
        LmEdge *e;
        int ne, i, pick = -1;
        if (o->isCircle) {
            double t = 2 * M_PI * k / n;
            ux = cos(t); uy = sin(t);
            cx = o->shape[1] + o->shape[2] * ux;
            cy = o->shape[0] + o->shape[2] * uy;
        } else {
            double l = hypot(o->shape[3] - o->shape[1], o->shape[2] - o->shape[0]), dx, dy, t = (k + 0.5) / n;
            dx = l > 0 ? (o->shape[3] - o->shape[1]) / l : 1;
            dy = l > 0 ? (o->shape[2] - o->shape[0]) / l : 0;
            cx = o->shape[1] + t * (o->shape[3] - o->shape[1]);
            cy = o->shape[0] + t * (o->shape[2] - o->shape[0]);
            ux = -dy; uy = dx;
        }
        o->cal[4 * k] = cx; o->cal[4 * k + 1] = cy; o->cal[4 * k + 2] = ux; o->cal[4 * k + 3] = uy;
        if (!g) continue;
        ne = lm_profile_edges(g, w, h, cx - ux * o->len1, cy - uy * o->len1, ux, uy, 2 * o->len1, o->len2,
                              o->halfSize, o->thresh, &e);
        for (i = 0; i < ne; i++) {
            if ((o->transition == T_POSITIVE && e[i].amp >= 0) || (o->transition == T_NEGATIVE && e[i].amp <= 0)) continue;
            if (fabs(e[i].amp) > best) { best = fabs(e[i].amp); pick = i; }
        }
        if (pick >= 0) {
            o->px[o->npts] = e[pick].x;
            o->py[o->npts] = e[pick].y;
            o->amp[o->npts] = e[pick].amp;
            o->npts++;
        }
        free(e);
    }
    o->score = n > 0 ? (double)o->npts / n : 0;
    if (o->npts < (o->isCircle ? 3 : 2) || o->score < o->minScore) return;
    used = o->npts;
    res = malloc(sizeof(double) * (used ? used : 1));
    for (k = 0; k < 2; k++) {                                /* fit; with numIgnore, drop the worst and fit again */
        int i;
        if (o->isCircle) {
            double cx, cy, r;
            if (lm_fit_circle(o->px, o->py, used, &cx, &cy, &r, &o->rms) != MVP_OK) { free(res); return; }
            o->fit[0] = cy; o->fit[1] = cx; o->fit[2] = r; o->fit[3] = 0;
            for (i = 0; i < used; i++) res[i] = fabs(hypot(o->px[i] - cx, o->py[i] - cy) - r);
        } else {
            double px, py, dx, dy, t1, t2;
            if (lm_fit_line(o->px, o->py, used, &px, &py, &dx, &dy, &o->rms) != MVP_OK) { free(res); return; }
            /* the ends: the object's own ends projected onto the fitted line */
            t1 = (o->shape[1] - px) * dx + (o->shape[0] - py) * dy;
            t2 = (o->shape[3] - px) * dx + (o->shape[2] - py) * dy;
            o->fit[0] = py + t1 * dy; o->fit[1] = px + t1 * dx; o->fit[2] = py + t2 * dy; o->fit[3] = px + t2 * dx;
            for (i = 0; i < used; i++) res[i] = fabs(-(o->px[i] - px) * dy + (o->py[i] - py) * dx);
        }
        if (k == 1 || o->numIgnore <= 0 || used - o->numIgnore < (o->isCircle ? 3 : 2)) break;
        {   /* move the numIgnore largest residuals to the end */
            int a, b;
            for (a = 0; a < o->numIgnore; a++) {
                int worst = 0;
                for (b = 1; b < used - a; b++) if (res[b] > res[worst]) worst = b;
                b = used - a - 1;
                { double t;
                  t = o->px[worst]; o->px[worst] = o->px[b]; o->px[b] = t;
                  t = o->py[worst]; o->py[worst] = o->py[b]; o->py[b] = t;
                  t = o->amp[worst]; o->amp[worst] = o->amp[b]; o->amp[b] = t;
                  t = res[worst]; res[worst] = res[b]; res[b] = t; }
            }
            used -= o->numIgnore;
        }
    }
    free(res);
    o->npts = used;
    o->ok = 1;
}

int mvpApplyMetrologyModel(MvpImageStruct *image, void *handle)
{
    Model *m = model_get(handle);
    float *g;
    int w, h, i;
    if (!m || !image) return ERR_INPUT_NULL_POINTER;
    g = lm_gray_plane(image, &w, &h);
    if (!g) return ERR_INPUT_NULL_POINTER;
    for (i = 0; i < m->n; i++) measure_object(&m->obj[i], g, w, h);
    free(g);
    return MVP_OK;
}

/* names and values go in pairs; the values named MVP_METROLOGY_RESULT_TYPE (0), and any beyond the
   names, say which results to give */
int mvpGetMetrologyObjectResult(void *handle, int *index, int indexNum, int *genParamName, int inParamNum1,
                                int *genParamValue, int inParamNum2, float **parameter, int *outParamNum)
{
    Model *m = model_get(handle);
    Out out = { 0 };
    int i, j, k;
    if (!m || !index || !genParamValue || !parameter || !outParamNum) return ERR_INPUT_NULL_POINTER;
    for (i = 0; i < indexNum; i++) {
        Obj *o = obj_at(m, index[i]);
        if (!o) { free(out.v); return ERR_INPUT_CONTROL_VALUE; }
        if (!o->ok) continue;
        for (j = 0; j < inParamNum2; j++) {
            if (j < inParamNum1 && genParamName && genParamName[j] != 0) continue;
            switch (genParamValue[j]) {
            case R_ALL: for (k = 0; k < (o->isCircle ? 3 : 4); k++) out_push(&out, o->fit[k]); break;
            case R_ROW_BEGIN: case R_COLUMN_BEGIN: case R_ROW_END: case R_COLUMN_END:
                if (!o->isCircle) out_push(&out, o->fit[genParamValue[j] - R_ROW_BEGIN]);
                break;
            case R_ROW: out_push(&out, o->isCircle ? o->fit[0] : (o->fit[0] + o->fit[2]) / 2); break;
            case R_COLUMN: out_push(&out, o->isCircle ? o->fit[1] : (o->fit[1] + o->fit[3]) / 2); break;
            case R_RADIUS: if (o->isCircle) out_push(&out, o->fit[2]); break;
            case R_FIT_ROW: for (k = 0; k < o->npts; k++) out_push(&out, o->py[k]); break;
            case R_FIT_COLUMN: for (k = 0; k < o->npts; k++) out_push(&out, o->px[k]); break;
            case R_FIT_AMPLITUDE: for (k = 0; k < o->npts; k++) out_push(&out, o->amp[k]); break;
            case R_SCORE: out_push(&out, o->score); break;
            case R_RMS: out_push(&out, o->rms); break;
            default: free(out.v); return ERR_INPUT_CONTROL_VALUE;
            }
        }
    }
    free(m->vals);
    m->vals = out.v;
    *parameter = out.v;
    *outParamNum = out.n;
    return MVP_OK;
}

/* the edge points of the objects (with the asked transition) and, as contours, their calipers */
int mvpGetMetrologyObjectMeasures(MvpContourStruct *contour, void *handle, int *index, int indexNum, int transition,
                                  float **row, float **column, int *length)
{
    Model *m = model_get(handle);
    Out rows = { 0 }, cols = { 0 };
    ContourSet *s;
    int i, k, c;
    if (!m || !contour || !index || !row || !column || !length) return ERR_INPUT_NULL_POINTER;
    for (i = 0; i < indexNum; i++)
        if (!obj_at(m, index[i])) return ERR_INPUT_CONTROL_VALUE;
    s = cs_new();
    for (i = 0; i < indexNum; i++) {
        Obj *o = obj_at(m, index[i]);
        for (k = 0; k < o->npts; k++) {
            if ((transition == T_POSITIVE && o->amp[k] >= 0) || (transition == T_NEGATIVE && o->amp[k] <= 0)) continue;
            out_push(&rows, o->py[k]);
            out_push(&cols, o->px[k]);
        }
        for (k = 0; k < o->ncal; k++) {
            const double *q = &o->cal[4 * k];
            static const int su[5] = { -1, 1, 1, -1, -1 }, sv[5] = { -1, -1, 1, 1, -1 };
            Contour *ct = cs_add(s, 5);
            for (c = 0; c < 5; c++) {
                double x = q[0] + su[c] * o->len1 * q[2] - sv[c] * o->len2 * q[3];
                double y = q[1] + su[c] * o->len1 * q[3] + sv[c] * o->len2 * q[2];
                ct->row[c] = (float)y;
                ct->col[c] = (float)x;
            }
            ct->closed = 1;
        }
    }
    cs_set(contour, s);
    free(m->rows); free(m->cols);
    m->rows = rows.v; m->cols = cols.v;
    *row = rows.v;
    *column = cols.v;
    *length = rows.n;
    return MVP_OK;
}

/* the fitted shapes as contours: circles with a point every `resolution` pixels, lines by their ends */
int mvpGetMetrologyObjectResultContour(MvpContourStruct *contour, void *handle, int *index, int indexNum,
                                       float resolution)
{
    Model *m = model_get(handle);
    ContourSet *s;
    int i, k;
    if (!m || !contour || !index) return ERR_INPUT_NULL_POINTER;
    for (i = 0; i < indexNum; i++)
        if (!obj_at(m, index[i])) return ERR_INPUT_CONTROL_VALUE;
    if (resolution <= 0) resolution = 1;
    s = cs_new();
    for (i = 0; i < indexNum; i++) {
        Obj *o = obj_at(m, index[i]);
        Contour *ct;
        if (!o->ok) continue;
        if (o->isCircle) {
            int n = (int)ceil(2 * M_PI * o->fit[2] / resolution);
            if (n < 8) n = 8;
            ct = cs_add(s, n + 1);
            for (k = 0; k <= n; k++) {
                ct->row[k] = (float)(o->fit[0] + o->fit[2] * sin(2 * M_PI * k / n));
                ct->col[k] = (float)(o->fit[1] + o->fit[2] * cos(2 * M_PI * k / n));
            }
            ct->closed = 1;
        } else {
            ct = cs_add(s, 2);
            ct->row[0] = (float)o->fit[0]; ct->col[0] = (float)o->fit[1];
            ct->row[1] = (float)o->fit[2]; ct->col[1] = (float)o->fit[3];
        }
    }
    cs_set(contour, s);
    return MVP_OK;
}
