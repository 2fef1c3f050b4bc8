/*
 * Exercises ComtradeData, Calc and DataSource on tiny COMTRADE recordings built as text. Cfg
 * assembles a .cfg, Write puts it beside a .dat in a fresh temporary folder and returns the path
 * without extension, and Load reads the pair back. The rows of Dat and the bytes of BinaryDat hold
 * the same three samples, so AssertSampleValues checks both formats against one set of expected
 * values. Each test writes its own folder, so no test sees another's files.
 */
using System;
using System.IO;
using System.Linq;
using GraficDisplay;
using Xunit;

public class ComtradeTests
{
    // Two analog channels (IL1 given on the secondary side, 1000:1) and two digital channels.
    static string Cfg(string revYear, string rates, string dates, string format)
    {
        // revYear is appended to the station line, and an empty one gives the oldest header form.
        // The rate, date and format blocks are inserted as given, so a test can add lines after
        // the format. IL1 has a = 0.5 and b = 1, so a raw 10 becomes 6.
        return "Relay,1" + revYear + "\r\n4,2A,2D\r\n1,IL1,A,,A,0.5,1,0,-2000,2000,1000,1,S\r\n" +
               "2,UL1,A,,V,1,0,0,-2000,2000,1,1,P\r\n1,TRIP,,,0\r\n2,CLOSE,,,1\r\n50\r\n" + rates + dates + format + "\r\n1\r\n";
    }

    /// <summary>
    /// One rate of 1000 Hz whose last sample is number 3, matching the three rows of Dat.
    /// </summary>
    const string OneRate = "1\r\n1000,3\r\n";
    /// <summary>
    /// First-data time, then the trigger time 1 ms later, written day first.
    /// </summary>
    const string Dates = "13/12/2026,10:00:00.000000\r\n13/12/2026,10:00:00.001000\r\n";
    static readonly string AsciiCfg = Cfg(",1999", OneRate, Dates, "ASCII");
    /// <summary>
    /// Each row holds index, time stamp, IL1, UL1, TRIP and CLOSE. The 99999 in UL1's first row is
    /// the ASCII missing-value mark.
    /// </summary>
    const string Dat = "1,0,10,99999,0,1\r\n2,1000,20,-5,1,0\r\n3,2000,30,7,1,1\r\n";

    static string Write(string cfg, byte[] dat)
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "r.cfg"), cfg);
        File.WriteAllBytes(Path.Combine(folder, "r.dat"), dat);
        return Path.Combine(folder, "r");
    }

    static ComtradeData Load(string file)
    {
        var cd = new ComtradeData();
        cd.Load(file + ".cfg", file + ".dat");
        return cd;
    }

    // The binary form of Dat: index, time stamp, the analog values (-32768 missing), the digital bits.
    static byte[] BinaryDat()
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        int[][] analog = { new[] { 10, -32768 }, new[] { 20, -5 }, new[] { 30, 7 } };
        // Bit 0 is TRIP and bit 1 is CLOSE, so 2 means TRIP 0 and CLOSE 1, as in the first ASCII
        // row.
        byte[] bits = { 2, 1, 3 };
        for (int i = 0; i < 3; i++)
        {
            writer.Write(i + 1);
            writer.Write(i * 1000);
            writer.Write((short)analog[i][0]);
            writer.Write((short)analog[i][1]);
            writer.Write(bits[i]);
            // The status bits fill a 16-bit word, so a zero high byte follows each status byte.
            writer.Write((byte)0);
        }
        return stream.ToArray();
    }

    static void AssertSampleValues(ComtradeData cd)
    {
        Assert.Equal(2, cd.AnalogChannelsNumber);
        Assert.Equal(2, cd.DigitalChannelsNumber);
        Assert.Equal(Winding.Secondary, cd.AnalogChannels[0].PS);
        Assert.Equal(new long[] { 0, 1000, 2000 }, cd.DatValues.Select(d => d.Timestamp));
        Assert.Equal("µs", cd.TimeUnit);
        Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), cd.FirstDataTime);
        Assert.Equal(new[] { 10, 20, 30 }, cd.AnalogChannels[0].DatValues);
        // Both missing marks, 99999 in ASCII and -32768 in binary, must load as int.MaxValue.
        Assert.Equal(int.MaxValue, cd.AnalogChannels[1].DatValues[0]);
        Assert.Equal(new[] { false, true, true }, cd.DigitalChannels[0].DatValues);
        Assert.Equal(new[] { true, false, true }, cd.DigitalChannels[1].DatValues);
    }

    [Fact]
    public void LoadReadsAsciiAndBinaryRecordings()
    {
        AssertSampleValues(Load(Write(AsciiCfg, System.Text.Encoding.ASCII.GetBytes(Dat))));
        AssertSampleValues(Load(Write(Cfg(",1999", OneRate, Dates, "BINARY"), BinaryDat())));
    }

    [Fact]
    public void LoadRebuildsMissingTimeStampsAcrossTwoRatesAndReadsOldDates()
    {
        // The oldest form writes dates month first with a two-digit year. There are two rates:
        // 1000 Hz up to sample 2 and 500 Hz up to sample 4.
        string cfg = Cfg("", "2\r\n1000,2\r\n500,4\r\n", "12/13/26,10:00:00.000000\r\n12/13/26,10:00:00.001000\r\n", "ASCII");
        var cd = Load(Write(cfg, System.Text.Encoding.ASCII.GetBytes("1,0,1,1,0,0\r\n2,0,1,1,0,0\r\n3,0,1,1,0,0\r\n4,0,1,1,0,0\r\n")));
        // Every row's stamp is 0, so the times come from the rates. Samples 1 and 2 are 1000 µs
        // apart. Samples 3 and 4 fall in the 500 Hz band and each adds 2000 µs, giving 3000 and
        // 5000.
        Assert.Equal(new long[] { 0, 1000, 3000, 5000 }, cd.DatValues.Select(d => d.Timestamp));
        // 12/13/26 reads as 13 December 2026, and the trigger line lies 1 ms after the first.
        Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0, 1), cd.TriggerPointTime);

        // Time code lines of a later revision follow the multiplier line.
        cd = Load(Write(Cfg(",2013", OneRate, Dates, "ASCII\r\n1000\r\n0,0"), System.Text.Encoding.ASCII.GetBytes(Dat)));
        // A multiplier of 1000 gives the unit ms, while Timestamp keeps the raw 0, 1000 and 2000
        // from the rows.
        Assert.Equal("ms", cd.TimeUnit);
        Assert.Equal(new long[] { 0, 1000, 2000 }, cd.DatValues.Select(d => d.Timestamp));
    }

    [Fact]
    public void SavesOverALongerFileLoadBackTheSameValues()
    {
        string ascii = Write(AsciiCfg, System.Text.Encoding.ASCII.GetBytes(Dat));
        var cd = Load(ascii);
        // The .dat now holds nine rows, so reading back three shows that the save cuts off
        // whatever it does not overwrite.
        File.WriteAllText(ascii + ".dat", Dat + Dat + Dat);
        cd.SaveASCIIDat(ascii + ".dat");
        var back = Load(ascii);
        Assert.Equal(3, back.DatValues.Count);
        Assert.Equal(cd.AnalogChannels[0].DatValues, back.AnalogChannels[0].DatValues);
        // UL1 holds the missing mark, so this also checks that the mark is written back in a form
        // that loads as int.MaxValue again.
        Assert.Equal(cd.AnalogChannels[1].DatValues, back.AnalogChannels[1].DatValues);
        Assert.Equal(cd.DigitalChannels[1].DatValues, back.DigitalChannels[1].DatValues);

        string binary = Write(Cfg(",1999", OneRate, Dates, "BINARY"), BinaryDat().Concat(BinaryDat()).ToArray());
        cd = Load(binary);
        // The cfg ends its rate at sample 3, yet all six records are read, so the count follows
        // the .dat's length.
        Assert.Equal(6, cd.DatValues.Count);
        cd.DatValues.RemoveRange(3, 3);
        cd.SaveBinaryDat(binary + ".dat");
        // Byte equality with a three-record BinaryDat shows the save truncates the file and writes
        // a missing sample back as -32768.
        Assert.Equal(BinaryDat(), File.ReadAllBytes(binary + ".dat"));
    }

    [Fact]
    public void InfDiaryAndHdrTextsAreRead()
    {
        string file = Write(AsciiCfg, System.Text.Encoding.ASCII.GetBytes(Dat));
        var cd = Load(file);
        // The .inf is written after Load, so GetInfDiary reads it at call time. Only entries under
        // the Events_List header count, keyed Event# or Evt#, and runs of tabs and blanks fold to
        // one space.
        File.WriteAllText(file + ".inf", "[Other]\r\nEvent#0=not listed\r\n[BRANORIO Events_List]\r\nEvent#1=Trip \t  L1\r\n" +
            "Evt#2=Close\r\n[BRANORIO Binary_Desicription]\r\nChn#1=TRIP, Trip command\r\nChn#2=OTHER, Not this one\r\n");
        Assert.Equal("Trip L1\r\nClose\r\n", cd.GetInfDiary(file + ".inf"));
        // GetInfDiary also sets the descriptions from the Binary_Desicription section. The name
        // before the comma must match a digital channel, so Chn#2's OTHER leaves CLOSE without
        // one.
        Assert.Equal("Trip command", cd.DigitalChannels[0].FullName);
        Assert.Null(cd.DigitalChannels[1].FullName);

        File.WriteAllText(file + ".hdr", "Recorder 2\r\n\r\nVersion 1.4\r\nSource:   Bay 3\r\n");
        string program, source;
        cd.GetHdrProgramAndSource(file + ".hdr", out program, out source);
        // The blank line is dropped, and the Source: line stays out of the program text.
        Assert.Equal("Recorder 2\r\nVersion 1.4", program);
        // The Source: prefix and the spaces after it are stripped.
        Assert.Equal("Bay 3", source);
        File.WriteAllText(file + ".hdr", "Recorder 2\r\nVersion 1.4\r\nBay 3\r\n");
        cd.GetHdrProgramAndSource(file + ".hdr", out program, out source);
        // Without a Source: line, the source is empty.
        Assert.Equal("", source);
    }

    static DataSource Sine(double peak, double degrees, int harmonic = 1)
    {
        // Three cycles of 20 samples each, so index 30 has a full cycle behind it.
        var ds = new DataSource(0) { Length = 60 };
        for (int n = 0; n < 60; n++)
            ds.Samples[n].y = (float)(peak * Math.Sin(2 * Math.PI * harmonic * n / 20 + degrees * Math.PI / 180));
        return ds;
    }

    // 1000 Hz at 50 Hz: one cycle is 20 samples. The second sine lags the first by 60 degrees.
    [Fact]
    public void CalcFunctionsGiveTheValuesTheirCommentsState()
    {
        // The line frequency and the first rate give 1000 / 50 = 20 samples per cycle.
        var cd = new ComtradeData { LineFrequency = 50, SamplingRates = new[] { new SamplingRateData { SampleRate = 1000 } } };
        DataSource u = Sine(100, 0), i = Sine(10, -60);
        // RMS of peak 100 is 100 / sqrt 2 = 70.71, and a pure fundamental has the same
        // first-harmonic RMS. It has no third harmonic, while a third harmonic of peak 42.43 has
        // an RMS of 30.
        Assert.Equal(70.71f, Calc.FunRMS(cd, u)[30], 2);
        Assert.Equal(70.71f, Calc.FunHRM(cd, u, 1)[30], 2);
        Assert.Equal(0f, Calc.FunHRM(cd, u, 3)[30], 2);
        Assert.Equal(30f, Calc.FunHRM(cd, Sine(42.43, 0, 3), 3)[30], 2);
        // The RMS product is 70.71 * 7.071 = 500. MPW weighs it by cos 60 to give 250, and
        // negating the current gives -250.
        Assert.Equal(500f, Calc.FunMUL(cd, u, i)[30], 1);
        Assert.Equal(250f, Calc.FunMPW(cd, u, i)[30], 1);
        Assert.Equal(-250f, Calc.FunMPW(cd, u, Sine(-10, -60))[30], 1);
        // The RMS quotient is 70.71 / 7.071 = 10.
        Assert.Equal(10f, Calc.FunDIV(cd, u, i)[30], 3);
        // The angle is the first phasor's less the second's.
        Assert.Equal(60f, Calc.FunFI0(cd, u, i)[30], 2);
        Assert.Equal(u.Samples[7].y * i.Samples[7].y, Calc.FunIP(cd, u, i)[7]);
        Assert.Equal(u.Samples[7].y + i.Samples[7].y + u.Samples[7].y, Calc.FunSUM(cd, new[] { u, i, u })[7]);
        Assert.Equal(u.Samples[7].y - i.Samples[7].y, Calc.FunDIF(cd, u, i)[7]);
        // Dividing by an all-zero graph gives 0 at every sample, not an infinity or NaN.
        Assert.All(Calc.FunDIV(cd, u, Sine(0, 0)), v => Assert.Equal(0f, v));
    }

    [Fact]
    public void SwitchingWindingScalesBySecondaryOverPrimary()
    {
        var cd = Load(Write(AsciiCfg, System.Text.Encoding.ASCII.GetBytes(Dat)));
        var ds = new DataSource(0) { AnalogData = cd.AnalogChannels[0], SelectedWinding = Winding.Secondary, Length = 3 };
        cd.CalcValues(ds, 0);
        // On the secondary side, raw 10 gives 0.5 * 10 + 1 = 6.
        Assert.Equal(6f, ds.Samples[0].y);
        ds.SelectedWinding = Winding.Primary;
        ds.RefreshValues(true);
        // The primary side multiplies by 1000 / 1, so 6 becomes 6000. x holds the time stamp, 1000
        // µs for the second sample.
        Assert.Equal(6000f, ds.Samples[0].y);
        Assert.Equal(1000f, ds.Samples[1].x);
        ds.SelectedWinding = Winding.Secondary;
        ds.RefreshValues(true);
        // Switching back removes the factor of 1000: raw 20 gives 0.5 * 20 + 1 = 11.
        Assert.Equal(11f, ds.Samples[1].y);
    }

    // The panes step from grid_off_y by grid_distance_y until they leave the range.
    [Theory]
    [InlineData(-20f, 20f, -20f, 20f, 10f)]
    [InlineData(5f, 5f, 5f, 5f, 1f)]
    [InlineData(10f, -10f, -10f, 10f, 10f)]
    [InlineData(float.NaN, float.NaN, 0f, 1f, 1f)]
    [InlineData(0.05f, 0.2f, 0.05f, 0.2f, 0.1f)]
    [InlineData(-50f, 50f, -50f, 50f, 100f)]
    public void GridStepIsFiniteWithItsOriginInTheRange(float y0, float y1, float low, float high, float step)
    {
        // The rows cover an ordinary range, a zero-width one, a reversed one, NaN bounds, one
        // below a unit, and a 100-wide range whose step spans it all.
        var ds = new DataSource(0);
        ds.SetGridDistanceY(y0, y1);
        Assert.Equal(step, ds.grid_distance_y);
        // The origin must lie inside the range, or inside 0..1 when the bounds are NaN.
        Assert.InRange(ds.grid_off_y, low, high);
    }
}
