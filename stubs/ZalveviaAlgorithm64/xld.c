/* Plain stand-in of the native engine (ZalveviaAlgorithm64): XLD contours (MvpXldContourApi).
   A contour set is nContour contiguous {nVertex, pts} records, each pts an array of {x, y, attrib[5]}
   (x = column, y = row), all malloc'd and freed by mvpReleaseXldContour. An empty result still has a
   non-NULL record array. The shapes are their corner points (circles a point about every pixel); closed
   shapes repeat their first point at the end. Angles follow the system units and direction (see
   measure.c). Cross gives the two arms of a "+" turned by angle, Cross2 the same turned 45 degrees
   further (an "x"); Corner gives the two arms of an "L" (along angle and angle + 90 degrees); Triangle is
   equilateral with side len, a corner towards angle. Files are text: a line "XLD nContour xldAttrib",
   then per contour a line with nVertex and one line "x y a0 a1 a2 a3 a4" per vertex. Success is 0. */
#include "core.h"
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERR_INPUT_NULL_POINTER (-1111)
#define ERR_INPUT_CONTROL_VALUE (-1107)
#define ERR_EIO (-5)

typedef struct { float x, y, attrib[5]; } XldVertex;
typedef struct { int nVertex; XldVertex *pts; } XldContour;
typedef struct { int nContour; int xldAttrib; XldContour *contour; } XldTotal;
_Static_assert(sizeof(XldVertex) == 28 && sizeof(XldContour) == 16 && sizeof(XldTotal) == 16, "layouts of the C# structs");

void lm_dir(double a, double *dx, double *dy);

/* fresh contour set with n empty contours (the caller's struct is assumed not to own memory yet) */
static void xld_init(XldTotal *t, int n)
{
    t->nContour = n;
    t->xldAttrib = 0;
    t->contour = calloc(n > 0 ? n : 1, sizeof(XldContour));
}

static XldVertex *xld_alloc(XldContour *c, int n)
{
    c->nVertex = n;
    c->pts = calloc(n > 0 ? n : 1, sizeof(XldVertex));
    return c->pts;
}

static void V(XldVertex *v, double x, double y) { v->x = (float)x; v->y = (float)y; }

int mvpReleaseXldContour(XldTotal *t)
{
    int i;
    if (!t) return MVP_OK;
    if (t->contour)
        for (i = 0; i < t->nContour; i++) free(t->contour[i].pts);
    free(t->contour);
    memset(t, 0, sizeof(*t));
    return MVP_OK;
}

int mvpGenLineXldContour(XldTotal *t, float sx, float sy, float ex, float ey)
{
    XldVertex *v;
    if (!t) return ERR_INPUT_NULL_POINTER;
    xld_init(t, 1);
    v = xld_alloc(&t->contour[0], 2);
    V(&v[0], sx, sy);
    V(&v[1], ex, ey);
    return MVP_OK;
}

int mvpGenPloyLineXldContour(XldTotal *t, XldVertex *vertex, int num, int closed)
{
    XldVertex *v;
    int i;
    if (!t) return ERR_INPUT_NULL_POINTER;
    if (!vertex || num < 1) { xld_init(t, 0); return ERR_INPUT_CONTROL_VALUE; }
    xld_init(t, 1);
    v = xld_alloc(&t->contour[0], num + (closed && num > 1 ? 1 : 0));
    for (i = 0; i < num; i++) v[i] = vertex[i];
    if (closed && num > 1) v[num] = vertex[0];
    return MVP_OK;
}

int mvpGenSegmentsXldContour(XldTotal *t, XldVertex *vertex, int num)
{
    int i;
    if (!t) return ERR_INPUT_NULL_POINTER;
    if (!vertex || num < 2) { xld_init(t, 0); return ERR_INPUT_CONTROL_VALUE; }
    xld_init(t, num / 2);
    for (i = 0; i < num / 2; i++) {
        XldVertex *v = xld_alloc(&t->contour[i], 2);
        v[0] = vertex[2 * i];
        v[1] = vertex[2 * i + 1];
    }
    return MVP_OK;
}

int mvpGenCornerXldContour(XldTotal *t, float cx, float cy, float len, float angle)
{
    XldVertex *v;
    double dx, dy;
    if (!t) return ERR_INPUT_NULL_POINTER;
    lm_dir(angle, &dx, &dy);
    xld_init(t, 1);
    v = xld_alloc(&t->contour[0], 3);
    V(&v[0], cx + len * dx, cy + len * dy);
    V(&v[1], cx, cy);
    V(&v[2], cx - len * dy, cy + len * dx);
    return MVP_OK;
}

static void circle_points(XldContour *c, double cx, double cy, double r)
{
    int n = (int)ceil(2 * M_PI * fabs(r)), k;
    XldVertex *v;
    if (n < 8) n = 8;
    v = xld_alloc(c, n + 1);
    for (k = 0; k <= n; k++) V(&v[k], cx + r * cos(2 * M_PI * k / n), cy + r * sin(2 * M_PI * k / n));
}

int mvpGenCircleXldContour(XldTotal *t, float cx, float cy, float radius)
{
    if (!t) return ERR_INPUT_NULL_POINTER;
    xld_init(t, 1);
    circle_points(&t->contour[0], cx, cy, radius);
    return MVP_OK;
}

int mvpGenCircle2XldContour(XldTotal *t, float cx, float cy, float minRadius, float maxRadius)
{
    if (!t) return ERR_INPUT_NULL_POINTER;
    xld_init(t, 2);
    circle_points(&t->contour[0], cx, cy, minRadius);
    circle_points(&t->contour[1], cx, cy, maxRadius);
    return MVP_OK;
}

int mvpGenRectangleXldContour(XldTotal *t, float cx, float cy, float lx, float ly, float angle)
{
    static const int su[5] = { -1, 1, 1, -1, -1 }, sv[5] = { -1, -1, 1, 1, -1 };
    XldVertex *v;
    double dx, dy;
    int k;
    if (!t) return ERR_INPUT_NULL_POINTER;
    lm_dir(angle, &dx, &dy);
    xld_init(t, 1);
    v = xld_alloc(&t->contour[0], 5);
    for (k = 0; k < 5; k++)
        V(&v[k], cx + su[k] * lx / 2 * dx - sv[k] * ly / 2 * dy, cy + su[k] * lx / 2 * dy + sv[k] * ly / 2 * dx);
    return MVP_OK;
}

static void cross(XldTotal *t, double cx, double cy, double len, double dx, double dy)
{
    XldVertex *v;
    xld_init(t, 2);
    v = xld_alloc(&t->contour[0], 2);
    V(&v[0], cx - len / 2 * dx, cy - len / 2 * dy);
    V(&v[1], cx + len / 2 * dx, cy + len / 2 * dy);
    v = xld_alloc(&t->contour[1], 2);
    V(&v[0], cx + len / 2 * dy, cy - len / 2 * dx);
    V(&v[1], cx - len / 2 * dy, cy + len / 2 * dx);
}

int mvpGenCrossXldContour(XldTotal *t, float cx, float cy, float len, float angle)
{
    double dx, dy;
    if (!t) return ERR_INPUT_NULL_POINTER;
    lm_dir(angle, &dx, &dy);
    cross(t, cx, cy, len, dx, dy);
    return MVP_OK;
}

int mvpGenCross2XldContour(XldTotal *t, float cx, float cy, float len, float angle)
{
    double dx, dy, s = sqrt(0.5);
    if (!t) return ERR_INPUT_NULL_POINTER;
    lm_dir(angle, &dx, &dy);
    cross(t, cx, cy, len, s * (dx - dy), s * (dy + dx));
    return MVP_OK;
}

int mvpGenTriangleXldContour(XldTotal *t, float cx, float cy, float len, float angle)
{
    XldVertex *v;
    double dx, dy, r = len / sqrt(3.0);
    int k;
    if (!t) return ERR_INPUT_NULL_POINTER;
    lm_dir(angle, &dx, &dy);
    xld_init(t, 1);
    v = xld_alloc(&t->contour[0], 4);
    for (k = 0; k < 4; k++) {
        double a = 2 * M_PI * (k % 3) / 3, ux = dx * cos(a) - dy * sin(a), uy = dy * cos(a) + dx * sin(a);
        V(&v[k], cx + r * ux, cy + r * uy);
    }
    return MVP_OK;
}

int mvpWriteXldContour(const char *filename, XldTotal *t)
{
    FILE *f;
    int i, j, k;
    if (!filename || !t || (t->nContour > 0 && !t->contour)) return ERR_INPUT_NULL_POINTER;
    f = fopen(filename, "w");
    if (!f) return ERR_EIO;
    fprintf(f, "XLD %d %d\n", t->nContour, t->xldAttrib);
    for (i = 0; i < t->nContour; i++) {
        const XldContour *c = &t->contour[i];
        int n = c->pts ? c->nVertex : 0;
        fprintf(f, "%d\n", n);
        for (j = 0; j < n; j++) {
            fprintf(f, "%.9g %.9g", c->pts[j].x, c->pts[j].y);
            for (k = 0; k < 5; k++) fprintf(f, " %.9g", c->pts[j].attrib[k]);
            fputc('\n', f);
        }
    }
    return fclose(f) == 0 ? MVP_OK : ERR_EIO;
}

int mvpReadXldContour(const char *filename, XldTotal *t)
{
    FILE *f;
    int n, attrib, i, j, k;
    if (!t) return ERR_INPUT_NULL_POINTER;
    xld_init(t, 0);
    if (!filename || !(f = fopen(filename, "r"))) return ERR_EIO;
    if (fscanf(f, " XLD %d %d", &n, &attrib) != 2 || n < 0) { fclose(f); return ERR_EIO; }
    free(t->contour);
    xld_init(t, n);
    t->xldAttrib = attrib;
    for (i = 0; i < n; i++) {
        int nv;
        XldVertex *v;
        if (fscanf(f, "%d", &nv) != 1 || nv < 0) break;
        v = xld_alloc(&t->contour[i], nv);
        for (j = 0; j < nv; j++) {
            if (fscanf(f, "%f %f", &v[j].x, &v[j].y) != 2) break;
            for (k = 0; k < 5; k++) if (fscanf(f, "%f", &v[j].attrib[k]) != 1) break;
        }
        if (j < nv) break;
    }
    fclose(f);
    if (i < n) { mvpReleaseXldContour(t); xld_init(t, 0); return ERR_EIO; }
    return MVP_OK;
}
