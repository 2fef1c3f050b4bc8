/*
 * Holds a sample rate as a double and an integer end sample, each behind a plain getter and
 * setter.
 */
namespace GraficDisplay
{
    public class SamplingRateData
    {
        private double samp;
        public double SampleRate {
            get { return samp; }
            set { samp = value; }
     
        }
        
        private int endsamp;
        public int EndSample
        {
            get { return endsamp; }
            set { endsamp = value; }

        }       
    }
}
