/*
 * Drives the DiaryViewer form through its private controls, found by name with reflection, on
 * small diary files whose lines hold a date, a code and a text. Show stores the new viewer in the
 * viewer field and pumps events until the diary box fills. Dispose closes only that last viewer,
 * so a test that opens another closes the first itself. Message boxes and file dialogs raised
 * along the way are answered through Ui.WithModal, which collects the message texts in messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Viewer = DiaryViewer.DiaryViewer;

public class DiaryViewerTests : IDisposable
{
    /// <summary>
    /// The second entry is the earliest, so a date sort moves it to the top. The entry coded
    /// restart is the one expected in red.
    /// </summary>
    const string Diary = "13.12.2026 10:00:05,E02,Breaker closed\r\n13.12.2026 09:00:00,E01,Breaker open\r\n" +
                         "13.12.2026 11:00:00,restart,Device restart\r\n13.12.2026 12:00:00,W07,Overcurrent stage 1\r\n";
    readonly List<string> messages = new List<string>();
    Viewer viewer;

    public DiaryViewerTests()
    {
        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
    }

    public void Dispose()
    {
        // Every test calls Show first; otherwise viewer is null here.
        viewer.Close();
        // Reset after the test as well, so a culture left on the thread cannot change the texts
        // the next test reads.
        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
    }

    static string WriteDiary(string name, string text)
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, name), text);
        return Path.Combine(folder, name);
    }

    T Get<T>(string field)
    {
        // GetField gives null for an unknown name, which fails here with a NullReferenceException.
        return (T)typeof(Viewer).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
    }

    string[] Rows()
    {
        // Mono's RichTextBox keeps the "\r\n" the view is written with.
        return Get<RichTextBox>("diaryBox").Text.Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }

    void WithModal(Action action, string fileNames = null)
    {
        Ui.WithModal(action, messages, fileNames);
    }

    void Show(Viewer form)
    {
        viewer = form;
        // Runs inside WithModal, so a message shown while loading, such as the warning about NUL
        // bytes, is answered and recorded.
        WithModal(() =>
        {
            viewer.Show();
            // Waits at most 50 rounds of 20 ms, about a second, for the box to fill; a viewer that
            // shows nothing simply ends the loop.
            for (int i = 0; i < 50 && Get<RichTextBox>("diaryBox").Text == ""; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        });
    }

    void Search(string pattern)
    {
        Get<TextBox>("searchBox").Text = pattern;
        Get<Button>("searchButton").PerformClick();
    }

    [Fact]
    public void LoadsTheDiaryOfTheCommandLineAndWarnsOfNulBytes()
    {
        Show(new Viewer(WriteDiary("dev.log", Diary.Replace("Breaker open", "Breaker\0open")), 0));
        // One NUL byte gives one warning, with a count of 1.
        Assert.Equal(new[] { "Ostrzeżenie: Dziennik zawiera błędne znaki!!!\r\nBłędów: 1" }, messages);
        // The user view rewrites dd.MM.yyyy as yyyy-MM-dd, drops the code, keeps the file's order
        // and shows the NUL as !.
        Assert.Equal(new[] { "2026-12-13 10:00:05,Breaker closed", "2026-12-13 09:00:00,Breaker!open",
                             "2026-12-13 11:00:00,Device restart", "2026-12-13 12:00:00,Overcurrent stage 1" }, Rows());
        RichTextBox box = Get<RichTextBox>("diaryBox");
        box.Select(box.Text.IndexOf("Device restart"), 1);
        Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());

        // A diary that its writer holds open, sharing only reading, is read too.
        string held = WriteDiary("held.log", Diary);
        // The other stream opens the file for reading and writing but allows others only to read.
        using (new FileStream(held, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
        {
            // Closed here because Show overwrites the field that Dispose closes.
            viewer.Close();
            Show(new Viewer(held, 0));
        }
        Assert.Equal(4, Rows().Length);
    }

    [Fact]
    public void FullViewAddsTheCodesAndSortOrdersByDate()
    {
        Show(new Viewer(WriteDiary("dev.log", Diary + "L1 L2\r\n"), 0));
        // Index 1 is the full view, which appends each entry's code.
        Get<ComboBox>("typeBox").SelectedIndex = 1;
        Assert.Equal("2026-12-13 10:00:05,Breaker closed,E02", Rows()[0]);
        // The continuation line has no commas of its own, so it is the placeholder row, shown in the full view only.
        Assert.Equal(5, Rows().Length);
        CheckBox sort = Get<CheckBox>("sortCheckBox");
        // CheckBox has no PerformClick, so its protected OnClick is invoked, which toggles the
        // check as a user click would.
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sort, new object[] { EventArgs.Empty });
        Assert.True(sort.Checked);
        // Sorted by date, the 09:00:00 entry leads.
        Assert.Equal("2026-12-13 09:00:00,Breaker open,E01", Rows()[0]);
        Get<ComboBox>("typeBox").SelectedIndex = 0;
        // The sort survives the change of view, and the placeholder row goes away again.
        Assert.Equal("2026-12-13 09:00:00,Breaker open", Rows()[0]);
        Assert.Equal(4, Rows().Length);
        string later = WriteDiary("b.log", "14.12.2026 09:00:00,E06,Relay B\r\n14.12.2026 08:00:00,E05,Relay A\r\n");
        // The dialog gets one quoted name, and the new diary replaces the old. Still sorted, Relay
        // A at 08:00 comes first.
        WithModal(Get<ToolStripMenuItem>("otwórzToolStripMenuItem").PerformClick, "\"" + later + "\"");
        Assert.Equal(new[] { "2026-12-14 08:00:00,Relay A", "2026-12-14 09:00:00,Relay B" }, Rows());

        // The caret's entry stays under it across a change of view, also below a line that wraps.
        viewer.Close();
        // The 300-word text of the first entry wraps over several lines of the box.
        Show(new Viewer(WriteDiary("long.log", "13.12.2026 08:00:00,E09," + string.Join(" ", Enumerable.Repeat("overload", 300)) + "\r\n" + Diary), 0));
        RichTextBox box = Get<RichTextBox>("diaryBox");
        box.SelectionStart = box.Text.IndexOf("Overcurrent");
        Get<ComboBox>("typeBox").SelectedIndex = 1;
        Assert.StartsWith("2026-12-13 12:00:00,Overcurrent stage 1,W07", box.Text.Substring(box.SelectionStart));
    }

    [Fact]
    public void SearchFiltersOrColoursByTextOrCode()
    {
        Show(new Viewer(WriteDiary("dev.log", Diary), 0));
        Search("Breaker*");
        // The default mode filters, so only the two Breaker entries remain.
        Assert.Equal(2, Rows().Length);

        // Colour mode keeps every row and reports the matches.
        Get<RadioButton>("paintButton").Checked = true;
        Search("Break?r c*");
        Assert.Equal(4, Rows().Length);
        Assert.Equal("Znaleziono 1 wpisów", Get<Label>("foundLabel").Text);
        RichTextBox box = Get<RichTextBox>("diaryBox");
        box.Select(box.Text.IndexOf("Breaker closed"), 1);
        // The matched entry is shown green.
        Assert.Equal(Color.Green.ToArgb(), box.SelectionColor.ToArgb());

        // Matching by code: E0? takes E01 and E02.
        Get<RadioButton>("systemButton").Checked = true;
        Search("E0?");
        Assert.Equal("Znaleziono 2 wpisów", Get<Label>("foundLabel").Text);
        Button next = Get<Button>("nextButton");
        next.PerformClick();
        Assert.Equal("Bieżący: 1", Get<Label>("currentLabel").Text);
        next.PerformClick();
        Assert.Equal("Bieżący: 2", Get<Label>("currentLabel").Text);
        next.PerformClick();
        // Next wraps from the last match back to the first.
        Assert.Equal("Bieżący: 1", Get<Label>("currentLabel").Text);

        // Back to filtering. W0? can only match the code W07, so code matching is still on.
        Get<RadioButton>("printButton").Checked = true;
        Search("W0?");
        Assert.Equal(new[] { "2026-12-13 12:00:00,Overcurrent stage 1" }, Rows());
        // Every character but * and ? is matched as it is.
        Search("+5");
        // +5 appears in no entry, so nothing is left.
        Assert.Empty(Rows());
        // Clearing the search brings back all four rows.
        Get<Button>("unsearchButton").PerformClick();
        Assert.Equal(4, Rows().Length);
    }

    [Fact]
    public void OpensSeveralDiariesFromTheMenuAndSavesTheView()
    {
        Show(new Viewer(WriteDiary("dev.log", Diary), 0));
        string first = WriteDiary("a.log", "14.12.2026 08:00:00,E05,Relay A\r\n");
        string second = WriteDiary("b.log", "14.12.2026 09:00:00,E06,Relay B\r\n");
        // One answer with two quoted names opens both diaries, shown in the order given and listed
        // in the name label.
        WithModal(Get<ToolStripMenuItem>("otwórzToolStripMenuItem").PerformClick, "\"" + first + "\" \"" + second + "\"");
        Assert.Equal(new[] { "2026-12-14 08:00:00,Relay A", "2026-12-14 09:00:00,Relay B" }, Rows());
        Assert.EndsWith(" a.log b.log", Get<Label>("nameLabel").Text);

        string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        WithModal(Get<ToolStripMenuItem>("zapiszToolStripMenuItem").PerformClick, saved);
        // The saved text has CRLF line ends and the rows of the user view, without codes.
        Assert.Contains("\r\n", File.ReadAllText(saved));
        Assert.Equal("2026-12-14 08:00:00,Relay A\n2026-12-14 09:00:00,Relay B\n", File.ReadAllText(saved).Replace("\r", ""));
    }

    [Fact]
    public void EnglishWindowShowsEnglishTextsAndTheView()
    {
        // Language 1 gives the English texts.
        Show(new Viewer(WriteDiary("dev.log", Diary), 1));
        Assert.Equal("Device diary", viewer.Text);
        Assert.Equal("User", Get<ComboBox>("typeBox").Text);
        Assert.Equal("Search", Get<Button>("searchButton").Text);
        Assert.Equal(4, Rows().Length);
        Search("Breaker*");
        Assert.Equal("Found 0 entries", Get<Label>("foundLabel").Text);
    }
}
