/* Plain stand-in of the native engine (MvsSupport64): the system settings read back (shared with
   ZalveviaAlgorithm64's mvpSetSystem through core.h) and the bounding box of an image's domain.
   The ROI channel handles of ImageRoi are in roi.c. */
#include "core.h"
#include <stdlib.h>
#include <string.h>
#include <limits.h>

#define ERR_SYS_EFREE    (-2)
#define ERR_INPUT_VALUE  (-1107)
#define ERR_NULL_POINTER (-1111)

int mvsGetSystem(int sysFeature, int *sysParam)
{
    if (!sysParam) return ERR_NULL_POINTER;
    *sysParam = sys_get(sysFeature);
    return MVP_OK;
}

/* smallest axis-parallel rectangle around the image's domain (all -1 for an empty domain) */
int mvpSmallestRectangle(MvpImageStruct *img, int *row1, int *column1, int *row2, int *column2)
{
    Region d = {0};
    int i, r0 = INT_MAX, c0 = INT_MAX, r1 = -1, c1 = -1;
    ImgMeta *m = img_get(img);
    if (!m) return ERR_NULL_POINTER;
    img_domain(m, &d);
    for (i = 0; i < d.n; i++) {
        if (d.runs[i].row < r0) r0 = d.runs[i].row;
        if (d.runs[i].row > r1) r1 = d.runs[i].row;
        if (d.runs[i].c1 < c0) c0 = d.runs[i].c1;
        if (d.runs[i].c2 > c1) c1 = d.runs[i].c2;
    }
    if (d.n == 0) r0 = c0 = -1;
    reg_clear(&d);
    if (row1) *row1 = r0;
    if (column1) *column1 = c0;
    if (row2) *row2 = r1;
    if (column2) *column2 = c1;
    return MVP_OK;
}
