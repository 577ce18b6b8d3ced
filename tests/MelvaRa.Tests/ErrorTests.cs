using MelvaRa.Common;
using MelvaRa.Common.Params;
using Xunit;

namespace MelvaRa.Tests
{
    public class ErrorTests
    {
        [Fact]
        public void NativeErrorCodeBecomesMvpExceptionWithCodeAndText()
        {
            // The native reader answers a missing file with a non-zero status.
            var ex = Assert.Throws<MvpException>(() => new MvpImage("no_such_image.png"));
            Assert.Equal((int)ErrorInfoEnum.MVP_ERR_READ_IMAGE_FAILED, ex.GetErrorCode());
            Assert.False(string.IsNullOrEmpty(ex.GetErrorMessage()));
            // codes whose names have aliases get their own text
            ex = Assert.Throws<MvpException>(() => MvpAPI.ErrorMessage(-15));
            Assert.Equal("The requested object does not exist", ex.GetErrorMessage());
            ex = Assert.Throws<MvpException>(() => MvpAPI.ErrorMessage(-1119));
            Assert.Equal("Invalid image", ex.GetErrorMessage());
        }
    }
}
