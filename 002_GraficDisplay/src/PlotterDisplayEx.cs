/*
 * Wraps one graph pane (gPane) in a user control with cursor readouts and a context menu, and
 * forwards most settings and data-source calls straight to that pane. The pane and axis bars push
 * cursor positions in through the write-only setters, which fill the read-only boxes in the top
 * panel. Menu handlers crop or restore the x range, open copies of the display in new windows, and
 * build derived traces. Each Create* method shows a chooser dialog, then an Add* method computes
 * samples from ComData through Calc, packs them with FillDataSource, and inserts the result into
 * the pane of a MainForm. That MainForm is either this control's parent, which must be a MainForm,
 * or a fresh one from NewMainForm.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

#endregion Using directives

namespace GraficDisplay
{
    public partial class PlotterDisplayEx : UserControl
    {
        #region Members

        /// <summary>
        /// Created on first use by selectGraphsToolStripMenuItem_Click and then reused, so later
        /// openings show the same window.
        /// </summary>
        private PlotterGraphSelectCurvesForm GraphPropertiesForm;

        /// <summary>
        /// Placed in the title of windows opened from otwórzWNowymOknieToolStripMenuItem_Click.
        /// </summary>
        private string openFilePath = "";
        public string OpenFilePath
        {
            get { return openFilePath; }
            set { openFilePath = value; }
        }
        /// <summary>
        /// Created on first use by ShowPrintPreview and reused after that.
        /// </summary>
        private PrintPreviewForm printPreviewForm;
        /// <summary>
        /// Recording data that every Calc function and the moving average read; NewMainForm hands
        /// it to new windows.
        /// </summary>
        private ComtradeData comData;
        #endregion Members


        #region Constructors, destructors
        public PlotterDisplayEx()
        {
            // Must run first, because gPane and both axis bars are created inside
            // InitializeComponent; the links below give the pane and the bars references to each
            // other.
            InitializeComponent();
            gPane.ParentDisplay = this;
            axisBar.Pane = gPane;
            vAxisBar.Pane = gPane;
        }

        // Mono's Refresh invalidates only the direct children; the graph pane sits in mainPanel.
        public override void Refresh()
        {
            base.Refresh();
            gPane.Refresh();
        }

        /// <summary>
        /// Set by the owner before any derived graph is built, since the Add* methods pass it to
        /// Calc.
        /// </summary>
        public ComtradeData ComData
        {
            get { return comData; }
            set { comData = value; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Like the colour, buffering and height properties below, stores nothing itself and reads
        /// and writes the pane's matching member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public System.Drawing.Drawing2D.SmoothingMode Smoothing
        {
            set
            {
                gPane.smoothing = value;
            }
            get
            {
                return gPane.smoothing;
            }
        }
        
        [Category("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(System.Drawing.Color), "")]
        public Color BackgroundColorTop
        {
            set
            {
                gPane.BgndColorTop = value;
            }
            get
            {
                return gPane.BgndColorTop;
            }
        }

        [Category("Properties")]
        [DefaultValue(typeof(System.Drawing.Color), "")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackgroundColorBot
        {
            set
            {
                gPane.BgndColorBot = value;
            }
            get
            {
                return gPane.BgndColorBot;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Properties")]
        [DefaultValue(typeof(System.Drawing.Color), "")]
        public Color DashedGridColor
        {
            set
            {
                gPane.MinorGridColor = value;
            }
            get
            {
                return gPane.MinorGridColor;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(System.Drawing.Color), "")]
        [Category("Properties")]
        public Color SolidGridColor
        {
            set
            {
                gPane.MajorGridColor = value;
            }
            get
            {
                return gPane.MajorGridColor;
            }
        }

        public bool DoubleBuffering
        {
            set
            {
                gPane.UseDoubleBuffer = value;
            }
            get
            {
                return gPane.UseDoubleBuffer;
            }
        }

        public float DigitalHeight
        {
            set
            {
                gPane.DigitalHeight = value;
            }
            get
            {
                return gPane.DigitalHeight;
            }
        }


        public float AnalogHeight
        {
            set
            {
                gPane.AnalogHeight = value;
            }
            get
            {
                return gPane.AnalogHeight;
            }
        }

        /// <summary>
        /// Write-only, like Axis1Value and Axis2Value: each just shows the number as text in a
        /// read-only box.
        /// </summary>
        public int TimeDifference
        {
            set
            {
                timeBox.Text = "" + value;
            }
        }

        public int Axis1Value
        {
            set
            {
                axis1Box.Text = "" + value;
            }
        }


        public int Axis2Value
        {
            set
            {
                axis2Box.Text = "" + value;
            }
        }


        public float VAxis1Value
        {
            set
            {
                // A NaN value is ignored, so the box keeps its previous reading and the difference
                // is not recomputed.
                if (!float.IsNaN(value))
                {
                    vAxis1Box.Text = value.ToString();
                    RefreshVDifference();
                }
            }
        }


        public float VAxis2Value
        {
            set
            {
                if (!float.IsNaN(value))
                {
                    vAxis2Box.Text = value.ToString();
                    RefreshVDifference();
                }
            }
        }


        /// <summary>
        /// Parses both boxes back and writes v2 - v1; for 1.5 and 4 it shows 2.5. If either box
        /// does not hold a number, the old difference text stays.
        /// </summary>
        private void RefreshVDifference()
        {
            float v1, v2;
            if (float.TryParse(vAxis1Box.Text, out v1) && float.TryParse(vAxis2Box.Text, out v2))
            {
                vDifferenceBox.Text = (v2 - v1).ToString();
            }
            
            
        }

        /// <summary>
        /// Formats both cursor times with format and their span with spanFormat.
        /// </summary>
        public void SetTimeValues(DateTime time1, DateTime time2, string format, string spanFormat)
        {
            timeBox1.Text = time1.ToString(format);
            timeBox2.Text = time2.ToString(format);
            TimeSpan span = time2.Subtract(time1);
            // A span under one day drops a day field: with a "dd" spanFormat, five minutes would
            // print as 00:05:00 instead of a leading zero-day part.
            if (span.Days < 1)
            {
                if (spanFormat.Contains("dd"))
                {
                    spanFormat = "hh\\:mm\\:ss";
                }
            }
            timeDifferenceBox.Text = span.ToString(spanFormat);

        }

    
        /// <summary>
        /// Read-only views of the two check boxes; snapBox starts checked.
        /// </summary>
        public bool SnapToSignal
        {
            get { return snapBox.Checked; }
        }

        public bool ShowSamples
        {
            get { return sampleBox.Checked; }
        }

        public int DataSourceNum
        {
            get { return gPane.DataSourceNum; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Sets both the full and the current x range, then picks the x-grid step. Nothing changes
        /// unless x_start &lt; x_end, so equal or reversed bounds are ignored.
        /// </summary>
        public void SetDisplayRangeX(double x_start, double x_end)
        {
            if (x_start < x_end)
            {
                
                this.gPane.XD0 = x_start;
                this.gPane.XD1 = x_end;
                this.gPane.CurXD0 = this.gPane.XD0;
                this.gPane.CurXD1 = this.gPane.XD1;
                gPane.grid_distance_x = (float)((x_end - x_start) / 4.0);

                // The step comes from GetGridDistance; the first assignment above is replaced
                // here.
                float timeRange = (float)(x_end - x_start);       
                gPane.grid_distance_x = GetGridDistance(timeRange);       

                // GetGridDistance gives 0 for very small ranges; 0..3 falls back to a quarter,
                // 0.75.
                if (gPane.grid_distance_x == 0)
                {
                    gPane.grid_distance_x = (float)((x_end - x_start) / 4.0);
                }
           
                // Scrolling restarts from the first sample of the new range.
                gPane.starting_idx = 0;
            }
	    }

        /// <summary>
        /// These members pass straight to gPane; the out parameters carry the pane's computed y
        /// limits back to the caller.
        /// </summary>
        public void SetAutoGraphScale(int index, out double min, out double max)
        {
            gPane.SetAutoGraphScale(index, out min, out max);
        }


        public void SetGroupAutoGraphScale(int index, out double min, out double max)
        {
            gPane.SetGroupAutoGraphScale(index, out min, out max);
        }
        
        public DataSource GetDataSource(int index)
        {
            return gPane.GetDataSource(index);
        }


        public DataSource GetDataSourceByIndex(int index)
        {
            return gPane.GetDataSourceByIndex(index);
        }

        public bool GetActiveGraph(int index)
        {
            return gPane.GetActiveGraph(index);
        }


        public void SetActiveGraph(DataSource ds, bool value)
        {
            gPane.SetActiveGraph(ds, value);
        }

        public int GetLastDataSourceIndex()
        {
            return gPane.GetLastDataSourceIndex();
        }


        public void SortChannels(XmlDocument doc)
        {
            gPane.SortChannels(doc);
        }


        public void SetDataSourceColor(int index, Color color)
        {
            gPane.SetDataSourceColor(index, color);
        }

        /// <summary>
        /// Returns the pane's result; beforeDigital and invisible are passed through unchanged.
        /// </summary>
        public bool InsertDataSource(DataSource ds, bool beforeDigital, bool invisible)
        {
            return gPane.InsertDataSource(ds, beforeDigital, invisible);
        }

        public void RefreshHeight(bool ignoreVisible)
        {
            gPane.RefreshHeight(ignoreVisible);
        }

        public void ClearDataSource()
        {
            gPane.ClearDataSource();
        }

        public void SetDefaultGraphScale(int index, out double min, out double max)
        {
            gPane.SetDefaultGraphScale(index, out min, out max);
        }

        public void HideSelected()
        {
            gPane.HideSelected();
        }


        /// <summary>
        /// Picks a round x-grid step for the given range. scale is the first power of ten (from
        /// 100) above the range. The step is about a quarter of the range, rounded down to a
        /// multiple of scale/10. It falls back to a third, then to a multiple of scale/100.
        /// Example: range 730 gives scale 1000 and grid (int)(182.5/100)*100 = 100. Ranges under 10
        /// can still yield 0, as does a range whose quarter is past an int, and the caller checks
        /// for that.
        /// </summary>
        public int GetGridDistance(float range)
        {
            // scale grows by tenfold from 100 until it first exceeds range.
            int scale = 100;
            bool end = false;
            do
            {
                if (range < scale)
                {
                    // Integer truncation rounds the quarter down to a multiple of scale/10.
                    int grid = (int)((range / 4) / (scale / 10)) * (scale / 10);
                    if (grid == 0)
                    {
                        // Range 35: the quarter gives (int)(8.75/10)*10 = 0, the third gives
                        // (int)(11.67/10)*10 = 10.
                        grid = (int)((range / 3) / (scale / 10)) * (scale / 10);
                    }
                    if (grid == 0)
                    {
                        // Last try uses steps of scale/100; range 5 gives (int)(1.25/1)*1 = 1.
                        grid = (int)((range / 4) / (scale / 100)) * (scale / 100);
                    }
                    return grid;
                }
                // scale stops at 1e9, the largest power of ten an int holds; a range at or above it
                // takes a quarter of itself below, or 0 where an int cannot hold that quarter.
                end = scale > int.MaxValue / 10;
                if (!end)
                    scale *= 10;

            } while (!end);

            return range / 4 < int.MaxValue ? (int)(range / 4) : 0;
        }
      

        /// <summary>
        /// Upper x bound that uncrop, NewMainForm and the new-window copy use as the full range.
        /// </summary>
        public void SetMaxXValue(double max)
        {
            this.gPane.maxXValue = max;
        }


        /// <summary>
        /// Replaces the pane's info form, which infoToolStripMenuItem_Click shows.
        /// </summary>
        public void SetInfo(string info, string first, string dist, string diary, string program, string source)
        {
            gPane.infoForm = new InfoForm(info, first, dist, diary, program, source);
        }

        public void SetDistStart(int time)
        {
            gPane.DistStart = time;
        }

        /// <summary>
        /// Unlike the other setters, it redraws the pane at once.
        /// </summary>
        public void SetPhasorLoc(int loc)
        {
            gPane.PhasorLoc = loc;
            gPane.Refresh();
        }


        public void SetDistStartInfo(string time)
        {
            gPane.DistStartInfo = time;
        }

        public void SetDistStartInfoDT(DateTime time)
        {
            gPane.DistStartInfoDT = time;
        }

        /// <summary>
        /// The same unit text goes to all three unit labels and to the pane; crop and
        /// moving-average code branch on the values "ms", "s" and "min".
        /// </summary>
        public void SetUnit(string timeUnit)
        {
            this.unitLabel1.Text = timeUnit;
            this.unitLabel2.Text = timeUnit;
            this.unitLabel3.Text = timeUnit;
            gPane.unit = timeUnit;
        }

        public void SetGridDistanceX(float grid_dist_x_samples)
        {
            gPane.grid_distance_x = grid_dist_x_samples;
        }

        public void SetGridOriginX(float off_x)
        {
            gPane.grid_off_x = off_x;
        }
        #endregion
        #region Protected methods

        /// <summary>
        /// Only hands on to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region Event handling

        #region Async
        delegate void InvokeVoidFuncDelegate();
        #endregion Async

        #region Printing
        /// <summary>
        /// The one preview form is bound to gPane again on every call and then kept on top.
        /// </summary>
        public void ShowPrintPreview()
        {
            if (printPreviewForm == null)
            {
                printPreviewForm = new PrintPreviewForm();
            }
            printPreviewForm.GraphPanel = gPane;
            printPreviewForm.Show();
            printPreviewForm.TopMost = true;
            printPreviewForm.Refresh();
        }
        #endregion

   
        /// <summary>
        /// The form is reused between calls; its pane and display are reassigned each time.
        /// </summary>
        public void selectGraphsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GraphPropertiesForm == null)
            {
                GraphPropertiesForm = new PlotterGraphSelectCurvesForm();
            }
            // Handing the pane rebuilds the list, so the current graph is selected after it.
            GraphPropertiesForm.GraphPanel = gPane;
            GraphPropertiesForm.GraphDisplay = this;
            GraphPropertiesForm.SelectGraph(gPane.CurrentIndex);
            GraphPropertiesForm.Show();
        }

        public void cropToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Converts the cursor values to x units: "ms" or "s" multiply by 1000, "min" by 60,
            // and any other unit by 1. With unit "s" and boxes 5 and 2, the range becomes
            // 2000..5000.
            long unit = 1;
            if (gPane.unit == "ms" || gPane.unit == "s")
            {
                unit = 1000;
            }
            else if (gPane.unit == "min")
            {
                unit = 60;
            }
            // Both boxes must hold integer text, since Int32.Parse throws otherwise; start * unit
            // is computed in long because unit is long.
            Int32 start = Int32.Parse(axis1Box.Text);
            Int32 end = Int32.Parse(axis2Box.Text);
            // Orders the bounds, because SetDisplayRangeX ignores a reversed range; equal values
            // still leave the range as it was.
            if (start < end)
            {
                SetDisplayRangeX(start * unit, end * unit);
            }
            else
            {
                SetDisplayRangeX(end * unit, start * unit);
            }
            // After zooming, the cursors move to the two edges of the axis bar.
            axisBar.Axis1Value = 0;
            axisBar.Axis2Value = axisBar.Width;
            gPane.Refresh();
        }

        /// <summary>
        /// Builds one trace from two sources with the Calc function named by shortName; the trace's
        /// x values come from tmpds1 and its units are cleared. A shortName that matches no branch
        /// leaves data empty.
        /// </summary>
        public void AddDoubleGraph(DataSource tmpds1, DataSource tmpds2, string shortName, MainForm mf)
        {
            float ymax = float.MinValue, ymin = float.MaxValue;
            // The new index follows the last index in this display's pane.
            DataSource ds = new DataSource(gPane.GetLastDataSourceIndex() + 1);
            ds.GraphType = GraphType.ANALOG;
            ds.CurGraphHeight = this.AnalogHeight;
            ds.Name = "";
            float[] data = new float[0];
            if (shortName == Strings.MUL)
            {
                data = Calc.FunMUL(this.ComData, tmpds1, tmpds2);
            }
            else if (shortName == Strings.MPW)
            {
                data = Calc.FunMPW(this.ComData, tmpds1, tmpds2);
            }
            else if (shortName == Strings.MI)
            {
                data = Calc.FunIP(this.ComData, tmpds1, tmpds2);
            }
            else if (shortName == Strings.DIV)
            {
                data = Calc.FunDIV(this.ComData, tmpds1, tmpds2);
            }
            else if (shortName == Strings.FI0)
            {
                data = Calc.FunFI0(this.ComData, tmpds1, tmpds2);
            }
            else if (shortName == Strings.DIF)
            {
                data = Calc.FunDIF(this.ComData, tmpds1, tmpds2);
            }
            FillDataSource(ds, data, shortName + "( " + tmpds1.Name + ", " + tmpds2.Name + " )", out ymin, out ymax, tmpds1, true);
            // GenType, V1 and V2 record the function and the input source indices on the new
            // trace.
            ds.GenType = shortName;
            ds.V1 = "" + tmpds1.Index;
            ds.V2 = "" + tmpds2.Index;
            ds.SetDisplayRangeY(ymin, ymax);
            ds.SetGridDistanceY(ymin, ymax);
            // The new trace is added to mf's pane, hidden only when that pane is full.
            mf.Display.gPane.InsertDataSource(ds, true, mf.Display.gPane.PanelFull);
            ds.GraphColor = mf.GetGraphColorFromSchema(0);
            mf.NumGraphs++;
        }

        /// <summary>
        /// Both lists show the same source names; a graph is built only after OK with both picks
        /// made.
        /// </summary>
        private void CreateDoubleFunction(bool newWindow, string name, string entry1, string entry2, string shortName)
        {
            string[] names = gPane.GetSourceNameArr();
            DoubleChooserForm dcf = new DoubleChooserForm(names, names, name, entry1, entry2);
            dcf.ShowDialog();
            if (dcf.DialogResult == DialogResult.OK && dcf.ChosenIndex1 >= 0 && dcf.ChosenIndex2 >= 0)
            {
                DataSource ds1 = gPane.GetDataSource(dcf.ChosenIndex1);
                DataSource ds2 = gPane.GetDataSource(dcf.ChosenIndex2);
                // Cast needs this control to sit directly in a MainForm, or it throws
                // InvalidCastException.
                MainForm newmf = (MainForm)this.Parent;
                if (newWindow)
                {
                    // A new window is made before the trace is added and shown only after, so it
                    // opens with the trace already in place.
                    newmf = NewMainForm();
                }
                AddDoubleGraph(ds1, ds2, shortName, newmf);
                if (newWindow)
                {
                    newmf.Show();
                }
            }
        }

        /// <summary>
        /// Moving average over a time window, stored as a new analog trace with the units of tmpds;
        /// V2 keeps the window in milliseconds.
        /// </summary>
        public void AddAverageGraph(DataSource tmpds, MainForm mf, TimeSpan ts)
        {
            float ymax = float.MinValue, ymin = float.MaxValue;
            DataSource ds = new DataSource(gPane.GetLastDataSourceIndex() + 1);
            ds.GraphType = GraphType.ANALOG;
            ds.CurGraphHeight = this.AnalogHeight;
            ds.Name = "";
            float[] data = new float[tmpds.Length];
            // The window length in samples is the requested span in ms times SampleRate[0] in Hz
            // over 1000, floored: 20 ms at 1000 Hz is 20 samples. A span of zero gives no NaN
            // prefix, count stays 0, and every point becomes 0/0 = NaN.
            int span = (int)Math.Floor(ts.TotalMilliseconds * ComData.SamplingRates[0].SampleRate / 1000);
            for (int i = 0; i < tmpds.Length; i++)
            {
                int count = 0;
                double sum = 0.0f;
                if (i < span)
                {
                    data[i] = float.NaN;
                }
                else
                {
                    // The window is the span samples ending at i: span 3 at i = 5 averages samples
                    // 5, 4 and 3. Since i >= span here, k never drops below 1.
                    for (int k = i; k > i - span; k--)
                    {
                        sum += tmpds.Samples[k].y;
                        count++;
                    }
                    data[i] = (float)(sum / count);
                }
            }
            ds.GenType = Strings.Avg;
            ds.V1 = "" + tmpds.Index;
            ds.V2 = "" + ts.TotalMilliseconds;
            FillDataSource(ds, data, Strings.Avg + "( " + tmpds.Name + ", " + Strings.Okres + ": " + ts + ")", out ymin, out ymax, tmpds, false);
            ds.SetDisplayRangeY(ymin, ymax);
            ds.SetGridDistanceY(ymin, ymax);
            mf.Display.gPane.InsertDataSource(ds, true, mf.Display.gPane.PanelFull);
            ds.GraphColor = mf.GetGraphColorFromSchema(0);
            mf.NumGraphs++;
        }



        /// <summary>
        /// One span is chosen for the whole selection and applied to each chosen source, and all
        /// the averages go to the same target window.
        /// </summary>
        private void CreateNewAverageGraph(bool newWindow)
        {
            GraphSumForm gsf = new GraphSumForm();
            gsf.GraphPanel = this.gPane;
            // Only the first chosen source is read before the picker, to judge the recording
            // length for the "min" unit.
            if (gsf.ShowDialog() == DialogResult.OK && gsf.chosenGraphs.Length > 0)
            {
                DataSource tmpds = gPane.GetDataSource(gsf.chosenGraphs[0]);
                TimeSpanPicker picker = new TimeSpanPicker();
                // The picker's flags depend on the unit; any unit other than "ms", "s" or "min"
                // keeps the default picker.
                if (gPane.unit == "ms")
                {
                    picker = new TimeSpanPicker(false, false, false, true, true);
                }
                else if (gPane.unit == "s")
                {
                    picker = new TimeSpanPicker(false, false, true, true, true);
                }
                else if (gPane.unit == "min")
                {
                    // The last sample's x, cut to an int, counts as seconds: 90000 is 25 hours,
                    // over 20 hours but under 20 days, so the middle branch is used.
                    TimeSpan totalTimeSpan = new TimeSpan(0, 0, 0, (int)tmpds.Samples[tmpds.Length - 1].x);
                    if (totalTimeSpan.TotalDays > 20)
                    {
                        picker = new TimeSpanPicker(true, true, true, true, false);
                    }
                    else if (totalTimeSpan.TotalHours > 20)
                    {
                        picker = new TimeSpanPicker(false, true, true, true, false);
                    }
                    else
                    {
                        picker = new TimeSpanPicker(false, false, true, true, false);
                    }
                }
                picker.ShowDialog();
                if (picker.DialogResult == DialogResult.OK)
                {
                    MainForm newmf = (MainForm)this.Parent;

                    for (int i = 0; i < gsf.chosenGraphs.Length; i++)
                    {
                        tmpds = gPane.GetDataSource(gsf.chosenGraphs[i]);
                        // The new window is created once, on the first source, so every average
                        // ends up in it.
                        if (newWindow && i == 0)
                        {
                            newmf = NewMainForm();
                        }
                        AddAverageGraph(tmpds, newmf, picker.Span);
                    }
                    if (newWindow)
                    {
                        newmf.Show();
                    }


                }

            }
        }

        /// <summary>
        /// Opens a MainForm whose display copies this one's x range, disturbance start data, unit
        /// and ComData, with its sources cleared; the caller adds graphs and shows it.
        /// </summary>
        private MainForm NewMainForm()
        {
            MainForm newmf = new MainForm();
            newmf.Display.ClearDataSource();
            newmf.Display.SetDisplayRangeX(0, gPane.maxXValue);
            newmf.Display.SetMaxXValue(gPane.maxXValue);
            newmf.Display.gPane.infoForm = this.gPane.infoForm;
            newmf.Display.SetDistStart(gPane.DistStart);
            newmf.Display.SetDistStartInfo(gPane.DistStartInfo);
            newmf.Display.SetDistStartInfoDT(gPane.DistStartInfoDT);
            newmf.Display.SetUnit(this.gPane.unit);
            newmf.Display.ComData = this.ComData;
            return newmf;
        }

        /// <summary>
        /// The label passed is Strings.RMS + ": ", and since units are kept, FillDataSource appends
        /// the source's ChannelId to it.
        /// </summary>
        public void AddRMSGraph(DataSource tmpds, MainForm mf)
        {
            float ymax = float.MinValue, ymin = float.MaxValue;
            DataSource ds = new DataSource(gPane.GetLastDataSourceIndex() + 1);
            ds.GraphType = GraphType.ANALOG;
            ds.CurGraphHeight = this.AnalogHeight;
            ds.Name = "";
            float[] data = Calc.FunRMS(this.ComData, tmpds);
            FillDataSource(ds, data, Strings.RMS +": ", out ymin, out ymax, tmpds, false);
            ds.GenType = Strings.RMS;
            ds.V1 = "" + tmpds.Index;
            ds.SetDisplayRangeY(ymin, ymax);
            ds.SetGridDistanceY(ymin, ymax);
            mf.Display.gPane.InsertDataSource(ds, true, mf.Display.gPane.PanelFull);
            ds.GraphColor = mf.GetGraphColorFromSchema(0);
            mf.NumGraphs++;
        }


        /// <summary>
        /// Sums the chosen sources sample by sample through Calc.FunSUM. The name joins the source
        /// names with " + ", V1 lists their indices each followed by "|", and the last found source
        /// supplies the x values.
        /// </summary>
        public void AddSumGraph(MainForm mf, int[] chosenGraphs)
        {
            float ymax = float.MinValue, ymin = float.MaxValue;
            DataSource[] tmpds = new DataSource[chosenGraphs.Length];
            DataSource ds = new DataSource(gPane.GetLastDataSourceIndex() + 1);
            ds.GraphType = GraphType.ANALOG;
            ds.CurGraphHeight = this.AnalogHeight;
            ds.Name = "";

            if (tmpds.Length > 0)
            {
                string name = "";
                DataSource source = null;
                string entry = "";
                for (int i = 0; i < chosenGraphs.Length; i++)
                {
                    source = gPane.GetDataSource(chosenGraphs[i]);
                    // A chosen index with no source leaves a null slot in tmpds and adds nothing
                    // to the name or V1.
                    if (source != null)
                    {
                        tmpds[i] = source;
                        if (i == 0)
                        {
                            name += tmpds[i].Name;
                        }
                        else
                        {
                            name += " + " + tmpds[i].Name;
                        }
                        entry += source.Index + "|";
                    }

                }
                float[] data = Calc.FunSUM(this.ComData, tmpds);
                FillDataSource(ds, data, Strings.SUM + ": " + name, out ymin, out ymax, source, true);
                ds.GenType = Strings.SUM;
                ds.V1 = entry;
                ds.SetDisplayRangeY(ymin, ymax);
                ds.SetGridDistanceY(ymin, ymax);
                mf.Display.gPane.InsertDataSource(ds, true, mf.Display.gPane.PanelFull);
                ds.GraphColor = mf.GetGraphColorFromSchema(0);
                mf.NumGraphs++;
            }
        }



        /// <summary>
        /// Nothing is made after Cancel or with no graph chosen.
        /// </summary>
        private void CreateNewSumGraph(bool newWindow)
        {
            GraphSumForm gsf = new GraphSumForm();
            gsf.GraphPanel = this.gPane;
            gsf.ShowDialog();
            if (gsf.DialogResult == DialogResult.OK)
            {
                if (gsf.chosenGraphs.Length > 0)
                {
                    MainForm newmf = (MainForm)this.Parent;
                    if (newWindow)
                    {
                        newmf = NewMainForm();
                    }
                    AddSumGraph(newmf, gsf.chosenGraphs);
                    if (newWindow)
                    {
                        newmf.Show();
                    }
                }

            }
        }

        /// <summary>
        /// Computes no samples: the SUM-type trace keeps references to its member sources in Sum,
        /// and its y range spans all their display ranges, e.g. -5..5 and -2..8 give -5..8.
        /// </summary>
        public void AddComplexGraph(MainForm mf, int[] chosenGraphs)
        {
            float ymax = float.MinValue, ymin = float.MaxValue;
            DataSource ds = new DataSource(gPane.GetLastDataSourceIndex() + 1);
            ds.GraphType = GraphType.SUM;
            ds.CurGraphHeight = this.AnalogHeight;
            ds.Name = "";
            ds.Sum = new DataSource[chosenGraphs.Length];
            string entry = "";
            for (int i = 0; i < ds.Sum.Length; i++)
            {
                DataSource source = gPane.GetDataSource(chosenGraphs[i]);
                if (source != null)
                {
                    ds.Sum[i] = source;
                    ds.Name += source.Name + " ";
                    entry += source.Index + "|";
                    source.GetDisplayRangeY(out float min, out float max);
                    if (min < ymin)
                    {
                        ymin = min;
                    }
                    if (max > ymax)
                    {
                        ymax = max;
                    }
                }
            }
            ds.GenType = Strings.COMPLEX;
            ds.V1 = entry;

            ds.SetDisplayRangeY(ymin, ymax);
            ds.SetGridDistanceY(ymin, ymax);
            mf.Display.gPane.InsertDataSource(ds, true, mf.Display.gPane.PanelFull);
            ds.GraphColor = mf.GetGraphColorFromSchema(0);
            mf.NumGraphs++;
        }


        /// <summary>
        /// One SUM-type trace is built from all the chosen sources.
        /// </summary>
        private void CreateNewComplexGraph(bool newWindow)
        {
            GraphSumForm gsf = new GraphSumForm();
            gsf.GraphPanel = this.gPane;
            gsf.ShowDialog();
            // As for the sum graph, nothing is made when no graph was chosen.
            if (gsf.DialogResult == DialogResult.OK && gsf.chosenGraphs.Length > 0)
            {
                MainForm newmf = (MainForm)this.Parent;
                if (newWindow)
                {
                    newmf = NewMainForm();
                }
                AddComplexGraph(newmf, gsf.chosenGraphs);
                if (newWindow)
                {
                    newmf.Show();
                }
            }
        }

        /// <summary>
        /// One RMS trace is built for each chosen source, all in the same target window.
        /// </summary>
        private void CreateNewRMSGraph(bool newWindow)
        {
            GraphSumForm gsf = new GraphSumForm();
            gsf.GraphPanel = this.gPane;
            gsf.ShowDialog();
            if (gsf.DialogResult == DialogResult.OK)
            {

                MainForm newmf = (MainForm)this.Parent;
                if (newWindow)
                {
                    newmf = NewMainForm();
                }
                DataSource tmpds = null;
                for (int i = 0; i < gsf.chosenGraphs.Length; i++)
                {
                    tmpds = gPane.GetDataSource(gsf.chosenGraphs[i]);

                    AddRMSGraph(tmpds, newmf);
                }
                if (newWindow)
                {
                    newmf.Show();
                }

            }
        }


        /// <summary>
        /// index is the zero-based position in the order list, so the harmonic order is index + 1:
        /// picking the third entry computes order 3, while V2 keeps 2.
        /// </summary>
        public void AddHarmonicsGraph(DataSource tmpds, MainForm mf, int index)
        {

            DataSource ds = new DataSource(gPane.GetLastDataSourceIndex() + 1);
            ds.GraphType = GraphType.SUM;
            ds.CurGraphHeight = this.AnalogHeight;
            ds.Name = "";
            float ymax = float.MinValue, ymin = float.MaxValue;
            float[] data = Calc.FunHRMTMP(this.ComData, tmpds, index + 1);
            // FillDataSource sets GraphType to ANALOG, which is the type the trace ends with.
            FillDataSource(ds, data, Strings.HAR + (index + 1) + ": ", out ymin, out ymax, tmpds, false);
            ds.GenType = Strings.HAR;
            ds.V1 = "" + tmpds.Index;
            ds.V2 = "" + index;
            ds.SetDisplayRangeY(ymin, ymax);
            ds.SetGridDistanceY(ymin, ymax);
            mf.Display.gPane.InsertDataSource(ds, true, mf.Display.gPane.PanelFull);
            ds.GraphColor = mf.GetGraphColorFromSchema(0);
            mf.NumGraphs++;
        }

        /// <summary>
        /// Same flow as AddHarmonicsGraph but with Calc.FunHRM and the HARRMS labels.
        /// </summary>
        public void AddHarmonicsRMSGraph(DataSource tmpds, MainForm mf, int index)
        {
            DataSource ds = new DataSource(gPane.GetLastDataSourceIndex() + 1);
            ds.GraphType = GraphType.SUM;
            ds.CurGraphHeight = this.AnalogHeight;
            ds.Name = "";
            float ymax = float.MinValue, ymin = float.MaxValue;

            float[] data = Calc.FunHRM(this.ComData, tmpds, index + 1);

            FillDataSource(ds, data, Strings.HARRMS + (index + 1) + ": ", out ymin, out ymax, tmpds, false);
            ds.GenType = Strings.HARRMS;
            ds.V1 = "" + tmpds.Index;
            ds.V2 = "" + index;
            ds.SetDisplayRangeY(ymin, ymax);
            ds.SetGridDistanceY(ymin, ymax);
            mf.Display.gPane.InsertDataSource(ds, true, mf.Display.gPane.PanelFull);
            ds.GraphColor = mf.GetGraphColorFromSchema(0);
            mf.NumGraphs++;
        }


        
        private void CreateNewHarmonicsGraph(bool newWindow)
        {
            string[] names = gPane.GetSourceNameArr();
            // Offers harmonic orders "1" to "10"; their list position is what ChosenIndex2
            // returns.
            string[] orders = new string[10];
            for (int i = 1; i < 11; i++)
            {
                orders[i-1] = "" + i;
            }
            HarmonicsChooserForm cf = new HarmonicsChooserForm(names, orders,
                Strings.Harmoniczna, Strings.WybierzPrzebieg, Strings.WybierzNumerHarmonicznej);
            cf.ShowDialog();
            // One source and at least one order must be chosen; each chosen order adds one trace
            // for that source.
            if (cf.DialogResult == DialogResult.OK && cf.ChosenIndex1 >= 0 && cf.ChosenIndex2.Count > 0)
            {
                DataSource ds = gPane.GetDataSource(cf.ChosenIndex1);
                MainForm mf = (MainForm)this.Parent;
                if (newWindow)
                {
                    mf = NewMainForm();
                }
                foreach (int hIdx in cf.ChosenIndex2)
                {
                    AddHarmonicsGraph(ds, mf, hIdx);
                }
                if (newWindow)
                {
                    mf.Show();
                }
            }


        }


        private void CreateNewHarmonicsRMSGraph(bool newWindow)
        {
            string[] names = gPane.GetSourceNameArr();
            string[] orders = new string[10];
            for (int i = 1; i < 11; i++)
            {
                orders[i - 1] = "" + i;
            }
            HarmonicsChooserForm cf = new HarmonicsChooserForm(names, orders,
                Strings.HarmonicznaRMS, Strings.WybierzPrzebieg, Strings.WybierzNumerHarmonicznej);
            cf.ShowDialog();
            if (cf.DialogResult == DialogResult.OK && cf.ChosenIndex1 >= 0 && cf.ChosenIndex2.Count > 0)
            {
                DataSource ds = gPane.GetDataSource(cf.ChosenIndex1);
                MainForm mf = (MainForm)this.Parent;
                if (newWindow)
                {
                    mf = NewMainForm();
                }
                foreach (int hIdx in cf.ChosenIndex2)
                {
                    AddHarmonicsRMSGraph(ds, mf, hIdx);
                }
                if (newWindow)
                {
                    mf.Show();
                }
            }


        }
        
        
        private void CreateNewGraph(bool newWindow)
        {
            // Adding into this window stops with a warning when the pane is full; a new window is
            // not checked.
            if (!newWindow && gPane.PanelFull)
            {
                MessageBox.Show(Strings.MaxGraphs, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string[] names = 
                {
                    Strings.WartośćSkuteczna, 
                    Strings.IloczynRMS, 
                    Strings.IloczynPrzebiegów, 
                    Strings.IloczynWartościChwilowych,
                    Strings.IlorazRMS,
                    Strings.KątMiędzyPrzebiegami,
                    Strings.HarmonicznaRMS,
                    Strings.Harmoniczna,
                    Strings.WykresZłożony,
                    Strings.SumaWykresów,
                    Strings.RozWykresów,
                    Strings.SredniaKroczaca
                };
            ChooserForm cf = new ChooserForm(names, Strings.TypWykresu, Strings.WybierzTypWykresu);
            cf.ShowDialog();
            // The chosen entry is matched by its text against the same Strings values listed
            // above, and each of the twelve entries starts one creation path. The two-source
            // entries pass their own dialog labels and a Calc short name to CreateDoubleFunction.
            if (cf.DialogResult == DialogResult.OK)
            {
                if (cf.ChosenEntry == Strings.HarmonicznaRMS)
                {
                    this.CreateNewHarmonicsRMSGraph(newWindow);

                }
                else if (cf.ChosenEntry == Strings.Harmoniczna)
                {
                    this.CreateNewHarmonicsGraph(newWindow);

                }
                else if (cf.ChosenEntry == Strings.WykresZłożony)
                {
                    this.CreateNewComplexGraph(newWindow);

                }
                else if (cf.ChosenEntry == Strings.SumaWykresów)
                {
                    this.CreateNewSumGraph(newWindow);

                }
                else if (cf.ChosenEntry == Strings.SredniaKroczaca)
                {
                    this.CreateNewAverageGraph(newWindow);

                }
                else if (cf.ChosenEntry == Strings.RozWykresów)
                {
                    CreateDoubleFunction(newWindow, Strings.RozWykresów, Strings.Odjemna, Strings.Odjemnik, Strings.DIF);

                }
                else if (cf.ChosenEntry == Strings.WartośćSkuteczna)
                {
                    this.CreateNewRMSGraph(newWindow);

                }
                else if (cf.ChosenEntry == Strings.IloczynRMS)
                {
                    CreateDoubleFunction(newWindow, Strings.IloczynRMS, Strings.WybierzCzynnikPierwszy, Strings.WybierzCzynnikDrugi, Strings.MUL);

                }
                else if (cf.ChosenEntry == Strings.IloczynPrzebiegów)
                {
                    CreateDoubleFunction(newWindow, Strings.IloczynPrzebiegów, Strings.WybierzCzynnikPierwszy, Strings.WybierzCzynnikDrugi, Strings.MPW);

                }
                else if (cf.ChosenEntry == Strings.IloczynWartościChwilowych)
                {
                    CreateDoubleFunction(newWindow, Strings.IloczynWartościChwilowych, Strings.WybierzCzynnikPierwszy, Strings.WybierzCzynnikDrugi, Strings.MI);

                }
                else if (cf.ChosenEntry == Strings.IlorazRMS)
                {
                    CreateDoubleFunction(newWindow, Strings.IlorazRMS, Strings.WybierzDzielną, Strings.WybierzDzielnik, Strings.DIV);

                }
                else if (cf.ChosenEntry == Strings.KątMiędzyPrzebiegami)
                {
                    CreateDoubleFunction(newWindow, Strings.KątMiędzyPrzebiegami, Strings.WybierzPrzebiegPierwszy, Strings.WybierzPrzebiegDrugi, Strings.FI0);

                }
   
            }
        }
  
        public void createToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CreateNewGraph(false);
            gPane.Refresh();
        }

       
        /// <summary>
        /// Copies the x values of tmpds and stores data as y, so data must be at least as long as
        /// tmpds.Samples. It then packs the values into AnalogData as ints and copies winding and
        /// unit fields from tmpds.
        /// </summary>
        public void FillDataSource(DataSource ds, float[] data, string name, out float fmin, out float fmax, DataSource tmpds, bool noUnits)
        {
            ds.GraphType = GraphType.ANALOG;
            ds.Samples = new cPoint[tmpds.Samples.Length];
            for (int i = 0; i < tmpds.Samples.Length; i++)
            {
                ds.Samples[i] = new cPoint
                {
                    x = tmpds.Samples[i].x,
                    y = data[i]
                };

            }


            // The range is padded, and it is never zero for non-NaN data, so a below is not zero
            // either.
            GetCountMaxAndMin(data, out fmin, out fmax);

            float a = fmax - fmin;
            float b = (fmax + fmin) / 2;

            // Each value becomes (y - b) / a2 with b the middle of the range: for a padded range
            // 0..10, b = 5 and a2 = 10 / int.MaxValue, so y = 10 packs to about int.MaxValue / 2,
            // and the padded range always stays inside the int range.
            float a2 = a / Int32.MaxValue;
            ds.AnalogData = new AnalogChannelData();
            ds.AnalogData.A = a2;
            ds.AnalogData.B = b;
            ds.AnalogData.DatValues = new List<int>();

            for (int i = 0; i < tmpds.Samples.Length; i++)
            {
                // A NaN sample is stored as the int.MaxValue "missing" marker.
                ds.AnalogData.DatValues.Add(float.IsNaN(data[i]) ? int.MaxValue : (int)((data[i] - b) / a2));


            }
            // Winding and primary/secondary data are kept from tmpds, so the winding buttons act
            // on the new trace too.
            ds.SelectedWinding = tmpds.SelectedWinding;
            ds.AnalogData.Primary = tmpds.AnalogData.Primary;
            ds.AnalogData.Secondary = tmpds.AnalogData.Secondary;
            ds.AnalogData.PS = tmpds.SelectedWinding;
            ds.AnalogData.ChannelId = name + tmpds.AnalogData.ChannelId;
            ds.AnalogData.UnitPrefix = tmpds.AnalogData.UnitPrefix;
            ds.AnalogData.Units = tmpds.AnalogData.Units;
            // Unitless results lose prefix and units, and Secondary is set equal to Primary.
            if (noUnits)
            {
                ds.AnalogData.UnitPrefix = "";
                ds.AnalogData.Units = "";
                ds.AnalogData.Secondary = ds.AnalogData.Primary;
                ds.AnalogData.ChannelId = name;
            }
            // Names read "ChannelId(prefixunits)", or just ChannelId when units are cleared.
            ds.Name = ds.AnalogData.ChannelId + "(" + ds.AnalogData.UnitPrefix + ds.AnalogData.Units + ")";
            if (noUnits)
            {
                ds.Name = ds.AnalogData.ChannelId;
            }
        }


        /// <summary>
        /// Restores the full range 0..maxXValue set by SetMaxXValue.
        /// </summary>
        public void uncropToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SetDisplayRangeX(0, this.gPane.maxXValue);
            this.gPane.Refresh();
        }

        public void infoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Needs an info form set first by SetInfo or copied in by NewMainForm.
            this.gPane.infoForm.Show();
        }

        /// <summary>
        /// Returns the smallest and largest non-NaN values, each widened by a twentieth of their
        /// spread. [2, NaN, 12] gives 1.5 and 12.5, and a flat [3, 3] is widened by 1 to 2 and 4.
        /// </summary>
        public void GetCountMaxAndMin(float[] arr, out float min, out float max)
        {
            float tmpmin = float.NaN;
            float tmpmax = float.NaN;
            for (int i = 0; i < arr.Length; i++)
            {
                if (!float.IsNaN(arr[i]))
                {
                    // A NaN start value lets the first real number take its place, since
                    // comparisons with NaN are false.
                    if (arr[i] < tmpmin || float.IsNaN(tmpmin))
                    {
                        tmpmin = arr[i];
                    }
                }
                if (!float.IsNaN(arr[i]))
                {
                    if (arr[i] > tmpmax || float.IsNaN(tmpmax))
                    {
                        tmpmax = arr[i];
                    }
                }
            }
            double range = tmpmax - tmpmin;
            double rangeval;
            if (range == 0)
            {
                rangeval = 1;
            }
            else
            {
                rangeval = range / 20;
            }
            min = (float)(tmpmin - rangeval);
            max = (float)(tmpmax + rangeval);
        }

        /// <summary>
        /// Same chooser as createToolStripMenuItem_Click, but the result goes into a new window.
        /// </summary>
        public void stwórzNowyWNowymOknieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateNewGraph(true);
        }
     




        private void otwórzWNowymOknieToolStripMenuItem_Click(object sender, EventArgs e)
        {


            // Does nothing when no single pane is selected; otherwise a clone of its source opens
            // in a new window at height 350.
            SinglePlotterGraphPane gp = gPane.SelectedPane;
            if (gp != null)
            {
                MainForm newmf = new MainForm();
                newmf.Text = "ComtradeViewer - " + OpenFilePath;
                newmf.Display.ClearDataSource();
                newmf.Display.SetDisplayRangeX(0, this.gPane.maxXValue);
                newmf.Display.SetMaxXValue(this.gPane.maxXValue);
                newmf.Display.gPane.infoForm = this.gPane.infoForm;
                newmf.Display.SetDistStart(gPane.DistStart);
                newmf.Display.SetDistStartInfo(gPane.DistStartInfo);
                newmf.Display.SetDistStartInfoDT(gPane.DistStartInfoDT);
                newmf.Display.SetUnit(this.gPane.unit);
                DataSource ds = gp.Source.Clone();
                ds.CurGraphHeight = 350;
                newmf.Display.SetDisplayRangeX(0, this.gPane.maxXValue);
                newmf.Display.ComData = this.ComData;
                newmf.Display.gPane.InsertDataSource(ds, true, newmf.Display.gPane.PanelFull);
                newmf.NumGraphs++;
                newmf.Show();
            }
        }

        #endregion Event handling

        /// <summary>
        /// Moves every non-digital source to its primary winding. Only sources that change are
        /// recomputed, then the whole control is redrawn, pane included.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int j = DataSourceNum;
            for (int i = 0; i < j; i++)
            {
                DataSource ds = GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    if (ds.SelectedWinding != Winding.Primary)
                    {
                        ds.SelectedWinding = Winding.Primary;
                        ds.RefreshValues(true);
                    }
                    
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Same as button1_Click, but moves the sources to the secondary winding.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            int j = DataSourceNum;
            for (int i = 0; i < j; i++)
            {
                
                DataSource ds = GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    if (ds.SelectedWinding !=  Winding.Secondary)
                    {
                        ds.SelectedWinding = Winding.Secondary;
                        ds.RefreshValues(true);
                    }

                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Passes a fixed list of phase and sequence channel names to SelectItems before the dialog
        /// opens. After OK, the chosen graphs and the parent MainForm go to a new phasor window.
        /// </summary>
        public void wykresWskazowyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GraphSumForm gsf = new GraphSumForm();
            gsf.GraphPanel = this.gPane;
            List<string> names = new List<string>();
            names.Add("ia");
            names.Add("ib");
            names.Add("ic");
            names.Add("ua");
            names.Add("ub");
            names.Add("uc");

            names.Add("i1");
            names.Add("i2");
            names.Add("i3");
            names.Add("u1");
            names.Add("u2");
            names.Add("u3");
            names.Add("u0");
            names.Add("i0");
            names.Add("io");
            names.Add("ios");
            names.Add("3ios");
            names.Add("uo");
            names.Add("il1");
            names.Add("il2");
            names.Add("il3");
            names.Add("ul1");
            names.Add("ul2");
            names.Add("ul3");
            gsf.SelectItems(names);
            gsf.ShowDialog();
            if (gsf.DialogResult == DialogResult.OK)
            {
                MainForm mf = (MainForm)this.Parent;
                PhasorForm phForm = new PhasorForm();
                phForm.LoadPhasors(mf, gsf.chosenGraphs);
                phForm.Show();

            }
        }

        /// <summary>
        /// ShowSamples exposes this box; each toggle redraws the pane right away.
        /// </summary>
        private void sampleBox_CheckedChanged(object sender, EventArgs e)
        {
            gPane.Refresh();
        }
    }
}
