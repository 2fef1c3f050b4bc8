using System;
using System.Drawing;

namespace GraficDisplay
{
    /// <summary>
    /// The model behind one graph pane: its samples, the channel they come from, the winding they
    /// are shown on, and the pane's vertical range and grid.
    /// </summary>
    public class DataSource
    {
        private cPoint[] samples = new cPoint[0];

        public DataSource(int index)
        {
            Index = index;
        }

        public int Index { get; set; }
        public string Name { get; set; } = "";
        public GraphType GraphType { get; set; }
        public AnalogChannelData AnalogData { get; set; }
        public DigitalChannelData DigitalData { get; set; }
        public Winding SelectedWinding { get; set; }
        public Color GraphColor { get; set; }

        /// <summary>The channels a SUM or COMPLEX graph is drawn from.</summary>
        public DataSource[] Sum { get; set; }
        /// <summary>How a derived graph was made: its kind and its source indices or window.</summary>
        public string GenType { get; set; }
        public string V1 { get; set; }
        public string V2 { get; set; }

        public cPoint[] Samples
        {
            get { return samples; }
            set { samples = value; }
        }

        /// <summary>Setting the length makes a new, zeroed sample array.</summary>
        public int Length
        {
            get { return samples.Length; }
            set { samples = new cPoint[value]; }
        }

        public float CurGraphHeight;
        public float CurGraphWidth;
        public float YD0;
        public float YD1;
        public float Cur_YD0;
        public float Cur_YD1;
        public float DY;
        public float off_Y;
        public float grid_off_y;
        public float grid_distance_y;

        public void SetDisplayRangeY(float y0, float y1)
        {
            YD0 = y0;
            YD1 = y1;
        }

        public void GetDisplayRangeY(out float y0, out float y1)
        {
            y0 = YD0;
            y1 = YD1;
        }

        /// <summary>
        /// The grid step is the most significant digit of the span, and the grid line it counts
        /// from is 0 when the range holds it, else the first step inside the range. Equal, reversed
        /// or NaN ends still give a finite positive step, so the panes' grid loops end.
        /// </summary>
        public void SetGridDistanceY(float y0, float y1)
        {
            float min = Math.Min(y0, y1), max = Math.Max(y0, y1);
            if (float.IsNaN(min) || float.IsInfinity(min)) min = 0;
            if (float.IsNaN(max) || float.IsInfinity(max)) max = min + 1;
            float span = max - min;
            grid_distance_y = span > 0 ? Math.Abs(Utilities.MostSignificantDigit(span)) : 1;
            if (grid_distance_y == 0 || float.IsNaN(grid_distance_y) || float.IsInfinity(grid_distance_y))
                grid_distance_y = 1;
            grid_off_y = min <= 0 && max >= 0 ? 0 : (float)(Math.Ceiling(min / grid_distance_y) * grid_distance_y);
            if (grid_off_y > max)
                grid_off_y = min;
        }

        /// <summary>
        /// Recomputes each sample's y from the channel's raw values on SelectedWinding and by Coeff;
        /// the x values stay. A source without analog data is left as it is. With defaultScale the
        /// vertical range and grid become the record's smallest and largest value on that winding,
        /// unless all its values are equal; without it the range stays.
        /// </summary>
        public void RefreshValues(bool defaultScale)
        {
            if (AnalogData == null)
                return;
            for (int i = 0; i < samples.Length && i < AnalogData.DatValues.Count; i++)
                samples[i].y = (float)AnalogData.GetValue(i, SelectedWinding, true);
            if (!defaultScale)
                return;
            double min, max;
            AnalogData.GetMaxAndMin(out min, out max, SelectedWinding, true, true, 0, 0);
            if (min == max)
                return;
            SetDisplayRangeY((float)min, (float)max);
            SetGridDistanceY((float)min, (float)max);
        }

        public DataSource Clone()
        {
            DataSource copy = (DataSource)MemberwiseClone();
            copy.samples = (cPoint[])samples.Clone();
            return copy;
        }
    }
}
