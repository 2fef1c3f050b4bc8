/*
 * Exercises the service through TestService, a subclass that exposes its protected start, stop and
 * timer hooks. Each test gets its own temporary config folder and project, and writes a settings
 * file naming that project and the ports. It then starts the service and sends syslog over UDP,
 * TCP or TLS, or SNMP traps through the net-snmp tools. Descriptions reads the device logs back,
 * polling until entries appear. A settings change takes effect when Elapse runs the timer handler
 * after a rewrite whose timestamp has been moved forward.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Pipeline;
using Lextm.SharpSnmpLib.Security;
using SolmeRio;
using Xunit;

class TestService : MyNewService
{
    public void Start()
    {
        OnStart(new string[0]);
    }

    /// <summary>
    /// Hides the inherited Stop so that a test calls OnStop directly.
    /// </summary>
    public new void Stop()
    {
        OnStop();
    }

    // Calls OnTimer as the service's System.Timers.Timer does, which drops an exception out of it.
    public void Elapse()
    {
        try
        {
            OnTimer(null, null);
        }
        catch (Exception)
        {
        }
    }
}

public class ServiceTests
{
    const string Devices = "<Node Type=\"Device\" Name=\"Dev1\" ConType=\"Net\" Ip=\"127.0.0.1\"/>" +
                           "<Node Type=\"Device\" Name=\"Dev2\" ConType=\"Net\" NetName=\"relay2\"/>";
    readonly string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh config folder and
    /// project with folders for Dev1 and Dev2.
    /// </summary>
    readonly string project = ProjectTests.MakeProject(Devices, "Dev1", "Dev2");
    /// <summary>
    /// Counts settings writes so that each write can be stamped later than the one before.
    /// </summary>
    int settingsWrites;

    public ServiceTests()
    {
        Desktop.Listen();
        Directory.CreateDirectory(Path.Combine(config, "Branorio", "BrabeNex"));
        // On Mono the application-data folder follows XDG_CONFIG_HOME, so Branorio/BrabeNex under
        // this temporary folder is where settings.xml and key.file are placed.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
    }

    // The settings' passwords and key file are TripleDES data under the service's key.
    static byte[] Encrypt(byte[] data)
    {
        var des = new TripleDESCryptoServiceProvider();
        // The MD5 hash of the key string gives 16 bytes, a two-key TripleDES key. ECB with PKCS7
        // pads the 10-byte "authsecret" to two 8-byte blocks.
        des.Key = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes("ENCRYPTION_KEY_PLACEHOLDER"));
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;
        return des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
    }

    void WriteSettings(string other)
    {
        string file = Path.Combine(config, "Branorio", "BrabeNex", "settings.xml");
        // SERVICEPATH points the service at this test's project file, and the caller's elements go
        // inside OTHER next to it.
        File.WriteAllText(file, "<SETTINGS><OTHER><SERVICEPATH value=\"" + project + "\"/>" + other + "</OTHER></SETTINGS>");
        // Each write must look newer to the service than the one before.
        File.SetLastWriteTime(file, DateTime.Now.AddSeconds(++settingsWrites));
    }

    string[] Descriptions(string device)
    {
        // Polls for up to 50 × 100 ms = 5 s. If no entry has arrived by then, it returns an empty
        // array.
        for (int i = 0; i < 50 && ProjectTests.Entries(project, device).Length == 0; i++)
            Thread.Sleep(100);
        return ProjectTests.Entries(project, device).Select(e => (string)e.Attribute("Description")).ToArray();
    }

    static void Run(string command, string arguments)
    {
        var start = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardError = true };
        using (var process = Process.Start(start))
        {
            // Reads stderr to the end before WaitForExit, so a child that fills the pipe cannot
            // block both sides. A nonzero exit code fails the test and shows that text.
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, error);
        }
    }

    [Fact]
    public void UdpSyslogAndSnmpTrapsReachTheDevicesUntilStop()
    {
        Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "/mib");
        // The entries resolve to 1.3.6.1.4.1.99999 for testMib, 1.3.6.1.4.1.99999.0.1 for
        // breakerTrip and 1.3.6.1.4.1.99999.2 for breakerState. These are the numeric OIDs the
        // traps below send.
        File.WriteAllText(System.Windows.Forms.Application.StartupPath + "/mib/TEST-MIB.txt",
            "TEST-MIB DEFINITIONS ::= BEGIN\nIMPORTS OBJECT-TYPE, NOTIFICATION-TYPE, enterprises FROM SNMPv2-SMI;\n" +
            "testMib OBJECT IDENTIFIER ::= { enterprises 99999 }\n" +
            "breakerTrip NOTIFICATION-TYPE -- a breaker opened\n OBJECTS { breakerState }\n ::= { testNotifications 1 }\n" +
            "testNotifications OBJECT IDENTIFIER ::= { testMib 0 }\n" +
            "breakerState OBJECT-TYPE\n SYNTAX INTEGER\n ::= { testMib 2 }\nEND\n");
        // The auth and privacy passwords are stored as base64 of the TripleDES data, the form the
        // service reads back.
        WriteSettings("<UDP value=\"True\"/><SYSLOGPORT value=\"25514\"/><SNMPPORT value=\"25162\"/>" +
            "<GETCOMMUNITY value=\"public\"/><SETCOMMUNITY value=\"private\"/><ENGINEID value=\"8000000001\"/>" +
            "<SNMPUSER value=\"operator\"/><SECURITYLEVEL value=\"authPriv\"/><AUTHTYPE value=\"SHA1\"/><ENCTYPE value=\"AES\"/>" +
            "<AUTHPASS value=\"" + Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes("authsecret"))) + "\"/>" +
            "<ENCPASS value=\"" + Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes("privsecret"))) + "\"/>");
        var output = new StringWriter();
        Console.SetOut(output);
        var service = new TestService();
        service.Start();
        // Gives the listeners half a second to bind before anything is sent.
        Thread.Sleep(500);

        // Reads the private engine field to check that every SNMP setting, including the decrypted
        // passphrases, reached the engine.
        var engine = (SnmpEngine)typeof(MyNewService).GetField("engine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
        Assert.Equal("public", engine.GetCommunity.ToString());
        Assert.Equal("private", engine.SetCommunity.ToString());
        Assert.Equal("8000000001", engine.EngineId.ToString());
        var user = Assert.IsType<AESPrivacyProvider>(engine.Users.Find(new OctetString("operator")));
        Assert.Equal("privsecret", user.Phrase.ToString());
        Assert.Equal("authsecret", Assert.IsType<SHA1AuthenticationProvider>(user.AuthenticationProvider).Phrase.ToString());

        // The host name relay2 matches Dev2's NetName rather than an Ip. Only the text after the
        // first 23 characters of the description is compared.
        SendUdp(25514, "<34>1 2026-12-13T10:00:00.000Z relay2 app2 - - - breaker open");
        Assert.Equal(": breaker open", Descriptions("Dev2").Single().Substring(23));
        for (int i = 0; i < 50 && !Desktop.Calls.ToArray().Contains("Proj\\Station\\Dev2|True"); i++)
            Thread.Sleep(100);
        Assert.Contains("Proj\\Station\\Dev2|True", Desktop.Calls.ToArray());

        // This trap carries the community "wrong" and is expected to be dropped. Only the
        // public-community trap that follows may give Dev1 its single entry, which is rendered
        // with names from TEST-MIB.
        Run("snmptrap", "-v 2c -c wrong -m \"\" 127.0.0.1:25162 '' 1.3.6.1.4.1.99999.0.1 1.3.6.1.4.1.99999.2 i 9");
        Run("snmptrap", "-v 2c -c public -m \"\" 127.0.0.1:25162 '' 1.3.6.1.4.1.99999.0.1 1.3.6.1.4.1.99999.2 i 1");
        Assert.Equal(new[] { "breakerTrip | breakerState : 1" }, Descriptions("Dev1"));
        // A v1 trap, enterprise 99999 with generic 6 and specific 1, followed by an inform. Both
        // are checked only through the console output.
        Run("snmptrap", "-v 1 -c public -m \"\" 127.0.0.1:25162 1.3.6.1.4.1.99999 127.0.0.1 6 1 '' 1.3.6.1.4.1.99999.2 i 3");
        Run("snmpinform", "-v 2c -c public -m \"\" 127.0.0.1:25162 '' 1.3.6.1.4.1.99999.0.1 1.3.6.1.4.1.99999.2 i 2");
        Assert.Contains("SNMPv1 trap", output.ToString());
        Assert.Contains("InformRequestMessage", output.ToString());

        service.Stop();
        // Binding the SNMP port again succeeds only if Stop released it. Otherwise the constructor
        // throws and the test fails.
        using (new UdpClient(25162))
        {
        }
    }

    [Fact]
    public void TcpSyslogFollowsAChangedSettingsFileUntilStop()
    {
        WriteSettings("<UDP value=\"False\"/><SYSLOGPORT value=\"25601\"/><SNMPPORT value=\"25163\"/>");
        var service = new TestService();
        service.Start();
        Thread.Sleep(500);
        SendTcp(25601, "<34>1 2026-12-13T10:00:00.000Z 127.0.0.1 app1 - - - first");
        Assert.Equal(": first", Descriptions("Dev1").Single().Substring(23));

        WriteSettings("<UDP value=\"False\"/><SYSLOGPORT value=\"25602\"/><SNMPPORT value=\"25163\"/>");
        // The timer handler sees the newer settings file and moves the TCP listener to port 25602.
        service.Elapse();
        Thread.Sleep(500);
        SendTcp(25602, "<34>1 2026-12-13T10:00:00.000Z 127.0.0.1 app1 - - - second");
        for (int i = 0; i < 50 && Descriptions("Dev1").Length < 2; i++)
            Thread.Sleep(100);
        Assert.Equal(": second", Descriptions("Dev1")[1].Substring(23));

        service.Stop();
        // A refused connection shows that Stop closed the moved listener as well.
        Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 25602));
    }

    [Fact]
    public void UdpSyslogFollowsAChangedSettingsFile()
    {
        WriteSettings("<UDP value=\"True\"/><SYSLOGPORT value=\"25604\"/><SNMPPORT value=\"25165\"/>");
        var service = new TestService();
        service.Start();
        Thread.Sleep(500);
        // An empty datagram comes first. The single-entry check below shows it is not logged and
        // does not stop the listener.
        SendUdp(25604, "");
        SendUdp(25604, "<34>1 2026-12-13T10:00:00.000Z 127.0.0.1 app1 - - - first");
        Assert.Equal(": first", Descriptions("Dev1").Single().Substring(23));

        WriteSettings("<UDP value=\"True\"/><SYSLOGPORT value=\"25605\"/><SNMPPORT value=\"25165\"/>");
        service.Elapse();
        Thread.Sleep(500);
        // Once the port has moved, this message on the old port must not appear. The extra
        // half-second wait gives a late entry time to show up before the exact comparison.
        SendUdp(25604, "<34>1 2026-12-13T10:00:00.000Z 127.0.0.1 app1 - - - old port");
        SendUdp(25605, "<34>1 2026-12-13T10:00:00.000Z 127.0.0.1 app1 - - - second");
        for (int i = 0; i < 50 && Descriptions("Dev1").Length < 2; i++)
            Thread.Sleep(100);
        Thread.Sleep(500);
        Assert.Equal(new[] { ": first", ": second" }, Descriptions("Dev1").Select(d => d.Substring(23)));
        service.Stop();
    }

    static void SendUdp(int port, string message)
    {
        using (var udp = new UdpClient())
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            udp.Send(bytes, bytes.Length, "127.0.0.1", port);
        }
    }

    static void SendTcp(int port, string message)
    {
        using (var tcp = new TcpClient("127.0.0.1", port))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            tcp.GetStream().Write(bytes, 0, bytes.Length);
            // Holds the connection open briefly so the message can be read before the client
            // closes.
            Thread.Sleep(300);
        }
    }

    // Mono cannot set a certificate's private key, so the TLS listener stops at that line; reaching
    // it shows that the key file was decrypted and its PEM key parsed.
    [Fact]
    public void TlsKeyFileIsDecryptedAndParsed()
    {
        string cert = Path.Combine(config, "cert.pem"), key = Path.Combine(config, "key.pem");
        // A one-day self-signed certificate with an unencrypted PEM key, because -nodes is given.
        Run("openssl", "req -x509 -newkey rsa:2048 -nodes -subj /CN=relay -days 1 -keyout " + key + " -out " + cert);
        // The service looks for the key encrypted under the same TripleDES key, in key.file beside
        // settings.xml.
        File.WriteAllBytes(Path.Combine(config, "Branorio", "BrabeNex", "key.file"), Encrypt(File.ReadAllBytes(key)));
        WriteSettings("<TLS value=\"True\"/><SYSLOGPORT value=\"25603\"/><SNMPPORT value=\"25164\"/><SYSLOGCERTPATH value=\"" + cert + "\"/>");
        var service = new TestService();
        service.Start();
        Thread.Sleep(500);
        // An open connection for two seconds gives the listener thread time to run up to the step
        // that fails.
        using (new TcpClient("127.0.0.1", 25603))
            Thread.Sleep(2000);
        service.Stop();
        // The service's project has made no call yet, so one is made here to keep Mono's
        // one-at-a-time host free for later tests.
        Desktop.Use((Project)typeof(MyNewService).GetField("project", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service));
        // The project file is <temp>/<random>/Proj/project.xml, so taking the directory twice
        // gives <temp>/<random>, where servicelog.txt is read.
        string log = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(project)), "servicelog.txt"));
        Assert.Contains("Operation is not supported on this platform.|Stacktrace:  at SolmeRio.MyNewService.ListenerThread", log);
    }

    [Fact]
    public void StartWithoutSettingsLogsNoFile()
    {
        string startup = System.Windows.Forms.Application.StartupPath + "\\log.txt";
        string log = Path.GetDirectoryName(Path.GetDirectoryName(startup)) + "/servicelog.txt";
        var service = new TestService();
        service.Start();
        // No WriteSettings ran, so the config folder holds no settings file and the start logs
        // NoFile.
        Assert.Contains("NoFile", File.ReadAllText(log));
        int before = File.ReadAllLines(log).Length;
        // A thousand writes from parallel threads must add exactly a thousand lines, with none
        // lost or merged.
        System.Threading.Tasks.Parallel.For(0, 1000, i => service.WriteToLog("at once"));
        Assert.Equal(before + 1000, File.ReadAllLines(log).Length);
    }
}
