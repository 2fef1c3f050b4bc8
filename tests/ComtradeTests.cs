using System;
using System.IO;
using GraficDisplay;
using Xunit;

public class ComtradeTests
{
    // Two analog channels (one given on the secondary side, 1000:1) and two digital channels, 1000 Hz.
    const string Cfg = "Relay,1,1999\r\n4,2A,2D\r\n1,IL1,A,,A,0.5,1,0,-2000,2000,1000,1,S\r\n" +
                       "2,UL1,A,,V,1,0,0,-2000,2000,1,1,P\r\n1,TRIP,,,0\r\n2,CLOSE,,,1\r\n50\r\n1\r\n1000,3\r\n" +
                       "13/12/2026,10:00:00.000000\r\n13/12/2026,10:00:00.001000\r\nASCII\r\n1\r\n";
    const string Dat = "1,0,10,99999,0,1\r\n2,1000,20,-5,1,0\r\n3,2000,30,7,1,1\r\n";

    static string Write(string cfg, string dat)
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "r.cfg"), cfg);
        File.WriteAllText(Path.Combine(folder, "r.dat"), dat);
        return Path.Combine(folder, "r");
    }

    [Fact]
    public void LoadReadsAnAsciiRecording()
    {
        string file = Write(Cfg, Dat);
        var cd = new ComtradeData();
        cd.Load(file + ".cfg", file + ".dat");
        Assert.Equal(2, cd.AnalogChannelsNumber);
        Assert.Equal(2, cd.DigitalChannelsNumber);
        Assert.Equal(Winding.Secondary, cd.AnalogChannels[0].PS);
        Assert.Equal(3, cd.DatValues.Count);
        Assert.Equal(2000, cd.DatValues[2].Timestamp);
        Assert.Equal("µs", cd.TimeUnit);
        Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), cd.FirstDataTime);
        Assert.Equal(int.MaxValue, cd.AnalogChannels[1].DatValues[0]);
        Assert.Equal(new[] { false, true, true }, cd.DigitalChannels[0].DatValues);
    }

    [Fact]
    public void SaveAsciiOverALongerFileLoadsBackTheSameValues()
    {
        string file = Write(Cfg, Dat);
        var cd = new ComtradeData();
        cd.Load(file + ".cfg", file + ".dat");
        File.WriteAllText(file + ".dat", Dat + Dat.Replace("\r\n", ",0\r\n") + Dat);
        cd.SaveASCIIDat(file + ".dat");
        var back = new ComtradeData();
        back.Load(file + ".cfg", file + ".dat");
        Assert.Equal(3, back.DatValues.Count);
        Assert.Equal(cd.AnalogChannels[0].DatValues, back.AnalogChannels[0].DatValues);
        // The ASCII writer stores a missing sample as -32768, which the reader keeps as a value.
        Assert.Equal(new[] { -32768, -5, 7 }, back.AnalogChannels[1].DatValues);
        Assert.Equal(cd.DigitalChannels[1].DatValues, back.DigitalChannels[1].DatValues);
    }

    [Fact]
    public void SwitchingWindingScalesBySecondaryOverPrimary()
    {
        string file = Write(Cfg, Dat);
        var cd = new ComtradeData();
        cd.Load(file + ".cfg", file + ".dat");
        var ds = new DataSource(0) { AnalogData = cd.AnalogChannels[0], SelectedWinding = Winding.Secondary, Length = 3 };
        cd.CalcValues(ds, 0);
        Assert.Equal(6f, ds.Samples[0].y);
        ds.SelectedWinding = Winding.Primary;
        ds.RefreshValues(true);
        Assert.Equal(6000f, ds.Samples[0].y);
        Assert.Equal(1000f, ds.Samples[1].x);
        ds.SelectedWinding = Winding.Secondary;
        ds.RefreshValues(true);
        Assert.Equal(11f, ds.Samples[1].y);
    }
}
