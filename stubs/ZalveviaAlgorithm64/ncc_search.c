/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the template search shared by NCC and shape
   matching (see ncc_match.h). Brute force, no pyramid: for each angle of the range (a step that moves the
   template's farthest pixel by half a pixel, on a grid through the angle of the range nearest 0, tried from
   there outward) the rotated template (nearest pixel) is correlated at every place where it lies inside the
   search area; each place keeps its best angle, on a tie (within rounding) the one tried first. Matches are the local
   maxima at or above the minimum score, best first, dropping any that overlaps a better one by more than
   maxOverlap of the template box, up to maxMatching. Below the search: the handles, model and result
   helpers that ncc.c and shape.c share. */
#include "ncc_match.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

#define DEG (M_PI / 180.0)

/* mask of the image's domain (w*h) and its bounding box */
static unsigned char *domain_mask(const ImgMeta *img, MvpRect *box)
{
    Region dom = {0};
    unsigned char *m;
    int x, y, x0 = img->width, y0 = img->height, x1 = -1, y1 = -1;
    img_domain(img, &dom);
    m = reg_to_mask(&dom, img->width, img->height);
    reg_clear(&dom);
    for (y = 0; y < img->height; y++)
        for (x = 0; x < img->width; x++)
            if (m[(size_t)y * img->width + x]) {
                if (x < x0) x0 = x;
                if (x > x1) x1 = x;
                if (y < y0) y0 = y;
                if (y > y1) y1 = y;
            }
    box->x = x0; box->y = y0; box->width = x1 - x0 + 1; box->height = y1 - y0 + 1;
    return m;
}

static MvpRect rect_and(MvpRect a, MvpRect b)
{
    MvpRect r;
    int x1 = a.x + a.width < b.x + b.width ? a.x + a.width : b.x + b.width;
    int y1 = a.y + a.height < b.y + b.height ? a.y + a.height : b.y + b.height;
    r.x = a.x > b.x ? a.x : b.x;
    r.y = a.y > b.y ? a.y : b.y;
    r.width = x1 - r.x;
    r.height = y1 - r.y;
    return r;
}

static const unsigned char *roi_mask(const MvpMaskRoi *roi, const ImgMeta *img)
{
    if (!roi || !roi->mask || !roi->mask->imageData) return NULL;
    return roi->mask->width == img->width && roi->mask->height == img->height ? roi->mask->imageData : NULL;
}

NccTpl *tpl_cut(const ImgMeta *img, const MvpMaskRoi *roi, float minAngle, float maxAngle, float originX, float originY)
{
    MvpRect b;
    unsigned char *dm = domain_mask(img, &b);
    const unsigned char *rm = roi_mask(roi, img);
    NccTpl *t;
    int x, y, count = 0;
    if (roi && roi->maskRoi.num > 0) b = rect_and(b, roi->maskRoi.rect[0]);
    if (b.width <= 0 || b.height <= 0) { free(dm); return NULL; }
    t = calloc(1, sizeof(NccTpl));
    t->w = b.width;
    t->h = b.height;
    t->px = malloc((size_t)t->w * t->h * sizeof(float));
    t->mask = malloc((size_t)t->w * t->h);
    for (y = 0; y < t->h; y++)
        for (x = 0; x < t->w; x++) {
            size_t i = (size_t)y * t->w + x, s = (size_t)(b.y + y) * img->width + b.x + x;
            t->px[i] = (float)img_px(img, b.y + y, b.x + x, 0);
            t->mask[i] = dm[s] && (!rm || rm[s]);
            count += t->mask[i];
        }
    free(dm);
    t->minAngle = minAngle;
    t->maxAngle = maxAngle;
    t->originX = originX;
    t->originY = originY;
    if (!count) { tpl_free(t); return NULL; }
    return t;
}

NccTpl *tpl_copy(const NccTpl *t)
{
    NccTpl *c;
    size_t n;
    if (!t) return NULL;
    n = (size_t)t->w * t->h;
    c = malloc(sizeof(NccTpl));
    *c = *t;
    c->px = malloc(n * sizeof(float));
    c->mask = malloc(n);
    memcpy(c->px, t->px, n * sizeof(float));
    memcpy(c->mask, t->mask, n);
    return c;
}

void tpl_free(NccTpl *t)
{
    if (!t) return;
    free(t->px);
    free(t->mask);
    free(t);
}

/* file: 8-byte magic, int w, h, float minAngle, maxAngle, originX, originY, w*h floats, w*h mask bytes */
int tpl_write(const char *path, const char magic[8], const NccTpl *t)
{
    FILE *f;
    size_t n;
    int ok;
    if (!t) return ERR_FILTER_SIZE;
    if (!path || !(f = fopen(path, "wb"))) return ERR_OPEN_FILE;
    n = (size_t)t->w * t->h;
    ok = fwrite(magic, 1, 8, f) == 8 && fwrite(&t->w, sizeof(int), 2, f) == 2
         && fwrite(&t->minAngle, sizeof(float), 4, f) == 4
         && fwrite(t->px, sizeof(float), n, f) == n && fwrite(t->mask, 1, n, f) == n;
    if (fclose(f) != 0) ok = 0;
    return ok ? MVP_OK : ERR_WRITE_FILE;
}

int tpl_file_size(const char *path, const char magic[8], int height)
{
    NccTpl *t;
    int err = tpl_read(path, magic, &t), v;
    if (err) return err;
    v = height ? t->h : t->w;
    tpl_free(t);
    return v;
}

int tpl_read(const char *path, const char magic[8], NccTpl **out)
{
    FILE *f;
    char m[8];
    NccTpl h, *t;
    size_t n;
    if (!path || !(f = fopen(path, "rb"))) return ERR_OPEN_FILE;
    if (fread(m, 1, 8, f) != 8 || memcmp(m, magic, 8) != 0 || fread(&h.w, sizeof(int), 2, f) != 2
        || fread(&h.minAngle, sizeof(float), 4, f) != 4 || h.w <= 0 || h.h <= 0 || (long)h.w * h.h > (1L << 28)) {
        fclose(f);
        return ERR_READ_FILE;
    }
    n = (size_t)h.w * h.h;
    t = malloc(sizeof(NccTpl));
    *t = h;
    t->px = malloc(n * sizeof(float));
    t->mask = malloc(n);
    if (fread(t->px, sizeof(float), n, f) != n || fread(t->mask, 1, n, f) != n) {
        fclose(f);
        tpl_free(t);
        return ERR_READ_FILE;
    }
    fclose(f);
    if (out) *out = t; else tpl_free(t);
    return MVP_OK;
}

typedef struct { int idx; float score; } Cand;

static int cand_cmp(const void *a, const void *b)
{
    const Cand *x = a, *y = b;
    if (x->score != y->score) return x->score < y->score ? 1 : -1;
    return x->idx - y->idx;
}

/* offset of a peak from the parabola through three scores, within half a pixel */
static double peak_shift(float l, float c, float r)
{
    double d = l - 2.0 * c + r, s;
    if (l < -1 || r < -1 || d >= 0) return 0;
    s = (l - r) / (2.0 * d);
    return s < -0.5 ? -0.5 : s > 0.5 ? 0.5 : s;
}

int tpl_search(const NccTpl *t, const ImgMeta *img, const MvpMaskRoi *roi, const NccSearch *s, NccHit **hits, int *n)
{
    int W = img->width, H = img->height, K = 0, na, ia, i, j, k, nr, nc = 0, nh = 0;
    double cx = (t->w - 1) / 2.0, cy = (t->h - 1) / 2.0, meanT = 0, stz2 = 0, rmax, step, a00;
    int kneg, kpos;
    double a0 = s->minAngle > t->minAngle ? s->minAngle : t->minAngle;
    double a1 = s->maxAngle < t->maxAngle ? s->maxAngle : t->maxAngle;
    size_t npx = (size_t)t->w * t->h, WH = (size_t)W * H;
    MvpRect area, rects[64];
    unsigned char *dm;
    const unsigned char *rm = roi_mask(roi, img);
    float *I, *S, *A, *tz;
    long *off;
    int *ox, *oy;
    Cand *cand;

    *hits = NULL;
    *n = 0;
    if (W <= 0 || H <= 0) return MVP_OK;
    dm = domain_mask(img, &area);
    free(dm);
    nr = 0;
    if (roi && roi->maskRoi.num > 0)
        for (i = 0; i < roi->maskRoi.num && i < 64; i++) rects[nr++] = rect_and(area, roi->maskRoi.rect[i]);
    else
        rects[nr++] = area;

    tz = malloc(npx * sizeof(float));
    for (i = 0; i < (int)npx; i++) if (t->mask[i]) { meanT += t->px[i]; K++; }
    if (K) meanT /= K;
    for (i = 0; i < (int)npx; i++) {
        tz[i] = t->mask[i] ? (float)(t->px[i] - meanT) : 0;
        stz2 += (double)tz[i] * tz[i];
    }
    if (!K || stz2 <= 0 || a0 > a1) { free(tz); return MVP_OK; }   /* a flat template correlates with nothing */

    I = malloc(WH * sizeof(float));
    S = malloc(WH * sizeof(float));
    A = malloc(WH * sizeof(float));
    for (i = 0; i < H; i++)
        for (j = 0; j < W; j++) {
            I[(size_t)i * W + j] = (float)img_px(img, i, j, 0);
            S[(size_t)i * W + j] = -2;     /* place not searched */
        }
    rmax = sqrt(cx * cx + cy * cy);
    step = atan(0.5 / (rmax > 1 ? rmax : 1)) / DEG;
    a00 = a0 > 0 ? a0 : a1 < 0 ? a1 : 0;
    kneg = (int)floor((a00 - a0) / step + 1e-9);
    kpos = (int)floor((a1 - a00) / step + 1e-9);
    na = 1 + kneg + kpos;
    off = malloc(K * sizeof(long));
    ox = malloc(K * sizeof(int));
    oy = malloc(K * sizeof(int));
    for (ia = 0; ia < na; ia++) {
        /* a00, then a00 + step, a00 - step, a00 + 2 step, ... while each side lasts */
        int kk = ia <= 2 * (kpos < kneg ? kpos : kneg) ? (ia + 1) / 2 * (ia % 2 ? 1 : -1)
                 : kpos > kneg ? ia - kneg : -(ia - kpos);
        double ang = a00 + kk * step, c = cos(ang * DEG), sn = sin(ang * DEG);
        int minx = 0, maxx = 0, miny = 0, maxy = 0, r;
        float *tk = malloc(K * sizeof(float));
        for (i = 0, k = 0; i < t->h; i++)
            for (j = 0; j < t->w; j++) {
                double dx = j - cx, dy = i - cy;
                if (!t->mask[(size_t)i * t->w + j]) continue;
                ox[k] = (int)floor(cx + dx * c + dy * sn + 0.5);
                oy[k] = (int)floor(cy - dx * sn + dy * c + 0.5);
                tk[k] = tz[(size_t)i * t->w + j];
                if (!k || ox[k] < minx) minx = ox[k];
                if (!k || ox[k] > maxx) maxx = ox[k];
                if (!k || oy[k] < miny) miny = oy[k];
                if (!k || oy[k] > maxy) maxy = oy[k];
                off[k] = (long)oy[k] * W + ox[k];
                k++;
            }
        for (r = 0; r < nr; r++) {
            int r0, c0;
            for (r0 = rects[r].y - miny; r0 <= rects[r].y + rects[r].height - 1 - maxy; r0++)
                for (c0 = rects[r].x - minx; c0 <= rects[r].x + rects[r].width - 1 - maxx; c0++) {
                    size_t base = (size_t)r0 * W + c0;
                    int mr = (int)floor(r0 + cy + 0.5), mc = (int)floor(c0 + cx + 0.5);
                    double si = 0, si2 = 0, sit = 0, var, v, score;
                    if (rm && !rm[(size_t)mr * W + mc]) continue;
                    for (k = 0; k < K; k++) {
                        v = I[base + off[k]];
                        si += v;
                        si2 += v * v;
                        sit += v * tk[k];
                    }
                    var = si2 - si * si / K;
                    score = var > 1e-9 ? sit / sqrt(stz2 * var) : 0;
                    if (s->ignorePolarity) score = fabs(score);
                    if (score > 1) score = 1;
                    if (score > S[base] + 1e-6) {
                        S[base] = (float)score;
                        A[base] = (float)ang;
                    }
                }
        }
        free(tk);
    }
    free(off);
    free(ox);
    free(oy);

    /* local maxima at or above the minimum score; on a plateau the first place in scan order */
    cand = malloc(WH * sizeof(Cand));
    for (i = 0; i < H; i++)
        for (j = 0; j < W; j++) {
            size_t p = (size_t)i * W + j;
            int di, dj, peak = S[p] >= s->minScore && S[p] > -1;
            for (di = -1; di <= 1 && peak; di++)
                for (dj = -1; dj <= 1 && peak; dj++) {
                    size_t q;
                    if ((!di && !dj) || i + di < 0 || i + di >= H || j + dj < 0 || j + dj >= W) continue;
                    q = (size_t)(i + di) * W + j + dj;
                    if (S[q] > S[p] || (S[q] == S[p] && q < p)) peak = 0;
                }
            if (peak) { cand[nc].idx = (int)p; cand[nc].score = S[p]; nc++; }
        }
    qsort(cand, nc, sizeof(Cand), cand_cmp);
    for (i = 0; i < nc && (s->maxMatching <= 0 || nh < s->maxMatching); i++) {
        int r0 = cand[i].idx / W, c0 = cand[i].idx % W, keep = 1;
        for (j = 0; j < i && keep; j++) {
            int r1, c1, ow, oh;
            if (cand[j].idx < 0) continue;
            r1 = cand[j].idx / W;
            c1 = cand[j].idx % W;
            ow = t->w - abs(c1 - c0);
            oh = t->h - abs(r1 - r0);
            if (ow > 0 && oh > 0 && (double)ow * oh > s->maxOverlap * (double)t->w * t->h) keep = 0;
        }
        if (keep) nh++; else cand[i].idx = -1 - cand[i].idx;   /* dropped */
    }
    *hits = malloc((nh ? nh : 1) * sizeof(NccHit));
    for (i = 0, k = 0; k < nh; i++) {
        NccHit *h;
        int r0, c0, q;
        double xc, yc, ang, c, sn;
        static const double cxs[4] = { -1, 1, 1, -1 }, cys[4] = { -1, -1, 1, 1 };
        if (cand[i].idx < 0) continue;
        h = &(*hits)[k++];
        r0 = cand[i].idx / W;
        c0 = cand[i].idx % W;
        xc = c0 + cx;
        yc = r0 + cy;
        if (s->subpixel) {
            size_t p = cand[i].idx;
            if (c0 > 0 && c0 < W - 1) xc += peak_shift(S[p - 1], S[p], S[p + 1]);
            if (r0 > 0 && r0 < H - 1) yc += peak_shift(S[p - W], S[p], S[p + W]);
        }
        ang = A[cand[i].idx];
        c = cos(ang * DEG);
        sn = sin(ang * DEG);
        h->score = cand[i].score;
        h->angle = (float)ang;
        for (q = 0; q < 4; q++) {
            double dx = cxs[q] * cx, dy = cys[q] * cy;
            h->pt[q].x = (float)(xc + dx * c + dy * sn);
            h->pt[q].y = (float)(yc - dx * sn + dy * c);
        }
        h->pos.x = (float)(xc + t->originX * c + t->originY * sn);
        h->pos.y = (float)(yc - t->originX * sn + t->originY * c);
    }
    *n = nh;
    free(cand);
    free(I);
    free(S);
    free(A);
    free(tz);
    return MVP_OK;
}

int tpl_match(const NccTpl *t, MvpImageStruct *image, const MvpMaskRoi *roi, const NccSearch *s, NccHit **hits, int *n)
{
    ImgMeta *img = img_get(image);
    if (!img) return ERR_INPUT_NULL_POINTER;
    if (!t) return ERR_FILTER_SIZE;
    return tpl_search(t, img, roi, s, hits, n);
}

void *hits_export(const NccHit *hits, int n, size_t size, float scale)
{
    char *out = calloc(n ? n : 1, size);
    int i;
    for (i = 0; i < n; i++) {
        NccHit *o = (NccHit *)(out + i * size);
        *o = hits[i];
        o->score = hits[i].score * scale;
    }
    return out;
}

int tpl_train(NccTpl **slot, const ImgMeta *img, const MvpMaskRoi *roi, float minAngle, float maxAngle, float originX, float originY)
{
    NccTpl *t = tpl_cut(img, roi, minAngle, maxAngle, originX, originY);
    if (!t) return ERR_FILTER_SIZE;
    tpl_free(*slot);
    *slot = t;
    return MVP_OK;
}

int tpl_load(NccTpl **slot, const char *path, const char magic[8])
{
    NccTpl *t;
    int err;
    if ((err = tpl_read(path, magic, &t))) return err;
    tpl_free(*slot);
    *slot = t;
    return MVP_OK;
}

void *magic_new(size_t size, unsigned magic)
{
    unsigned *h = calloc(1, size);
    *h = magic;
    handle_add(h);
    return h;
}

void *magic_get(void *h, unsigned magic)
{
    return h && handle_live(h) && *(unsigned *)h == magic ? h : NULL;
}

void magic_free(void *h)
{
    handle_remove(h);
    *(unsigned *)h = 0;
    free(h);
}

int model_create(void **model, unsigned magic)
{
    if (!model) return ERR_INPUT_NULL_POINTER;
    *model = magic_new(sizeof(NccModel), magic);
    return MVP_OK;
}

int model_release(void **model, unsigned magic)
{
    NccModel *m;
    if (!model) return MVP_OK;
    m = magic_get(*model, magic);
    if (m) {
        tpl_free(m->tpl);
        magic_free(m);
    }
    *model = NULL;
    return MVP_OK;
}

int model_train(void *model, unsigned magic, MvpImageStruct *image, const MvpMaskRoi *roi,
                float minAngle, float maxAngle, float originX, float originY)
{
    NccModel *m = magic_get(model, magic);
    ImgMeta *img = img_get(image);
    if (!m || !img) return ERR_INPUT_NULL_POINTER;
    return tpl_train(&m->tpl, img, roi, minAngle, maxAngle, originX, originY);
}

int model_read(void *model, unsigned magic, const char file[8], const char *path)
{
    NccModel *m = magic_get(model, magic);
    if (!m) return ERR_INPUT_NULL_POINTER;
    return tpl_load(&m->tpl, path, file);
}

int model_write(void *model, unsigned magic, const char file[8], const char *path)
{
    NccModel *m = magic_get(model, magic);
    if (!m) return ERR_INPUT_NULL_POINTER;
    return tpl_write(path, file, m->tpl);
}

int result_create(NccResult *result)
{
    if (!result) return ERR_INPUT_NULL_POINTER;
    result->nMatching = 0;
    result->pMatching = NULL;
    return MVP_OK;
}

int result_release(NccResult *result)
{
    if (!result) return ERR_INPUT_NULL_POINTER;
    free(result->pMatching);
    result->nMatching = 0;
    result->pMatching = NULL;
    return MVP_OK;
}
