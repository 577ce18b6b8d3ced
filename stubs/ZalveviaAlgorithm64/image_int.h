/* Plain stand-in of the native engine (ZalveviaAlgorithm64): helpers shared by the image*.c files. */
#ifndef MVP_STUB_IMAGE_INT_H
#define MVP_STUB_IMAGE_INT_H

#include "core.h"

/* error codes used by the image entry points (src/Common/ErrorInfoEnum.cs) */
#define ERR_SYS_EFREE          (-2)
#define ERR_IMAGE_TYPE         (-1102)
#define ERR_IMAGEDATA_TYPE     (-1103)
#define ERR_IMAGESIZE          (-1104)
#define ERR_INPUT_VALUE        (-1107)
#define ERR_NULL_POINTER       (-1111)
#define ERR_READ_IMAGE         (-1115)
#define ERR_IMAGE_FORMAT       (-1116)
#define ERR_WRITE_FILE         (-2903)

/* a live image behind s, or return ERR_NULL_POINTER from the calling entry point */
#define SRC(m, s) ImgMeta *m = img_get(s); if (!m) return ERR_NULL_POINTER

/* stores m as the output image (freeing the image dst held before); 0, or an error when dst is NULL */
int  img_out(MvpImageStruct *dst, ImgMeta *m);
/* a new image shaped like m (size, data type, pixel format, colour space, domain) with ch channels */
ImgMeta *img_like(const ImgMeta *m, int channel, int dataType);
/* copies the domain of src to dst */
void img_copy_domain(ImgMeta *dst, const ImgMeta *src);
/* stored channel index of red/green/blue in a 3-channel image of m's colour space */
int  ch_red(const ImgMeta *m);
int  ch_blue(const ImgMeta *m);
/* the image with the same pixels converted to pixel format pf (packed or planar) */
ImgMeta *img_to_format(const ImgMeta *m, int pf);

#endif
