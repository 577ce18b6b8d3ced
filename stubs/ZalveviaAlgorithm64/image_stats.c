/* Plain stand-in of the native engine (ZalveviaAlgorithm64): gray statistics of an image over its
   domain (first channel), and the release of native result arrays. */
#include "image_int.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

/* absoluteHisto and relativeHisto hold 256 entries; values outside 0..255 count in the end bins */
int mvpGrayHisto(MvpImageStruct *imgSrc, int *absoluteHisto, float *relativeHisto)
{
    Region d = {0};
    long total = 0;
    int i, x;
    SRC(m, imgSrc);
    if (!absoluteHisto || !relativeHisto) return ERR_NULL_POINTER;
    if (m->channel < 1) return ERR_IMAGE_TYPE;
    memset(absoluteHisto, 0, 256 * sizeof(int));
    img_domain(m, &d);
    for (i = 0; i < d.n; i++)
        for (x = d.runs[i].c1; x <= d.runs[i].c2; x++) {
            double v = img_px(m, d.runs[i].row, x, 0);
            absoluteHisto[v < 0 ? 0 : v > 255 ? 255 : (int)v]++;
            total++;
        }
    reg_clear(&d);
    for (i = 0; i < 256; i++) relativeHisto[i] = total ? (float)absoluteHisto[i] / total : 0.0f;
    return MVP_OK;
}

/* mean and standard deviation of the gray values in the domain (0 and 0 for an empty domain) */
int mvpIntensity(MvpImageStruct *imgSrc, float *meanVal, float *deviationVal)
{
    Region d = {0};
    double s = 0, s2 = 0, n = 0, mean, var;
    int i, x;
    SRC(m, imgSrc);
    if (!meanVal || !deviationVal) return ERR_NULL_POINTER;
    if (m->channel < 1) return ERR_IMAGE_TYPE;
    img_domain(m, &d);
    for (i = 0; i < d.n; i++)
        for (x = d.runs[i].c1; x <= d.runs[i].c2; x++) {
            double v = img_px(m, d.runs[i].row, x, 0);
            s += v;
            s2 += v * v;
            n++;
        }
    reg_clear(&d);
    mean = n > 0 ? s / n : 0;
    var = n > 0 ? s2 / n - mean * mean : 0;
    *meanVal = (float)mean;
    *deviationVal = (float)sqrt(var > 0 ? var : 0);
    return MVP_OK;
}

/* result arrays come from out_alloc (malloc) */
int mvpClearTuple(void *tuple)
{
    free(tuple);
    return MVP_OK;
}
