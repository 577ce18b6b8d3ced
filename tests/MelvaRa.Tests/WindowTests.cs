/*
 * xUnit tests that host an MvpWindowControl in a shown WinForms form and check four behaviours.
 * Dumping the window returns only the set image part. Closing the form disposes the control and
 * zeroes the window handle. Init after the native handle is recreated opens a window again. A
 * reversed part makes SetPart throw.
 */
using System.Drawing;
using System.Windows.Forms;
using MelvaRa.Common;
using MelvaRa.Common.Params;
using MelvaRa.WindowsControls;
using Xunit;

namespace MelvaRa.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Init runs only after Show, so the docked control already has its native handle and
        /// client size when the window is opened.
        /// </summary>
        static Form ShowForm(out MvpWindowControl view)
        {
            var form = new Form { ClientSize = new Size(320, 240) };
            view = new MvpWindowControl { Dock = DockStyle.Fill };
            form.Controls.Add(view);
            form.Show();
            view.Init();
            return form;
        }

        [Fact]
        public void DumpGivesTheShownImageCutToThePart()
        {
            using (ShowForm(out var view))
            {
                // Each byte is 10 * row + column, so a pixel's value gives its position; row 1,
                // column 2 holds 12.
                var image = new MvpImage(4, 3, new byte[] { 0, 1, 2, 3, 10, 11, 12, 13, 20, 21, 22, 23 });
                view.MvpWindow.DispImage(image);
                view.ImagePart = new Rectangle(1, 1, 3, 2);     // rows 1..2, columns 1..3
                Assert.Equal(new Rectangle(1, 1, 3, 2), view.ImagePart);

                MvpImage dump = view.MvpWindow.DumpWindowImage();
                dump.MvpGetImageSize(out int width, out int height);
                Assert.Equal(3, width);
                Assert.Equal(2, height);
                for (int row = 0; row < 2; row++)
                {
                    for (int column = 0; column < 3; column++)
                    {
                        // The dump's origin is the part's top-left corner, so dump pixel (0, 0)
                        // must hold source pixel (1, 1), which is 11.
                        Assert.Equal(image.MvpGetGrayVal(row + 1, column + 1)[0], dump.MvpGetGrayVal(row, column)[0]);
                    }
                }
            }
        }

        [Fact]
        public void ClosingTheFormClosesTheWindow()
        {
            var form = ShowForm(out var view);
            var window = view.MvpWindow;
            // A nonzero windowHandle means Init opened a window, so the zero check after Close
            // shows the window was closed.
            Assert.NotEqual(0, window.windowHandle);
            form.Close();
            Assert.True(view.IsDisposed);
            Assert.Equal(0, window.windowHandle);
        }

        /// <summary>
        /// Exposes the protected RecreateHandle so the test can destroy and rebuild the native
        /// handle between two Init calls.
        /// </summary>
        class RecreatableControl : MvpWindowControl
        {
            public void Recreate() => RecreateHandle();
        }

        [Fact]
        public void InitAfterTheHandleIsRecreatedOpensTheWindowAgain()
        {
            var view = new RecreatableControl { Dock = DockStyle.Fill };
            using (var form = new Form { ClientSize = new Size(320, 240) })
            {
                form.Controls.Add(view);
                form.Show();
                view.Init();
                view.Recreate();
                view.Init();
                Assert.NotEqual(0, view.MvpWindow.windowHandle);
            }
        }

        [Fact]
        public void ReversedPartIsRefused()
        {
            using (ShowForm(out var view))
            {
                // The first coordinate, 10, lies past the matching end value, 5.
                var e = Assert.Throws<MvpException>(() => view.MvpWindow.SetPart(10, 0, 5, 5));
                Assert.Equal((int)ErrorInfoEnum.MVP_ERR_INPUT_CONTROL_VALUE, e.GetErrorCode());
            }
        }
    }
}
