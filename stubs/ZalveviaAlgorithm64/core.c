/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the shared plumbing declared in core.h.
   Handle registry, regions as runs, images behind `meta`, contour sets, output arrays, system state. */
#include "core.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <pthread.h>

#define MAGIC_IMG 0x494d4731u
#define MAGIC_RS  0x52454731u
#define MAGIC_CS  0x434f4e31u

/* ---- handle registry: open-addressing hash set of live pointers (the C# finalizer thread also releases) ---- */
static pthread_mutex_t reg_lock = PTHREAD_MUTEX_INITIALIZER;
static void **hs_tab;
static size_t hs_cap, hs_n;
#define HS_TOMB ((void *)1)

static size_t hs_hash(const void *p) { size_t x = (size_t)p; x ^= x >> 33; x *= 0xff51afd7ed558ccdULL; x ^= x >> 33; return x; }

static void hs_grow(void)
{
    size_t oc = hs_cap, i, live = 0;
    void **ot = hs_tab;
    for (i = 0; i < oc; i++)
        if (ot[i] && ot[i] != HS_TOMB) live++;
    hs_cap = 1024;
    while (hs_cap < live * 4) hs_cap *= 2;
    hs_tab = calloc(hs_cap, sizeof(void *));
    hs_n = 0;
    for (i = 0; i < oc; i++)
        if (ot[i] && ot[i] != HS_TOMB) {
            size_t j = hs_hash(ot[i]) & (hs_cap - 1);
            while (hs_tab[j]) j = (j + 1) & (hs_cap - 1);
            hs_tab[j] = ot[i];
            hs_n++;
        }
    free(ot);
}

static long hs_find(const void *h)
{
    size_t j;
    if (!hs_cap) return -1;
    j = hs_hash(h) & (hs_cap - 1);
    while (hs_tab[j]) {
        if (hs_tab[j] == h) return (long)j;
        j = (j + 1) & (hs_cap - 1);
    }
    return -1;
}

void handle_add(void *h)
{
    size_t j;
    if (!h) return;
    pthread_mutex_lock(&reg_lock);
    if (hs_find(h) < 0) {
        if ((hs_n + 1) * 2 > hs_cap) hs_grow();
        j = hs_hash(h) & (hs_cap - 1);
        while (hs_tab[j] && hs_tab[j] != HS_TOMB) j = (j + 1) & (hs_cap - 1);
        hs_tab[j] = h;
        hs_n++;
    }
    pthread_mutex_unlock(&reg_lock);
}

int handle_live(const void *h)
{
    int r;
    if (!h || h == HS_TOMB) return 0;
    pthread_mutex_lock(&reg_lock);
    r = hs_find(h) >= 0;
    pthread_mutex_unlock(&reg_lock);
    return r;
}

void handle_remove(void *h)
{
    long j;
    if (!h) return;
    pthread_mutex_lock(&reg_lock);
    j = hs_find(h);
    if (j >= 0) hs_tab[j] = HS_TOMB;   /* tombstones count in hs_n until the next grow */
    pthread_mutex_unlock(&reg_lock);
}

/* removes h and tells whether it was live, atomically, so two releases can't both free */
static int handle_take(void *h)
{
    long j;
    int r = 0;
    if (!h) return 0;
    pthread_mutex_lock(&reg_lock);
    j = hs_find(h);
    if (j >= 0) { hs_tab[j] = HS_TOMB; r = 1; }
    pthread_mutex_unlock(&reg_lock);
    return r;
}

/* Freed handle shells wait here before their memory goes back to malloc, so that a stale pointer
   still held by the C# (a struct copied before a release) does not soon name a new live object. */
#define QUAR_N 65536
static void *quar[QUAR_N];
static size_t quar_pos;

static void shell_free(void *p)
{
    void *old;
    pthread_mutex_lock(&reg_lock);
    old = quar[quar_pos];
    quar[quar_pos] = p;
    quar_pos = (quar_pos + 1) % QUAR_N;
    pthread_mutex_unlock(&reg_lock);
    free(old);
}

/* ---- regions ---- */
void reg_add_run(Region *r, int row, int c1, int c2)
{
    if (c2 < c1) return;
    if (r->n == r->cap) {
        r->cap = r->cap ? r->cap * 2 : 16;
        r->runs = realloc(r->runs, (size_t)r->cap * sizeof(Run));
    }
    r->runs[r->n].row = (short)row;
    r->runs[r->n].c1 = (short)c1;
    r->runs[r->n].c2 = (short)c2;
    r->n++;
}

static int run_cmp(const void *a, const void *b)
{
    const Run *x = a, *y = b;
    if (x->row != y->row) return x->row < y->row ? -1 : 1;
    if (x->c1 != y->c1) return x->c1 < y->c1 ? -1 : 1;
    return (x->c2 > y->c2) - (x->c2 < y->c2);
}

void reg_normalize(Region *r)
{
    int i, k = 0;
    if (r->n < 1) return;
    qsort(r->runs, (size_t)r->n, sizeof(Run), run_cmp);
    for (i = 1; i < r->n; i++) {
        Run *p = &r->runs[k], *q = &r->runs[i];
        if (q->row == p->row && q->c1 <= p->c2 + 1) {
            if (q->c2 > p->c2) p->c2 = q->c2;
        } else
            r->runs[++k] = *q;
    }
    r->n = k + 1;
}

void reg_clear(Region *r)
{
    free(r->runs);
    r->runs = NULL;
    r->n = r->cap = 0;
}

void reg_copy(Region *dst, const Region *src)
{
    if (dst == src) return;
    reg_clear(dst);
    if (src->n > 0) {
        dst->runs = malloc((size_t)src->n * sizeof(Run));
        memcpy(dst->runs, src->runs, (size_t)src->n * sizeof(Run));
        dst->n = dst->cap = src->n;
    }
}

long reg_area(const Region *r)
{
    long a = 0;
    int i;
    for (i = 0; i < r->n; i++) a += r->runs[i].c2 - r->runs[i].c1 + 1;
    return a;
}

void reg_center(const Region *r, double *row, double *col)
{
    double sr = 0, sc = 0, a = 0;
    int i;
    for (i = 0; i < r->n; i++) {
        double len = r->runs[i].c2 - r->runs[i].c1 + 1;
        a += len;
        sr += len * r->runs[i].row;
        sc += len * (r->runs[i].c1 + r->runs[i].c2) / 2.0;
    }
    *row = a > 0 ? sr / a : 0;
    *col = a > 0 ? sc / a : 0;
}

void reg_from_mask(Region *r, const unsigned char *mask, int w, int h)
{
    int y, x;
    r->n = 0;
    for (y = 0; y < h; y++) {
        const unsigned char *m = mask + (size_t)y * w;
        for (x = 0; x < w;) {
            int s;
            if (!m[x]) { x++; continue; }
            s = x;
            while (x < w && m[x]) x++;
            reg_add_run(r, y, s, x - 1);
        }
    }
}

unsigned char *reg_to_mask(const Region *r, int w, int h)
{
    unsigned char *m = calloc((size_t)(w > 0 ? w : 1) * (h > 0 ? h : 1), 1);
    int i;
    for (i = 0; i < r->n; i++) {
        int y = r->runs[i].row, a = r->runs[i].c1, b = r->runs[i].c2;
        if (y < 0 || y >= h) continue;
        if (a < 0) a = 0;
        if (b >= w) b = w - 1;
        if (a <= b) memset(m + (size_t)y * w + a, 1, (size_t)(b - a + 1));
    }
    return m;
}

static int rs_alive;   /* region sets created and not yet destroyed */

RegionSet *rs_new(void)
{
    RegionSet *s = calloc(1, sizeof(RegionSet));
    s->magic = MAGIC_RS;
    handle_add(s);
    __atomic_add_fetch(&rs_alive, 1, __ATOMIC_RELAXED);
    return s;
}

int rs_count(void)
{
    return __atomic_load_n(&rs_alive, __ATOMIC_RELAXED);
}

static void rs_destroy(RegionSet *s)
{
    int i;
    for (i = 0; i < s->n; i++) reg_clear(&s->r[i]);
    free(s->r);
    s->magic = 0;
    __atomic_sub_fetch(&rs_alive, 1, __ATOMIC_RELAXED);
    shell_free(s);
}

void rs_free(RegionSet *s)
{
    if (s && handle_take(s)) rs_destroy(s);
}

Region *rs_add(RegionSet *s)
{
    if (s->n == s->cap) {
        s->cap = s->cap ? s->cap * 2 : 4;
        s->r = realloc(s->r, (size_t)s->cap * sizeof(Region));
    }
    memset(&s->r[s->n], 0, sizeof(Region));
    return &s->r[s->n++];
}

RegionSet *rs_get(const MvpRegionStruct *rs)
{
    RegionSet *s;
    if (!rs || !handle_live(rs->pRegions)) return NULL;
    s = rs->pRegions;
    return s->magic == MAGIC_RS ? s : NULL;
}

void rs_set(MvpRegionStruct *rs, RegionSet *s)
{
    RegionSet *old = rs_get(rs);
    if (old && old != s) rs_free(old);
    rs->pRegions = s;
    rs->nRegions = s ? s->n : 0;
}

RegionSet *rs_copy(const RegionSet *s)
{
    RegionSet *d = rs_new();
    int i;
    if (s)
        for (i = 0; i < s->n; i++) reg_copy(rs_add(d), &s->r[i]);
    return d;
}

/* ---- images ---- */
int dt_size(int dataType)
{
    switch (dataType) {
    case DT_U8: case DT_S8: return 1;
    case DT_S16: case DT_U16: return 2;
    case DT_S32: case DT_U32: case DT_F32: return 4;
    case DT_F64: return 8;
    default: return 1;
    }
}

ImgMeta *img_new(int width, int height, int dataType, int channel, int pixelFormat)
{
    ImgMeta *m = calloc(1, sizeof(ImgMeta));
    size_t n;
    if (width < 0) width = 0;
    if (height < 0) height = 0;
    if (channel < 0) channel = 0;
    m->magic = MAGIC_IMG;
    m->width = width;
    m->height = height;
    m->channel = channel;
    m->dataType = dataType;
    m->pixelFormat = pixelFormat;
    m->colorSpace = CS_BGR;
    m->fullDomain = 1;
    n = (size_t)width * height * channel * dt_size(dataType);
    m->data = calloc(n ? n : 1, 1);
    handle_add(m);
    return m;
}

static void img_destroy(ImgMeta *m)
{
    reg_clear(&m->domain);
    free(m->data);
    m->magic = 0;
    shell_free(m);
}

void img_free(ImgMeta *m)
{
    if (m && handle_take(m)) img_destroy(m);
}

ImgMeta *img_get(const MvpImageStruct *s)
{
    ImgMeta *m;
    if (!s || !handle_live(s->meta)) return NULL;
    m = s->meta;
    return m->magic == MAGIC_IMG ? m : NULL;
}

void img_set(MvpImageStruct *s, ImgMeta *m)
{
    ImgMeta *old = img_get(s);
    if (old && old != m) img_free(old);
    s->meta = m;
    if (m) {
        s->channel = m->channel;
        s->dataType = m->dataType;
        s->width = m->width;
        s->height = m->height;
        s->imageData = (size_t)m->width * m->height * m->channel != 0 ? m->data : NULL;   /* NULL marks an empty image */
    } else {
        s->channel = s->dataType = s->width = s->height = 0;
        s->imageData = NULL;
    }
}

ImgMeta *img_copy(const ImgMeta *m)
{
    ImgMeta *d = img_new(m->width, m->height, m->dataType, m->channel, m->pixelFormat);
    memcpy(d->data, m->data, (size_t)m->width * m->height * m->channel * dt_size(m->dataType));
    d->colorSpace = m->colorSpace;
    d->fullDomain = m->fullDomain;
    reg_copy(&d->domain, &m->domain);
    return d;
}

static size_t img_index(const ImgMeta *m, int row, int col, int ch)
{
    if (m->pixelFormat == PF_PLANAR)
        return (size_t)ch * m->width * m->height + (size_t)row * m->width + col;
    return ((size_t)row * m->width + col) * m->channel + ch;
}

double img_px(const ImgMeta *m, int row, int col, int ch)
{
    size_t i;
    if (row < 0 || col < 0 || row >= m->height || col >= m->width || ch < 0 || ch >= m->channel) return 0;
    i = img_index(m, row, col, ch);
    switch (m->dataType) {
    case DT_U8: return ((unsigned char *)m->data)[i];
    case DT_S8: return ((signed char *)m->data)[i];
    case DT_S16: return ((short *)m->data)[i];
    case DT_U16: return ((unsigned short *)m->data)[i];
    case DT_S32: return ((int *)m->data)[i];
    case DT_U32: return ((unsigned int *)m->data)[i];
    case DT_F32: return ((float *)m->data)[i];
    case DT_F64: return ((double *)m->data)[i];
    }
    return 0;
}

static double clampr(double v, double lo, double hi)
{
    if (v != v) return 0;
    v = floor(v + 0.5);
    return v < lo ? lo : v > hi ? hi : v;
}

void img_setpx(ImgMeta *m, int row, int col, int ch, double v)
{
    size_t i;
    if (row < 0 || col < 0 || row >= m->height || col >= m->width || ch < 0 || ch >= m->channel) return;
    i = img_index(m, row, col, ch);
    switch (m->dataType) {
    case DT_U8: ((unsigned char *)m->data)[i] = (unsigned char)clampr(v, 0, 255); break;
    case DT_S8: ((signed char *)m->data)[i] = (signed char)clampr(v, -128, 127); break;
    case DT_S16: ((short *)m->data)[i] = (short)clampr(v, -32768, 32767); break;
    case DT_U16: ((unsigned short *)m->data)[i] = (unsigned short)clampr(v, 0, 65535); break;
    case DT_S32: ((int *)m->data)[i] = (int)clampr(v, -2147483648.0, 2147483647.0); break;
    case DT_U32: ((unsigned int *)m->data)[i] = (unsigned int)clampr(v, 0, 4294967295.0); break;
    case DT_F32: ((float *)m->data)[i] = (float)v; break;
    case DT_F64: ((double *)m->data)[i] = v; break;
    }
}

void img_domain(const ImgMeta *m, Region *out)
{
    int y;
    out->n = 0;
    if (!m->fullDomain) {
        reg_copy(out, &m->domain);
        return;
    }
    if (m->width > 0)
        for (y = 0; y < m->height; y++) reg_add_run(out, y, 0, m->width - 1);
}

/* ---- contours ---- */
ContourSet *cs_new(void)
{
    ContourSet *s = calloc(1, sizeof(ContourSet));
    s->magic = MAGIC_CS;
    handle_add(s);
    return s;
}

static void cs_destroy(ContourSet *s)
{
    int i;
    for (i = 0; i < s->n; i++) {
        free(s->c[i].row);
        free(s->c[i].col);
    }
    free(s->c);
    s->magic = 0;
    shell_free(s);
}

void cs_free(ContourSet *s)
{
    if (s && handle_take(s)) cs_destroy(s);
}

Contour *cs_add(ContourSet *s, int npts)
{
    Contour *c;
    if (npts < 0) npts = 0;
    if (s->n == s->cap) {
        s->cap = s->cap ? s->cap * 2 : 4;
        s->c = realloc(s->c, (size_t)s->cap * sizeof(Contour));
    }
    c = &s->c[s->n++];
    c->n = npts;
    c->row = calloc((size_t)(npts ? npts : 1), sizeof(float));
    c->col = calloc((size_t)(npts ? npts : 1), sizeof(float));
    c->closed = 0;
    return c;
}

ContourSet *cs_get(const MvpContourStruct *c)
{
    ContourSet *s;
    if (!c || !handle_live(c->pContours)) return NULL;
    s = c->pContours;
    return s->magic == MAGIC_CS ? s : NULL;
}

void cs_set(MvpContourStruct *c, ContourSet *s)
{
    ContourSet *old = cs_get(c);
    if (old && old != s) cs_free(old);
    c->pContours = s;
    c->nContours = s ? s->n : 0;
}

ContourSet *cs_copy(const ContourSet *s)
{
    ContourSet *d = cs_new();
    int i;
    if (s)
        for (i = 0; i < s->n; i++) {
            Contour *c = cs_add(d, s->c[i].n);
            memcpy(c->row, s->c[i].row, (size_t)s->c[i].n * sizeof(float));
            memcpy(c->col, s->c[i].col, (size_t)s->c[i].n * sizeof(float));
            c->closed = s->c[i].closed;
        }
    return d;
}

/* ---- output arrays ---- */
void *out_alloc(size_t bytes)
{
    return calloc(bytes ? bytes : 1, 1);
}

/* ---- system state ---- */
#define SYS_N 64
static int sys_vals[SYS_N];

int sys_get(int param)
{
    return param >= 0 && param < SYS_N ? sys_vals[param] : 0;
}

void sys_set(int param, int value)
{
    if (param >= 0 && param < SYS_N) sys_vals[param] = value;
}
