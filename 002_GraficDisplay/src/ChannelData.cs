using System.Collections.Generic;

namespace GraficDisplay
{
    /// <summary>
    /// One analog channel of a recording: its CFG fields and its raw sample values, where
    /// int.MaxValue marks a missing sample.
    /// </summary>
    public class AnalogChannelData
    {
        public int ChannelIndex { get; set; }
        public string ChannelId { get; set; }
        public string PhaseId { get; set; }
        public string CircuitComponent { get; set; }
        public string Units { get; set; }
        public string UnitPrefix { get; set; } = "";
        public double A { get; set; }
        public double B { get; set; }
        public double Skew { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
        public double Primary { get; set; }
        public double Secondary { get; set; }
        /// <summary>The winding the file's values are given on.</summary>
        public Winding PS { get; set; }
        /// <summary>The factor that takes a value to the unit with UnitPrefix.</summary>
        public double Coeff { get; set; } = 1;
        public List<int> DatValues { get; set; } = new List<int>();

        /// <summary>
        /// Sample i as A·raw + B, moved from the file's winding to the given one, and by Coeff when
        /// withCoeff is set; NaN for a missing sample.
        /// </summary>
        public double GetValue(int i, Winding winding, bool withCoeff)
        {
            if (DatValues[i] == int.MaxValue)
                return double.NaN;
            double value = A * DatValues[i] + B;
            if (PS == Winding.Primary && winding == Winding.Secondary)
                value = value * Secondary / Primary;
            else if (PS == Winding.Secondary && winding == Winding.Primary)
                value = value * Primary / Secondary;
            return withCoeff ? value * Coeff : value;
        }

        /// <summary>
        /// The smallest and largest value on the given winding, over the whole record or over the
        /// samples from start up to (not including) end; missing samples are skipped.
        /// </summary>
        public void GetMaxAndMin(out double min, out double max, Winding winding, bool wholeRecord, bool withCoeff, int start, int end)
        {
            min = double.MaxValue;
            max = double.MinValue;
            if (wholeRecord)
            {
                start = 0;
                end = DatValues.Count;
            }
            for (int i = start; i < end && i < DatValues.Count; i++)
            {
                double value = GetValue(i, winding, withCoeff);
                if (value < min)
                    min = value;
                if (value > max)
                    max = value;
            }
            if (min > max)
            {
                min = 0;
                max = 0;
            }
        }
    }

    public class DigitalChannelData
    {
        public int ChannelIndex { get; set; }
        public string ChannelId { get; set; }
        public string PhaseId { get; set; }
        public string CircuitComponent { get; set; }
        /// <summary>The normal state from the CFG.</summary>
        public int Value { get; set; }
        /// <summary>The description from the .inf file.</summary>
        public string FullName { get; set; }
        public List<bool> DatValues { get; set; } = new List<bool>();
    }

    /// <summary>One row of the sample file.</summary>
    public class ComtradeDatEntry
    {
        public ComtradeDatEntry(int analogCount, int digitalCount)
        {
            AnalogValues = new int[analogCount];
            DigitalValues = new bool[digitalCount];
        }

        public int Index { get; set; }
        public long Timestamp { get; set; }
        public int[] AnalogValues { get; set; }
        public bool[] DigitalValues { get; set; }
    }
}
