/*
 * Shows one measured quantity from a flight in a window, plotted against elapsed time or against
 * pressure, with ascent and descent drawn as separate colored lines. Each added point is stored
 * twice for its flight phase, once keyed by time and once by pressure, so either view can be shown
 * without rebuilding data. SetPlotType, reached from the two menu items, swaps which pair of lists
 * the graph's curves use and resets the axes to match. ClearPlot and ReducePlotPoints change all
 * four lists together, and a user close only hides the window so points keep arriving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZedGraph;

namespace OzonesondeViewer
{
    public partial class SinglePlot : Form
    {
        public enum PlotType {  TIME_PLOT, PRESSURE_PLOT};
        /// <summary>
        /// TIME_PLOT is the enum's zero value, so this starts as TIME_PLOT, which matches the time
        /// curves the constructor builds.
        /// </summary>
        private PlotType currentPlotType;
        /// <summary>
        /// For each phase, the time list holds (elapsed minutes, value) and the pressure list holds
        /// (value, pressure). AddPoint always appends to both lists of one phase, so a phase's two
        /// lists keep equal counts, which ReducePlotPoints relies on when it removes by the same
        /// index from both.
        /// </summary>
        private PointPairList dataVsTimeAscentList;
        private PointPairList dataVsPressureAscentList;
        private PointPairList dataVsTimeDescentList;
        private PointPairList dataVsPressureDescentList; 
        private string plotTitle, dataAxisTitle;
        private Color ascentColor, descentColor;
        private double dataMin, dataMax;
        /// <summary>
        /// Read only by the pressure view, where it makes the data axis (X) logarithmic; the time
        /// view always sets both axes to linear.
        /// </summary>
        private bool logDependentScale = false;

        /// <summary>
        /// Same as the other constructor with a linear data axis.
        /// </summary>
        public SinglePlot(string plotTitle, string dataAxisTitle, Color ascentColor, Color descentColor, double dataMin, double dataMax)
        {
            InitializePlots(plotTitle, dataAxisTitle, ascentColor, descentColor, dataMin, dataMax, false);
        }

        public SinglePlot(string plotTitle, string dataAxisTitle, Color ascentColor, Color descentColor, double dataMin, double dataMax, bool logDependentScale)
        {
            InitializePlots(plotTitle, dataAxisTitle, ascentColor, descentColor, dataMin, dataMax, logDependentScale);
        }

        /// <summary>
        /// Shared constructor body; it leaves the form in the time view, matching the default value
        /// of currentPlotType.
        /// </summary>
        private void InitializePlots(string plotTitle, string dataAxisTitle, Color ascentColor, Color descentColor, double dataMin, double dataMax, bool logDependentScale)
        {
            this.logDependentScale = logDependentScale;
            
            // initialize title, axis lists, and colors
            this.plotTitle = plotTitle;
            this.dataAxisTitle = dataAxisTitle;
            this.ascentColor = ascentColor;
            this.descentColor = descentColor;
            this.dataMin = dataMin;
            this.dataMax = dataMax;

            InitializeComponent();
                                       
            // The curves added below are given these same list objects, and later code changes
            // only the lists and then rescales and redraws rather than re-adding curves.
            dataVsTimeAscentList = new PointPairList();
            dataVsPressureAscentList = new PointPairList();
            dataVsTimeDescentList = new PointPairList();
            dataVsPressureDescentList = new PointPairList();
            
            // connect title, axis lists, and colors to the plot

            this.Text = plotTitle + " Plot";
            zedGraphControl1.GraphPane.Title.Text = plotTitle;
            zedGraphControl1.GraphPane.XAxis.Title.Text = "Time [elapsed minutes]";
            zedGraphControl1.GraphPane.YAxis.Title.Text = dataAxisTitle;

            zedGraphControl1.GraphPane.Legend.IsVisible = false;
            // Symbols are hidden, so each series is drawn as a 2-pixel line; descent is added
            // before ascent, the same order SetPlotType uses.
            LineItem curve = zedGraphControl1.GraphPane.AddCurve("Descent vs Time", dataVsTimeDescentList, descentColor, SymbolType.Circle);
            curve.Symbol.Size = 2;
            curve.Symbol.IsVisible = false;
            curve.Line.Width = 2;

            LineItem curve2 = zedGraphControl1.GraphPane.AddCurve("Ascent vs Time", dataVsTimeAscentList, ascentColor, SymbolType.Circle);
            curve2.Symbol.Size = 2;
            curve2.Symbol.IsVisible = false;
            curve2.Line.Width = 2;

            zedGraphControl1.GraphPane.YAxis.Type = AxisType.Linear;
            // Turning off MagAuto keeps tick labels at full value instead of scaling them by a
            // shared power of ten.
            zedGraphControl1.GraphPane.XAxis.Scale.MagAuto = false;
            zedGraphControl1.GraphPane.YAxis.Scale.MagAuto = false;

            // Computes initial axis ranges while all lists are still empty.
            zedGraphControl1.AxisChange();
        }

        /// <summary>
        /// Adds point to graph.
        /// 
        ///  timeSpan - the elapsed time in the flight
        ///  pressure - pressure in millibars
        ///  dataValue - the value to plot
        ///  inAscent - true if point is being graphed during ascent, and false during descent
        /// </summary>
        public void AddPoint(TimeSpan timeSpan, double pressure, double dataValue, bool inAscent)
        {            
            // In the time list X is minutes, for example 90 seconds becomes 1.5; the pressure list
            // swaps roles, with the value as X and pressure as Y, so pressure runs vertically in
            // the pressure view.
            if (inAscent == true)
            {
                dataVsTimeAscentList.Add(timeSpan.TotalMinutes, dataValue);
                dataVsPressureAscentList.Add(dataValue, pressure);
            }
            else
            {
                dataVsTimeDescentList.Add(timeSpan.TotalMinutes, dataValue);                
                dataVsPressureDescentList.Add(dataValue, pressure);                               
            }

            // Rescaling and redrawing after every point keeps whichever view is active up to date.
            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// Removes all data points from the graph
        /// </summary>
        public void ClearPlot()
        {
            dataVsTimeAscentList.Clear();
            dataVsPressureAscentList.Clear();
            dataVsTimeDescentList.Clear();
            dataVsPressureDescentList.Clear();

            zedGraphControl1.AxisChange();
            zedGraphControl1.Refresh();
        }

        /// <summary>
        /// Decimates the point rate in half
        /// </summary>
        public void ReducePlotPoints()
        {
            // Each pass removes at index i from a list that has already shrunk by i, so every
            // other point goes. With six points, numPoints is 3: removing at 0, 1 and 2 turns
            // [p0..p5] into [p1, p3, p5]. An odd count such as five gives numPoints 2 and leaves
            // [p1, p3, p4].
            int numPoints = dataVsTimeAscentList.Count / 2;
            for (int i = 0; i < numPoints; i++)
            {
                dataVsTimeAscentList.RemoveAt(i);
                dataVsPressureAscentList.RemoveAt(i);                    
            }

            numPoints = dataVsTimeDescentList.Count / 2;
            for (int i = 0; i < numPoints; i++)
            {
                dataVsTimeDescentList.RemoveAt(i);
                dataVsPressureDescentList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Gets the number of points in the plot.
        /// </summary>
        /// <returns></returns>
        public int NumPlotPoints()
        {
            // Only the time lists are summed because every point also sits in a pressure list;
            // adding those would count each point twice.
            return dataVsTimeAscentList.Count + dataVsTimeDescentList.Count;
        }

        /// <summary>
        /// Changes the plot type. Currently supports TIME_PLOT and PRESSURE_PLOT.
        /// </summary>
        /// <param name="plotType"></param>
        public void SetPlotType(PlotType plotType)
        {
            currentPlotType = plotType;

            if (currentPlotType == PlotType.TIME_PLOT)
            {
                // Clearing and re-adding curves points the graph at the other pair of lists; the
                // lists themselves are left intact, so switching views back and forth loses no
                // points.
                zedGraphControl1.GraphPane.CurveList.Clear();

                LineItem curve = zedGraphControl1.GraphPane.AddCurve("Descent vs Time", dataVsTimeDescentList, descentColor, SymbolType.Circle);
                curve.Symbol.IsVisible = false;
                curve.Line.Width = 2;

                LineItem curve2 = zedGraphControl1.GraphPane.AddCurve("Ascent vs Time", dataVsTimeAscentList, ascentColor, SymbolType.Circle);
                curve2.Symbol.IsVisible = false;
                curve2.Line.Width = 2;

                zedGraphControl1.GraphPane.XAxis.Title.Text = "Time [elapsed minutes]";
                // Automatic ranges, a linear type and a non-reversed Y axis are set back here
                // because the pressure view may have left the axes reversed or logarithmic.
                zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = true;
                zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;
                
                zedGraphControl1.GraphPane.YAxis.Title.Text = dataAxisTitle;
                zedGraphControl1.GraphPane.YAxis.Type = AxisType.Linear;
                zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = true;
                zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = false;

                zedGraphControl1.AxisChange();
                zedGraphControl1.Refresh();
            }
            else if (currentPlotType == PlotType.PRESSURE_PLOT)
            {
                zedGraphControl1.GraphPane.CurveList.Clear();

                LineItem curve = zedGraphControl1.GraphPane.AddCurve("Descent vs Pressure", dataVsPressureDescentList, descentColor, SymbolType.Circle);
                curve.Symbol.IsVisible = false;
                curve.Line.Width = 2;

                LineItem curve2 = zedGraphControl1.GraphPane.AddCurve("Ascent vs Pressure", dataVsPressureAscentList, ascentColor, SymbolType.Circle);
                curve2.Symbol.IsVisible = false;
                curve2.Line.Width = 2;

                zedGraphControl1.GraphPane.YAxis.Title.Text = "Pressure [mb]";
                zedGraphControl1.GraphPane.YAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.YAxis.Scale.MaxAuto = true;
                // Reversed so the largest pressures sit at the bottom and lower pressures, met
                // higher in the flight, toward the top.
                zedGraphControl1.GraphPane.YAxis.Scale.IsReverse = true;
                zedGraphControl1.GraphPane.YAxis.Type = AxisType.Linear;


                zedGraphControl1.GraphPane.XAxis.Title.Text = dataAxisTitle;
                zedGraphControl1.GraphPane.XAxis.Scale.MinAuto = true;
                zedGraphControl1.GraphPane.XAxis.Scale.MaxAuto = true;

                // The log setting is applied only here and is undone by the time view on its next
                // call.
                if (logDependentScale)
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Log;
                else
                    zedGraphControl1.GraphPane.XAxis.Type = AxisType.Linear;

                zedGraphControl1.AxisChange();
                zedGraphControl1.Refresh();

            }

        }
        /// <summary>
        /// Both menu handlers only choose a view; SetPlotType does the curve swap and the redraw.
        /// </summary>
        private void timeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPlotType(PlotType.TIME_PLOT);
        }

        private void pressureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPlotType(PlotType.PRESSURE_PLOT);
        }

        private void SinglePlot_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancelling a user's close keeps the form and its collected points alive, so it can be
        /// shown again and keep receiving AddPoint calls. Other closes, such as an application exit
        /// or Windows shutting down, go ahead.
        /// </summary>
        private void SinglePlot_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }
        
    }
}
