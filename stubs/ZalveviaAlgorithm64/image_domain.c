/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the domain an image carries, cropping,
   the display copy of an image (domain image, cover), image checks and comparison. */
#include "image_int.h"
#include <string.h>
#include <limits.h>

/* the union of all regions of s, clipped to w x h */
static void union_clipped(const RegionSet *s, int w, int h, Region *out)
{
    int i, k;
    out->n = 0;
    for (i = 0; s && i < s->n; i++)
        for (k = 0; k < s->r[i].n; k++) {
            const Run *r = &s->r[i].runs[k];
            int a = r->c1 < 0 ? 0 : r->c1, b = r->c2 >= w ? w - 1 : r->c2;
            if (r->row >= 0 && r->row < h && a <= b) reg_add_run(out, r->row, a, b);
        }
    reg_normalize(out);
}

/* a copy of m whose domain is the given regions (clipped to the image) */
static int with_domain(MvpImageStruct *img, MvpRegionStruct *reg, MvpImageStruct *dst)
{
    ImgMeta *d;
    RegionSet *s;
    SRC(m, img);
    s = rs_get(reg);
    if (!s) return ERR_NULL_POINTER;
    d = img_copy(m);
    union_clipped(s, d->width, d->height, &d->domain);
    d->fullDomain = 0;
    return img_out(dst, d);
}

int mvpReduceDomain(MvpImageStruct *img, MvpRegionStruct *reg, MvpImageStruct *dst) { return with_domain(img, reg, dst); }
int mvpChangeDomain(MvpImageStruct *img, MvpRegionStruct *reg, MvpImageStruct *dst) { return with_domain(img, reg, dst); }

int mvpFullDomain(MvpImageStruct *img, MvpImageStruct *dst)
{
    ImgMeta *d;
    SRC(m, img);
    d = img_copy(m);
    reg_clear(&d->domain);
    d->fullDomain = 1;
    return img_out(dst, d);
}

int mvpRectangle1Domain(MvpImageStruct *img, MvpImageStruct *dst, int row1, int column1, int row2, int column2)
{
    ImgMeta *d;
    int y;
    SRC(m, img);
    if (row1 > row2 || column1 > column2) return ERR_INPUT_VALUE;
    if (row1 < 0) row1 = 0;
    if (column1 < 0) column1 = 0;
    if (row2 >= m->height) row2 = m->height - 1;
    if (column2 >= m->width) column2 = m->width - 1;
    d = img_copy(m);
    reg_clear(&d->domain);
    d->fullDomain = 0;
    if (column1 <= column2)
        for (y = row1; y <= row2; y++) reg_add_run(&d->domain, y, column1, column2);
    return img_out(dst, d);
}

int mvpGetDomain(MvpImageStruct *img, MvpRegionStruct *domain)
{
    RegionSet *s;
    SRC(m, img);
    if (!domain) return ERR_NULL_POINTER;
    s = rs_new();
    img_domain(m, rs_add(s));
    rs_set(domain, s);
    return MVP_OK;
}

/* ---- cropping ---- */
/* the part rows r0.., columns c0.. of size h x w; pixels outside `keep` (when given, in image coordinates) are 0 */
static ImgMeta *crop(const ImgMeta *m, int r0, int c0, int h, int w, const Region *keep)
{
    ImgMeta *d = img_new(w, h, m->dataType, m->channel, m->pixelFormat);
    int y, x, c, i;
    d->colorSpace = m->colorSpace;
    if (!keep) {
        for (y = 0; y < h; y++)
            for (x = 0; x < w; x++)
                for (c = 0; c < m->channel; c++) img_setpx(d, y, x, c, img_px(m, r0 + y, c0 + x, c));
        return d;
    }
    for (i = 0; i < keep->n; i++) {
        const Run *r = &keep->runs[i];
        for (x = r->c1; x <= r->c2; x++)
            for (c = 0; c < m->channel; c++) img_setpx(d, r->row - r0, x - c0, c, img_px(m, r->row, x, c));
    }
    return d;
}

static int bbox(const Region *r, int *r0, int *c0, int *r1, int *c1)
{
    int i;
    if (r->n < 1) return 0;
    *r0 = *c0 = INT_MAX;
    *r1 = *c1 = INT_MIN;
    for (i = 0; i < r->n; i++) {
        if (r->runs[i].row < *r0) *r0 = r->runs[i].row;
        if (r->runs[i].row > *r1) *r1 = r->runs[i].row;
        if (r->runs[i].c1 < *c0) *c0 = r->runs[i].c1;
        if (r->runs[i].c2 > *c1) *c1 = r->runs[i].c2;
    }
    return 1;
}

/* the rectangle is clipped to the image */
int mvpCropPart(MvpImageStruct *src, int row, int col, int height, int width, MvpImageStruct *dst)
{
    int r1, c1;
    SRC(m, src);
    if (height < 1 || width < 1) return ERR_INPUT_VALUE;
    r1 = row + height - 1;
    c1 = col + width - 1;
    if (row < 0) row = 0;
    if (col < 0) col = 0;
    if (r1 >= m->height) r1 = m->height - 1;
    if (c1 >= m->width) c1 = m->width - 1;
    if (row > r1 || col > c1) return ERR_INPUT_VALUE;
    return img_out(dst, crop(m, row, col, r1 - row + 1, c1 - col + 1, NULL));
}

/* the bounding box of `keep`, with the pixels outside it set to 0 */
static int crop_region(const ImgMeta *m, Region *keep, MvpImageStruct *dst)
{
    int r0, c0, r1, c1;
    if (!bbox(keep, &r0, &c0, &r1, &c1)) return ERR_INPUT_VALUE;
    return img_out(dst, crop(m, r0, c0, r1 - r0 + 1, c1 - c0 + 1, keep));
}

int mvpCropDomain(MvpImageStruct *src, MvpRegionStruct *region, MvpImageStruct *dst)
{
    Region keep = {0};
    RegionSet *s;
    int ret;
    SRC(m, src);
    s = rs_get(region);
    if (!s) return ERR_NULL_POINTER;
    union_clipped(s, m->width, m->height, &keep);
    ret = crop_region(m, &keep, dst);
    reg_clear(&keep);
    return ret;
}

int mvpCropDomainEx(MvpImageStruct *src, MvpImageStruct *dst)
{
    Region keep = {0};
    int ret;
    SRC(m, src);
    img_domain(m, &keep);
    ret = crop_region(m, &keep, dst);
    reg_clear(&keep);
    return ret;
}

/* ---- display copies ---- */
/* m at the same size in colour space cs and pixel format pf, the pixels outside its domain 0; full domain */
static ImgMeta *domain_image(const ImgMeta *m, int cs, int pf)
{
    ImgMeta *d;
    Region keep = {0};
    int swap, i, x, c;
    pf = pf == PF_PLANAR ? PF_PLANAR : PF_PACKED;
    cs = cs == CS_RGB ? CS_RGB : CS_BGR;
    swap = m->channel == 3 && m->colorSpace != cs;
    d = img_new(m->width, m->height, m->dataType, m->channel, pf);
    d->colorSpace = m->channel == 3 ? cs : m->colorSpace;
    img_domain(m, &keep);
    for (i = 0; i < keep.n; i++)
        for (x = keep.runs[i].c1; x <= keep.runs[i].c2; x++)
            for (c = 0; c < m->channel; c++)
                img_setpx(d, keep.runs[i].row, x, swap ? 2 - c : c, img_px(m, keep.runs[i].row, x, c));
    reg_clear(&keep);
    return d;
}

int mvpGetDomainImage(MvpImageStruct *src, MvpImageStruct *dst, int colorSpace, int pixelFormat)
{
    SRC(m, src);
    return img_out(dst, domain_image(m, colorSpace, pixelFormat));
}

/* the image drawn into the display copy: showImage's colour space and pixel format, the new image's size */
int mvpCoverImageInternal(MvpImageStruct *showImage, MvpImageStruct *image, MvpImageStruct *dst)
{
    ImgMeta *show = img_get(showImage);
    SRC(m, image);
    return img_out(dst, domain_image(m, show ? show->colorSpace : CS_BGR, show ? show->pixelFormat : PF_PACKED));
}

/* flag 1: the image can be used as it is (full domain, colour space `type` for 3 channels, pixel format
   `pixelFormat` for several channels); 0: a domain image has to be made first */
int mvpJudgeImageInfo(MvpImageStruct *img, int *flag, int domain, int type, int pixelFormat)
{
    ImgMeta *m = img_get(img);
    if (!flag) return ERR_NULL_POINTER;
    *flag = 0;
    if (!m) return ERR_NULL_POINTER;
    *flag = m->fullDomain && (m->channel != 3 || m->colorSpace == type) &&
            (m->channel == 1 || (m->pixelFormat == PF_PLANAR) == (pixelFormat == PF_PLANAR));
    return MVP_OK;
}

/* 0: equal; 1: same data type, other size or channel count; 2: otherwise */
int mvpTestEqualImage(MvpImageStruct *img1, MvpImageStruct *img2, int *isEqual)
{
    int y, x, c;
    SRC(a, img1);
    SRC(b, img2);
    if (!isEqual) return ERR_NULL_POINTER;
    if (a->dataType != b->dataType) { *isEqual = 2; return MVP_OK; }
    if (a->width != b->width || a->height != b->height || a->channel != b->channel) { *isEqual = 1; return MVP_OK; }
    *isEqual = 0;
    for (y = 0; y < a->height; y++)
        for (x = 0; x < a->width; x++)
            for (c = 0; c < a->channel; c++)
                if (img_px(a, y, x, c) != img_px(b, y, x, c)) { *isEqual = 2; return MVP_OK; }
    return MVP_OK;
}
