/* Plain stand-in of the native engine (ZalveviaAlgorithm64): region morphology with rectangles and
   circles (each region on its own), and region boundaries. */
#include "region.h"

/* op: 0 dilation, 1 erosion, 2 opening, 3 closing; a rectangle w x h or a circle of radius rad */
static int morph(MvpRegionStruct *src, MvpRegionStruct *dst, int op, int circle, int w, int h, double rad)
{
    RegionSet *d;
    int i;
    RSRC(s, src);
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Region *r = rs_add(d);
        int first = op == 0 || op == 3;   /* dilate first */
        if (circle) morph_circle(&s->r[i], rad, first, r);
        else morph_rect(&s->r[i], w, h, first, r);
        if (op >= 2) {
            if (circle) morph_circle(r, rad, !first, r);
            else morph_rect(r, w, h, !first, r);
        }
    }
    return rs_out(dst, d);
}

int mvpDilationRectangle1(MvpRegionStruct *src, MvpRegionStruct *dst, int sWidth, int sHeight) { return morph(src, dst, 0, 0, sWidth, sHeight, 0); }
int mvpErosionRectangle1(MvpRegionStruct *src, MvpRegionStruct *dst, int sWidth, int sHeight) { return morph(src, dst, 1, 0, sWidth, sHeight, 0); }
int mvpOpeningRectangle1(MvpRegionStruct *src, MvpRegionStruct *dst, int sWidth, int sHeight) { return morph(src, dst, 2, 0, sWidth, sHeight, 0); }
int mvpClosingRectangle1(MvpRegionStruct *src, MvpRegionStruct *dst, int sWidth, int sHeight) { return morph(src, dst, 3, 0, sWidth, sHeight, 0); }
int mvpDilationCircle(MvpRegionStruct *src, MvpRegionStruct *dst, float radius) { return morph(src, dst, 0, 1, 0, 0, radius); }
int mvpErosionCircle(MvpRegionStruct *src, MvpRegionStruct *dst, float radius) { return morph(src, dst, 1, 1, 0, 0, radius); }
int mvpOpeningCircle(MvpRegionStruct *src, MvpRegionStruct *dst, float radius) { return morph(src, dst, 2, 1, 0, 0, radius); }
int mvpClosingCircle(MvpRegionStruct *src, MvpRegionStruct *dst, float radius) { return morph(src, dst, 3, 1, 0, 0, radius); }

/* inner: the pixels of the region with a 4-neighbour outside it; inner_filled: the same for the region
   with its holes filled; outer: the pixels outside it with a 4-neighbour inside */
int mvpBoundary(MvpRegionStruct *src, MvpRegionStruct *dst, int boundaryType)
{
    RegionSet *d;
    Region t = {0}, f = {0};
    int i;
    RSRC(s, src);
    if (boundaryType < BOUND_INNER || boundaryType > BOUND_OUTER) return RERR_VALUE;
    d = rs_new();
    for (i = 0; i < s->n; i++) {
        Region *r = rs_add(d);
        const Region *a = &s->r[i];
        if (boundaryType == BOUND_INNER_FILLED) {
            reg_fill_up(a, &f);
            a = &f;
        }
        if (boundaryType == BOUND_OUTER) {
            morph_circle(a, 1, 1, &t);     /* radius 1: the 3x3 cross */
            reg_diff(&t, a, r);
        } else {
            morph_circle(a, 1, 0, &t);
            reg_diff(a, &t, r);
        }
    }
    reg_clear(&t);
    reg_clear(&f);
    return rs_out(dst, d);
}
