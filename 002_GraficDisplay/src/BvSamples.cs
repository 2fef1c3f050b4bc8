using System;
using System.Drawing;

namespace GraficDisplay
{
    /// <summary>
    /// The fundamental phasor of one graph for each one-cycle window of its samples: entry i is
    /// taken over samples i to i + N - 1. As in Calc, the sine and cosine run on the absolute sample
    /// index, so a steady sine keeps one phasor in every window.
    /// </summary>
    public class BvSamples
    {
        public string Name;
        public float[] PhaseXValues;
        public float[] PhaseYValues;
        public bool DrawPhasor = true;
        public bool Pin = false;
        public Pen samplePen;
        public float MultFactor = 1;

        /// <param name="samplesPerCycle">N, the samples in one cycle of the line frequency.</param>
        public BvSamples(DataSource source, int samplesPerCycle)
        {
            Name = source.Name;
            samplePen = new Pen(source.GraphColor);
            int N = samplesPerCycle;
            int count = Math.Max(source.Length - N + 1, 0);
            PhaseXValues = new float[count];
            PhaseYValues = new float[count];
            for (int i = 0; i < count; i++)
            {
                double a = 0, b = 0;
                for (int n = i; n < i + N; n++)
                {
                    a += source.Samples[n].y * Math.Sin(2 * Math.PI * n / N);
                    b += source.Samples[n].y * Math.Cos(2 * Math.PI * n / N);
                }
                PhaseXValues[i] = (float)(2 * a / N);
                PhaseYValues[i] = (float)(2 * b / N);
            }
        }

        /// <summary>The phasor's angle at window i, in radians.</summary>
        public double GetAngle(int i)
        {
            return Math.Atan2(PhaseYValues[i], PhaseXValues[i]);
        }

        /// <summary>The phasor at window i turned by angle radians.</summary>
        public void MoveByAngle(int i, double angle, out float x, out float y)
        {
            x = (float)(PhaseXValues[i] * Math.Cos(angle) - PhaseYValues[i] * Math.Sin(angle));
            y = (float)(PhaseXValues[i] * Math.Sin(angle) + PhaseYValues[i] * Math.Cos(angle));
        }
    }
}
