/*
 * Derives new channels from the channels of a ComtradeData recording. Each public method takes one
 * or more DataSource channels and returns a float array with one value per sample of the first
 * source. Most methods slide a window of N samples, which is one power-frequency cycle, along the
 * signal and recompute a one-cycle Fourier or averaging measure for every sample index; the first
 * N outputs repeat the value of the first full window. FunIP, FunSUM and FunDIF instead combine
 * the channels sample by sample. No state is shared between calls: each method copies the sample y
 * values into local arrays and builds a fresh result.
 */
using System;

namespace GraficDisplay
{
    /// <summary>
    /// The methods depend only on their arguments. Every windowed method needs each source to hold
    /// at least N samples, because its first-window loop reads indexes 0..N-1 directly.
    /// </summary>
    static class Calc    //класс предназначен для вычисления новых каналов
    {
        /// <summary>
        /// Returns, for each sample, the phase angle in degrees of the fundamental of src1 relative
        /// to that of src2, over the one-cycle window ending at that sample; the range is -180 to
        /// 180. src2 must have at least as many samples as src1. Example: if src2 is src1 inverted,
        /// c comes out 0 and d negative, so Atan2 gives pi and the output is 180.
        /// </summary>
        public static float[] FunFI0(ComtradeData comData, DataSource src1, DataSource src2)
        {
            float a, b, c, d, e, f, g, h, x, y, angle;
            float[] dst1 = new float[src1.Length];
            float[] dst2 = new float[src2.Length];
            // Only the y value of each sample is copied, so the sample times play no part in any
            // of the calculations.
            float[] SourceData1 = new float[src1.Length];
            float[] SourceData2 = new float[src2.Length];
            for (int I = 0; I < src1.Length; I++)
            {
                SourceData1[I] = src1.Samples[I].y;
            }
            for (int I = 0; I < src2.Length; I++)
            {
                SourceData2[I] = src2.Samples[I].y;
            }
            // N is the number of samples per power-frequency cycle, rounded to an integer. For
            // example, 1000 Hz sampling at 50 Hz gives 20. The rate of the first SamplingRates
            // entry is used for the whole record.
            int N = System.Convert.ToInt32(System.Math.Round((float)comData.SamplingRates[0].SampleRate / comData.LineFrequency));
            f = 180; //разовое
            a = 0; b = 0; c = 0; d = 0; e = 0; g = 0; h = 0;
            // The first window covers samples 0..N-1. Sample values below 0.01 in magnitude are
            // set to zero before they enter the sums.
            for (int n = 0; n < N; n++)
            {
                x = SourceData1[n];
                if (System.Math.Abs(x) < 0.01) x = 0;
                // a and b (and e and g for the second signal) are the sine and cosine correlations
                // over one cycle. After scaling by 2/N they are the components of the fundamental:
                // for x = A·cos(2πn/N), b becomes A and a becomes 0.
                a += x * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                b += x * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                y = SourceData2[n];
                if (System.Math.Abs(y) < 0.01) y = 0;
                e += y * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                g += y * (float)System.Math.Cos(2 * System.Math.PI * n / N);
            }
            a = 2 * a / N;
            b = 2 * b / N;
            e = 2 * e / N;
            g = 2 * g / N;
            // c is the cross product and d the dot product of the component vectors (b,a) and
            // (g,e), so Atan2(c,d) is the angle between the two fundamentals. The sine and cosine
            // terms use the absolute index n; both signals share that reference, so it cancels in
            // the difference.
            c = b * e - a * g;
            d = a * e + b * g;
            // When d is exactly zero the angle is reported as 0; this is the case, for example,
            // when both channels are zero in the window.
            if (d == 0) angle = 0;
            else angle = (float)System.Math.Atan2(c, d);
            // The first N samples have no full window of their own, so they all take the first
            // window's angle.
            for (int I = 0; I < N; I++)
                dst1[I] = (float)(angle * 180 / System.Math.PI);
            // From sample N on, the window is the N samples i-N+1..i, summed again from scratch.
            // Each output sample therefore costs N multiply-adds per signal.
            for (int i = N; i < src1.Length; i++)
            {
                a = 0; b = 0; c = 0; d = 0; e = 0; g = 0; h = 0;
                for (int n = i - N + 1; n <= i; n++)
                {
                    x = SourceData1[n];
                    if (System.Math.Abs(x) < 0.01) x = 0;
                    a += x * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                    b += x * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                    y = SourceData2[n];
                    if (System.Math.Abs(y) < 0.01) y = 0;
                    e += y * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                    g += y * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                }
                a = 2 * a / N;
                b = 2 * b / N;
                e = 2 * e / N;
                g = 2 * g / N;
                c = b * e - a * g;
                d = a * e + b * g;
                if (d == 0) angle = 0;
                else angle = (float)System.Math.Atan2(c, d);
                // Radians are converted to degrees for the output channel.
                dst1[i] = (float)(angle * 180 / System.Math.PI);
            }

            if (f != 0)
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = dst1[i];
            }
            else
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = 0;
            }
            return dst2;
        }

        /// <summary>
        /// Returns the ratio of the fundamental peak amplitude of src1 to that of src2 for each
        /// one-cycle window, with the same 0.01 dead band on the samples as FunFI0. Example: 100
        /// peak over 5 peak gives 20.
        /// </summary>
        public static float[] FunDIV(ComtradeData comData, DataSource src1, DataSource src2)
        {
            float a, b, c, d, e, g, h, x=0, y=0;
            float[] dst1 = new float[src1.Length];
            float[] dst2 = new float[src2.Length];
            float[] SourceData1 = new float[src1.Length];
            float[] SourceData2 = new float[src2.Length];
            for (int I = 0; I < src1.Length; I++)
            {
                SourceData1[I] = src1.Samples[I].y;
            }
            for (int I = 0; I < src2.Length; I++)
            {
                SourceData2[I] = src2.Samples[I].y;
            }
            int N = System.Convert.ToInt32(System.Math.Round((float)comData.SamplingRates[0].SampleRate / comData.LineFrequency));
            d = 0; //разовое
            a = 0; b = 0; c = 0; d = 0; e = 0; g = 0; h = 0;
            for (int n = 0; n < N; n++)
            {
                x = SourceData1[n];
                if (System.Math.Abs(x) < 0.01) x = 0;
                a += x * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                b += x * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                y = SourceData2[n];
                if (System.Math.Abs(y) < 0.01) y = 0;
                e += y * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                g += y * (float)System.Math.Cos(2 * System.Math.PI * n / N);

            }
            a = 2 * a / N;
            b = 2 * b / N;
            // c and h are the peak amplitudes sqrt(a²+b²) and sqrt(e²+g²). They do not depend on
            // where the window starts, even though the sine and cosine terms use the absolute
            // index.
            c = (float)System.Math.Sqrt(a * a + b * b);
            e = 2 * e / N;
            g = 2 * g / N;
            h = (float)System.Math.Sqrt(e * e + g * g);
            if (h == 0) x = 0;
            else x = c / h;
            // d keeps the largest ratio. Ratios are never negative, so d stays 0 only when every
            // ratio is 0, and then the all-zero branch below is taken.
            if (x > d) d = x;
            for (int I = 0; I < N; I++)
                dst1[I] = x;
            // Same computation as the first window, over the N samples ending at sample i.
            for (int i = N; i < src1.Length; i++)
            {
                a = 0;
                b = 0;
                c = 0;
                e = 0;
                g = 0;
                h = 0;
                for (int n = i - N + 1; n <= i; n++)
                {
                    x = SourceData1[n];
                    if (System.Math.Abs(x) < 0.01) x = 0;
                    a += x * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                    b += x * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                    y = SourceData2[n];
                    if (System.Math.Abs(y) < 0.01) y = 0;
                    e += y * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                    g += y * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                }
                a = 2 * a / N;
                b = 2 * b / N;
                c = (float)System.Math.Sqrt(a * a + b * b);
                e = 2 * e / N;
                g = 2 * g / N;
                h = (float)System.Math.Sqrt(e * e + g * g);
                if (h == 0) x = 0;   //при деление на ноль присваиваем сопротивление ноль
                else x = c / h;
                if (x > d) d = x;
                dst1[i] = x;
            }

            // A nonzero maximum means dst1 is returned as computed; otherwise every output value
            // is 0.
            if (d != 0)
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = dst1[i];
            }
            else
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = 0;
            }
            return dst2;
        }
        /// <summary>
        /// Returns the RMS amplitude of harmonic ord for each one-cycle window. The sums correlate
        /// the signal with sin and cos of ord·2πn/N, so ord = 1 is the fundamental and ord = 3 the
        /// third harmonic. Example: a third harmonic of 141.4 peak gives about 100. Unlike FunFI0
        /// and FunDIV, no dead band is applied to the samples.
        /// </summary>
        public static float[] FunHRM(ComtradeData comData, DataSource src, int ord)
        {
            float a, b, c, d, e;
            float[] dst1 = new float[src.Length];
            float[] dst2 = new float[src.Length];
            float[] SourceData = new float[src.Length];
            for (int I = 0; I < src.Length; I++)
            {
                SourceData[I] = src.Samples[I].y;
            }
            int N = System.Convert.ToInt32(System.Math.Round((float)comData.SamplingRates[0].SampleRate / comData.LineFrequency));
            e = 0;
            a = 0;
            b = 0;
            c = 0;
            for (int n = 0; n < N; n++)
            {
                c = SourceData[n];
                a += c * (float)System.Math.Sin(2 * System.Math.PI * ord * n / N);
                b += c * (float)System.Math.Cos(2 * System.Math.PI * ord * n / N);
            }
            a = 2 * a / N;
            b = 2 * b / N;
            // The factor 1/√2 turns the peak amplitude into an RMS value. For a pure sine at the
            // harmonic frequency, this matches what FunRMS gives for the same window.
            c = (float)System.Math.Sqrt(a * a + b * b) * (1 / (float)System.Math.Sqrt(2));
            // e keeps the largest amplitude. Amplitudes are never negative, so only a channel with
            // zero content at this harmonic in every window gives all zeros.
            if (c > e) e = c;
            for (int I = 0; I < N; I++)
                dst1[I] = c;
            for (int i = N; i < src.Length; i++)
            {
                a = 0;
                b = 0;
                c = 0;
                for (int n = i - N + 1; n <= i; n++)
                {
                    c = SourceData[n];
                    a += c * (float)System.Math.Sin(2 * System.Math.PI * ord * n / N);
                    b += c * (float)System.Math.Cos(2 * System.Math.PI * ord * n / N);
                }
                a = 2 * a / N;
                b = 2 * b / N;
                c = (float)System.Math.Sqrt(a * a + b * b) * (1 / (float)System.Math.Sqrt(2));
                if (c > e) e = c;
                dst1[i] = c;
            }

            // A nonzero maximum returns the computed amplitudes; otherwise the output is all
            // zeros.
            if (e != 0)
            {
                for (int i = 0; i < src.Length; i++)
                    dst2[i] = dst1[i];
            }
            else
            {
                for (int i = 0; i < src.Length; i++)
                    dst2[i] = 0;
            }
            return dst2;
        }
        /// <summary>
        /// Computes the same harmonic peak amplitude as FunHRM, without dividing by √2. From sample
        /// N on, it multiplies that amplitude by the cosine of the harmonic's phase at the window's
        /// first sample, so the output swings between plus and minus the amplitude instead of
        /// staying flat. The first N samples keep the unmultiplied first-window amplitude.
        /// </summary>
        public static float[] FunHRMTMP(ComtradeData comData, DataSource src, int ord)
        {
            float a, b, c, d, e;
            float[] dst1 = new float[src.Length];
            float[] dst2 = new float[src.Length];
            float[] SourceData = new float[src.Length];
            for (int I = 0; I < src.Length; I++)
            {
                SourceData[I] = src.Samples[I].y;
            }
            int N = System.Convert.ToInt32(System.Math.Round((float)comData.SamplingRates[0].SampleRate / comData.LineFrequency));
            e = 0;
            a = 0;
            b = 0;
            c = 0;
            for (int n = 0; n < N; n++)
            {
                c = SourceData[n];
                a += c * (float)System.Math.Sin(2 * System.Math.PI * ord * n / N);
                b += c * (float)System.Math.Cos(2 * System.Math.PI * ord * n / N);
            }
            a = 2 * a / N;
            b = 2 * b / N;
            c = (float)System.Math.Sqrt(a * a + b * b);
            if (c > e) e = c;
            for (int I = 0; I < N; I++)
                dst1[I] = c;
            for (int i = N; i < src.Length; i++)
            {
                a = 0;
                b = 0;
                c = 0;
                for (int n = i - N + 1; n <= i; n++)
                {
                    c = SourceData[n];
                    a += c * (float)System.Math.Sin(2 * System.Math.PI * ord * n / N);
                    b += c * (float)System.Math.Cos(2 * System.Math.PI * ord * n / N);
                }
                a = 2 * a / N;
                b = 2 * b / N;
                // c is the peak amplitude before the phase factor on the next statement is
                // applied. For example, with ord = 1, N = 20 and i = 25 the window starts at 6,
                // the factor is cos(108°) ≈ -0.31, and an amplitude of 10 becomes about -3.1.
                c = (float)System.Math.Sqrt(a * a + b * b);
                //Фиксация фазы
                c *= (float)Math.Cos(2 * System.Math.PI * ord * (i - N + 1) / N);
                // e keeps the largest value, starting from 0. The output is therefore nonzero only
                // if some value is above zero; negative values alone give all zeros.
                if (c > e) e = c;
                dst1[i] = c;
            }

            if (e != 0)
            {
                for (int i = 0; i < src.Length; i++)
                    dst2[i] = dst1[i];
            }
            else
            {
                for (int i = 0; i < src.Length; i++)
                    dst2[i] = 0;
            }
            return dst2;
        }
        /// <summary>
        /// Returns the mean of the sample-by-sample product of src1 and src2 over each one-cycle
        /// window, which is the average power when the sources are a voltage and a current.
        /// Example: 100·cos and 10·cos in phase give a mean of 500, and a 90° shift gives about 0.
        /// The sign is kept, so the value is negative when the product averages below zero.
        /// </summary>
        public static float[] FunMPW(ComtradeData comData, DataSource src1, DataSource src2)
        {
            float a, b;
            float[] dst1 = new float[src1.Length];
            float[] dst2 = new float[src2.Length];
            float[] SourceData1 = new float[src1.Length];
            float[] SourceData2 = new float[src2.Length];
            for (int I = 0; I < src1.Length; I++)
            {
                SourceData1[I] = src1.Samples[I].y;
            }
            for (int I = 0; I < src2.Length; I++)
            {
                SourceData2[I] = src2.Samples[I].y;
            }
            int N = System.Convert.ToInt32(System.Math.Round((float)comData.SamplingRates[0].SampleRate / comData.LineFrequency));
            b = 0;
            a = 0;
            // The first window is a plain sum of products over samples 0..N-1, divided by N
            // afterwards.
            for (int n = 0; n < N; n++)
            {
                a += SourceData1[n] * SourceData2[n];
            }
            a /= N;
            // b is the largest window average by magnitude, so power flowing either way is kept;
            // only when every average is zero is the output all zeros.
            if (System.Math.Abs(a) > b) b = System.Math.Abs(a);
            for (int I = 0; I < N; I++)
                dst1[I] = a;
            // Each later window is summed from scratch over the N samples ending at i, then
            // divided by N.
            for (int i = N; i < src1.Length; i++)
            {
                a = 0;
                for (int n = i - N + 1; n <= i; n++)
                {
                    a += SourceData1[n] * SourceData2[n];
                }
                a /= N;
                if (System.Math.Abs(a) > b) b = System.Math.Abs(a);
                dst1[i] = a;
            }

            if (b != 0)
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = dst1[i];
            }
            else
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = 0;
            }
            return dst2;
        }
        /// <summary>
        /// Product of the two channels at every sample, with no windowing. The length comes from
        /// src1, so src2 must have at least as many samples.
        /// </summary>
        public static float[] FunIP(ComtradeData comData, DataSource src1, DataSource src2)
        {
            float[] dst1 = new float[src1.Length];
            for (int I = 0; I < src1.Length; I++)
            {
                dst1[I] = src1.Samples[I].y * src2.Samples[I].y;
            }
            return dst1;
        }
        /// <summary>
        /// Adds all the given channels sample by sample. The output length is that of src[0], so
        /// every other source needs at least that many samples, and an empty src array throws at
        /// src[0]. dst1 starts as zeros, as every new C# float array does, which the +=
        /// accumulation relies on.
        /// </summary>
        public static float[] FunSUM(ComtradeData comData, DataSource[] src)
        {
            float[] dst1 = new float[src[0].Length];
            for (int I = 0; I < src[0].Length; I++)
            {
                for (int J = 0; J < src.Length; J++)
                {
                    dst1[I] += src[J].Samples[I].y;
                }
            }
            return dst1;
        }
        /// <summary>
        /// Difference src1 minus src2 at every sample, sized by src1; for example, 5 and 3 give 2.
        /// </summary>
        public static float[] FunDIF(ComtradeData comData, DataSource src1, DataSource src2)
        {
            float[] dst1 = new float[src1.Length];
            for (int I = 0; I < src1.Length; I++)
            {
                dst1[I] = src1.Samples[I].y - src2.Samples[I].y;
            }
            return dst1;
        }
        /// <summary>
        /// Returns half the product of the two fundamental peak amplitudes for each one-cycle
        /// window, which equals the product of their RMS values. Example: 100 peak times 10 peak,
        /// divided by 2, gives 500 whatever the phase shift between them. No dead band is applied
        /// here.
        /// </summary>
        public static float[] FunMUL(ComtradeData comData, DataSource src1, DataSource src2)
        {
            float a, b, c, d, e, g, h, x, y;
            float[] dst1 = new float[src1.Length];
            float[] dst2 = new float[src2.Length];
            float[] SourceData1 = new float[src1.Length];
            float[] SourceData2 = new float[src2.Length];
            for (int I = 0; I < src1.Length; I++)
            {
                SourceData1[I] = src1.Samples[I].y;
            }
            for (int I = 0; I < src2.Length; I++)
            {
                SourceData2[I] = src2.Samples[I].y;
            }
            int N = System.Convert.ToInt32(System.Math.Round((float)comData.SamplingRates[0].SampleRate / comData.LineFrequency));
            y = 0; //разовое
            a = 0; b = 0; c = 0; d = 0; e = 0; g = 0; h = 0;
            for (int n = 0; n < N; n++)
            {
                d = SourceData1[n];
                a += d * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                b += d * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                h = SourceData2[n];
                e += h * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                g += h * (float)System.Math.Cos(2 * System.Math.PI * n / N);
            }
            a = 2 * a / N;
            b = 2 * b / N;
            d = (float)System.Math.Sqrt(a * a + b * b);
            e = 2 * e / N;
            g = 2 * g / N;
            h = (float)System.Math.Sqrt(e * e + g * g);
            // Peak times peak divided by 2 equals (peak/√2)·(peak/√2), the product of the two RMS
            // values.
            x = d * h / 2;
            // y keeps the largest value. x is never negative, so the zero branch is taken only
            // when every window gives 0.
            if (x > y) y = x;
            for (int I = 0; I < N; I++)
                dst1[I] = x;
            for (int i = N; i < src1.Length; i++)
            {
                a = 0; b = 0; c = 0; d = 0; e = 0; g = 0; h = 0;
                for (int n = i - N + 1; n <= i; n++)
                {
                    d = SourceData1[n];
                    a += d * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                    b += d * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                    h = SourceData2[n];
                    e += h * (float)System.Math.Sin(2 * System.Math.PI * n / N);
                    g += h * (float)System.Math.Cos(2 * System.Math.PI * n / N);
                }
                a = 2 * a / N;
                b = 2 * b / N;
                d = (float)System.Math.Sqrt(a * a + b * b);
                e = 2 * e / N;
                g = 2 * g / N;
                h = (float)System.Math.Sqrt(e * e + g * g);
                x = d * h / 2;
                if (x > y) y = x;
                dst1[i] = x;
            }

            if (y != 0)
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = dst1[i];
            }
            else
            {
                for (int i = 0; i < src1.Length; i++)
                    dst2[i] = 0;
            }
            return dst2;
        }
        /// <summary>
        /// Returns the root mean square of src over each one-cycle window, computed as the square
        /// root of the sum of squares divided by N. Example: a constant 5 gives 5, and a sine of
        /// peak 10 gives about 7.07.
        /// </summary>
        public static float[] FunRMS(ComtradeData comData, DataSource src)
        {
            float a, b;
            float[] dst1 = new float[src.Length];
            float[] dst2 = new float[src.Length];
            float[] SourceData = new float[src.Length];
            for (int I = 0; I < src.Length; I++)
            {
                SourceData[I] = src.Samples[I].y;
            }
            int N = System.Convert.ToInt32(System.Math.Round((float)comData.SamplingRates[0].SampleRate / comData.LineFrequency));
            b = 0;   //разовое
            a = 0;
            for (int n = 0; n < N; n++)
                a += (float)System.Math.Pow(SourceData[n], 2);
            a = (float)System.Math.Sqrt(a / N);
            // b keeps the largest RMS value; it stays 0 only when every window's RMS is 0.
            if (a > b) b = a;
            for (int I = 0; I < N; I++)
                dst1[I] = a;
            // Each later window is the N samples ending at i, squared and summed from scratch.
            for (int i = N; i < src.Length; i++)
            {
                a = 0;
                for (int n = i - N + 1; n <= i; n++)
                {
                    a += (float)System.Math.Pow(SourceData[n], 2);
                }
                a = (float)System.Math.Sqrt(a / N);
                if (a > b) b = a;
                dst1[i] = a;
            }

            if (b != 0)
            {
                for (int i = 0; i < src.Length; i++)
                    dst2[i] = dst1[i];
            }
            else
            {
                for (int i = 0; i < src.Length; i++)
                    dst2[i] = 0;
            }
            return dst2;
        }
    }
}
