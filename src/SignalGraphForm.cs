/*
 * Shows one column of a 12-value-per-sample waveform as a ZedGraph line, with a bottom panel of
 * controls for the channel, start time, duration and Y range. Each control change runs
 * DoUpdateGraph: it sets the axes from the boxes, draws red lines at ±5 when the Y range goes past
 * them, maps the chosen channel text to a sample column, and asks MECG20.GetWaveformSignal to send
 * samples to MECGGraphSignal, which appends them to the curve. A mouse zoom copies the new Y range
 * back into the boxes with their handlers detached, then redraws. The channel names depend on
 * MainForm.Instance.IsFECG and are rebuilt by ResetChannel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using System.Runtime.InteropServices;

namespace MECG
{
    public partial class SignalGraphForm : Form
    {
        private ZedGraphControl graph;
        /// <summary>
        /// Holds the delegate handed to MECG20.GetWaveformSignal, so the same delegate object is
        /// reused and stays referenced for as long as the form exists.
        /// </summary>
        private OutputSignalCallback graphSignalCB;

        public SignalGraphForm()
        {
            InitializeComponent();
            // Lifts the designer's limit of 7200 so any start that fits in an int can be entered;
            // AddChannelSignal casts the value to int.
            numStart.Maximum = Int32.MaxValue;
            graph = new ZedGraphControl();
            panelGraph.Controls.Add(graph);

            // init graph
            graph.ScrollGrace = 0;
            graph.ScrollMaxX = 0;
            graph.ScrollMaxY = 0;
            graph.ScrollMaxY2 = 0;
            graph.ScrollMinX = 0;
            graph.ScrollMinY = 0;
            graph.ScrollMinY2 = 0;

            GraphPane pane = graph.GraphPane;
            pane.Title.IsVisible = false;
            // The only curve on the pane; all other methods fetch it as CurveList[0], so it must
            // exist before ResetChannel and DoUpdateGraph run.
            pane.AddCurve("", new PointPairList(), Color.Blue, SymbolType.None);
            pane.YAxis.Title.Text = "mV";
            pane.XAxis.Title.Text = "Time (s)";

            pane.XAxis.Scale.Format = "0";

            graph.Dock = DockStyle.Fill;
            graph.ZoomEvent += OnGraphZoom;
            
            graphSignalCB = MECGGraphSignal;
           
            // After the list is cleared, setting SelectedIndex changes the selection, so
            // onLeadSelectedIndexChanged also runs DoUpdateGraph from inside this call.
            ResetChannel();

            DoUpdateGraph();
        }

        /// <summary>
        /// Rebuilds the channel list for the current IsFECG mode and reloads the signal, keeping
        /// the current axis settings.
        /// </summary>
        public void UpdateGraph()
        {
            ResetChannel();
            AddChannelSignal();
        }

        /// <summary>
        /// The getter returns the shown text. The setter ignores names that are not in the current
        /// list, so the selection stays as it was.
        /// </summary>
        public String Channel
        {
            get
            {
                return comboLead.Text;
            }
            set
            {
                int index = comboLead.FindStringExact(value);
                if (index != -1)
                {
                    comboLead.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Column index (0 to 11) into each sample's 12 doubles; AddChannelSignal sets it and every
        /// callback reads it.
        /// </summary>
        private int SelectedECGSignal
        {
            get;
            set;
        }

        /// <summary>
        /// Runs once for each sample with its time and a pointer to 12 doubles; when end is true
        /// nothing is read or added. The control is invalidated after each point, so the curve
        /// grows as the samples arrive.
        /// </summary>
        private void MECGGraphSignal(double time, IntPtr data, bool end)
        {
            if (!end)
            {
                double[] signal = new double[12];
                Marshal.Copy(data, signal, 0, 12);
                // graph
                LineItem curve = graph.GraphPane.CurveList[0] as LineItem;
                curve.AddPoint(time, signal[SelectedECGSignal]);
                graph.Invalidate();
            }
        }

        /// <summary>
        /// Keeps the selection across the rebuild by exact text match and falls back to the first
        /// item. For example, switching to FECG mode while "V1" is selected finds no match, so "T1"
        /// is selected.
        /// </summary>
        void ResetChannel()
        {
            String txt = comboLead.Text;
            comboLead.Items.Clear();
            string[] comboLeadItem = null;
            if (MainForm.Instance.IsFECG)
            {
                comboLeadItem = new string[] { "T1", "T2", "A1", "A2", "A3", "A4" };
            }
            else {
                comboLeadItem = new string[] { "Lead I", "Lead II", "Lead III", "aVR", "aVL", "aVF", "V1", "V2", "V3", "V4", "V5", "V6" };
            }
            foreach (String item in comboLeadItem)
            {
                comboLead.Items.Add(item);
            }

            int index = comboLead.FindStringExact(txt);
            if (index == -1)
            {
                index = 0;
            }
            comboLead.SelectedIndex = index;
        }

        /// <summary>
        /// The scale step clears the curve and sets the axes before the signal is fetched into it.
        /// </summary>
        private void DoUpdateGraph()
        {
            ResetGraphScale();
            AddChannelSignal();
        }

        void ResetGraphScale()
        {
            // reset graph
            LineItem curve = graph.GraphPane.CurveList[0] as LineItem;
            curve.Clear();

            // xaxis scaling
            Axis xaxis = graph.GraphPane.XAxis;
            // With start 10 and duration 8 the X axis runs from 10 to 18, with major grid lines
            // each second and minor ones every 0.2 s.
            xaxis.Scale.Min = (double)numStart.Value;
            xaxis.Scale.Max = (double)(numStart.Value + numDuration.Value);
            xaxis.Scale.MajorStep = 1;
            xaxis.Scale.MinorStep = 0.2;
            xaxis.MinorGrid.IsVisible = true;
            xaxis.MinorGrid.DashOff = 1;
            xaxis.MinorGrid.DashOn = 5;
            xaxis.MinorGrid.Color = Color.Pink;
            xaxis.MajorGrid.IsVisible = true;
            xaxis.MajorGrid.DashOff = 0;
            xaxis.MajorGrid.DashOn = 10;
            xaxis.MajorGrid.Color = Color.Pink;

            // yaxis scaling
            YAxis yaxis = graph.GraphPane.YAxis;
            yaxis.Scale.Max = (double)numYMax.Value;
            yaxis.Scale.Min = (double)numYMin.Value;
            yaxis.Scale.MajorStep = 1;
            yaxis.Scale.MinorStep = 0.5;
            yaxis.MinorGrid.IsVisible = true;
            yaxis.MajorGrid.IsVisible = true;
            yaxis.MinorGrid.Color = Color.Pink;
            yaxis.MajorGrid.Color = Color.Pink;
            yaxis.MinorGrid.DashOff = 1;
            yaxis.MinorGrid.DashOn = 5;
            yaxis.MajorGrid.DashOff = 0;
            yaxis.MajorGrid.DashOn = 10;

            graph.Invalidate();
            // Removes the threshold lines and labels from the last redraw so they do not build up.
            graph.GraphPane.GraphObjList.Clear();

            // set threshold line
            if (yaxis.Scale.Max > 5)
            {
                // Red line at 5 mV across the whole X range. It is drawn only when Y max is above
                // 5, as with the default of 5.5. Its label sits 0.5 s left of the right edge.
                LineObj ylimitmax = new LineObj(Color.Red, xaxis.Scale.Min, 5, xaxis.Scale.Max, 5);
                ylimitmax.Line.Width = 2;
                graph.GraphPane.GraphObjList.Add(ylimitmax);
                ylimitmax.ZOrder = ZOrder.G_BehindChartFill;

                TextObj ylimitmaxtext = new TextObj("upper limit", xaxis.Scale.Max - 0.5, 5);
                graph.GraphPane.GraphObjList.Add(ylimitmaxtext);
            }
            if (yaxis.Scale.Min < -5)
            {
                // Mirror of the upper line at −5 mV. It is drawn only when Y min is below −5, as
                // with the default of −5.5.
                LineObj ylimitmin = new LineObj(Color.Red, xaxis.Scale.Min, -5, xaxis.Scale.Max, -5);
                ylimitmin.Line.Width = 2;
                graph.GraphPane.GraphObjList.Add(ylimitmin);
                ylimitmin.ZOrder = ZOrder.G_BehindChartFill;

                TextObj ylimitmintext = new TextObj("lower limit", xaxis.Scale.Max - 0.5, -5);
                graph.GraphPane.GraphObjList.Add(ylimitmintext);
            }
        }

        private void AddChannelSignal()
        {
            // reset graph
            LineItem curve = graph.GraphPane.CurveList[0] as LineItem;
            curve.Clear();
            // Starts from the list index, then the text match picks the real column. FECG names
            // map to columns 0, 1 and 6 to 9, so "A1" reads column 6. Any text not listed keeps
            // the list index. The fetch then starts at the truncated start and duration values.
            SelectedECGSignal = comboLead.SelectedIndex;
            switch (comboLead.Text)
            {
                case "Lead I":
                    SelectedECGSignal = 0;
                    break;
                case "Lead II":
                    SelectedECGSignal = 1;
                    break;
                case "Lead III":
                    SelectedECGSignal = 2;
                    break;
                case "aVR":
                    SelectedECGSignal = 3;
                    break;
                case "aVL":
                    SelectedECGSignal = 4;
                    break;
                case "aVF":
                    SelectedECGSignal = 5;
                    break;
                case "V1":
                    SelectedECGSignal = 6;
                    break;
                case "V2":
                    SelectedECGSignal = 7;
                    break;
                case "V3":
                    SelectedECGSignal = 8;
                    break;
                case "V4":
                    SelectedECGSignal = 9;
                    break;
                case "V5":
                    SelectedECGSignal = 10;
                    break;
                case "V6":
                    SelectedECGSignal = 11;
                    break;
                case "T1":
                    SelectedECGSignal = 0;
                    break;
                case "T2":
                    SelectedECGSignal = 1;
                    break;
                case "A1":
                    SelectedECGSignal = 6;
                    break;
                case "A2":
                    SelectedECGSignal = 7;
                    break;
                case "A3":
                    SelectedECGSignal = 8;
                    break;
                case "A4":
                    SelectedECGSignal = 9;
                    break;
                
            }
            // get the signal
            MECG20.GetWaveformSignal((int)numStart.Value, (int)numDuration.Value, graphSignalCB);
        }

        private void onLeadSelectedIndexChanged(object sender, EventArgs e)
        {
            // Puts the channel name in the window title before the graph is redrawn.
            this.Text = "ECG Signal" + " - " + comboLead.Text;
            DoUpdateGraph();
        }

        private void onStartValueChanged(object sender, EventArgs e)
        {
            DoUpdateGraph();
        }

        private void onDurationValueChanged(object sender, EventArgs e)
        {
            DoUpdateGraph();
        }
        

        private void onYMinValueChanged(object sender, EventArgs e)
        {
            DoUpdateGraph();
        }

        private void onYMaxValueChanged(object sender, EventArgs e)
        {
            DoUpdateGraph();
        }

        private void OnGraphZoom(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            // adjust scale
            numYMin.ValueChanged -= onYMinValueChanged;
            // Both handlers are detached so that writing the boxes below does not start a redraw
            // for each box; one explicit redraw follows.
            numYMax.ValueChanged -= onYMaxValueChanged;
            YAxis yaxis = graph.GraphPane.YAxis;
            try
            {
                // Setting a value outside the box's Minimum and Maximum throws, so the catch
                // clamps to the nearer bound, judged against the current value. Zooming out to Y
                // max 8 exceeds the maximum of 6, so 6 is used.
                numYMax.Value = (decimal)yaxis.Scale.Max;
            }
            catch (Exception)
            {
                numYMax.Value =
                    ((decimal)yaxis.Scale.Max > numYMax.Value) ?
                        numYMax.Maximum :
                        numYMax.Minimum;
            }
            try
            {
                // This box accepts −6 to −0.5. Zooming to a Y min of −0.2 is above the current
                // value, so it clamps to −0.5.
                numYMin.Value = (decimal)yaxis.Scale.Min;
            }
            catch (Exception)
            {
                numYMin.Value =
                    ((decimal)yaxis.Scale.Min > numYMin.Value) ?
                        numYMin.Maximum :
                        numYMin.Minimum;
            }
            // Once the handlers are back, DoUpdateGraph resets the axes to the clamped box values
            // and fetches the signal again.
            numYMin.ValueChanged += onYMinValueChanged;
            numYMax.ValueChanged += onYMaxValueChanged;

            // update the graph
            DoUpdateGraph();
        }
    }
}
