/*
 * Stacks one SinglePlotterGraphPane per DataSource, top to bottom, in layoutPanel. Integer indexes
 * in most methods are positions in that child order, while GetDataSourceByIndex and SortChannels
 * match on DataSource.Index. Selection is held as Border flags on the panes: SelectCurrent sets
 * them, and ClearBorders and HideSelected clear them. The scaling methods turn CurXD0, DX and
 * starting_idx into the range of samples on screen, take the min and max over that range, and
 * write a Y range back into the DataSource. Each scaling method then repaints every pane.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Timers;
using System.Xml;
using System.Resources;



namespace GraficDisplay
{
  public partial class PlotterGraphPaneEx : UserControl
  {
    /// <summary>
    /// Declares the Win32 SendMessage call; it is used only to send WM_SETREDRAW, with the bool
    /// wParam choosing whether redraw is on or off.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

    #region Member Variables
    /// <summary>
    /// Win32 message that switches a window's redrawing off or on.
    /// </summary>
    private const int WM_SETREDRAW = 11;

    /// <summary>
    /// Only stored and returned by UseDoubleBuffer; the control's own DoubleBuffered is set
    /// separately, in InitializeComponent.
    /// </summary>
    private bool useDoubleBuffer;
    public PlotterDisplayEx parentDisplay;
    public InfoForm infoForm;
    /// <summary>
    /// Sample x offset taken off before mapping to pixels; see SetAutoGraphScale for the mapping.
    /// </summary>
    public double starting_idx;
    public double CurXD0;
    public double CurXD1;
    /// <summary>
    /// Width of the shown x span; each pane's CurGraphWidth divided by DX gives pixels per x unit.
    /// </summary>
    public float DX;
    public double maxXValue;
    public int DistStart;
    public float grid_off_x;
    private int lastLabelWidth;
    /// <summary>
    /// Set by SelectCurrent and looked up by CurrentIndex.
    /// </summary>
    private SinglePlotterGraphPane currentGraph;
    public string unit;

    /// <summary>
    /// Upper color of the background gradient
    /// </summary>
    public Color BgndColorTop = Color.White;
    /// <summary>
    /// Lower color of the background gradient
    /// </summary>
    public Color BgndColorBot = Color.White;
    /// <summary>
    /// Graph Margin border and text color
    /// </summary>
    public Color GraphBoxColor = Color.Black;
    /// <summary>
    /// Major grid line color
    /// </summary>
    public Color MajorGridColor = Color.DarkGray;
    /// <summary>
    /// Minor grid line color
    /// </summary>
    public Color MinorGridColor = Color.DarkGray;

    /// <summary>
    /// data source name label font
    /// </summary>
    public Font legendFont = new Font(FontFamily.GenericSansSerif, 8.25f);

    /// <summary>
    /// Do graphics smoothing ?
    /// </summary>
    public SmoothingMode smoothing = SmoothingMode.None;
    public double XD0 = -50f;
    public double XD1 = 100f;
    public float AnalogHeight = 100;
    public float DigitalHeight = 10;

    public string DistStartInfo = "";
    public DateTime DistStartInfoDT = DateTime.Now;

    /// <summary>
    /// -1 until a caller sets PhasorLoc.
    /// </summary>
    private int phasorLoc = -1;

    /// <summary>
    /// Horizontal Grid Distance
    /// </summary>
    public float grid_distance_x = 200f;

    /// <summary>
    /// GraphCaption line height
    /// </summary>
    public float GraphCaptionLineHeight = 28;

    /// <summary>
    /// Margin between 2 graph panes
    /// </summary>
    public float pad_inter = 4;
    /// <summary>
    /// Left margin
    /// </summary>
    public float pad_left = 10;
    /// <summary>
    /// Right margin
    /// </summary>
    public float pad_right = 10;
    /// <summary>
    /// Top margin
    /// </summary>
    public float pad_top = 15;
    /// <summary>
    /// Spaces before the horizontal grid labels
    /// </summary>
    public float pad_xlabel = 8;

    /// <summary>
    /// Minor grid line pattern
    /// 2 on, 4 off
    /// </summary>
    public float[] MinorGridPattern = { 2, 4 };

    /// <summary>
    /// Major grid line pattern
    /// 2 on, 2 off
    /// </summary>
    public float[] MajorGridPattern = { 2, 2 };

    /// <summary>
    /// Minor grid line style
    /// </summary>
    public DashStyle MinorGridDashStyle = DashStyle.Custom;

    /// <summary>
    /// 主网格线正常绘制模式
    /// </summary>
    public DashStyle MajorGridDashStyle = DashStyle.Custom;

    #endregion

    #region Properties
    public bool UseDoubleBuffer
    {
      get
      {
        return useDoubleBuffer;
      }
      set
      {
        useDoubleBuffer = value;
      }
    }
    public int LastLabelWidth
    {
      get { return lastLabelWidth; }
      set { lastLabelWidth = value; }
    }

    public int PhasorLoc
    {
      get { return phasorLoc; }
      set { phasorLoc = value; }
    }

    public bool SnapToSignal
    {
      get { return parentDisplay.SnapToSignal; }
    }

    public bool ShowSamples
    {
      get { return parentDisplay.ShowSamples; }
    }

    /// <summary>
    /// Returns the first pane in display order that has its Border set, or null when none has it.
    /// Every child is cast, so layoutPanel must hold only SinglePlotterGraphPane controls.
    /// </summary>
    public SinglePlotterGraphPane SelectedPane
    {
      get
      {
        for (int i = 0; i < layoutPanel.Controls.Count; i++)
          if (((SinglePlotterGraphPane)layoutPanel.Controls[i]).Border)
            return ((SinglePlotterGraphPane)layoutPanel.Controls[i]);
        return null;
      }
    }

    /// <summary>
    /// Gives -1 when no pane was selected yet, or when the selected pane is no longer in
    /// layoutPanel.
    /// </summary>
    public int CurrentIndex
    {
      get
      {
        for (int i = 0; i < layoutPanel.Controls.Count; i++)
          if (layoutPanel.Controls[i] == currentGraph)
            return i;
        return -1;
      }
    }

    #endregion

    #region Constructor
    public PlotterGraphPaneEx()
    {
      InitializeComponent();
    }
    #endregion

    /// <summary>
    /// Stops all painting of this control; each call must be paired with ResumeDrawing, or the
    /// control stays frozen.
    /// </summary>
    public void SuspendDrawing()
    {
      SendMessage(Handle, WM_SETREDRAW, false, 0);
    }

    public void ResumeDrawing()
    {
      // Redraw is switched back on first, and Refresh then repaints everything missed while it was
      // off.
      SendMessage(Handle, WM_SETREDRAW, true, 0);
      Refresh();
    }

    // Mono's Refresh invalidates only the direct children, and the graph panes sit in layoutPanel.
    public override void Refresh()
    {
      base.Refresh();
      foreach (Control pane in layoutPanel.Controls)
        pane.Refresh();
    }

    #region get/set data source and others
    /// <summary>
    /// Determine the location of the pane
    /// </summary>
    public void GetLocationInfo(SinglePlotterGraphPane pane, out bool first, out bool last, out bool firstDigital, out bool lastDigital, bool ignoreVisible)
    {
      // All four flags start true and are only ever cleared. If the pane is not in layoutPanel, or
      // is not DIGITAL, the digital flags stay true. For example, with the order A (analog,
      // visible), B (digital, hidden), C (digital) and ignoreVisible false, C gets first=false,
      // last=true, firstDigital=true and lastDigital=true.
      first = true;
      last = true;
      firstDigital = true;
      lastDigital = true;
      int i = layoutPanel.Controls.IndexOf(pane);
      if (i >= 0)
      {
        for (int k = i - 1; k >= 0; k-- )
        {
          if (ignoreVisible || layoutPanel.Controls[k].Visible)
            first = false;
        }

        for (int k = i + 1; k < layoutPanel.Controls.Count; k++)
        {
          if (ignoreVisible || layoutPanel.Controls[k].Visible)
            last = false;
        }

        if (pane.Source.GraphType == GraphType.DIGITAL)
        {
          for (int k = i - 1; k >= 0; k--)
          {
            if (ignoreVisible || layoutPanel.Controls[k].Visible)
            {
              if (((SinglePlotterGraphPane)layoutPanel.Controls[k]).Source.GraphType == GraphType.DIGITAL)
                firstDigital = false;
            }
          }

          for (int k = i + 1; k < layoutPanel.Controls.Count; k++)
          {
            if (ignoreVisible || layoutPanel.Controls[k].Visible)
            {
              if (((SinglePlotterGraphPane)layoutPanel.Controls[k]).Source.GraphType == GraphType.DIGITAL)
                lastDigital = false;
            }
          }
        }
      }
    }

    /// <summary>
    /// Get one of the datasource in a PlotterGraphPane, using index
    /// </summary>
    /// <param name="index">Index order (not W(x).Index)</param>
    /// <returns></returns>
    public DataSource GetDataSource(int index)
    {
      // Position in layoutPanel, not DataSource.Index; the index must lie in 0..DataSourceNum-1.
      return ((SinglePlotterGraphPane)layoutPanel.Controls[index]).Source;
    }

    /// <summary>
    /// Get one of the datasource in a PlotterGraphPane, using index
    /// </summary>
    /// <param name="index">W(x).Index</param>
    /// <returns></returns>
    public DataSource GetDataSourceByIndex(int index)
    {
      // Returns the first pane's source with that Index, or null when none matches.
      foreach (SinglePlotterGraphPane x in layoutPanel.Controls)
      {
        if (x.Source.Index == index)
          return x.Source;
      }
      return null;
    }

    /// <summary>
    /// 获取Panel 中波形 index 最大值
    /// </summary>
    /// <returns></returns>
    public int GetLastDataSourceIndex()
    {
      // Starts from 0, so an empty panel or one holding only negative indexes gives 0.
      int max = 0;
      foreach (SinglePlotterGraphPane pane in layoutPanel.Controls)
      {
        if (pane.Source.Index > max)
          max = pane.Source.Index;
      }
      return max;
    }

    public SinglePlotterGraphPane GetSinglePane(int index)
    {
      return ((SinglePlotterGraphPane)layoutPanel.Controls[index]);
    }

    public bool GetActiveGraph(int index)
    {
      return layoutPanel.Controls[index].Visible;
    }

    /// <summary>
    /// A hidden pane stays in layoutPanel and keeps its index; the flow panel only leaves it out of
    /// the layout.
    /// </summary>
    public void SetActiveGraph(int index, bool value)
    {
      layoutPanel.Controls[index].Visible = value;
    }

    /// <summary>
    /// Matches by reference and changes only the first pane that holds ds.
    /// </summary>
    public void SetActiveGraph(DataSource ds, bool value)
    {
      foreach (SinglePlotterGraphPane pane in layoutPanel.Controls)
      {
        if (pane.Source == ds)
        {
          pane.Visible = value;
          break;
        }
      }
    }

    public void ClearDataSource()
    {
      layoutPanel.Controls.Clear();
    }

    public void SetDataSourceColor(int index, Color color)
    {
      ((SinglePlotterGraphPane)layoutPanel.Controls[index]).Source.GraphColor = color;
    }

    /// <summary>
    /// Only ANALOG sources, in display order; DIGITAL and SUM sources are skipped.
    /// </summary>
    public string[] GetSourceNameArr()
    {
      List<string> chl_name_arr = new List<string>();
      for (int i = 0; i < DataSourceNum; i++)
      {
        if (this.GetDataSource(i).GraphType == GraphType.ANALOG)
        {
          chl_name_arr.Add(this.GetDataSource(i).Name);
        }
      }
      return chl_name_arr.ToArray();
    }

    /// <summary>
    /// Insert or append a data source to this collection
    /// </summary>
    /// <param name="ds"></param>
    /// <param name="beforeDigital">
    /// True : insert before the first digital channel
    /// </param>
    /// <returns>
    /// True if the panel is full
    /// </returns>
    public bool InsertDataSource(DataSource ds, bool beforeDigital, bool invisible)
    {
      // Uses the same width as OnResizeForm. The pane is first added at the end, so it is the last
      // child when the reordering below runs.
      SinglePlotterGraphPane newpane = new SinglePlotterGraphPane(this, ds);
      newpane.Width = this.Width - 20;
      layoutPanel.Controls.Add(newpane);

      // check if data is before digital
      if (beforeDigital)
      {
        // Each DIGITAL or SUM pane at position i moves to the end, and the last pane takes
        // position i. Tracing [A, D1, D2, N] gives [A, N, D2, D1] at i=1, then [A, N, D1, D2] at
        // i=2, so N ends up before the digital panes and they keep their order.
        for (int i = 0; i < this.DataSourceNum; i++)
        {
          if (this.GetDataSource(i).GraphType == GraphType.DIGITAL || this.GetDataSource(i).GraphType == GraphType.SUM)
          {
            if (i != this.DataSourceNum - 1) // not switch self
            {
              Control last = this.layoutPanel.Controls[this.DataSourceNum - 1];
              Control digit = this.layoutPanel.Controls[i];

              int lastIndex = this.layoutPanel.Controls.IndexOf(last);
              int digitIndex = this.layoutPanel.Controls.IndexOf(digit);

              this.layoutPanel.Controls.SetChildIndex(last, digitIndex);
              this.layoutPanel.Controls.SetChildIndex(digit, lastIndex);
            }
          }
        }
      }
      // Visibility is set after the reordering, so the moves above also apply to panes added as
      // invisible.
      newpane.Visible = !invisible;

      // When the panel is full, the new pane is still kept; true only tells the caller to stop
      // adding.
      if (PanelFull)
        return true;
      return false;
    }

    public void RemoveDataSource(int index)
    {
      layoutPanel.Controls.RemoveAt(index);
    }

    //32000 pixels (to be safe, use 32000 and not 32767)
    //is the maximum height for the scrollable child
    //control on XP builds.
    public bool PanelFull
    {
      get
      {
        return (layoutPanel.Height > 32000);
      }
    }

    /// <summary>
    /// Swaps the pane with the one above it. Because the two are neighbours, the two SetChildIndex
    /// moves amount to a swap. The index must be from 1 to DataSourceNum-1.
    /// </summary>
    public void MovePaneUp(int index)
    {
      Control current = this.layoutPanel.Controls[index];
      Control up = this.layoutPanel.Controls[index - 1];

      int currentIndex = this.layoutPanel.Controls.IndexOf(current);
      int upIndex = this.layoutPanel.Controls.IndexOf(up);

      this.layoutPanel.Controls.SetChildIndex(current, upIndex);
      this.layoutPanel.Controls.SetChildIndex(up, currentIndex);
    }

    /// <summary>
    /// Mirror of MovePaneUp; the index must be from 0 to DataSourceNum-2.
    /// </summary>
    public void MovePaneDown(int index)
    {
      Control current = this.layoutPanel.Controls[index];
      Control down = this.layoutPanel.Controls[index + 1];

      int currentIndex = this.layoutPanel.Controls.IndexOf(current);
      int downIndex = this.layoutPanel.Controls.IndexOf(down);

      this.layoutPanel.Controls.SetChildIndex(down, currentIndex);
      this.layoutPanel.Controls.SetChildIndex(current, downIndex);
    }

    /// <summary>
    /// Reorders panes by the Location and Index attributes of the CHANNEL elements in doc. For
    /// Location 0 to the largest Location found, the first CHANNEL with that Location names a
    /// DataSource.Index, and the first unsorted pane with that Index moves to the sorted list. For
    /// example, CHANNELs (Location 1, Index 7) and (Location 0, Index 3) place the Index 3 pane,
    /// then the Index 7 pane, then every other pane in its old order.
    /// </summary>
    public void SortChannels(XmlDocument doc)
    {
      List<SinglePlotterGraphPane> listNotSort = new List<SinglePlotterGraphPane>();
      List<SinglePlotterGraphPane> listSorted = new List<SinglePlotterGraphPane>();
      foreach (Control ctrl in this.layoutPanel.Controls)
      {
        listNotSort.Add((SinglePlotterGraphPane)ctrl);
      }

      XmlNodeList dataGridElems = doc.SelectNodes(".//CHANNEL");
      int x;
      // Starts at 0, so negative or unparsable Locations are never reached by the loop below.
      int maxLocation = 0;
      foreach (XmlNode channelElem in dataGridElems)
      {
        if (int.TryParse(Utilities.FindAttrValue(channelElem, "Location"), out x))
         {
           if (x > maxLocation)
             maxLocation = x;
         }       
      }

      for (int i = 0; i <= maxLocation; i++)
      {
        // The Location is built from an int, so the XPath stays well formed; with duplicate
        // Locations, only the first in document order counts.
        XmlNode channelSelected = doc.SelectSingleNode(@".//CHANNEL[@Location='" + i + "']");
        if (channelSelected != null)
        {
          int y;
          if (int.TryParse(Utilities.FindAttrValue(channelSelected, "Index"), out y))
          {
            foreach (SinglePlotterGraphPane sel in listNotSort)
            {
              if (sel.Source.Index == y)
              {
                listNotSort.Remove(sel);
                listSorted.Add(sel);
                // Leaving the loop right after Remove is what keeps the foreach over listNotSort
                // valid.
                break;
              }
            }
          }
        }
      }

      listSorted.AddRange(listNotSort);
      // The same pane objects are added back, so each pane's Visible and Border state carries
      // over.
      layoutPanel.Controls.Clear();
      layoutPanel.Controls.AddRange(listSorted.ToArray());
    }

    /// <summary>
    /// Refresh the height of the graph panes
    /// </summary>
    public void RefreshHeight(bool ignoreVisible)
    {
      for (int i = 0; i < layoutPanel.Controls.Count; i++)
      {
        SinglePlotterGraphPane pane = (SinglePlotterGraphPane)layoutPanel.Controls[i];
        // Each pane works out its own height; this method only passes ignoreVisible through.
        pane.RefreshHeight(ignoreVisible);
      }
    }

    public int DataSourceNum
    {
      get
      {
        return layoutPanel.Controls.Count;
      }
    }

    public void ClearBorders()
    {
      for (int i = 0; i < layoutPanel.Controls.Count; i++)
      {
        // The focused pane keeps its border, so the pane that has the focus stays marked.
        if (!((SinglePlotterGraphPane)layoutPanel.Controls[i]).Focused)
          ((SinglePlotterGraphPane)layoutPanel.Controls[i]).Border = false;
      }
    }

    /// <summary>
    /// Marks curr without clearing any other border. With shift, it also fills the gap to the
    /// nearest bordered pane on each side. For example, with Border at 1 and shift-selecting pane
    /// 4, the backward pass sets 3, 2 and 1.
    /// </summary>
    public void SelectCurrent(SinglePlotterGraphPane curr, bool shift)
    {
      currentGraph = curr;
      // curr is already taking the focus, as its Enter calls this; under Mono a Select() here raises Enter again without end.
      curr.Border = true;

      if (shift) // 按 Shift键
      {
        // search for current position
        int currentIndex = -1;
        for (int i = 0; i < this.layoutPanel.Controls.Count; i++)
        {
          if (this.layoutPanel.Controls[i] == curr)
            currentIndex = i;
        }

        if (currentIndex >= 0)
        {
          for (int i = currentIndex + 1; i < this.layoutPanel.Controls.Count; i++)
          {
            if (((SinglePlotterGraphPane)this.layoutPanel.Controls[i]).Border)
            {
              for (int j = currentIndex + 1; j <= i; j++)
                ((SinglePlotterGraphPane)this.layoutPanel.Controls[j]).Border = true;
              break;
            }
          }

          for (int i = currentIndex - 1; i >= 0; i--)
          {
            if (((SinglePlotterGraphPane)this.layoutPanel.Controls[i]).Border)
            {
              for (int j = currentIndex - 1; j >= i; j--)
                ((SinglePlotterGraphPane)this.layoutPanel.Controls[j]).Border = true;
              break;
            }
          }
        }
      }
    }

    public void HideSelected()
    {
      // Indexes are collected before any pane is hidden, and hiding does not change the child
      // order.
      List<int> idxs = new List<int>();

      for (int i = 0; i < layoutPanel.Controls.Count; i++)
      {
        if (((SinglePlotterGraphPane)layoutPanel.Controls[i]).Border)
          idxs.Add(i);
      }

      foreach (int x in idxs)
        ((SinglePlotterGraphPane)layoutPanel.Controls[x]).Visible = false;

      ClearBorders();
      Refresh();
    }

    public PlotterDisplayEx ParentDisplay
    {
      get
      {
        return parentDisplay;
      }
      set
      {
        parentDisplay = value;
      }
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// On form resize
    /// </summary>
    private void OnResizeForm(object sender, EventArgs e)
    {
      for (int i = 0; i < layoutPanel.Controls.Count; i++)
      {
        // Keeps every pane 20 pixels narrower than the control, the same as InsertDataSource.
        layoutPanel.Controls[i].Width = this.Width - 20;
      }

      // With a single pane, its source takes the control height minus 50, so the lone graph fills
      // the view.
      if (layoutPanel.Controls.Count == 1)
      {
        DataSource ds = GetDataSource(0);
        ds.CurGraphHeight = this.Height - 50;
      }
      this.Refresh();
    }

    #endregion

    #region Width Calc
    public int CalcLabelWidth(Graphics g)
    {
      // Starts from 100 and only counts visible DIGITAL names. A name wider than the current value
      // sets it to the name width plus 20, capped at 220. For example, widths 90, 150 and 160 give
      // 100, then 170, then 170.
      int maxlength = 100;
      for (int i = 0; i < DataSourceNum; i++)
      {
        DataSource ds = GetDataSource(i);

        if (GetActiveGraph(i) == true  && ds.GraphType == GraphType.DIGITAL)
        {
          SizeF size = g.MeasureString(ds.Name, legendFont);
          if (size.Width > maxlength)
          {
            maxlength = (int)size.Width + 20;
          }
          if (maxlength > 220)
            maxlength = 220;
        }
      }

      // The result is kept for LastLabelWidth as well as returned.
      lastLabelWidth = maxlength;
      return maxlength;
    }

    /// <summary>
    /// Check for any snap?
    /// </summary>
    /// <param name="axisValue">
    /// Use (int) since floating number is not very accurate
    /// </param>
    /// <returns></returns>
    public double CheckSnap(int axisValue)
    {
      // -1 means that no visible DIGITAL pane snapped. A pane's value replaces result only when it
      // is nearer to axisValue than result is. While result is still -1, that distance is
      // axisValue + 1 for a non-negative axisValue, so with axisValue 10 a candidate at 30
      // (distance 20) is not taken.
      double result = -1;
      for (int i = 0; i < layoutPanel.Controls.Count; i++)
      {
        DataSource ds = GetDataSource(i);
        if (GetActiveGraph(i) == true &&
          ds.GraphType == GraphType.DIGITAL)
        {
          double newValue = ((SinglePlotterGraphPane)layoutPanel.Controls[i]).CheckSnap(axisValue);
          if (newValue >= 0)
          {
            double c1 = Math.Abs(newValue - axisValue);
            double c2 = Math.Abs(result - (float)axisValue);

            if (c1 < c2)
            {
              result = newValue;
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Set the parent display's axis1 value
    /// </summary>
    public void SetSnapAxis1(int val)
    {
      parentDisplay.axisBar.Axis1Value = val;
    }

    /// <summary>
    /// Auto scale that graph
    /// </summary>
    public void SetAutoGraphScale(int index, out double min, out double max)
    {
      DataSource ds = GetDataSource(index);
      // A sample lands at pixel (x - starting_idx - CurXD0) * CurGraphWidth / DX. For example,
      // with CurXD0 -50, DX 200, width 400 and starting_idx 0, x=0 lands at 100, x=150 at 400
      // (still inside) and x=151 at 402 (outside).
      float gleft0 = (float)(- CurXD0 * ds.CurGraphWidth / DX); // DX -> 表示 graph show 的长度
      double realdx = ds.CurGraphWidth / DX;
      double gleft = gleft0 - starting_idx * realdx;

      int startReal, endReal;
      startReal = 0;
      endReal = int.MaxValue;
      // endReal ends as the lowest visible sample index and startReal as the highest, and they are
      // passed to GetMaxAndMin in that order.
      for (int j = 0; j < ds.Samples.Length; j++)
      {
        double val = ds.Samples[j].x * realdx + gleft;
        if (val >= 0 &&
          val <= ds.CurGraphWidth)
        {
          if (j < endReal)
            endReal = j;
          if (j > startReal)
            startReal = j;
        }
      }
      // When no sample is visible, both fall back to 0 and Samples.Length, which is the whole
      // record. A lone visible sample 0 also leaves startReal at 0, so it widens the range the
      // same way.
      if (endReal == int.MaxValue)
        endReal = 0;
      if (startReal == 0)
        startReal = ds.Samples.Length;

      // min and max start at 0, so a SUM graph's range always includes zero.
      if (ds.GraphType == GraphType.SUM)
      {
        min = 0;
        max = 0;
        for (int i = 0; i < ds.Sum.Length; i++)
        {
          double minS, maxS;
          ds.Sum[i].AnalogData.GetMaxAndMin(out minS, out maxS,
            ds.Sum[i].SelectedWinding, false, true, endReal, startReal);
          if (minS < min)
            min = minS;
          if (maxS > max)
            max = maxS;
        }
      }
      else
      {
        if (ds.AnalogData != null)
          ds.AnalogData.GetMaxAndMin(out min, out max,
            ds.SelectedWinding, false, true, endReal, startReal);
        else
        {
          // A source without analog data keeps its current YD0/YD1 range.
          min = ds.YD0;
          max = ds.YD1;
        }
      }

      // min is rounded down and max up, so the rounded range covers every value; the same pair
      // also sets the grid spacing.
      ds.SetDisplayRangeY((float)RoundScale(min, true), (float)RoundScale(max, false));
      ds.SetGridDistanceY((float)RoundScale(min, true), (float)RoundScale(max, false));

      this.Refresh();
    }

    /// <summary>
    /// Group Auto graph scale
    /// </summary>
    /// <param name="index"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    public void SetGroupAutoGraphScale(int index, out double min, out double max)
    {
      // Same window search as SetAutoGraphScale; the difference is that a phase channel is scaled
      // together with the other channels in its group.
      DataSource ds = GetDataSource(index);
      float gleft0 = (float)(-CurXD0 * ds.CurGraphWidth / DX); // DX -> 表示 graph show 的长度
      double realdx = ds.CurGraphWidth / DX;
      double gleft = gleft0 - starting_idx * realdx;

      int startReal, endReal;
      startReal = 0;
      endReal = int.MaxValue;
      for (int j = 0; j < ds.Samples.Length; j++)
      {
        double val = ds.Samples[j].x * realdx + gleft;
        if (val >= 0 &&
          val <= ds.CurGraphWidth)
        {
          if (j < endReal)
            endReal = j;
          if (j > startReal)
            startReal = j;
        }
      }
      if (endReal == int.MaxValue)
        endReal = 0;
      if (startReal == 0)
        startReal = ds.Samples.Length;

      if (ds.GraphType == GraphType.SUM)
      {
        min = 0;
        max = 0;
        for (int i = 0; i < ds.Sum.Length; i++)
        {
          double minS, maxS;
          ds.Sum[i].AnalogData.GetMaxAndMin(out minS, out maxS,
            ds.Sum[i].SelectedWinding, false, true, endReal, startReal);
          if (minS < min)
            min = minS;
          if (maxS > max)
            max = maxS;
        }
      }
      else
      {
        if (ds.AnalogData != null)
        {
          ds.AnalogData.GetMaxAndMin(out min, out max,
            ds.SelectedWinding, false, true, endReal, startReal);
          // Groups are matched on a case-insensitive suffix of the channel id. Only the inner loop
          // breaks, so when several groups match, the last one in list order wins.
          string chl_id = ds.AnalogData.ChannelId.ToLower();
          List<List<string>> chl_group_list = new List<List<string>>();
          chl_group_list.Add(new List<string> { "ia", "ib", "ic" });
          chl_group_list.Add(new List<string> { "ua", "ub", "uc" });
          chl_group_list.Add(new List<string> { "i1", "i2", "i3" });
          chl_group_list.Add(new List<string> { "u1", "u2", "u3" });
          chl_group_list.Add(new List<string> { "il1", "il2", "il3" });
          chl_group_list.Add(new List<string> { "ul1", "ul2", "ul3" });

          List<string> cur_chl_group = null;
          foreach (List<string> chl_group in chl_group_list)
          {
            foreach (string str in chl_group)
            {
              if (chl_id.EndsWith(str))
              {
                cur_chl_group = chl_group;
                break;
              }
            }
          }

          if (cur_chl_group != null)
          {
            bool diff_coeff = false;

            // -1 marks that no group channel has been seen yet; the first group channel's Coeff
            // then becomes the reference.
            double first_coeff = -1;

            for (int i = 0; i < this.DataSourceNum; i++)
            {
              DataSource curr_ds = GetDataSource(i);
              if (curr_ds.AnalogData != null)
              {
                foreach (string item in cur_chl_group)
                {
                  if (curr_ds.AnalogData.ChannelId.ToLower().EndsWith(item))
                  {
                    if (first_coeff == -1)
                    {
                      first_coeff = curr_ds.AnalogData.Coeff;
                    }

                    if (curr_ds.AnalogData.Coeff != first_coeff)
                    {
                      diff_coeff = true;
                    }
                  }
                }
              }



            }

            // With differing coefficients the range taken with the selected channel's own
            // coefficient is dropped, and the group channels, ds among them, give it anew.
            if (diff_coeff)
            {
              // These start values let the first group channel's range replace them.
              min = double.MaxValue;
              max = double.MinValue;
            }
            for (int i = 0; i < this.DataSourceNum; i++)
            {
              DataSource curr_ds = GetDataSource(i);
              if (curr_ds.AnalogData != null)
              {
                foreach (string item in cur_chl_group)
                {
                  if (curr_ds.AnalogData.ChannelId.ToLower().EndsWith(item))
                  {
                    if (diff_coeff)
                    {
                      // These changes are written into each group channel's data and stay there
                      // after the call.
                      curr_ds.AnalogData.Coeff = 1;
                      curr_ds.AnalogData.UnitPrefix = "";
                    }
                    double min1, max1;
                    curr_ds.AnalogData.GetMaxAndMin(out min1, out max1,
                      curr_ds.SelectedWinding, false, true, endReal, startReal);
                    // The range widens to cover every group channel's min and max over the same
                    // sample window.
                    if (min1 < min)
                      min = min1;
                    if (max1 > max)
                    {
                      max = max1;
                    }
                    // Stops after the first matching suffix, so a channel is counted only once.
                    break;
                  }
                }
              }
            }
          }
        }
        else
        {
          min = ds.YD0;
          max = ds.YD1;
        }
      }


      ds.SetDisplayRangeY((float)RoundScale(min, true), (float)RoundScale(max, false));
      ds.SetGridDistanceY((float)RoundScale(min, true), (float)RoundScale(max, false));

      this.Refresh();
    }
    // 外部传入 floor，表示是否向下取整
    private double RoundScale(double number, bool floor)
    {
      // The decimal step is chosen from the absolute value. For example, 0.0567 gives 0.056 down
      // and 0.057 up, 3.14 gives 3.1 down and 3.2 up, and 42.3 gives 42 down and 43 up. A value of
      // exactly 100 takes the last branch.
      double result = 0;
      if (Math.Abs(number) < 0.1)
      {
        if(floor)
          result = Math.Floor(number * 1000) / 1000;
        else
          result = Math.Ceiling(number * 1000) / 1000;
      }
      else if (Math.Abs(number) < 1)
      {
        if(floor)
          result = Math.Floor(number * 100) / 100;
        else
          result = Math.Ceiling(number * 100) / 100;
      }
      else if (Math.Abs(number) < 10)
      {
        if(floor)
          result = Math.Floor(number * 10) / 10;
        else
          result = Math.Ceiling(number * 10) / 10;
      }
      else if (Math.Abs(number) < 100)
      {
        if(floor)
          result = Math.Floor(number);
        else
          result = Math.Ceiling(number);
      }
      else
      {
        // Beyond 100 rounding down goes to the multiple of 10 at or below: 123 gives 120. Rounding
        // up moves by 10 - number % 10, so a multiple of 10 moves a full step: 120 rounds up to
        // 130. Negative values use the signed remainder, so -123 rounds up to -110.
        if(floor)
          result = Math.Floor(number / 10) * 10;
        else
          result = Math.Ceiling(number + (10 - number % 10));
      }
      return result;
    }

    /// <summary>
    /// Set to default graph scale
    /// </summary>
    public void SetDefaultGraphScale(int index, out double min, out double max)
    {
      // Uses the channel's stored raw Min and Max, scaled as A * value + B, instead of the samples
      // in the visible window.
      DataSource ds = GetDataSource(index);
      if (ds.GraphType == GraphType.SUM)
      {
        // As in the auto scale, starting at 0 keeps zero inside a SUM graph's range.
        min = 0;
        max = 0;
        for (int i = 0; i < ds.Sum.Length; i++)
        {
          AnalogChannelData ad = ds.Sum[i].AnalogData;
          double minS = ad.Min * ad.A + ad.B;
          double maxS = ad.Max * ad.A + ad.B;
          if (minS < min)
            min = minS;
          if (maxS > max)
            max = maxS;
        }
      }
      else
      {
        AnalogChannelData ad = ds.AnalogData;
        if (ad != null)
        {
          min = ad.Min * ad.A + ad.B;
          max = ad.Max * ad.A + ad.B;
        }
        else
        {
          min = ds.YD0;
          max = ds.YD1;
        }
      }
      // Unlike the auto scaling methods, this range is applied without RoundScale.
      ds.SetDisplayRangeY((float)min, (float)max);
      ds.SetGridDistanceY((float)min, (float)max);
      this.Refresh();
    }
    #endregion
  }
}
