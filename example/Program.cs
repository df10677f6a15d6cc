using System;
using System.Drawing;
using System.Windows.Forms;

namespace OzonesondeViewer
{
    /// <summary>
    /// Does the caller's part for the plot window: opens it for ozone partial pressure, feeds it a
    /// made-up flight and shows it. The window's own menu switches between time and pressure.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            SinglePlot plot = new SinglePlot("Ozone", "Ozone Partial Pressure [mPa]", Color.Red, Color.Blue, 0, 20, true);

            // Ascent from ground pressure to 5 mb over 100 minutes, then a faster descent.
            for (int minute = 0; minute <= 100; minute++)
            {
                double pressure = 1013 * Math.Exp(-minute * Math.Log(1013.0 / 5) / 100);
                plot.AddPoint(TimeSpan.FromMinutes(minute), pressure, Ozone(pressure), true);
            }
            for (int minute = 101; minute <= 140; minute++)
            {
                double pressure = 5 * Math.Exp((minute - 100) * Math.Log(1013.0 / 5) / 40);
                plot.AddPoint(TimeSpan.FromMinutes(minute), pressure, 0.8 * Ozone(pressure), false);
            }

            // Closing the window only hides it, so the message loop ends when it is hidden.
            plot.VisibleChanged += delegate { if (!plot.Visible) Application.ExitThread(); };
            plot.Show();
            Application.Run();
        }

        /// <summary>
        /// A made-up ozone profile: low near the ground, a peak near 30 mb.
        /// </summary>
        static double Ozone(double pressure)
        {
            double x = Math.Log(pressure / 30);
            return 1 + 14 * Math.Exp(-x * x / 1.5);
        }
    }
}
