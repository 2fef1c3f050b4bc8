/*
 * Drives the ComtradeViewer main window and its dialogs on a generated COMTRADE recording with
 * header, info and layout side files. Show records each window for Dispose and pumps pending
 * messages. Tests act through menu items, buttons and private handlers reached with the Ui
 * helpers, and Click pumps after each command so repaints and follow-up events land before the
 * asserts. Dialogs a command opens are answered through Ui.WithModal, with a file name, by
 * collecting message texts, or through an answer callback such as the ones Answer builds. Forms a
 * test opens by other means are added to windows, so Dispose also removes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GraficDisplay;
using Xunit;

public class GraficDisplayTests : IDisposable
{
    readonly List<Form> windows = new List<Form>();

    public GraficDisplayTests()
    {
        // Invariant cultures keep the numbers written to and parsed from the text boxes, and the
        // resource texts, independent of the machine.
        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
    }

    public void Dispose()
    {
        // ToArray copies the union first, because disposing a form takes it out of
        // Application.OpenForms while the union is being read; Distinct disposes each form once.
        foreach (Form form in windows.Concat(Application.OpenForms.Cast<Form>()).Distinct().ToArray())
            form.Dispose();
        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
    }

    // IL1..IL3 are given on the secondary side of 400:1 with A 0.1 (IL3 at half the others'
    // amplitude), UL1 on the secondary of 110000:100; two digital channels; 1000 Hz at 50 Hz.
    internal static string Recording()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        string cfg = Path.Combine(folder, "fault.cfg");
        // The header declares 4 analog and 2 digital channels. There is one rate of 1000 Hz whose
        // last sample is 200, so 200 samples, and a multiplier of 1, so the stamps are µs.
        File.WriteAllText(cfg, "Relay,7,1999\r\n6,4A,2D\r\n1,IL1,A,,A,0.1,0,0,-32767,32767,400,1,S\r\n" +
            "2,IL2,B,,A,0.1,0,0,-32767,32767,400,1,S\r\n3,IL3,C,,A,0.1,0,0,-32767,32767,400,1,S\r\n" +
            "4,UL1,A,,V,1,0,0,-32767,32767,110000,100,S\r\n1,TRIP,,,0\r\n2,CLOSE,,,0\r\n50\r\n1\r\n1000,200\r\n" +
            "13/12/2026,10:00:00.000000\r\n13/12/2026,10:00:00.050000\r\nASCII\r\n1\r\n");
        // Each row holds index i + 1 and time i * 1000. IL1 peaks at raw 1000, that is 100 A
        // secondary or 40000 A primary at 400:1. IL2 is shifted by 2.094 rad, about 120 degrees,
        // and IL3 by the opposite angle. UL1 peaks at raw 100. TRIP is set from sample 60 and
        // CLOSE from sample 120.
        var rows = Enumerable.Range(0, 200).Select(i => string.Join(",", new[] {
            i + 1, i * 1000, (int)Math.Round(1000 * Math.Sin(2 * Math.PI * i / 20)), (int)Math.Round(1000 * Math.Sin(2 * Math.PI * i / 20 - 2.094)),
            (int)Math.Round(500 * Math.Sin(2 * Math.PI * i / 20 + 2.094)), (int)Math.Round(100 * Math.Sin(2 * Math.PI * i / 20)),
            i >= 60 ? 1 : 0, i >= 120 ? 1 : 0 }));
        File.WriteAllText(Path.ChangeExtension(cfg, ".dat"), string.Join("\r\n", rows) + "\r\n");
        // Side files share the recording's name: the header gives the program and the source, and
        // the info file gives the event diary.
        File.WriteAllText(Path.ChangeExtension(cfg, ".hdr"), "Recorder 2\r\nVersion 1.4\r\nSource:   Bay 3\r\n");
        File.WriteAllText(Path.ChangeExtension(cfg, ".inf"), "[BRANORIO Events_List]\r\nEvent#1=Trip L1\r\n");
        return cfg;
    }

    MainForm Show(MainForm window)
    {
        // Recorded before showing, so Dispose reaches the window even if a later step fails.
        windows.Add(window);
        window.Show();
        Ui.Pump();
        return window;
    }

    static void Click(object form, string item)
    {
        Ui.Get<ToolStripItem>(form, item).PerformClick();
        Ui.Pump();
    }

    // Paints a pane now, as the window's paint does; it writes the cursor readouts.
    static void Paint(SinglePlotterGraphPane pane)
    {
        // The pane paints into an off-screen bitmap of its own size. OnPaint is protected, so it
        // is reached through Ui.Call.
        using (var bitmap = new Bitmap(pane.Width, pane.Height))
        using (Graphics g = Graphics.FromImage(bitmap))
            Ui.Call(pane, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, pane.Width, pane.Height)));
    }

    static IEnumerable<Button> Buttons(Control parent)
    {
        // Walks the whole control tree, so buttons nested in panels of a dialog are found too.
        return parent.Controls.OfType<Button>().Concat(parent.Controls.Cast<Control>().SelectMany(Buttons));
    }

    static float[] Ys(DataSource ds)
    {
        return ds.Samples.Select(p => p.y).ToArray();
    }

    static PlotterGraphPaneEx Pane(MainForm window)
    {
        return Ui.Get<PlotterGraphPaneEx>(window.Display, "gPane");
    }

    [Fact]
    public void OpensARecordingFromTheCommandLineTheMenuAndByDrop()
    {
        string cfg = Recording();
        MainForm window = Show(new MainForm(cfg, Language.Default));
        // Six sources, the four analog and two digital channels, each named by channel id and
        // unit.
        Assert.Equal(6, window.Display.DataSourceNum);
        Assert.Equal("IL1(A)", window.Display.GetDataSource(0).Name);
        Assert.Equal("ComtradeViewer - " + cfg, window.Text);

        // An empty path opens an empty window.
        MainForm byMenu = Show(new MainForm("", Language.Default));
        Assert.Equal(0, byMenu.Display.DataSourceNum);
        Ui.WithModal(() => Click(byMenu, "loadToolStripMenuItem"), fileNames: cfg);
        Assert.Equal(6, byMenu.Display.DataSourceNum);

        // A recording that cannot be read is reported, and the open one stays with its side file.
        string bad = Path.Combine(Path.GetDirectoryName(cfg), "bad.cfg");
        // The second line holds no channel counts, so reading the header fails.
        File.WriteAllText(bad, "Relay,7,1999\r\nx\r\n");
        // A .dat whose rows hold too few fields gives no sample.
        string noSamples = Path.Combine(Path.GetDirectoryName(cfg), "nosamples.cfg");
        File.Copy(cfg, noSamples);
        // The one row has only an index and a time, with no channel fields.
        File.WriteAllText(Path.ChangeExtension(noSamples, ".dat"), "1,0\r\n");
        var messages = new List<string>();
        Ui.WithModal(() => Click(byMenu, "loadToolStripMenuItem"), messages, bad);
        Ui.WithModal(() => Click(byMenu, "loadToolStripMenuItem"), messages, noSamples);
        // Each failed load shows exactly one message.
        Assert.Equal(2, messages.Count);
        Assert.Equal(6, byMenu.Display.DataSourceNum);
        Assert.Equal("ComtradeViewer - " + cfg, byMenu.Text);
        byMenu.Close();
        // Closing leaves no layout side file for either failed recording.
        Assert.False(File.Exists(Path.ChangeExtension(bad, ".xml")));
        Assert.False(File.Exists(Path.ChangeExtension(noSamples, ".xml")));

        MainForm byDrop = Show(new MainForm("", Language.Default));
        var drop = new DataObject(DataFormats.FileDrop, new[] { cfg });
        // The drop goes straight to the private handler, with a FileDrop data object holding the
        // path.
        Ui.Call(byDrop, "MainForm_DragDrop", byDrop, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        Assert.Equal(6, byDrop.Display.DataSourceNum);
    }

    [Fact]
    public void ColourSchemesColourTheGraphsAndBackground()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        var painted = new HashSet<Control>();
        // A HashSet counts repeated paints of one pane once, and the count must reach every pane.
        for (int i = 0; i < window.Display.DataSourceNum; i++)
            Pane(window).GetSinglePane(i).Paint += (s, e) => painted.Add((Control)s);
        // Each entry holds the menu item, the expected colour of the first graph and the expected
        // top background.
        var schemes = new[] {
            Tuple.Create("blueToolStripMenuItem", Color.Red, Color.Navy), Tuple.Create("whiteToolStripMenuItem", Color.DarkRed, Color.White),
            Tuple.Create("grayToolStripMenuItem", Color.DarkRed, Color.White), Tuple.Create("lightBlueToolStripMenuItem", Color.DarkRed, Color.White),
            Tuple.Create("blackToolStripMenuItem", Color.FromArgb(255, 0, 0), Color.Black), Tuple.Create("redToolStripMenuItem", Color.DarkCyan, Color.DarkRed),
            Tuple.Create("greenToolStripMenuItem", Color.FromArgb(0, 255, 0), Color.FromArgb(0, 64, 0)) };
        foreach (var scheme in schemes)
        {
            painted.Clear();
            Click(window, scheme.Item1);
            Assert.Equal(window.Display.DataSourceNum, painted.Count);
            Assert.Equal(scheme.Item2.ToArgb(), window.Display.GetDataSource(0).GraphColor.ToArgb());
            Assert.Equal(scheme.Item3.ToArgb(), window.Display.BackgroundColorTop.ToArgb());
            Assert.True(Ui.Get<ToolStripMenuItem>(window, scheme.Item1).Checked);
        }
    }

    [Fact]
    public void ScalesAndTheWindingSide()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        DataSource il1 = window.Display.GetDataSource(0), il3 = window.Display.GetDataSource(2);
        // The expected band contains 3276.7, which is the channel's bound 32767 times a = 0.1.
        Click(window, "skalaDomyślnaToolStripMenuItem");
        Assert.InRange(il1.YD1, 3000, 4000);
        Click(window, "skalaAutomatycznaToolStripMenuItem");
        // IL1 peaks at 100 A and IL3 at 50 A, so their automatic upper ends fall in different
        // bands.
        Assert.InRange(il1.YD1, 100, 200);
        Assert.InRange(il3.YD1, 50, 99);
        Click(window, "skalaAutomatycznaGrupowaToolStripMenuItem");
        // Group scaling gives the currents one shared range.
        Assert.Equal(il1.YD1, il3.YD1);
        // A group whose channels differ in coefficient takes them all at coefficient 1.
        il1.AnalogData.Coeff = 0.001;
        double min, max;
        // The bounds come back through min and max. The asserts check the shared range and that
        // IL1's coefficient is back at 1.
        window.Display.SetGroupAutoGraphScale(2, out min, out max);
        Assert.Equal(il1.YD1, il3.YD1);
        Assert.Equal(1, il1.AnalogData.Coeff);

        // Each winding command gives the pane the range of the record on the new winding.
        Action fits = () => Assert.Equal(new[] { Ys(il1).Min(), Ys(il1).Max() }, new[] { il1.YD0, il1.YD1 });
        // The secondary peak is 1000 * 0.1 = 100, and on the primary it becomes 100 * 400 = 40000.
        Assert.Equal(100, Ys(il1).Max(), 1);
        Click(window, "stronaPierwotnaToolStripMenuItem");
        Assert.Equal(Winding.Primary, il1.SelectedWinding);
        Assert.Equal(40000, Ys(il1).Max(), 0);
        fits();
        Click(window, "stronaWtórnaToolStripMenuItem");
        Assert.Equal(100, Ys(il1).Max(), 1);
        fits();
        // The display's buttons repeat the menu commands: button1 switches to the primary side and
        // button2 to the secondary.
        Ui.Get<Button>(window.Display, "button1").PerformClick();
        Assert.Equal(40000, Ys(il1).Max(), 0);
        fits();
        Ui.Get<Button>(window.Display, "button2").PerformClick();
        Assert.Equal(100, Ys(il1).Max(), 1);
        fits();
    }

    [Fact]
    public void HidesTheSelectedGraphs()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        PlotterGraphPaneEx pane = Pane(window);
        // A click selects the pane it enters, and that pane alone; the first one had the focus.
        pane.GetSinglePane(1).Select();
        Click(window, "ukryjToolStripMenuItem");
        Assert.False(window.Display.GetActiveGraph(1));
        Assert.True(window.Display.GetActiveGraph(0));
    }

    [Fact]
    public void ClickOnAGraphAfterAnotherControlSelectsThatGraphOnce()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        PlotterGraphPaneEx pane = Pane(window);
        // Another control takes the focus first, so the selection of pane 2 comes from outside the
        // graphs.
        Ui.Get<Button>(window.Display, "button1").Focus();
        pane.GetSinglePane(2).Select();
        // Only pane 2 has a border, so the selection happened once and cleared the others.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, pane.DataSourceNum).Where(i => pane.GetSinglePane(i).Border));
    }

    [Fact]
    public void ZoomsToTheCursorsAndBack()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        PlotterGraphPaneEx pane = Pane(window);
        // The cursors are placed in pixels of the axis bar. Painting turns them into times in ms
        // in the boxes.
        window.Display.axisBar.Axis1Value = 300;
        window.Display.axisBar.Axis2Value = 600;
        Paint(pane.GetSinglePane(0));
        int t1 = int.Parse(Ui.Get<TextBox>(window.Display, "axis1Box").Text), t2 = int.Parse(Ui.Get<TextBox>(window.Display, "axis2Box").Text);
        // t2 stays below 194, short of the last sample at 199 ms.
        Assert.True(t1 < t2 && t2 < 194, t1 + " " + t2);
        Assert.Equal(t2 - t1, int.Parse(Ui.Get<TextBox>(window.Display, "timeBox").Text));

        Click(window, "przybliżToolStripMenuItem");
        // Zooming in takes the x range from the cursors, ms times 1000 to µs, and moves the second
        // cursor to the bar's right end.
        Assert.Equal(t1 * 1000, pane.XD0);
        Assert.Equal(t2 * 1000, pane.XD1);
        Assert.Equal(window.Display.axisBar.Width, window.Display.axisBar.Axis2Value);
        Click(window, "oddalToolStripMenuItem");
        Assert.Equal(0, pane.XD0);
        // Zooming out returns to the full range, 0..maxXValue.
        Assert.Equal(pane.maxXValue, pane.XD1);

        // Ctrl+wheel zooms in and leaves the cursors on their samples; Mono passes the wheel a
        // plain MouseEventArgs.
        window.Display.axisBar.Axis1Value = 300;
        window.Display.axisBar.Axis2Value = 600;
        Paint(pane.GetSinglePane(0));
        // Ctrl is held while a wheel step of 120 at x = 400 reaches pane 0's protected
        // OnMouseWheel.
        Ui.Holding(Keys.ControlKey, () => Ui.Call(pane.GetSinglePane(0), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 400, 50, 120)));
        Assert.True(pane.XD0 > 0 && pane.XD1 < pane.maxXValue, pane.XD0 + " " + pane.XD1);
        Paint(pane.GetSinglePane(0));
        // After a repaint the boxes show the same t1 and t2, so the cursors moved with the zoom.
        Assert.Equal(t1 + " " + t2, Ui.Get<TextBox>(window.Display, "axis1Box").Text + " " + Ui.Get<TextBox>(window.Display, "axis2Box").Text);

        // A range of an hour in microseconds still gets its grid step.
        var grid = System.Threading.Tasks.Task.Run(() => window.Display.GetGridDistance(3.6e9f));
        // The call runs on a task with a 5 s limit, so one that never returns fails the test
        // instead of hanging it.
        Assert.True(grid.Wait(5000));
        // 3.6e9 / 4 = 9e8, a quarter of the range.
        Assert.Equal(900000000, grid.Result);
        // So does a range whose quarter is past an int, and a recording of 9e9 µs keeps its
        // cursor times, its time labels and its zoom.
        window.Display.SetDisplayRangeX(0, 9e9);
        // 9e9 / 4 = 2.25e9 exceeds int.MaxValue, about 2.147e9, yet the step must still come out
        // positive.
        Assert.True(pane.grid_distance_x > 0, pane.grid_distance_x.ToString());
        string cfg = Recording();
        // A multiplier of 900 scales the raw stamps written below.
        File.WriteAllText(cfg, File.ReadAllText(cfg).Replace("ASCII\r\n1\r\n", "ASCII\r\n900\r\n"));
        string dat = Path.ChangeExtension(cfg, ".dat");
        // Each row gets index i + 1 and raw stamp i * 50000 and keeps its fields from the second
        // comma on. The last time is 199 * 50000 * 900, about 8.96e9 µs.
        File.WriteAllText(dat, string.Join("\r\n", File.ReadAllLines(dat).Select((row, i) => i + 1 + "," + i * 50000 + row.Substring(row.IndexOf(',', row.IndexOf(',') + 1)))));
        MainForm hours = Show(new MainForm(cfg, Language.Default));
        SinglePlotterGraphPane single = Pane(hours).GetSinglePane(0);
        hours.Display.axisBar.Axis1Value = hours.Display.axisBar.Width * 8 / 10;
        hours.Display.axisBar.Axis2Value = hours.Display.axisBar.Width * 9 / 10;
        Paint(single);
        int cursor1 = int.Parse(Ui.Get<TextBox>(hours.Display, "axis1Box").Text);
        // 80 percent of about 8.96e9 µs is roughly 7.2e6 ms, inside the expected band.
        Assert.InRange(cursor1, 6000000, 9000000);
        // The list DrawGraphCurve returns must hold five entries for this range and pane.
        using (var bitmap = new Bitmap(single.Width, single.Height))
        using (Graphics g = Graphics.FromImage(bitmap))
            Assert.Equal(5, ((List<int>)Ui.Call(single, "DrawGraphCurve", g, hours.Display.GetDataSource(0), hours.Display.GetDataSource(0).Samples, Color.Red, 0f, 0f, false)).Count);
        Click(hours, "przybliżToolStripMenuItem");
        // 1000.0 keeps the product a double, since about 7.2e6 * 1000 would overflow an int.
        Assert.Equal(cursor1 * 1000.0, Pane(hours).XD0);
    }

    // Under the recording's own name the save rewrites it in the other format.
    [Fact]
    public void SavesAsBinaryAndAsciiUnderItsOwnName()
    {
        string cfg = Recording();
        MainForm window = Show(new MainForm(cfg, Language.Default));
        // The save dialog is answered with the recording's own cfg path.
        Ui.WithModal(() => Click(window, "zapiszJakoPlikBinarnyToolStripMenuItem"), fileNames: cfg);
        Assert.Contains("\r\nBINARY\r\n", File.ReadAllText(cfg));
        Ui.WithModal(() => Click(window, "zapiszJakoToolStripMenuItem"), fileNames: cfg);
        Assert.Contains("\r\nASCII\r\n", File.ReadAllText(cfg));
        var saved = new ComtradeData();
        saved.Load(cfg, Path.ChangeExtension(cfg, ".dat"));
        // Reloaded after the ASCII rewrite, IL1 has the same raw values the window holds.
        Assert.Equal(window.Display.ComData.AnalogChannels[0].DatValues, saved.AnalogChannels[0].DatValues);
    }

    [Fact]
    public void InfoWindowShowsTheRecording()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        Click(window, "informacjeToolStripMenuItem");
        InfoForm info = Pane(window).infoForm;
        windows.Add(info);
        Assert.True(info.Visible);
        // The station name and recorder id from the header, joined by a comma and a space.
        Assert.Equal("Relay, 7", Ui.Get<TextBox>(info, "infoBox").Text);
        Assert.Equal("Recorder 2\r\nVersion 1.4", Ui.Get<TextBox>(info, "programBox").Text);
        Assert.Equal("Bay 3", Ui.Get<TextBox>(info, "sourceBox").Text);
        Assert.Equal("Trip L1\r\n", Ui.Get<TextBox>(info, "diaryBox").Text);
        // The user's close hides it; an application exit closes it.
        info.Close();
        // Closed by the user, the form is hidden but not disposed.
        Assert.False(info.Visible || info.IsDisposed);
        var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
        // The exit reaches the private closing handler directly; with ApplicationExitCall it must
        // not cancel.
        Ui.Call(info, "InfoForm_FormClosing", info, exit);
        Assert.False(exit.Cancel);
    }

    [Fact]
    public void OpensTheSelectedGraphInANewWindow()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        PlotterGraphPaneEx pane = Pane(window);
        // Pane 3 is UL1.
        pane.GetSinglePane(3).Select();
        Ui.Get<ToolStripItem>(window.Display, "otwórzWNowymOknieToolStripMenuItem").PerformClick();
        MainForm opened = Application.OpenForms.OfType<MainForm>().Single(f => f != window);
        windows.Add(opened);
        Assert.Equal(1, opened.Display.DataSourceNum);
        Assert.Equal("UL1(V)", opened.Display.GetDataSource(0).Name);
    }

    [Fact]
    public void LayoutSideFileIsWrittenOnCloseAndRestoredOnOpen()
    {
        string cfg = Recording();
        MainForm window = Show(new MainForm(cfg, Language.Default));
        // Graph 1 is hidden and graph 0 gets the range -7.5..7.5, so the side file has something
        // to hold.
        window.Display.SetActiveGraph(window.Display.GetDataSource(1), false);
        window.Display.GetDataSource(0).SetDisplayRangeY(-7.5f, 7.5f);
        window.Close();
        // Closing writes the layout beside the cfg, as .xml.
        Assert.True(File.Exists(Path.ChangeExtension(cfg, ".xml")));

        // Saved from the Polish window, opened in the English one.
        MainForm again = Show(new MainForm(cfg, Language.English));
        Assert.False(again.Display.GetActiveGraph(1));
        Assert.Equal(-7.5f, again.Display.GetDataSource(0).YD0);
        Assert.Equal(7.5f, again.Display.GetDataSource(0).YD1);

        // A side file that cannot be written is reported, and the window still closes.
        string other = Recording();
        // A folder at the .xml path makes the write fail.
        Directory.CreateDirectory(Path.ChangeExtension(other, ".xml"));
        MainForm blocked = Show(new MainForm(other, Language.Default));
        var messages = new List<string>();
        // Close runs inside WithModal so the failure message is answered.
        Ui.WithModal(blocked.Close, messages);
        Assert.Single(messages);
        Assert.True(blocked.IsDisposed);
    }

    [Fact]
    public void OptionsWindowSetsRangeHeightWindingOrderVisibilityAndDeletes()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        Click(window, "opcjeToolStripMenuItem");
        // The options window is the display's GraphPropertiesForm field, opened by the menu
        // command.
        var options = Ui.Get<PlotterGraphSelectCurvesForm>(window.Display, "GraphPropertiesForm");
        windows.Add(options);
        var list = Ui.Get<MyCheckedListBox>(options, "lb_Graphs");
        Assert.Equal(6, list.Items.Count);
        list.SelectedIndex = 0;
        DataSource il1 = window.Display.GetDataSource(0);
        // The range and the height apply as the text changes, without an OK.
        Ui.Get<TextBox>(options, "maxBox").Text = "500";
        Ui.Get<TextBox>(options, "minBox").Text = "-500";
        Assert.Equal(500, il1.YD1);
        Assert.Equal(-500, il1.YD0);
        Ui.Get<TextBox>(options, "sizeBox").Text = "150";
        Assert.Equal(150, il1.CurGraphHeight);
        // Index 0 of the winding box is the primary side, so the peak becomes 100 * 400 = 40000.
        Ui.Get<ComboBox>(options, "windingBox").SelectedIndex = 0;
        Assert.Equal(Winding.Primary, il1.SelectedWinding);
        Assert.Equal(40000, Ys(il1).Max(), 0);

        // The colour dialog starts at black; accepting it colours the graph.
        Ui.WithModal(Ui.Get<Button>(options, "btn_GraphColor").PerformClick, answer: dialog => Buttons(dialog).First(b => b.Text == "OK").PerformClick());
        Assert.Equal(Color.Black.ToArgb(), il1.GraphColor.ToArgb());

        list.SelectedIndex = 1;
        // IL2 moves up one place and becomes the first graph.
        Ui.Get<Button>(options, "upButton").PerformClick();
        Assert.Equal("IL2(A)", window.Display.GetDataSource(0).Name);

        // A click in the check box strip toggles the check, and the selection it moves applies it.
        list.SetItemChecked(2, false);
        // After that move, index 2 holds IL3, and selecting it applies the cleared check to
        // display graph 2.
        list.SelectedIndex = 2;
        Assert.False(window.Display.GetActiveGraph(2));
        // An unchecked graph moved up and down stays selected.
        Ui.Get<Button>(options, "upButton").PerformClick();
        Assert.Equal(1, list.SelectedIndex);
        Ui.Get<Button>(options, "downButton").PerformClick();
        Assert.Equal(2, list.SelectedIndex);

        // A right click on item 5 records it and opens the menu over the list, as Mono does it.
        Rectangle item = list.GetItemRectangle(5);
        // The handler gets a right click 20 px in and 2 px down inside item 5's rectangle.
        Ui.Call(options, "lb_Graphs_MouseDown", list, new MouseEventArgs(MouseButtons.Right, 1, item.X + 20, item.Y + 2, 0));
        var menu = Ui.Get<ContextMenuStrip>(options, "contextMenuStrip1");
        // SetSourceControl is private in ContextMenuStrip. Calling it makes the list the menu's
        // source control, as opening the menu over it would.
        typeof(ContextMenuStrip).GetMethod("SetSourceControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(menu, new object[] { list });
        Ui.Get<ToolStripItem>(options, "usuńToolStripMenuItem").PerformClick();
        Assert.Equal(5, window.Display.DataSourceNum);
        // The main window's NumGraphs follows the deletion.
        Assert.Equal(5, window.NumGraphs);
        // A colour scheme applied after the deletion must cope with the five remaining graphs.
        Click(window, "blackToolStripMenuItem");
    }

    [Fact]
    public void EnglishWindow()
    {
        MainForm window = Show(new MainForm(Recording(), Language.English));
        Assert.Equal("Graph", Ui.Get<ToolStripMenuItem>(window, "wykresToolStripMenuItem").Text);
        Assert.Equal("Primary", Ui.Get<Button>(window.Display, "button1").Text);
        // Besides the window, the English language switches the Strings resources.
        Assert.Equal("Primary side", Strings.StronaPierwotna);
        Assert.Equal(6, window.Display.DataSourceNum);
    }

    // Answers the dialogs that making a derived graph opens: the chooser takes entry, the channel
    // lists take IL1 and IL2 (and the first harmonic), the time picker 20 ms.
    static Action<Form> Answer(string entry)
    {
        // Each dialog gets its reply and is then closed with its OK button. The time picker's
        // millisecond button is pressed twenty times, giving 20 ms.
        return form =>
        {
            // DoubleChooserForm is tested before ChooserForm, so a form that is both takes the
            // two-list branch.
            if (form is DoubleChooserForm)
            {
                Ui.Get<ListBox>(form, "listBox1").SelectedIndex = 0;
                // In a HarmonicsChooserForm the second list holds the harmonic order, whose first
                // entry is the first harmonic; otherwise index 1 picks IL2.
                Ui.Get<ListBox>(form, "listBox2").SelectedIndex = form is HarmonicsChooserForm ? 0 : 1;
            }
            else if (form is ChooserForm)
                Ui.Get<ListBox>(form, "listBox").SelectedItem = entry;
            else if (form is GraphSumForm)
            {
                Ui.Get<ListBox>(form, "listBox").SetSelected(0, true);
                Ui.Get<ListBox>(form, "listBox").SetSelected(1, true);
            }
            else if (form is TimeSpanPicker)
                for (int i = 0; i < 20; i++)
                    Ui.Get<Button>(form, "millisecondPButton").PerformClick();
            Ui.Get<Button>(form, "okButton").PerformClick();
        };
    }

    [Fact]
    public void MakesTheTwelveDerivedGraphsInThisWindowAndInANewOne()
    {
        // Each entry holds the chooser text, the expected GenType and how many graphs the command
        // adds: two for RMS and for the moving average, one for the rest.
        var kinds = new[] {
            Tuple.Create(Strings.WartośćSkuteczna, Strings.RMS, 2), Tuple.Create(Strings.IloczynRMS, Strings.MUL, 1),
            Tuple.Create(Strings.IloczynPrzebiegów, Strings.MPW, 1), Tuple.Create(Strings.IloczynWartościChwilowych, Strings.MI, 1),
            Tuple.Create(Strings.IlorazRMS, Strings.DIV, 1), Tuple.Create(Strings.KątMiędzyPrzebiegami, Strings.FI0, 1),
            Tuple.Create(Strings.HarmonicznaRMS, Strings.HARRMS, 1), Tuple.Create(Strings.Harmoniczna, Strings.HAR, 1),
            Tuple.Create(Strings.WykresZłożony, Strings.COMPLEX, 1), Tuple.Create(Strings.SumaWykresów, Strings.SUM, 1),
            Tuple.Create(Strings.RozWykresów, Strings.DIF, 1), Tuple.Create(Strings.SredniaKroczaca, Strings.Avg, 2) };
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        foreach (var kind in kinds)
        {
            int before = window.Display.DataSourceNum;
            // The handler is public, so it is called directly, and every dialog it opens gets
            // Answer's reply.
            Ui.WithModal(() => window.Display.createToolStripMenuItem_Click(null, EventArgs.Empty), answer: Answer(kind.Item1));
            Assert.Equal(before + kind.Item3, window.Display.DataSourceNum);
            DataSource made = Enumerable.Range(0, window.Display.DataSourceNum).Select(window.Display.GetDataSource).Last(d => d.GenType == kind.Item2);

            Ui.WithModal(() => window.Display.stwórzNowyWNowymOknieToolStripMenuItem_Click(null, EventArgs.Empty), answer: Answer(kind.Item1));
            // The newest MainForm is the one just opened.
            MainForm opened = Application.OpenForms.OfType<MainForm>().Last();
            windows.Add(opened);
            Assert.NotSame(window, opened);
            Assert.Equal(kind.Item2, opened.Display.GetDataSource(0).GenType);
        }
        DataSource rms = Enumerable.Range(0, window.Display.DataSourceNum).Select(window.Display.GetDataSource).First(d => d.GenType == Strings.RMS);
        // IL1's secondary peak of 100 gives an RMS of 100 / sqrt 2 = 70.7 by sample 30, past a
        // full cycle.
        Assert.Equal(70.7, rms.Samples[30].y, 0);
        // The 20 ms moving average of a 50 Hz sine is about 0 once a full window is behind it.
        DataSource average = Enumerable.Range(0, window.Display.DataSourceNum).Select(window.Display.GetDataSource).First(d => d.GenType == Strings.Avg);
        // With fewer than 20 samples behind it, the average is NaN.
        Assert.True(float.IsNaN(average.Samples[5].y));
        Assert.Equal(0, average.Samples[30].y, 0);
    }

    [Fact]
    public void DerivedGraphsOfTheSideFileAreOfferedAndMadeAgain()
    {
        string cfg = Recording();
        MainForm window = Show(new MainForm(cfg, Language.Default));
        // A DIV graph of IL1 and IL2 goes into the layout saved on close.
        Ui.WithModal(() => window.Display.createToolStripMenuItem_Click(null, EventArgs.Empty), answer: Answer(Strings.IlorazRMS));
        window.Close();

        MainForm again = null;
        // Show runs inside WithModal because opening offers the saved derived graphs in a dialog,
        // which is answered with OK.
        Ui.WithModal(() => again = Show(new MainForm(cfg, Language.Default)), answer: form => Ui.Get<Button>(form, "okButton").PerformClick());
        // Six channels plus the remade DIV graph, which sits at index 4, right after the four
        // analog channels.
        Assert.Equal(7, again.Display.DataSourceNum);
        Assert.Equal(Strings.DIV, again.Display.GetDataSource(4).GenType);
    }

    [Fact]
    public void PhasorDiagramOfThreePhasesMarksItsPlaceOnTheGraphs()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        // The dialog that comes before the diagram is accepted with its defaults.
        Ui.WithModal(() => Click(window, "wykresWskazowyToolStripMenuItem"), answer: form => Ui.Get<Button>(form, "okButton").PerformClick());
        PhasorForm phasors = Application.OpenForms.OfType<PhasorForm>().Single();
        windows.Add(phasors);
        var charts = Ui.Get<List<BvSamples>>(Ui.Get<PhasorDiagramPanel>(phasors, "diagram"), "charts");
        // Only the four analog channels are drawn.
        Assert.Equal(new[] { "IL1(A)", "IL2(A)", "IL3(A)", "UL1(V)" }, charts.Select(c => c.Name));
        // IL2 lags IL1 by 120 degrees; a one-cycle window gives the peak.
        Assert.Equal(-120, (charts[1].GetAngle(10) - charts[0].GetAngle(10)) * 180 / Math.PI, 0);
        // The magnitude sqrt(x*x + y*y) at sample 10 is IL1's secondary peak, 100.
        Assert.Equal(100, Math.Sqrt(charts[0].PhaseXValues[10] * charts[0].PhaseXValues[10] + charts[0].PhaseYValues[10] * charts[0].PhaseYValues[10]), 0);

        TrackBar track = Ui.Get<TrackBar>(phasors, "track");
        track.Value = 25;
        // Setting Value raises no Scroll event, so the handler is called directly.
        Ui.Call(phasors, "track_Scroll", track, EventArgs.Empty);
        // The diagram's position is marked on the main window's graphs.
        Assert.Equal(25, Pane(window).PhasorLoc);
        phasors.Close();
        // Closing the diagram clears the mark to -1.
        Assert.Equal(-1, Pane(window).PhasorLoc);
    }

    [Fact]
    public void PrintPreviewAndAbout()
    {
        MainForm window = Show(new MainForm(Recording(), Language.Default));
        // Without a printer Mono's preview says so in a message box, which is answered here.
        PrintPreviewForm preview = null;
        Ui.WithModal(() =>
        {
            Click(window, "printToolStripMenuItem");
            preview = Application.OpenForms.OfType<PrintPreviewForm>().Single();
            windows.Add(preview);
            // The preview shows the window's own PrintDocument.
            Assert.Same(window.PrintDocument, Ui.Get<PrintPreviewControl>(preview, "preview").Document);
            preview.Close();
            Ui.Pump();
        });
        // Closing hides the preview without disposing it.
        Assert.False(preview.Visible);
        Assert.False(preview.IsDisposed);

        Click(window, "oProgramieToolStripMenuItem");
        About about = Application.OpenForms.OfType<About>().Single();
        windows.Add(about);
        Assert.Equal("O programie", about.Text);
    }
}
