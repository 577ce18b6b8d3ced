/* Plain stand-in of the native engine (ZalveviaAlgorithm64): 2-D geometry of points, lines, segments and
   circles (MvpMeasureApi), done with the plain formulas.
   Coordinates: x = column, y = row (rows grow downwards). Angles follow the system settings of mvpSetSystem:
   MVP_SYS_TYPE_RADIAN = MVP_SYS_TRUE gives radians, otherwise degrees; MVP_SYS_TYPE_CLOCKWISE = MVP_SYS_FALSE
   counts angles counter-clockwise on the screen (upwards positive), otherwise clockwise (downwards positive,
   the image frame). The lm_* angle helpers here are shared with the caliper, metrology and XLD stand-ins.
   Success is 0. */
#include "core.h"
#include <math.h>
#include <string.h>

#define SYS_CLOCKWISE 1
#define SYS_RADIAN 4
#define SYS_TRUE 1
#define SYS_FALSE 2
#define ERR_INPUT_CONTROL_VALUE (-1107)

typedef struct { MvpPoint2D64f point; float angle; } MvpLinePA64f;
typedef struct { double cx, cy, radius; } MvpCircle64f;
typedef struct { MvpPoint2D64f pt1, pt2; } MvpLineSegTwoPt64f;
typedef struct { float angle, length; MvpPoint2D64f pt; } MvpLineSegPtSlope64f;
/* Mono marshals the C# MvpLineSeg (with its explicit-layout union) with the union at offset 4, 256 bytes
   in all (measured with Marshal.OffsetOf / SizeOf); the packing mirrors that. */
#pragma pack(push, 4)
typedef struct {
    int type;                                   /* 0: two points, 1: point, angle and length */
    union { MvpLineSegTwoPt64f twoPt; MvpLineSegPtSlope64f ptSlope; char raw[128]; } lineSeg;
    int reserved[31];
} MvpLineSeg;
#pragma pack(pop)
_Static_assert(sizeof(MvpLineSeg) == 256 && sizeof(MvpLinePA64f) == 24, "layouts of the C# structs under Mono");

/* ---- angles (shared) ---- */
static int lm_ccw(void) { return sys_get(SYS_CLOCKWISE) == SYS_FALSE; }

/* a user angle (system units and direction) -> radians in the image frame */
double lm_ang_in(double a)
{
    double r = sys_get(SYS_RADIAN) == SYS_TRUE ? a : a * M_PI / 180.0;
    return lm_ccw() ? -r : r;
}

/* radians in the user's direction -> system units */
static double lm_units(double r)
{
    return sys_get(SYS_RADIAN) == SYS_TRUE ? r : r * 180.0 / M_PI;
}

/* r reduced into (lo, lo + period] */
static double lm_wrap(double r, double lo, double period)
{
    while (r <= lo) r += period;
    while (r > lo + period) r -= period;
    return r;
}

/* the direction (dx, dy) in the image frame -> user angle in (-180, 180] degrees or (-pi, pi] */
double lm_ang_out(double dx, double dy)
{
    return lm_units(atan2(lm_ccw() ? -dy : dy, dx));
}

/* unit direction of a user angle, in the image frame */
void lm_dir(double a, double *dx, double *dy)
{
    double r = lm_ang_in(a);
    *dx = cos(r);
    *dy = sin(r);
}

/* angle from direction a to direction b, in the user's direction, reduced into (lo, lo + period] radians */
static double lm_turn(double ax, double ay, double bx, double by, double lo, double period)
{
    double s = ax * by - ay * bx, c = ax * bx + ay * by;
    double r = atan2(lm_ccw() ? -s : s, c);
    return lm_units(lm_wrap(r, lo, period));
}

/* ---- plain helpers ---- */
static MvpPoint2D64f P(double x, double y) { MvpPoint2D64f p; p.x = x; p.y = y; return p; }
static double dist(MvpPoint2D64f a, MvpPoint2D64f b) { return hypot(a.x - b.x, a.y - b.y); }

static void line_dir(MvpLinePA64f l, double *dx, double *dy) { lm_dir(l.angle, dx, dy); }

static void seg_points(const MvpLineSeg *s, MvpPoint2D64f *a, MvpPoint2D64f *b)
{
    if (s->type == 1) {
        double dx, dy;
        lm_dir(s->lineSeg.ptSlope.angle, &dx, &dy);
        *a = s->lineSeg.ptSlope.pt;
        *b = P(a->x + dx * s->lineSeg.ptSlope.length, a->y + dy * s->lineSeg.ptSlope.length);
    } else {
        *a = s->lineSeg.twoPt.pt1;
        *b = s->lineSeg.twoPt.pt2;
    }
}

/* foot of p on the line through a with direction (dx, dy) (unit), and its parameter t */
static MvpPoint2D64f foot(MvpPoint2D64f p, MvpPoint2D64f a, double dx, double dy, double *t)
{
    double tt = (p.x - a.x) * dx + (p.y - a.y) * dy;
    if (t) *t = tt;
    return P(a.x + tt * dx, a.y + tt * dy);
}

/* nearest point to p on segment ab */
static MvpPoint2D64f seg_near(MvpPoint2D64f p, MvpPoint2D64f a, MvpPoint2D64f b)
{
    double vx = b.x - a.x, vy = b.y - a.y, l2 = vx * vx + vy * vy, t;
    if (l2 == 0) return a;
    t = ((p.x - a.x) * vx + (p.y - a.y) * vy) / l2;
    t = t < 0 ? 0 : t > 1 ? 1 : t;
    return P(a.x + t * vx, a.y + t * vy);
}

/* intersection of the lines p + s*u and q + t*v; 0 when parallel */
static int lines_meet(MvpPoint2D64f p, double ux, double uy, MvpPoint2D64f q, double vx, double vy,
                      double *s, double *t)
{
    double den = ux * vy - uy * vx;
    double wx = q.x - p.x, wy = q.y - p.y;
    if (fabs(den) < 1e-12) return 0;
    *s = (wx * vy - wy * vx) / den;
    *t = (wx * uy - wy * ux) / den;
    return 1;
}

/* points of the line a + t*(dx, dy) (unit) on circle c: count, parameters in t[2] */
static int line_circle(MvpPoint2D64f a, double dx, double dy, MvpCircle64f c, double t[2])
{
    double t0, h2, s;
    MvpPoint2D64f f = foot(P(c.cx, c.cy), a, dx, dy, &t0);
    h2 = (f.x - c.cx) * (f.x - c.cx) + (f.y - c.cy) * (f.y - c.cy);
    if (h2 > c.radius * c.radius) return 0;
    s = sqrt(c.radius * c.radius - h2);
    t[0] = t0 - s;
    t[1] = t0 + s;
    return s == 0 ? 1 : 2;
}

static int circle_circle(MvpCircle64f a, MvpCircle64f b, MvpPoint2D64f pts[2])
{
    double d = hypot(b.cx - a.cx, b.cy - a.cy), l, h2, ux, uy;
    if (d == 0 || d > a.radius + b.radius || d < fabs(a.radius - b.radius)) return 0;
    l = (a.radius * a.radius - b.radius * b.radius + d * d) / (2 * d);
    h2 = a.radius * a.radius - l * l;
    if (h2 < 0) h2 = 0;
    ux = (b.cx - a.cx) / d;
    uy = (b.cy - a.cy) / d;
    pts[0] = P(a.cx + l * ux - sqrt(h2) * uy, a.cy + l * uy + sqrt(h2) * ux);
    pts[1] = P(a.cx + l * ux + sqrt(h2) * uy, a.cy + l * uy - sqrt(h2) * ux);
    return h2 == 0 ? 1 : 2;
}

/* ---- angles ---- */
int mvpAngleLineLine(MvpLinePA64f lineA, MvpLinePA64f lineB, float *angle)
{
    double ax, ay, bx, by;
    line_dir(lineA, &ax, &ay);
    line_dir(lineB, &bx, &by);
    *angle = (float)lm_turn(ax, ay, bx, by, -M_PI / 2, M_PI);
    return MVP_OK;
}

int mvpAnglePointPoint(MvpPoint2D64f pointA, MvpPoint2D64f pointB, float *angle)
{
    *angle = (float)lm_ang_out(pointB.x - pointA.x, pointB.y - pointA.y);
    return MVP_OK;
}

int mvpAngleLlInner(double rowBegin1, double colBegin1, double rowEnd1, double colEnd1,
                    double rowBegin2, double colBegin2, double rowEnd2, double colEnd2, double *angle)
{
    *angle = lm_turn(colEnd1 - colBegin1, rowEnd1 - rowBegin1, colEnd2 - colBegin2, rowEnd2 - rowBegin2,
                     -M_PI, 2 * M_PI);
    return MVP_OK;
}

/* ---- distances ---- */
int mvpDistancePointPoint(MvpPoint2D64f pointA, MvpPoint2D64f pointB, double *distance, float *angle)
{
    *distance = dist(pointA, pointB);
    *angle = (float)lm_ang_out(pointB.x - pointA.x, pointB.y - pointA.y);
    return MVP_OK;
}

int mvpDistancePointLine(MvpPoint2D64f point, MvpLinePA64f line, double *distance, MvpPoint2D64f *linePoint)
{
    double dx, dy;
    line_dir(line, &dx, &dy);
    *linePoint = foot(point, line.point, dx, dy, NULL);
    *distance = dist(point, *linePoint);
    return MVP_OK;
}

int mvpDistancePointCircle(MvpPoint2D64f point, MvpCircle64f circle, double *distance, MvpPoint2D64f *circlePoint)
{
    double d = hypot(point.x - circle.cx, point.y - circle.cy);
    double ux = d > 0 ? (point.x - circle.cx) / d : 1, uy = d > 0 ? (point.y - circle.cy) / d : 0;
    *distance = fabs(d - circle.radius);
    *circlePoint = P(circle.cx + circle.radius * ux, circle.cy + circle.radius * uy);
    return MVP_OK;
}

int mvpDistancePointSegment(MvpPoint2D64f point, MvpLineSeg lineSeg, double *distance, MvpPoint2D64f *segPoint)
{
    MvpPoint2D64f a, b;
    seg_points(&lineSeg, &a, &b);
    *segPoint = seg_near(point, a, b);
    *distance = dist(point, *segPoint);
    return MVP_OK;
}

int mvpDistanceCircleCircle(MvpCircle64f circleA, MvpCircle64f circleB, double *distance,
                            MvpPoint2D64f *pointA, MvpPoint2D64f *pointB)
{
    double d = hypot(circleB.cx - circleA.cx, circleB.cy - circleA.cy);
    double ux = d > 0 ? (circleB.cx - circleA.cx) / d : 1, uy = d > 0 ? (circleB.cy - circleA.cy) / d : 0;
    double ra = circleA.radius, rb = circleB.radius;
    MvpPoint2D64f pts[2];
    if (d >= ra + rb) {                                   /* apart */
        *distance = d - ra - rb;
        *pointA = P(circleA.cx + ra * ux, circleA.cy + ra * uy);
        *pointB = P(circleB.cx - rb * ux, circleB.cy - rb * uy);
    } else if (d > fabs(ra - rb)) {                       /* crossing */
        circle_circle(circleA, circleB, pts);
        *distance = 0;
        *pointA = *pointB = pts[0];
    } else {                                              /* one inside the other */
        double s = ra >= rb ? 1 : -1;
        *distance = fabs(ra - rb) - d;
        *pointA = P(circleA.cx + s * ra * ux, circleA.cy + s * ra * uy);
        *pointB = P(circleB.cx + s * rb * ux, circleB.cy + s * rb * uy);
    }
    return MVP_OK;
}

int mvpDistanceLineCircle(MvpLinePA64f line, MvpCircle64f circle, double *distance,
                          MvpPoint2D64f *linePoint, MvpPoint2D64f *circlePoint)
{
    double dx, dy, t[2], h;
    MvpPoint2D64f f;
    line_dir(line, &dx, &dy);
    f = foot(P(circle.cx, circle.cy), line.point, dx, dy, NULL);
    h = hypot(f.x - circle.cx, f.y - circle.cy);
    if (h > circle.radius) {
        *distance = h - circle.radius;
        *linePoint = f;
        *circlePoint = P(circle.cx + circle.radius * (f.x - circle.cx) / h, circle.cy + circle.radius * (f.y - circle.cy) / h);
    } else {
        line_circle(line.point, dx, dy, circle, t);
        *distance = 0;
        *linePoint = *circlePoint = P(line.point.x + t[0] * dx, line.point.y + t[0] * dy);
    }
    return MVP_OK;
}

int mvpDistanceSegmentCircle(MvpLineSeg lineSeg, MvpCircle64f circle, double *distance,
                             MvpPoint2D64f *segPoint, MvpPoint2D64f *circlePoint)
{
    MvpPoint2D64f a, b, c = P(circle.cx, circle.cy), q, far;
    double dn, df;
    seg_points(&lineSeg, &a, &b);
    q = seg_near(c, a, b);
    dn = dist(q, c);
    far = dist(a, c) >= dist(b, c) ? a : b;
    df = dist(far, c);
    if (dn > circle.radius) {                              /* outside */
        *distance = dn - circle.radius;
        *segPoint = q;
        *circlePoint = P(c.x + circle.radius * (q.x - c.x) / dn, c.y + circle.radius * (q.y - c.y) / dn);
    } else if (df < circle.radius) {                       /* inside */
        *distance = circle.radius - df;
        *segPoint = far;
        *circlePoint = df > 0 ? P(c.x + circle.radius * (far.x - c.x) / df, c.y + circle.radius * (far.y - c.y) / df)
                              : P(c.x + circle.radius, c.y);
    } else {                                               /* crossing */
        double l = dist(a, b), t[2], dx = l > 0 ? (b.x - a.x) / l : 1, dy = l > 0 ? (b.y - a.y) / l : 0;
        int n = line_circle(a, dx, dy, circle, t), i;
        double tt = t[0];
        for (i = 0; i < n; i++)
            if (t[i] >= -1e-9 && t[i] <= l + 1e-9) { tt = t[i]; break; }
        *distance = 0;
        *segPoint = *circlePoint = P(a.x + tt * dx, a.y + tt * dy);
    }
    return MVP_OK;
}

/* shortest distance between segment ab and the line q + t*(vx, vy) */
static void seg_line(MvpPoint2D64f a, MvpPoint2D64f b, MvpPoint2D64f q, double vx, double vy,
                     double *d, MvpPoint2D64f *sp, MvpPoint2D64f *lp)
{
    double l = dist(a, b), ux = l > 0 ? (b.x - a.x) / l : 1, uy = l > 0 ? (b.y - a.y) / l : 0, s, t;
    if (lines_meet(a, ux, uy, q, vx, vy, &s, &t) && s >= 0 && s <= l) {
        *d = 0;
        *sp = *lp = P(a.x + s * ux, a.y + s * uy);
        return;
    }
    {
        MvpPoint2D64f fa = foot(a, q, vx, vy, NULL), fb = foot(b, q, vx, vy, NULL);
        if (dist(a, fa) <= dist(b, fb)) { *d = dist(a, fa); *sp = a; *lp = fa; }
        else { *d = dist(b, fb); *sp = b; *lp = fb; }
    }
}

/* the flag (1: segment to line, 2: line to segment) only names the side measured from */
int mvpDistanceSegmentLine(MvpLineSeg segA, MvpLinePA64f lineB, double *distance,
                           MvpPoint2D64f *segPointA, MvpPoint2D64f *linePointB, int flag)
{
    MvpPoint2D64f a, b;
    double vx, vy;
    seg_points(&segA, &a, &b);
    line_dir(lineB, &vx, &vy);
    seg_line(a, b, lineB.point, vx, vy, distance, segPointA, linePointB);
    return MVP_OK;
}

static void seg_seg(MvpPoint2D64f a, MvpPoint2D64f b, MvpPoint2D64f c, MvpPoint2D64f d,
                    double *dd, MvpPoint2D64f *pa, MvpPoint2D64f *pb)
{
    double la = dist(a, b), lc = dist(c, d), s, t, best;
    double ux = la > 0 ? (b.x - a.x) / la : 1, uy = la > 0 ? (b.y - a.y) / la : 0;
    double vx = lc > 0 ? (d.x - c.x) / lc : 1, vy = lc > 0 ? (d.y - c.y) / lc : 0;
    MvpPoint2D64f q;
    if (lines_meet(a, ux, uy, c, vx, vy, &s, &t) && s >= 0 && s <= la && t >= 0 && t <= lc) {
        *dd = 0;
        *pa = *pb = P(a.x + s * ux, a.y + s * uy);
        return;
    }
    q = seg_near(a, c, d); best = dist(a, q); *pa = a; *pb = q;
    q = seg_near(b, c, d); if (dist(b, q) < best) { best = dist(b, q); *pa = b; *pb = q; }
    q = seg_near(c, a, b); if (dist(c, q) < best) { best = dist(c, q); *pa = q; *pb = c; }
    q = seg_near(d, a, b); if (dist(d, q) < best) { best = dist(d, q); *pa = q; *pb = d; }
    *dd = best;
}

/* the flag (1: segment A to segment B) only names the side measured from */
int mvpDistanceSegmentSegment(MvpLineSeg segA, MvpLineSeg segB, double *distance,
                              MvpPoint2D64f *segPointA, MvpPoint2D64f *segPointB, int flag)
{
    MvpPoint2D64f a, b, c, d;
    seg_points(&segA, &a, &b);
    seg_points(&segB, &c, &d);
    seg_seg(a, b, c, d, distance, segPointA, segPointB);
    return MVP_OK;
}

int mvpConcentricity(MvpCircle64f circleA, MvpCircle64f circleB, double *distance)
{
    *distance = hypot(circleB.cx - circleA.cx, circleB.cy - circleA.cy);
    return MVP_OK;
}

/* ---- intersections ---- */
int mvpIntersectCircleCircle(MvpCircle64f pA, MvpCircle64f pB, int *npt, MvpPoint2D64f *pts)
{
    MvpPoint2D64f p[2];
    int n = circle_circle(pA, pB, p), i;
    for (i = 0; i < n; i++) pts[i] = p[i];
    *npt = n;
    return MVP_OK;
}

int mvpIntersectLineCircle(MvpLinePA64f pA, MvpCircle64f pB, int *npt, MvpPoint2D64f *pts)
{
    double dx, dy, t[2];
    int n, i;
    line_dir(pA, &dx, &dy);
    n = line_circle(pA.point, dx, dy, pB, t);
    for (i = 0; i < n; i++) pts[i] = P(pA.point.x + t[i] * dx, pA.point.y + t[i] * dy);
    *npt = n;
    return MVP_OK;
}

int mvpIntersectLineLine(MvpLinePA64f pA, MvpLinePA64f pB, float *angle, int *npt, MvpPoint2D64f *pts)
{
    double ux, uy, vx, vy, s, t;
    line_dir(pA, &ux, &uy);
    line_dir(pB, &vx, &vy);
    *angle = (float)lm_turn(ux, uy, vx, vy, -M_PI / 2, M_PI);
    *npt = 0;
    if (lines_meet(pA.point, ux, uy, pB.point, vx, vy, &s, &t)) {
        *pts = P(pA.point.x + s * ux, pA.point.y + s * uy);
        *npt = 1;
    }
    return MVP_OK;
}

int mvpIntersectSegmentCircle(MvpLineSeg pA, MvpCircle64f pB, int *npt, MvpPoint2D64f *pts)
{
    MvpPoint2D64f a, b;
    double l, dx, dy, t[2];
    int n, i, k = 0;
    seg_points(&pA, &a, &b);
    l = dist(a, b);
    dx = l > 0 ? (b.x - a.x) / l : 1;
    dy = l > 0 ? (b.y - a.y) / l : 0;
    n = line_circle(a, dx, dy, pB, t);
    for (i = 0; i < n; i++)
        if (t[i] >= -1e-9 && t[i] <= l + 1e-9) pts[k++] = P(a.x + t[i] * dx, a.y + t[i] * dy);
    *npt = k;
    return MVP_OK;
}

int mvpIntersectSegmentSegment(MvpLineSeg pA, MvpLineSeg pB, int *npt, MvpPoint2D64f *pts)
{
    MvpPoint2D64f a, b, c, d;
    double la, lc, s, t;
    seg_points(&pA, &a, &b);
    seg_points(&pB, &c, &d);
    la = dist(a, b);
    lc = dist(c, d);
    *npt = 0;
    if (la > 0 && lc > 0 &&
        lines_meet(a, (b.x - a.x) / la, (b.y - a.y) / la, c, (d.x - c.x) / lc, (d.y - c.y) / lc, &s, &t) &&
        s >= -1e-9 && s <= la + 1e-9 && t >= -1e-9 && t <= lc + 1e-9) {
        *pts = P(a.x + s * (b.x - a.x) / la, a.y + s * (b.y - a.y) / la);
        *npt = 1;
    }
    return MVP_OK;
}

int mvpIntersectSegmentLine(MvpLineSeg pA, MvpLinePA64f pB, int *npt, MvpPoint2D64f *pts)
{
    MvpPoint2D64f a, b;
    double l, vx, vy, s, t;
    seg_points(&pA, &a, &b);
    l = dist(a, b);
    line_dir(pB, &vx, &vy);
    *npt = 0;
    if (l > 0 && lines_meet(a, (b.x - a.x) / l, (b.y - a.y) / l, pB.point, vx, vy, &s, &t) &&
        s >= -1e-9 && s <= l + 1e-9) {
        *pts = P(a.x + s * (b.x - a.x) / l, a.y + s * (b.y - a.y) / l);
        *npt = 1;
    }
    return MVP_OK;
}

/* the line through (r1, c1) and (r2, c2) against the arc of the circle from startPhi to endPhi;
   order 1 runs the arc in the positive angle direction, otherwise in the negative one */
int mvpIntersectionLineCircle(double lineRow1, double lineColumn1, double lineRow2, double lineColumn2,
                              double circleRow, double circleColumn, double circleRadius,
                              double circleStartPhi, double circleEndPhi, int circlePointOrder,
                              double *row, double *column, int *npt)
{
    MvpCircle64f c;
    MvpPoint2D64f a = P(lineColumn1, lineRow1);
    double l = hypot(lineColumn2 - lineColumn1, lineRow2 - lineRow1), dx, dy, t[2];
    double full = lm_units(2 * M_PI), span;
    int n, i, k = 0;
    *npt = 0;
    if (l == 0) return ERR_INPUT_CONTROL_VALUE;
    dx = (lineColumn2 - lineColumn1) / l;
    dy = (lineRow2 - lineRow1) / l;
    c.cx = circleColumn; c.cy = circleRow; c.radius = circleRadius;
    n = line_circle(a, dx, dy, c, t);
    span = circlePointOrder == 1 ? circleEndPhi - circleStartPhi : circleStartPhi - circleEndPhi;
    for (i = 0; i < n; i++) {
        MvpPoint2D64f p = P(a.x + t[i] * dx, a.y + t[i] * dy);
        double phi = lm_ang_out(p.x - c.cx, p.y - c.cy);
        double off = circlePointOrder == 1 ? phi - circleStartPhi : circleStartPhi - phi;
        if (fabs(span) < full) {
            off = fmod(off, full); if (off < 0) off += full;
            span = fmod(span, full); if (span < 0) span += full;
            if (off > span + 1e-9) continue;
        }
        row[k] = p.y;
        column[k] = p.x;
        k++;
    }
    *npt = k;
    return MVP_OK;
}

/* ---- conversions and constructions ---- */
int mvpTransferSlope2Pt(MvpLineSegPtSlope64f *ptSlope, MvpLineSegTwoPt64f *twoPt)
{
    double dx, dy;
    lm_dir(ptSlope->angle, &dx, &dy);
    twoPt->pt1 = ptSlope->pt;
    twoPt->pt2 = P(ptSlope->pt.x + dx * ptSlope->length, ptSlope->pt.y + dy * ptSlope->length);
    return MVP_OK;
}

int mvpTransferPt2Slope(MvpLineSegTwoPt64f *twoPt, MvpLineSegPtSlope64f *ptSlope)
{
    ptSlope->pt = twoPt->pt1;
    ptSlope->length = (float)dist(twoPt->pt1, twoPt->pt2);
    ptSlope->angle = (float)lm_ang_out(twoPt->pt2.x - twoPt->pt1.x, twoPt->pt2.y - twoPt->pt1.y);
    return MVP_OK;
}

int mvpCreateLine(MvpPoint2D64f point, float angle, MvpLinePA64f *line)
{
    line->point = point;
    line->angle = angle;
    return MVP_OK;
}

int mvpCreateParallelLinePoint(MvpPoint2D64f point, MvpLinePA64f srcLine, MvpLinePA64f *dstLine)
{
    dstLine->point = point;
    dstLine->angle = srcLine.angle;
    return MVP_OK;
}

/* shifted by distance along the normal (-dy, dx) of the line's direction in the image frame */
int mvpCreateParallelLineDistance(double distance, MvpLinePA64f srcLine, MvpLinePA64f *dstLine)
{
    double dx, dy;
    line_dir(srcLine, &dx, &dy);
    dstLine->point = P(srcLine.point.x - dy * distance, srcLine.point.y + dx * distance);
    dstLine->angle = srcLine.angle;
    return MVP_OK;
}

int mvpCreatePerpendicularLine(MvpPoint2D64f point, MvpLinePA64f srcLine, MvpLinePA64f *dstLine)
{
    double dx, dy;
    line_dir(srcLine, &dx, &dy);
    dstLine->point = point;
    dstLine->angle = (float)lm_ang_out(-dy, dx);
    return MVP_OK;
}

int mvpCreateSegment(MvpPoint2D64f startPoint, MvpPoint2D64f endPoint, MvpLineSegTwoPt64f *lineSegment)
{
    lineSegment->pt1 = startPoint;
    lineSegment->pt2 = endPoint;
    return MVP_OK;
}

/* the mean of two (roughly parallel) segments; B's ends are paired with A's nearest ends */
int mvpCreateSegmentAvgSegment(MvpLineSegTwoPt64f lineSegmentA, MvpLineSegTwoPt64f lineSegmentB,
                               MvpLineSegTwoPt64f *lineSegment)
{
    MvpPoint2D64f b1 = lineSegmentB.pt1, b2 = lineSegmentB.pt2;
    if (dist(lineSegmentA.pt1, b1) + dist(lineSegmentA.pt2, b2) > dist(lineSegmentA.pt1, b2) + dist(lineSegmentA.pt2, b1)) {
        b1 = lineSegmentB.pt2;
        b2 = lineSegmentB.pt1;
    }
    lineSegment->pt1 = P((lineSegmentA.pt1.x + b1.x) / 2, (lineSegmentA.pt1.y + b1.y) / 2);
    lineSegment->pt2 = P((lineSegmentA.pt2.x + b2.x) / 2, (lineSegmentA.pt2.y + b2.y) / 2);
    return MVP_OK;
}

int mvpCreateCircle(MvpPoint2D64f centerPoint, double radius, MvpCircle64f *circle)
{
    circle->cx = centerPoint.x;
    circle->cy = centerPoint.y;
    circle->radius = radius;
    return MVP_OK;
}

int mvpCreateMidperpendicular(MvpPoint2D64f startPoint, MvpPoint2D64f endPoint, MvpLinePA64f *line)
{
    double dx = endPoint.x - startPoint.x, dy = endPoint.y - startPoint.y;
    line->point = P((startPoint.x + endPoint.x) / 2, (startPoint.y + endPoint.y) / 2);
    line->angle = (float)lm_ang_out(-dy, dx);
    return MVP_OK;
}

/* ---- projections ---- */
int mvpProjectionPlInner(double row, double column, double row1, double column1, double row2, double column2,
                         double *rowProj, double *colProj)
{
    double l = hypot(column2 - column1, row2 - row1);
    MvpPoint2D64f f;
    if (l == 0) return ERR_INPUT_CONTROL_VALUE;
    f = foot(P(column, row), P(column1, row1), (column2 - column1) / l, (row2 - row1) / l, NULL);
    *rowProj = f.y;
    *colProj = f.x;
    return MVP_OK;
}

/* points onto lines pairwise; one point goes onto every line, one line takes every point */
int mvpProjectionPl(double *row, double *column, int npt, double *row1, double *column1, double *row2,
                    double *column2, int nline, double *rowProj, double *colProj)
{
    int n = npt > nline ? npt : nline, k, r;
    if (npt < 1 || nline < 1 || (npt != nline && npt != 1 && nline != 1)) return ERR_INPUT_CONTROL_VALUE;
    for (k = 0; k < n; k++) {
        int i = npt == 1 ? 0 : k, j = nline == 1 ? 0 : k;
        r = mvpProjectionPlInner(row[i], column[i], row1[j], column1[j], row2[j], column2[j], &rowProj[k], &colProj[k]);
        if (r != MVP_OK) return r;
    }
    return MVP_OK;
}
