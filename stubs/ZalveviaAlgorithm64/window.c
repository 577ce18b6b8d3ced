/* Plain stand-in of the native engine (ZalveviaAlgorithm64): the display window (MvpWindowsApi).
   A window is an id opened on any parent handle. It draws nothing: the display, colour, interactive
   draw and stop-paint calls not written here are the weak defaults (success, the Draw* outputs stay as
   the C# seeded them). Per window it keeps its parent, place, font, the part set and a copy of the last
   image shown, so that mvpDumpWindowImage (the shown image, cut to the part) and mvpGetPixelInfo (the
   gray value there) give back what was really shown. The mouse callback is kept and never called.
   Close and resize accept any handle, 0 included (the C# finalizer calls them on its own thread,
   before or after the window exists). */
#include "core.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <pthread.h>

typedef int (*MouseCallback)(void *info);

typedef struct {
    long long id;
    long long parent;
    MvpRect rect;                        /* x = column, y = row */
    double part[4];                      /* row1, col1, row2, col2 */
    int partSet;
    ImgMeta *shown;                      /* copy of the last image shown, NULL when none */
    MouseCallback mouse, mouseWPF;       /* kept, never called: no user input here */
    char font[128];
} Win;

static pthread_mutex_t win_lock = PTHREAD_MUTEX_INITIALIZER;
static Win **wins;
static int nwins, capwins;
static long long next_id = 1;

/* the caller holds win_lock */
static Win *win_find(long long h)
{
    int i;
    for (i = 0; i < nwins; i++)
        if (wins[i]->id == h) return wins[i];
    return NULL;
}

static void copy_str(char *dst, size_t n, const char *src)
{
    if (!src) src = "";
    strncpy(dst, src, n - 1);
    dst[n - 1] = 0;
}

/* runs the statements with w = the window of handle h, when there is one */
#define WITH_WIN(h, ...) do { Win *w; pthread_mutex_lock(&win_lock); w = win_find(h); if (w) { __VA_ARGS__; } pthread_mutex_unlock(&win_lock); } while (0)

/* ---- windows ---- */
int open_window(MvpRect *rect, long long fatherWindow, void *hdev, const char *machine, long long *windowHandle)
{
    Win *w = calloc(1, sizeof(Win));
    if (rect) w->rect = *rect;
    w->parent = fatherWindow;
    pthread_mutex_lock(&win_lock);
    if (nwins == capwins) {
        capwins = capwins ? capwins * 2 : 8;
        wins = realloc(wins, capwins * sizeof(Win *));
    }
    w->id = next_id++;
    wins[nwins++] = w;
    pthread_mutex_unlock(&win_lock);
    if (windowHandle) *windowHandle = w->id;
    return MVP_OK;
}

int mvpCloseWindow(long long windowHandle)
{
    int i;
    Win *w = NULL;
    pthread_mutex_lock(&win_lock);
    for (i = 0; i < nwins; i++)
        if (wins[i]->id == windowHandle) {
            w = wins[i];
            wins[i] = wins[--nwins];
            break;
        }
    pthread_mutex_unlock(&win_lock);
    if (w) {
        img_free(w->shown);
        free(w);
    }
    return MVP_OK;
}

int mvpResizeWindow(long long windowHandle, int row, int column, int width, int height)
{
    WITH_WIN(windowHandle, w->rect.x = column; w->rect.y = row; w->rect.width = width; w->rect.height = height);
    return MVP_OK;
}

void mvpAttachMouseCallback(long long windowHandle, MouseCallback cb) { WITH_WIN(windowHandle, w->mouse = cb); }
void mvpAttachMouseCallbackWPF(long long windowHandle, MouseCallback cb) { WITH_WIN(windowHandle, w->mouseWPF = cb); }

/* ---- settings ---- */
int mvpSetFont(long long windowHandle, const char *font)
{
    WITH_WIN(windowHandle, copy_str(w->font, sizeof w->font, font));
    return MVP_OK;
}

int mvpSetPart(long long windowHandle, double row1, double col1, double row2, double col2)
{
    WITH_WIN(windowHandle, w->part[0] = row1; w->part[1] = col1; w->part[2] = row2; w->part[3] = col2; w->partSet = 1);
    return MVP_OK;
}

/* An estimate from the font size (the first number in the font string, 16 when none): each character
   is half the size wide, the ascent is 4/5 of the size. */
int mvpGetStringExtents(long long windowHandle, const char *text, int *ascent, int *descent, int *width, int *height)
{
    int size = 16, n = 0;
    const char *p;
    WITH_WIN(windowHandle, for (p = w->font; *p; p++) if (*p >= '0' && *p <= '9') { size = atoi(p); break; });
    if (size <= 0) size = 16;
    for (p = text ? text : ""; *p; p++)
        if (((unsigned char)*p & 0xC0) != 0x80) n++;   /* UTF-8 characters */
    if (ascent) *ascent = size * 4 / 5;
    if (descent) *descent = size - size * 4 / 5;
    if (width) *width = n * size / 2;
    if (height) *height = size;
    return MVP_OK;
}

/* ---- what was shown ---- */
void mvpDispImageEx(MvpImageStruct *image, long long windowHandle)
{
    ImgMeta *m = img_get(image), *copy, *old = NULL;
    if (!m) return;
    copy = img_copy(m);
    pthread_mutex_lock(&win_lock);
    {
        Win *w = win_find(windowHandle);
        if (w) {
            old = w->shown;
            w->shown = copy;
            copy = NULL;
        }
    }
    pthread_mutex_unlock(&win_lock);
    img_free(old);
    img_free(copy);
}

int mvpClearWindowEx(long long windowHandle)
{
    ImgMeta *old = NULL;
    WITH_WIN(windowHandle, old = w->shown; w->shown = NULL);
    img_free(old);
    return MVP_OK;
}

static int round_px(double v) { return (int)floor(v + 0.5); }

/* The shown image cut to the part (clipped to the image); the whole image when no part was set.
   Nothing shown, or a part outside the image: the output stays as the caller gave it. */
int mvpDumpWindowImage(long long windowHandle, MvpImageStruct *image)
{
    ImgMeta *d = NULL;
    pthread_mutex_lock(&win_lock);
    {
        Win *w = win_find(windowHandle);
        if (w && w->shown) {
            ImgMeta *s = w->shown;
            int r1 = 0, c1 = 0, r2 = s->height - 1, c2 = s->width - 1, r, c, ch;
            if (w->partSet) {
                if (round_px(w->part[0]) > r1) r1 = round_px(w->part[0]);
                if (round_px(w->part[1]) > c1) c1 = round_px(w->part[1]);
                if (round_px(w->part[2]) < r2) r2 = round_px(w->part[2]);
                if (round_px(w->part[3]) < c2) c2 = round_px(w->part[3]);
            }
            if (r1 == 0 && c1 == 0 && r2 == s->height - 1 && c2 == s->width - 1) {
                d = img_copy(s);
            } else if (r2 >= r1 && c2 >= c1) {
                d = img_new(c2 - c1 + 1, r2 - r1 + 1, s->dataType, s->channel, s->pixelFormat);
                d->colorSpace = s->colorSpace;
                for (r = r1; r <= r2; r++)
                    for (c = c1; c <= c2; c++)
                        for (ch = 0; ch < s->channel; ch++)
                            img_setpx(d, r - r1, c - c1, ch, img_px(s, r, c, ch));
            }
        }
    }
    pthread_mutex_unlock(&win_lock);
    if (d && image) img_set(image, d);
    else img_free(d);
    return MVP_OK;
}

/* MvpImagePixelInfo { double gray; }: the mean of the channels of the shown pixel (image coordinates),
   0 outside the image or when nothing is shown. */
int mvpGetPixelInfo(long long windowHandle, double row, double col, void *pixelInfo)
{
    double gray = 0;
    WITH_WIN(windowHandle, if (w->shown && w->shown->channel > 0) {
        int r = round_px(row), c = round_px(col), ch;
        for (ch = 0; ch < w->shown->channel; ch++) gray += img_px(w->shown, r, c, ch);
        gray /= w->shown->channel;
    });
    if (pixelInfo) memcpy(pixelInfo, &gray, sizeof gray);
    return MVP_OK;
}
