/*
 * Builds a 320 by 240 test image with one bright rectangle, thresholds it into a region, shows
 * both in an MvpWindowControl and writes the region's area and centre to the console. Arguments
 * are read before the form exists, the image work runs only in the form's Shown handler, and an
 * optional timer closes the form after the given number of seconds.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using MelvaRa.Common.Params;
using MelvaRa.Region.Params;
using MelvaRa.WindowsControls;

namespace Example
{
    /// <summary>
    /// Shows an image with a bright rectangle and the region found by thresholding it, and prints the
    /// region's area and centre. <c>--exit-after N</c> closes the window after N seconds.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            int exitAfter = 0;
            // The bound i + 1 < args.Length means a value always follows the flag, so a trailing
            // flag with no value is ignored; a later flag overrides an earlier one, and a
            // non-numeric value makes int.Parse throw.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--exit-after")
                {
                    exitAfter = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
                }
            }

            var form = new Form { Text = "MelvaRa example", ClientSize = new System.Drawing.Size(640, 480) };
            var view = new MvpWindowControl { Dock = DockStyle.Fill };
            form.Controls.Add(view);
            form.Shown += (sender, e) =>
            {
                view.Init();

                // A dark 320 x 240 image with a bright 100 x 60 rectangle: rows 60..119, columns 100..199.
                const int width = 320, height = 240;
                var pixels = new byte[width * height];
                for (int row = 60; row < 120; row++)
                {
                    for (int column = 100; column < 200; column++)
                    {
                        // Row-major indexing: the pixel at row 60, column 100 lands at 60 * 320 +
                        // 100 = 19300.
                        pixels[row * width + column] = 200;
                    }
                }
                var image = new MvpImage(width, height, pixels);
                // Only the pixels set to 200 fall in 128..255, so one region of 100 * 60 = 6000
                // pixels centred at row 89.5, column 149.5 is expected.
                MvpRegions region = image.MvpThreshold(128, 255);
                int[] area = region.MvpAreaCenter(out double[] rows, out double[] columns);

                var window = view.MvpWindow;
                window.SetPart(0, 0, height - 1, width - 1);
                window.DispImage(image);
                window.SetColor("green");
                window.DispRegion(region);

                if (area.Length == 0)
                {
                    Console.WriteLine("no region found");
                }
                else
                {
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                        "area {0}, centre row {1:0.##} column {2:0.##}", area[0], rows[0], columns[0]));
                }
            };

            if (exitAfter > 0)
            {
                var timer = new Timer { Interval = exitAfter * 1000 };
                timer.Tick += (sender, e) => form.Close();
                timer.Start();
            }
            Application.Run(form);
            return 0;
        }
    }
}
