using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Collections;
using DesktopStandIn;
using SolmeRio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Mono's net.tcp channel connects when it is made, so a Project needs the desktop application
// listening; the stand-in is hosted here for every test of the process.
static class Desktop
{
    internal static readonly List<string> Calls = new List<string>();
    static readonly DesktopApp App = new DesktopApp();
    static readonly object Host = Open();

    static object Open()
    {
        App.Updated += (value, conn) => { lock (Calls) Calls.Add(value + "|" + conn); };
        return App.Open();
    }

    internal static void Listen()
    {
        Assert.NotNull(Host);
    }

    internal static Project NewProject()
    {
        return Host != null ? new Project() : null;
    }

    // Mono's net.tcp host serves its connections one at a time, so a project whose channel never
    // called would hold up every later one: each test's project makes one call.
    internal static void Use(Project p)
    {
        p.WriteToDevice("127.0.0.1", "test", "test", "Syslog");
    }
}

public class ProjectTests
{
    // Makes <base>/Proj/project.xml with a Station folder holding the given devices; the folders of
    // the devices named in withFolders are made too. Returns the project file's path.
    internal static string MakeProject(string devices, params string[] withFolders)
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string proj = Path.Combine(root, "Proj");
        foreach (string dev in withFolders)
            Directory.CreateDirectory(Path.Combine(proj, "Station", dev));
        Directory.CreateDirectory(proj);
        string file = Path.Combine(proj, "project.xml");
        File.WriteAllText(file, "<Project><Node Type=\"Root\" Name=\"x\"><Node Type=\"Folder\" Name=\"Station\">" +
                                devices + "</Node></Node></Project>");
        return file;
    }

    internal static XElement[] Entries(string projectFile, string device)
    {
        string log = Path.Combine(Path.GetDirectoryName(projectFile), "Station", device, "navilog.xml");
        if (!File.Exists(log))
            return new XElement[0];
        // The service may be writing the log; its own wait gives the file back once it is done.
        using (var stream = Project.WaitForFile(log, FileMode.Open, FileAccess.Read, FileShare.Read))
            return XDocument.Load(stream).Root.Elements("ENTRY").ToArray();
    }

    const string Devices = "<Node Type=\"Device\" Name=\"Dev1\" ConType=\"Net\" Ip=\"127.0.0.1\"/>" +
                           "<Node Type=\"Device\" Name=\"Dev2\" ConType=\"Net\" NetName=\"relay2\"/>" +
                           "<Node Type=\"Device\" Name=\"Dev3\" ConType=\"Net\" Ip=\"127.0.0.1\"/>";

    [Fact]
    public void WriteToDeviceLogsIntoEachMatchingDevice()
    {
        string file = MakeProject(Devices, "Dev1", "Dev2");
        var p = Desktop.NewProject();
        p.OpenProject(file);
        p.WriteToDevice("127.0.0.1", "app1", "first", "Syslog");
        p.WriteToDevice("127.0.0.1", "app1", "second", "Syslog");
        p.WriteToDevice("relay2", "app2", "by name", "Trap");
        p.WriteToDevice("unknown", "app3", "nobody", "Syslog");

        var dev1 = Entries(file, "Dev1");
        Assert.Equal(new[] { "first", "second" }, dev1.Select(e => (string)e.Attribute("Description")));
        Assert.Equal("app1", (string)dev1[0].Attribute("Text"));
        Assert.Equal("Syslog", (string)dev1[0].Attribute("Type"));
        Assert.Equal("1", (string)dev1[0].Attribute("New"));
        Assert.True(DateTime.Now - DateTime.Parse((string)dev1[0].Attribute("Date")) < TimeSpan.FromMinutes(1));
        var dev2 = Entries(file, "Dev2");
        Assert.Equal("by name", (string)Assert.Single(dev2).Attribute("Description"));
        Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(file), "Station", "Dev3")));
        lock (Desktop.Calls)
            Assert.Contains("Proj\\Station\\Dev2|True", Desktop.Calls);
    }

    [Fact]
    public void PingReplyMovesLastSeen()
    {
        var p = Desktop.NewProject();
        p.OpenProject(MakeProject("<Node Type=\"Device\" Name=\"Dev1\" ConType=\"Net\" Ip=\"127.0.0.1\"/>", "Dev1"));
        var devices = (List<TreeNode<NodeTag>>)typeof(Project)
            .GetField("devList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p);
        NodeTag dev = Assert.Single(devices).Data;
        p.PingDevices();
        for (int i = 0; i < 100 && dev.LastSeen.Year == 1960; i++)
            Thread.Sleep(100);
        Assert.True(DateTime.Now - dev.LastSeen < TimeSpan.FromMinutes(1));
        Desktop.Use(p);
    }

    // The failing pings run in Main below, in a network namespace whose loopback answers no ping
    // and whose host names do not resolve; both devices after the one whose ping cannot start are
    // lost on the same tick, and each loss reaches the desktop application.
    [Fact]
    public void LostDevicesLogOneLossThenARecovery()
    {
        string file = MakeProject("<Node Type=\"Device\" Name=\"Dev0\" ConType=\"Net\" Ip=\"relay3\"/>" +
                                  "<Node Type=\"Device\" Name=\"Dev1\" ConType=\"Net\" Ip=\"127.0.0.1\"/>" +
                                  "<Node Type=\"Device\" Name=\"Dev2\" ConType=\"Net\" Ip=\"127.0.0.1\"/>", "Dev0", "Dev1", "Dev2");
        var start = new ProcessStartInfo("unshare", "-n sh -c 'ip link set lo up && sysctl -qw " +
            "net.ipv4.icmp_echo_ignore_all=1 && mono \"" + new Uri(typeof(ProjectTests).Assembly.CodeBase).LocalPath + "\" \"" + file + "\"'");
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (var child = Process.Start(start))
        {
            string output = child.StandardOutput.ReadToEnd();
            Assert.True(child.WaitForExit(60000));
            Assert.True(child.ExitCode == 0, child.StandardError.ReadToEnd());
            Assert.Contains("DataUpdated(Proj\\Station\\Dev1, False)", output);
            Assert.Contains("DataUpdated(Proj\\Station\\Dev2, False)", output);
        }
        foreach (string device in new[] { "Dev1", "Dev2" })
            Assert.Equal(new[] { "Brak łącznosci", "Łączność odzyskana", "after" },
                         Entries(file, device).Select(e => (string)e.Attribute("Text")));
    }

    static int Main(string[] args)
    {
        var p = Desktop.NewProject();
        p.OpenProject(args[0]);
        p.PingDevices();
        Thread.Sleep(11000);
        p.PingDevices();
        Thread.Sleep(11000);
        p.WriteToDevice("127.0.0.1", "after", "after", "Syslog");
        return 0;
    }
}
