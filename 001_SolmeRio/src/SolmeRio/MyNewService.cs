/*
 * Runs as a Windows service that collects syslog messages over UDP, plain TCP or TLS and SNMP
 * traps, and passes each parsed message to a Project, which records it under the sending device.
 * OnStart calls LoadSettings, which reads an XML settings file from the roaming application-data
 * folder, rebuilds the SNMP engine from a Unity container, loads MIB descriptions, opens the
 * project and starts a listener thread. A one-minute timer pings the project's devices and calls
 * LoadSettings again, which rebuilds only when the file's write time has moved forward. The
 * engine, timer, sockets, thread and project fields are replaced on each rebuild while callbacks
 * on pool threads keep reading them, and failures are written to a log file derived from the
 * project path.
 */
using System;
using System.Configuration.Install;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using System.Security.Authentication;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Timers;
using System.ServiceModel.Description;
using System.Xml.XPath;
using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Messaging;
using Lextm.SharpSnmpLib.Mib;
using Lextm.SharpSnmpLib.Pipeline;
using Lextm.SharpSnmpLib.Security;
using Unity;
using Microsoft.Practices.Unity.Configuration;
using SyslogServer;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.OpenSsl;

namespace SolmeRio
{
    public class MyNewService : ServiceBase
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Replaced with a new container on every rebuild, so anything resolved earlier still
        /// belongs to the previous container.
        /// </summary>
        internal static IUnityContainer Container { get; private set; }
        Lextm.SharpSnmpLib.Pipeline.SnmpEngine engine;
        /// <summary>
        /// Null until LoadSettings assigns it; ParseMsg, WatcherTrapV2Received and OnTimer read
        /// whichever project is current when they run.
        /// </summary>
        Project project = null;
        /// <summary>
        /// WriteToLog derives its folder from this path, so before settings load, log lines go to
        /// servicelog.txt in the parent of the startup folder.
        /// </summary>
        string projectPath = Application.StartupPath + "\\log.txt";
        /// <summary>
        /// Turns numeric OIDs into descriptions for trap text, built from the mib folder beside the
        /// executable.
        /// </summary>
        MIBObjectRegistry mib = null;
        private System.Timers.Timer timer;
        /// <summary>
        /// Kept in fields so LoadSettings and OnStop can stop the sockets that the listener thread
        /// blocks on.
        /// </summary>
        TcpListener server = null;
        UdpClient udpClient = null;
        /// <summary>
        /// Starts at the minimum tick value, so any existing settings file counts as changed on the
        /// first call.
        /// </summary>
        DateTime settingsWriteTime = new DateTime(0);
        private Thread thread = null;
        /// <summary>
        /// Serializes appends to the log file across the listener, timer and callback threads.
        /// </summary>
        private readonly object logLock = new object();

        public MyNewService()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnStart(string[] args)
        {
            // All startup work runs in LoadSettings, which catches every exception, so a failed
            // load is logged and the service keeps running.
            LoadSettings();
        }

        protected override void OnCustomCommand(int command)
        {
            base.OnCustomCommand(command);
        }

        private void InitializeComponent()
        {
            this.ServiceName = "MyNewService";
        }

        /// <summary>
        /// Returns the decrypted value attribute of the first node matching the XPath, or an empty
        /// string when the node or its attribute is missing or empty; a malformed ciphertext makes
        /// Decrypt throw out to the caller.
        /// </summary>
        private string GetTextDecryptValue(string xpath, XmlDocument settings)
        {

            XmlNode node = settings.DocumentElement.SelectSingleNode(xpath);
            if (node != null)
            {
                string tmp = FindAttrValue(node, "value");
                if (tmp != "")
                {
                    return Decrypt(tmp, "ENCRYPTION_KEY_PLACEHOLDER");
                }
            }
            return "";
        }

        /// <summary>
        /// Reverses base64 plus TripleDES in ECB mode with PKCS7 padding and returns UTF-8 text; an
        /// empty input returns an empty string without touching the cipher. Example: 24 decoded
        /// bytes give between 16 and 23 plaintext bytes, since padding removes one to eight bytes.
        /// </summary>
        public static string Decrypt(string input, string key)
        {
            if (input == "")
                return "";
            byte[] inputArray = Convert.FromBase64String(input);
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            UTF8Encoding utf8 = new UTF8Encoding();
            // The 16-byte MD5 digest of the UTF-8 key serves directly as a two-key TripleDES key.
            byte[] keyArray = hashmd5.ComputeHash(utf8.GetBytes(key));
            tripleDES.Key = keyArray;
            tripleDES.Mode = CipherMode.ECB;
            tripleDES.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tripleDES.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(inputArray, 0, inputArray.Length);
            tripleDES.Clear();
            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// A missing node and an empty or missing attribute both return an empty string, so callers
        /// cannot tell them apart.
        /// </summary>
        private string GetTextValue(string xpath, XmlDocument settings)
        {

            XmlNode node = settings.DocumentElement.SelectSingleNode(xpath);
            if (node != null)
            {
                string tmp = FindAttrValue(node, "value");
                return tmp;
            }
            return "";
        }

        /// <summary>
        /// Falls back to defaultVal when the node is missing or its value does not parse; for
        /// example value "abc" on SYSLOGPORT gives 514, while "-5" parses and is returned as -5
        /// with no range check.
        /// </summary>
        private int GetIntValue(string xpath, XmlDocument settings, int defaultVal)
        {

            XmlNode node = settings.DocumentElement.SelectSingleNode(xpath);
            if (node != null)
            {
                string tmp = FindAttrValue(node, "value");
                int val = 0;
                if (Int32.TryParse(tmp, out val))
                    return val;
            }
            return defaultVal;
        }


        /// <summary>
        /// Only the exact, case-sensitive text "True" yields true; "true", "1" or a missing node
        /// all give false.
        /// </summary>
        private bool GetBoolValue(string xpath, XmlDocument settings)
        {

            XmlNode node = settings.DocumentElement.SelectSingleNode(xpath);
            if (node != null)
            {
                string tmp = FindAttrValue(node, "value");
                if (tmp == "True")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the whole service from settings in a fixed order: reload timer, SNMP container
        /// and users, engine, MIB registry, project, then the syslog listener thread.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Branorio\BrabeNex" + @"\settings.xml";
                if (File.Exists(path))
                {
                    FileInfo info = new FileInfo(path);
                    // A write time equal to the recorded one skips all work, which keeps the
                    // timer's minute-by-minute calls cheap.
                    if (info.LastWriteTime > settingsWriteTime)
                    {
                        // Recorded before parsing, so if anything below throws, the same file is
                        // not retried until it is written again.
                        settingsWriteTime = info.LastWriteTime;
                        XmlDocument settings = new XmlDocument();
                        string certPath = "";
                        string keyPath = "";
                        int syslogPort = 514;
                        int snmpPort = 162;
                        bool tls = false;
                        bool udp = false;
                        settings.Load(path);
                        // Also redirects WriteToLog; an empty SERVICEPATH value turns logging off.
                        projectPath = GetTextValue("//OTHER/SERVICEPATH", settings);
                        certPath = GetTextValue("//OTHER/SYSLOGCERTPATH", settings);
                        // The TLS key file location is fixed beside the settings file, not read
                        // from the settings.
                        keyPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Branorio\BrabeNex" + @"\key.file";
                        syslogPort = GetIntValue("//OTHER/SYSLOGPORT", settings, 514);
                        snmpPort = GetIntValue("//OTHER/SNMPPORT", settings, 162);
                        tls = GetBoolValue("//OTHER/TLS", settings);
                        udp = GetBoolValue("//OTHER/UDP", settings);
                        string get = GetTextValue("//OTHER/GETCOMMUNITY", settings);
                        string set = GetTextValue("//OTHER/SETCOMMUNITY", settings);
                        string eid = GetTextValue("//OTHER/ENGINEID", settings);
                        string user = GetTextValue("//OTHER/SNMPUSER", settings);
                        string seclevel = GetTextValue("//OTHER/SECURITYLEVEL", settings);
                        string authType = GetTextValue("//OTHER/AUTHTYPE", settings);
                        // Both passwords are stored encrypted in the settings and decrypted with
                        // the same routine.
                        string authPass = GetTextDecryptValue("//OTHER/AUTHPASS", settings);
                        string encType = GetTextValue("//OTHER/ENCTYPE", settings);
                        string encPass = GetTextDecryptValue("//OTHER/ENCPASS", settings);


                        // Filled and published only after the project file is opened, so callbacks
                        // keep using the previous project until then.
                        Project newProject = new Project();

                        // Stopping the old timer keeps a single timer driving reloads; a reload
                        // started by OnTimer replaces the very timer that fired it.
                        if (timer != null)
                            timer.Stop();
                        timer = new System.Timers.Timer();
                        timer.Interval = 60000;
                        timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer);
                        timer.Start();


                        // A fresh container loads the configuration named snmptrapd from the
                        // application configuration file.
                        Container = new UnityContainer();
                        Container.LoadConfiguration("snmptrapd");

                        // Three fixed user names are registered first, then the configured user
                        // according to the security level.
                        var registry = Container.Resolve<UserRegistry>();
                        registry.Add(new OctetString("neither"), DefaultPrivacyProvider.DefaultPair);

                        registry.Add(new OctetString("authen"),
                            new DefaultPrivacyProvider(new MD5AuthenticationProvider(new OctetString("authentication"))));
                        registry.Add(new OctetString("privacy"),
                            new DESPrivacyProvider(
                                new OctetString("privacyphrase"),
                                new MD5AuthenticationProvider(new OctetString("authentication"))));
                        // A security level, auth type or encryption type other than the listed
                        // texts adds no entry for the configured user.
                        if (seclevel == "noAuthNoPriv")
                        {
                            registry.Add(new OctetString(user), DefaultPrivacyProvider.DefaultPair);
                        }
                        else if (seclevel == "authNoPriv")
                        {
                            if (authType == "MD5")
                            {
                                registry.Add(new OctetString(user), new DefaultPrivacyProvider(new MD5AuthenticationProvider(new OctetString(authPass))));
                            }
                            else if (authType == "SHA1")
                            {
                                registry.Add(new OctetString(user), new DefaultPrivacyProvider(new SHA1AuthenticationProvider(new OctetString(authPass))));
                            }
                        }
                        else if (seclevel == "authPriv")
                        {

                            if (encType == "AES")
                            {
                                if (authType == "MD5")
                                {
                                    registry.Add(new OctetString(user), new AESPrivacyProvider(new OctetString(encPass), new MD5AuthenticationProvider(new OctetString(authPass))));
                                }
                                else if (authType == "SHA1")
                                {
                                    registry.Add(new OctetString(user), new AESPrivacyProvider(new OctetString(encPass), new SHA1AuthenticationProvider(new OctetString(authPass))));
                                }
                            }
                            else if (encType == "DES")
                            {
                                if (authType == "MD5")
                                {
                                    registry.Add(new OctetString(user), new DESPrivacyProvider(new OctetString(encPass), new MD5AuthenticationProvider(new OctetString(authPass))));
                                }
                                else if (authType == "SHA1")
                                {
                                    registry.Add(new OctetString(user), new DESPrivacyProvider(new OctetString(encPass), new SHA1AuthenticationProvider(new OctetString(authPass))));
                                }
                            }
                        }
                        
                        // The previous engine is stopped before the new one binds the same SNMP
                        // port.
                        if (engine != null)
                            engine.Stop();

                        
                        // Version 1 traps and inform requests are only written to the console;
                        // version 2 traps go to the project.
                        var trapV1Handler = Container.Resolve<TrapV1MessageHandler>("TrapV1Handler");
                        trapV1Handler.MessageReceived += WatcherTrapV1Received;
                        var trapV2Handler = Container.Resolve<TrapV2MessageHandler>("TrapV2Handler");
                        trapV2Handler.MessageReceived += WatcherTrapV2Received;
                        var informHandler = Container.Resolve<Lextm.SharpSnmpLib.Pipeline.InformRequestMessageHandler>("InformHandler");
                        informHandler.MessageReceived += WatcherInformRequestReceived;


                        Container.RegisterInstance(typeof(OctetString), "eId", new OctetString(eid, 0));
                        Container.RegisterInstance(typeof(OctetString), "get", new OctetString(get));
                        Container.RegisterInstance(typeof(OctetString), "set", new OctetString(set));

                        engine = Container.Resolve<Lextm.SharpSnmpLib.Pipeline.SnmpEngine>();
                        // Listens on all interfaces at snmpPort, 162 unless the settings give
                        // another number.
                        engine.Listener.AddBinding(new IPEndPoint(IPAddress.Any, snmpPort));
                        engine.Start();


                        // The folder is created when missing so the MIB registry always gets an
                        // existing directory, possibly empty.
                        if (!Directory.Exists(Application.StartupPath + "\\mib"))
                        {
                            Directory.CreateDirectory(Application.StartupPath + "\\mib");
                        }
                        mib = new MIBObjectRegistry(Application.StartupPath + "\\mib");

                        
                        // When the project file is missing, the empty new project still replaces
                        // the old one.
                        if (File.Exists(projectPath))
                        {
                            newProject.OpenProject(projectPath);
                            newProject.PingDevices();
                        }
                        project = newProject;

                        // Stopping the TCP listener and closing the UDP client end a blocked
                        // accept or pending receive before the thread is aborted, and the
                        // ten-second pause lets the old sockets release the syslog port before the
                        // new thread binds it; this also blocks the calling thread for that time.
                        if (thread != null)
                        {
                            if (thread.ThreadState != ThreadState.Stopped || thread.ThreadState != ThreadState.Aborted)
                            {
                                if (server != null)
                                    server.Stop();
                                if (udpClient != null)
                                    udpClient.Close();
                                thread.Abort();
                                System.Threading.Thread.Sleep(10000);
                            }
                        }
                        // The lambda captures this load's local values, so later reloads do not
                        // change what a running thread uses.
                        thread = new Thread(() => ListenerThread(certPath, keyPath, syslogPort, tls, udp));
                        thread.Start();
                        WriteToLog("Finished Loading");
                    }
                }
                else
                    WriteToLog("NoFile in: " + path);
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Byte-array form of Decrypt without base64, used for the key file; an empty array returns
        /// an empty array.
        /// </summary>
        public static byte[] DecryptArr(byte[] input, string key)
        {
            if (input.Length == 0)
                return new byte[0];

            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] keyArray = hashmd5.ComputeHash(utf8.GetBytes(key));
            tripleDES.Key = keyArray;
            tripleDES.Mode = CipherMode.ECB;
            tripleDES.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = tripleDES.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(input, 0, input.Length);
            tripleDES.Clear();
            return resultArray;
        }

        /// <summary>
        /// Sets up syslog reception on syslogPort: the UDP branch arms an asynchronous receive and
        /// returns, and the TCP branch accepts clients in a loop and starts an asynchronous read on
        /// each. A failure while loading the certificate or key lies outside the inner try, so it
        /// reaches the outer catch and ends the accept loop along with the thread.
        /// </summary>
        private void ListenerThread(string certPath, string keyPath, int syslogPort, bool tls, bool udp)
        {
            try
            {
                // Stops a listener left in the field by a previous thread before a new one binds
                // the port.
                if (server != null)
                {
                    server.Stop();
                }
                // In UDP mode the thread ends right after arming the receive; reception continues
                // in ReceiveCallback.
                if (udp)
                {
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, syslogPort);
                    udpClient = new UdpClient(endPoint);
                    // Carries the client and endpoint to ReceiveCallback, which re-arms with the
                    // same state object.
                    UdpState udpState = new UdpState();
                    udpState.e = endPoint;
                    udpState.u = udpClient;
                    udpClient.BeginReceive(new AsyncCallback(ReceiveCallback), udpState);
                }
                else
                {
                    server = new TcpListener(IPAddress.Any, syslogPort);
                    server.Start();
                    // Runs until server.Stop makes AcceptTcpClient throw, which lands in the outer
                    // catch.
                    while (true)
                    {
                        /* only for tcp */
                        TcpClient clientSocket = server.AcceptTcpClient();
                        NetworkStream socketStream = clientSocket.GetStream();
                        if (tls)
                        {

                            // The certificate and key files are read again for every connection,
                            // so replacing them takes effect on the next client without a reload.
                            X509Certificate2 certificate = new X509Certificate2(certPath);
                            BinaryReader reader = new BinaryReader(File.Open(keyPath, FileMode.Open, FileAccess.Read));
                            // The whole key file is read as encrypted bytes, then decrypted to PEM
                            // text for the reader below.
                            byte[] encryptedKey = reader.ReadBytes((int)reader.BaseStream.Length);
                            reader.Close();
                            byte[] keyBytes = DecryptArr(encryptedKey, "ENCRYPTION_KEY_PLACEHOLDER");
                            StreamReader keyReader = new StreamReader(new MemoryStream(keyBytes));

                            PemReader pemReader = new PemReader(keyReader);
                            // The cast requires the PEM object to be an RSA private key with CRT
                            // parameters; any other key kind throws.
                            RSAParameters parameter = DotNetUtilities.ToRSAParameters((Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters)pemReader.ReadObject());

                            CspParameters csp = new CspParameters
                            {
                                KeyContainerName = "MyKeyContainer"
                            };
                            RSACryptoServiceProvider provider = new RSACryptoServiceProvider(csp);
                            provider.ImportParameters(parameter);
                            certificate.PrivateKey = provider;
                            try
                            {
                                var sslStream = new SslStream(socketStream, false);
                                // Server-side TLS 1.2 only, with no client certificate required
                                // and no revocation check.
                                sslStream.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                                StateObject state = new StateObject();
                                state.workStream = sslStream;
                                // Reads continue in SSL_Callback, leaving the loop free to accept
                                // the next client.
                                sslStream.BeginRead(state.buffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback(SSL_Callback), state);
                            }
                            catch (Exception ex)
                            {
                                // A client that fails the handshake ends only its own connection.
                                clientSocket.Close();
                                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
                            }
                        }
                        else
                        {
                            // Plain TCP uses the raw network stream with the same buffer-state
                            // object.
                            StateObject state = new StateObject();
                            state.workStream = socketStream;
                            socketStream.BeginRead(state.buffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback(Read_Callback), state);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Each message opens, appends to and closes servicelog.txt in the parent of the project
        /// file's folder; for example a project path of C:\a\b\p.xml gives C:\a\servicelog.txt.
        /// With an empty projectPath nothing is written.
        /// </summary>
        public void WriteToLog(string message)
        {
            if (projectPath != "")
            {
                string logPath = Path.GetDirectoryName(Path.GetDirectoryName(projectPath)) + @"\servicelog.txt";
                string wr = DateTime.Now.ToString() + ": " + message + "\r\n";
                // Callbacks on several threads log at once; each waits for the file to be free.
                lock (logLock)
                {
                    StreamWriter writer = new StreamWriter(File.Open(logPath, FileMode.Append), Encoding.Default);
                    writer.Write(wr);
                    writer.Close();
                }
            }
        }


        /// <summary>
        /// Each completed read is decoded as UTF-8 and parsed on its own, with no bytes carried
        /// between reads, then the next read is started with the same state.
        /// </summary>
        public void Read_Callback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            try
            {
                NetworkStream handler = (NetworkStream)state.workStream;

                int bytesRead = handler.EndRead(ar);
                if (bytesRead > 0)
                {
                    ParseMsg(Encoding.UTF8.GetString(state.buffer, 0, bytesRead));
                    handler.BeginRead(state.buffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback(Read_Callback), state);
                }
                else
                {

                    if (state.sb.Length > 1)
                    {
                        String content = state.sb.ToString();
                        Console.WriteLine(String.Format("Read {0} byte from socketdata = {1} ", content.Length, content));
                    }
                    // A zero-byte read means the peer closed the connection, so the stream is
                    // closed and no further read is started.
                    handler.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by ParseMsg, closes this connection only and
                // is logged.
                state.workStream.Close();
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }
            return;
        }


        /// <summary>
        /// EndReceive fills e with the sender's address and returns one datagram, which is parsed
        /// before the receive is re-armed; if EndReceive itself throws, as after the client is
        /// closed on reload or stop, the outer catch logs and the loop ends.
        /// </summary>
        public void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                UdpClient u = ((UdpState)ar.AsyncState).u;
                IPEndPoint e = ((UdpState)ar.AsyncState).e;
                byte[] receiveBytes = u.EndReceive(ar, ref e);
                try
                {
                    if (receiveBytes.Length > 0)
                    {
                        ParseMsg(Encoding.UTF8.GetString(receiveBytes));
                    }
                }
                finally
                {
                    // An empty or unparsable datagram must not end the reception.
                    u.BeginReceive(new AsyncCallback(ReceiveCallback), ar.AsyncState);
                }
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }

            return;
        }

        /// <summary>
        /// Mirrors Read_Callback over an SslStream: each decrypted chunk is parsed on its own, zero
        /// bytes closes the stream, and any exception closes it and is logged.
        /// </summary>
        public void SSL_Callback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            try
            {
                SslStream handler = (SslStream)state.workStream;

                int bytesRead = handler.EndRead(ar);
                if (bytesRead > 0)
                {
                    ParseMsg(Encoding.UTF8.GetString(state.buffer, 0, bytesRead));

                    handler.BeginRead(state.buffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback(SSL_Callback), state);
                }
                else
                {
                    if (state.sb.Length > 1)
                    {
                        String content = state.sb.ToString();
                        Console.WriteLine(String.Format("Read {0} byte from socketdata = {1} ", content.Length, content));

                    }
                    handler.Close();
                }
            }
            catch (Exception ex)
            {
                state.workStream.Close();
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }
            return;
        }


        /// <summary>
        /// One packet may yield several syslog entries; each is written to the device named by its
        /// host name, tagged with its app name and prefixed with its time as day-month-year and
        /// hours to milliseconds. Parser exceptions propagate to the calling callback.
        /// </summary>
        private void ParseMsg(string packet)
        {
            SyslogRfc5424MsgParser parser = new SyslogRfc5424MsgParser(packet);
            parser.Parse();

            foreach (SyslogRfc5424MsgParser.SyslogData item in parser.SD)
            {
                string date = item.DataDateTime.MsgTime.ToString("dd-MM-yyyy HH:mm:ss.fff");
                project.WriteToDevice(item.HostName, item.AppName, date + ": " + item.SyslogMessage, "Syslog");
            }
        }

        /// <summary>
        /// Returns an empty string when the node has no attributes or lacks the named one, and
        /// swallows any exception the same way.
        /// </summary>
        private string FindAttrValue(XmlNode node, string attrname)
        {
            string findValue = "";
            try
            {
                if (node.Attributes != null)
                {
                    XmlAttribute attr = (XmlAttribute)node.Attributes.GetNamedItem(attrname);
                    if (attr != null)
                        findValue = attr.Value;
                }
            }
            catch (Exception) { }

            return findValue;
        }

        /// <summary>
        /// Both calls share one try, so an exception while pinging skips that minute's settings
        /// check.
        /// </summary>
        public void OnTimer(object sender, System.Timers.ElapsedEventArgs args)
        {
            try
            {
                project.PingDevices();
                LoadSettings();
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Inform requests are only printed to the console and not stored.
        /// </summary>
        void WatcherInformRequestReceived(object sender, InformRequestMessageReceivedEventArgs e)
        {
            try
            {
                Console.WriteLine(e.InformRequestMessage);
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds one text from the enterprise OID's description followed by " | description :
        /// value" for each variable; for example two variables give "E | D1 : V1 | D2 : V2". The
        /// device key is the sender's IP address and the source is the enterprise OID.
        /// </summary>
        void WatcherTrapV2Received(object sender, TrapV2MessageReceivedEventArgs e)
        {

            try
            {
                IPEndPoint senderEndPoint = e.Sender;

                string ip = senderEndPoint.Address.ToString();
                string enterprise = mib.GetDescription(e.TrapV2Message.Enterprise.ToNumerical());
                string description = "";
                foreach (var v in e.TrapV2Message.Scope.Pdu.Variables)
                {
                    description = mib.GetDescription(v.Id.ToNumerical());
                    enterprise = enterprise + " | " + description + " : " + v.Data.ToString();
                }
                project.WriteToDevice(ip, e.TrapV2Message.Enterprise.ToString(), enterprise, "Trap");
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Version 1 traps are only printed to the console and not stored.
        /// </summary>
        void WatcherTrapV1Received(object sender, TrapV1MessageReceivedEventArgs e)
        {
            try
            {
                Console.WriteLine(e.TrapV1Message);
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message + "|Stacktrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stops the SNMP engine, then stops the TCP listener and aborts the listener thread when
        /// one exists.
        /// </summary>
        protected override void OnStop()
        {
            if (engine != null)
                engine.Stop();
            if (thread != null)
            {
                if (thread.ThreadState != ThreadState.Stopped || thread.ThreadState != ThreadState.Aborted)
                {
                    if (server != null)
                        server.Stop();
                    thread.Abort();
                }
            }
        }
    }
}
