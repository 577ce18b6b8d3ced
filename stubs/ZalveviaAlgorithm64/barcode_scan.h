/* Plain stand-in of the native engine (ZalveviaAlgorithm64): code reading shared by the barcode (barcode.c),
   data-code (datacode.c) and DL code (dlcode.c) readers. Decoding is handed to libzbar (linear codes and QR)
   and libdmtx (Data Matrix); the other kinds have no decoder here and are never found. No quality grading. */
#ifndef MVP_STUB_BARCODE_SCAN_H
#define MVP_STUB_BARCODE_SCAN_H

#include "core.h"

/* kinds of code, as bit numbers: the first eleven in the order of MvpBarcodeType and of the DL code keys */
enum {
    SCAN_EAN13, SCAN_CODE128, SCAN_CODE39, SCAN_EAN8, SCAN_UPCA, SCAN_UPCE, SCAN_CODE93, SCAN_ITF25,
    SCAN_INDUSTRIAL25, SCAN_MSI, SCAN_MATRIX2OF5, SCAN_QR, SCAN_DM, SCAN_KINDS
};
#define SCAN_LINEAR ((1u << (SCAN_MATRIX2OF5 + 1)) - 1u)

#define ERR_SCAN_NULL_POINTER (-1111)     /* MVP_ERR_INPUT_NULL_POINTER */
#define ERR_SCAN_INVALID_PARAM (-1118)    /* MVP_ERR_INVALID_PARAMETER */

typedef struct { float x, y; } ScanPt;

/* ROI structs of src/Common/Params/MVPStruct.cs (MvpMask, MvpMaskRoi) */
typedef struct { int width, height; unsigned char *imageData; int reserved[28]; } ScanMask;
typedef struct { int num; MvpRect rect[64]; ScanMask *mask; } ScanRoi;

typedef struct {
    int kind;              /* SCAN_* */
    char *text;            /* malloc'd, NUL-terminated, len bytes */
    int len;
    ScanPt pt[4];          /* corners: top-left, top-right, bottom-right, bottom-left (x = column, y = row) */
    double angle;          /* degrees, counter-clockwise from the x axis, of the top edge */
    double ppm;            /* pixels per module, 0 when not known */
    int version;           /* Data Matrix size index + 1, 0 when not known */
    int dark;              /* 1: dark code on light ground, 0: light on dark */
} ScanHit;

/* the 8-bit gray pixels (w*h, malloc'd) to search: the image inside its domain and the roi (NULL: none);
   the rest white. NULL when the image is not live. */
unsigned char *scan_gray(const MvpImageStruct *img, const ScanRoi *roi, int *w, int *h);

/* reads up to max codes (<= 0: no limit) of the kinds in `kinds` (bits 1 << SCAN_*); polarity 0 any,
   1 dark on light, 2 light on dark; timeoutMs bounds the Data Matrix search (<= 0: none).
   Appends to *hits / *n (a malloc'd array). */
void scan_codes(const unsigned char *gray, int w, int h, unsigned kinds, int max, int polarity, int timeoutMs,
                ScanHit **hits, int *n);

void scan_free(ScanHit *hits, int n);

#endif
