/*
 * Turns raw syslog text into SyslogData records, saves or loads them as XML, and writes a single
 * record as text. Parse splits the constructor's input at each '<digits>' marker with
 * PrepareMessages. It then reads each piece with GetPri, GetVersion, GetTimeStamp and
 * GetNextString, which all consume their part from the front of one ref string, so their order is
 * fixed. Records go to the front of SD, which WriteToXmlFile saves and ReadFromXmlFile rebuilds in
 * the same order. SyslogData keeps -1 and '-' as unset values and derives facility and severity
 * from the priority.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Globalization;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace SyslogServer
{   
    /// <summary>
    /// Each instance parses the one input given to its constructor; Parse adds records to SD and
    /// sets Parsed, and WriteToXmlFile saves what SD holds.
    /// </summary>
    public class SyslogRfc5424MsgParser
    {
        /// <summary>
        /// Contains SyslogRfc5424 message
        /// </summary>
        protected string Message;

        /// <summary>
        /// Defines status of message parsing
        /// </summary>
        protected bool Parsed;

        public string Header;

        /// <summary>
        /// Contains parsed SyslogRfc5424 message
        /// </summary>
        public ArrayList SD = new ArrayList();       
                
        /// <summary>
        /// Pairs a time with a validity flag; both constructors leave the flag false unless told
        /// otherwise, and SetDateTime sets it, so GetDataTimeString and ToString show the time only
        /// when the flag is set.
        /// </summary>
        public class SyslogDateTime
        {
            bool Valid;
            DateTime Time;
                        
            public DateTime MsgTime
            {
                set { Time = value; }
                get { return Time; }
            }

            public SyslogDateTime()
            {
                MsgTime = DateTime.Now;
                Valid = false;
            }

            public SyslogDateTime(DateTime dt, bool valid = false)
            {
                MsgTime = dt;
                Valid = valid;                
            }

            public bool IsValid
            {
                set { Valid = value; }
                get { return Valid; }
            }
        }

        /// <summary>
        /// Holds one event. Unset numbers stay -1 and unset strings '-'; setters return false when
        /// they reject a value or receive null, and the ID, SD and message getters turn a stored
        /// null back into '-'.
        /// </summary>
        public class SyslogData
        {
            public const int MAX_MSG_LEN = 2048;
            public const int MIN_MSG_LEN = 480;
            public const char START_LEADING = '<';
            public const char END_LEADING = '>';
            public const char NIL_VALUE = '-';

            /// <summary>
            /// GetDataTimeString writes with EXT_DATETIME_FORMAT and ReadFromXmlFile parses with
            /// it, so changing it stops files already saved from being read back. FFF drops
            /// trailing zeros, so a fraction of .500 prints as .5.
            /// </summary>
            public const string EXT_DATETIME_FORMAT = "dd-MM-yyyy HH:mm:ss.FFF";
            public const string DATETIME_FORMAT = "dd-MM-yyyy HH:mm:ss";
            public const string EXT_TIME_FORMAT = "HH:mm:ss.FFF";
            public const string TIME_FORMAT = "HH:mm:ss";
            public const string DATE_FORMAT = "dd-MM-yyyy";

            public SyslogExtMessage ExtMessage = null;

            public int FacilityVal { get { return this.Facility; } }
            public int SeverityVal { get { return this.Severity; } }

            /// <summary>
            /// Maps facility codes 0 through 23 to names; each SyslogData builds its own copy, and
            /// any other code finds no entry.
            /// </summary>
            public Dictionary<int, string> FacilityDict = new Dictionary<int, string>
            {
                { 0, "kernel messages" },
                { 1, "user-level messages" },
                { 2, "mail system" },
                { 3, "system daemons" },
                { 4, "security/authorization messages" },
                { 5, "messages generated internally by syslogd" },
                { 6, "line printer subsystem" },
                { 7, "network news subsystem" },
                { 8, "UUCP subsystem" },
                { 9, "clock daemon" },
                { 10, "security/authorization messages" },
                { 11, "FTP daemon" },
                { 12, "NTP subsystem" },
                { 13, "log audit" },
                { 14, "log alert" },
                { 15, "clock daemon (note 2)" },
                { 16, "local use 0  (local0)" },
                { 17, "local use 1  (local1)" },
                { 18, "local use 2  (local2)" },
                { 19, "local use 3  (local3)" },
                { 20, "local use 4  (local4)" },
                { 21, "local use 5  (local5)" },
                { 22, "local use 6  (local6)" },
                { 23, "local use 7  (local7)" },
            };

            public Dictionary<int, string> SeverityDict = new Dictionary<int, string>
            {
                { 0, "Emergency: system is unusable" },
                { 1, "Alert: action must be taken immediately" },
                { 2, "Critical: critical conditions" },
                { 3, "Error: error conditions" },
                { 4, "Warning: warning condition" },
                { 5, "Notice: normal but significant condition" },
                { 6, "Informational: informational messages" },
                { 7, "Debug: debug-level messages" },
            };
            

            /// <summary>
            /// Priority, Facility and Severity stay -1 until SetPriority accepts a value; the last
            /// two are set only there, derived from the priority.
            /// </summary>
            public int Priority = -1;

            private int Facility = -1;
            private int Severity = -1;

            public int Version = -1;
            /// <summary>
            /// Starts at the creation time marked invalid, which GetDataTimeString reports as '
            /// invalid time' and which lets SetSysMsg take the time from the embedded message.
            /// </summary>
            public SyslogDateTime DataDateTime = new SyslogDateTime(DateTime.Now, false);
            public string HostName = NIL_VALUE.ToString();
            public string AppName = NIL_VALUE.ToString();
            public string ProcId = NIL_VALUE.ToString();
            public string MsgId = NIL_VALUE.ToString();
            public string StructuredData = NIL_VALUE.ToString();
            public string SyslogMessage = NIL_VALUE.ToString();


            public int GetPriority()
            {
                return this.Priority;
            }

            /// <summary>
            /// TryGetValue sets fac to null when the code is not in the table, as for -1 before
            /// SetPriority or for any facility above 23, so null comes back, not an empty string.
            /// </summary>
            public string GetFacilityString()
            {
                string fac = "";
                this.FacilityDict.TryGetValue(Facility, out fac);
                return fac;
            }

            /// <summary>
            /// Same lookup for severity; an unset severity of -1 gives null.
            /// </summary>
            public string GetSeverityString()
            {
                string severity = "";
                this.SeverityDict.TryGetValue(Severity, out severity);
                return severity;
            }

            /// <summary>
            /// Gives an empty string for an unset version of -1.
            /// </summary>
            public string GetVersionString()
            {
                string ver = this.Version >= 0 ? this.Version.ToString() : "";
                return ver;
            }

            /// <summary>
            /// The fallback text keeps its leading space and cannot be parsed back by
            /// ReadFromXmlFile.
            /// </summary>
            public string GetDataTimeString()
            {
                string dataTime = this.DataDateTime.IsValid ? this.DataDateTime.MsgTime.ToString(EXT_DATETIME_FORMAT) : " invalid time";
                return dataTime;
            }

            public string GetHostNameString()
            {
                return this.HostName;
            }

            public string GetAppNameString()
            {
                return this.AppName;
            }

            /// <summary>
            /// The ProcId, MsgId, SD and message getters map a stored null to '-', while
            /// GetHostNameString and GetAppNameString return null as stored.
            /// </summary>
            public string GetProcId()
            {
                if (this.ProcId == null)
                    return NIL_VALUE.ToString();
                return this.ProcId;
            }

            public string GetMsgId()
            {
                if (this.MsgId == null)
                    return NIL_VALUE.ToString();
                return this.MsgId;
            }

            public string GetSD()
            {
                if (this.StructuredData == null)
                    return NIL_VALUE.ToString();
                return this.StructuredData;
            }

            public string GetMessage()
            {
                if (this.SyslogMessage == null)
                    return NIL_VALUE.ToString();
                return this.SyslogMessage;
            }

            /// <summary>
            /// Without an embedded message, returns a new SyslogExtMessage built from an empty
            /// string, so callers get an object rather than null.
            /// </summary>
            public SyslogExtMessage GetExtMessage()
            {
                if (this.ExtMessage == null)
                    return new SyslogExtMessage("", true);
                return this.ExtMessage;
            }


            /// <summary>
            /// Splits the priority into severity, its remainder modulo 8, and facility, the rest
            /// divided by 8: 165 gives severity 5 and facility 20. A negative value, such as the -1
            /// GetPri returns on failure, is rejected and leaves all three unchanged. There is no
            /// upper bound, so facilities above 23 are stored and get no name.
            /// </summary>
            public bool SetPriority(int pri)
            {
                if (pri >= 0)
                {
                    this.Priority = pri;
                    this.Severity = pri % 8;
                    this.Facility = (pri - this.Severity) / 8;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// A negative version, such as the -1 GetVersion returns on failure, is rejected and
            /// the field keeps its value.
            /// </summary>
            public bool SetVersion(int ver)
            {
                if (ver >= 0)
                {
                    this.Version = ver;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Marks any given time valid, so a later SetSysMsg keeps this time instead of the
            /// embedded message's.
            /// </summary>
            public bool SetDateTime(DateTime dt)
            {
                this.DataDateTime = new SyslogDateTime(dt, false);
                this.DataDateTime.IsValid = true;
                return true;
            }

            /// <summary>
            /// Stores the value even when null, replacing the '-' default, and reports whether it
            /// is non-null; the string setters below behave the same way.
            /// </summary>
            public bool SetHostName(string host)
            {
                this.HostName = host;
                return this.HostName != null;
            }

            public bool SetAppName(string name)
            {
                this.AppName = name;
                return this.AppName != null;
            }

            public bool SetProcId(string name)
            {
                this.ProcId = name;
                return this.ProcId != null;
            }

            public bool SetMsgId(string name)
            {
                this.MsgId = name;
                return this.MsgId != null;
            }

            public bool SetSD(string sd)
            {
                this.StructuredData = sd;
                return this.StructuredData != null;
            }

            /// <summary>
            /// When no valid timestamp was parsed earlier, the time and the text are taken from the
            /// embedded message instead. That means SetDateTime must run before this call for the
            /// parsed time to win. Any exception from SyslogExtMessage leaves SyslogMessage as the
            /// raw text and returns false.
            /// </summary>
            public bool SetSysMsg(string sd, bool fromOriginalMsg = false)
            {
                this.SyslogMessage = sd;
                try
                {
                    this.ExtMessage = new SyslogExtMessage(sd, !fromOriginalMsg);
                    if (this.DataDateTime.IsValid == false)
                    {
                        this.DataDateTime = this.ExtMessage.MessageTimestamp;
                        this.SyslogMessage = this.ExtMessage.MessageData;
                    }
                        
                }
                catch
                {
                    return false;
                }
                return this.SyslogMessage != null;
            }

            /// <summary>
            /// Returns null when no priority has been set; otherwise builds one Event element.
            /// VERSION is written from the raw field, so an unset version appears as -1, which
            /// ReadFromXmlFile's SetVersion then rejects, keeping -1.
            /// </summary>
            public XElement ToXElement()
            {
                if (this.Priority != -1 && this.Severity != -1)
                {
                    XElement xel = new XElement("Event",
                        new XElement("PRIORITY",
                            new XElement("PRIORITYVAL", this.Priority.ToString()),
                            new XElement("SEVERITY",
                                new XElement("SEVERITYNAME", this.GetSeverityString()),
                                new XElement("SEVERITYVALUE", this.Severity.ToString())),
                            new XElement("FACILITY",
                                new XElement("FACILITYNAME", this.GetFacilityString()),
                                new XElement("FACILITYVALUE", this.Facility.ToString()))),
                        new XElement("VERSION", this.Version.ToString()),
                        new XElement("TIMESTAMP", this.GetDataTimeString()),
                        new XElement("HOSTNAME", this.GetHostNameString()),
                        new XElement("APPNAME", this.GetAppNameString()),
                        new XElement("PROCID", this.GetProcId()),
                        new XElement("MSGID", this.GetMsgId()),
                        new XElement("SD", this.GetSD()),
                        new XElement("MESSAGE", this.GetMessage()));
                    return xel;
                }
                return null;
            }

            /// <summary>
            /// The header carries the time of formatting from DateTime.Now, not the event's
            /// timestamp, and the TIMESTAMP section appears only for a valid time.
            /// </summary>
            public override string ToString()
            {
                string dt = "";
                DateTime ts = DateTime.Now;
                dt = ts.ToString() + " Syslog Event Data \n"; 

                dt += "\tPRIORITY:\n"; 
                dt += "\t\tSEVERITY: " + this.Severity.ToString() + "\t ('" + this.GetSeverityString() + "')\n" +
                    "\t\tFACILITY: " + this.Facility.ToString() + "\t ('" + this.GetFacilityString() + "')\n"; 
                dt += "\tVERSION: \n\t\t" + this.GetVersionString() + "\n";
                if (DataDateTime.IsValid == true)
                    dt += "\tTIMESTAMP: \n\t\t" + this.GetDataTimeString() + "\n";

                dt += "\tHOSTNAME: \n\t\t" + this.GetHostNameString() + "\n";
                dt += "\tAPPNAME: \n\t\t" + this.GetAppNameString() + "\n";
                dt += "\tPROCID: \n\t\t" + this.GetProcId() + "\n";
                dt += "\tMSGID: \n\t\t" + this.GetMsgId() + "\n";
                dt += "\tSD: \n\t\t" + this.GetSD() + "\n";
                dt += "\tMESSAGE: \n\t\t" + this.GetMessage() + "\n";

                return dt;
            }
        }

        /// <summary>
        /// Initializes a new instance of the SyslogRfc5424MsgParser class.
        /// </summary>
        /// <param name="msg">Full SyslogRfc5424 message</param>
        public SyslogRfc5424MsgParser(string msg)
        {
            // Only stores the text; nothing is split or parsed until Parse is called.
            Message = msg;
        }

        /// <summary>
        /// Splits msg before each '&lt;digits&gt;' marker and puts each marker back. Regex.Split
        /// drops the markers, so for each non-empty piece the text in front of its first occurrence
        /// in the remaining msg is prepended, and that much is then cut from msg. '&lt;13&gt;1
        /// A&lt;14&gt;1 B' splits into '', '1 A' and '1 B', and comes back as '', '&lt;13&gt;1 A'
        /// and '&lt;14&gt;1 B'. Text before the first marker stays a piece without a marker.
        /// </summary>
        public string[] PrepareMessages(string msg)
        {
            string pattern = "<[0-9]{1,}>";
            string[] s = Regex.Split(msg, pattern);

            for (int i=0; i<s.Length; i++)
            {
                if (s[i].Length > 0)
                {
                    int index = msg.IndexOf(s[i]);
                    string data = msg.Remove(index);
                    s[i] = data + s[i];
                    msg = msg.Remove(0, s[i].Length);
                }
            }
            return s;
        }      

        /// <summary>
        /// Parses every piece into a SyslogData. Each helper consumes its part from the front of
        /// msg, so their order here must match the field order: priority, version, timestamp, host,
        /// app, process ID, message ID, structured data, then the rest as message text.
        /// </summary>
        public virtual bool Parse()
        {
            string[] messages = PrepareMessages(Message);

            // Parsed starts true on each call and turns false once any piece lacks a usable
            // timestamp; the remaining pieces are still parsed.
            Parsed = true;
            string msg;
            foreach (string message in messages)
            {
                if (message.Length > 0)
                {
                    // after parsing beginning of syslog message the rest part will be stored in msg
                    DateTime dt = DateTime.Now;
                    SyslogData sd = new SyslogData();

                    msg = message;

                    // A missing or unreadable priority gives -1, which SetPriority rejects; the
                    // record is still kept, but its ToXElement returns null.
                    sd.SetPriority(GetPri(ref msg));

                    sd.SetVersion(GetVersion(ref msg));

                    // A missing or nil timestamp drops the whole message, and Parse then returns
                    // false even when other messages of the buffer were parsed.
                    if (GetTimeStamp(ref msg, ref dt) == true)
                        sd.SetDateTime(dt);
                    else
                    {
                        Parsed = false;
                        continue;
                    }

                    // Each of these fields takes the next space-separated word after trimming; a
                    // nil field is kept as the text '-'.
                    sd.SetHostName(GetNextString(ref msg, true));

                    sd.SetAppName(GetNextString(ref msg, true));

                    sd.SetProcId(GetNextString(ref msg, true));

                    sd.SetMsgId(GetNextString(ref msg, true));

                    sd.SetSD(GetNextString(ref msg, true));

                    // The trimmed rest becomes the message text; SetDateTime has already marked
                    // the time valid, so SetSysMsg keeps this text and the parsed time.
                    sd.SetSysMsg(GetNextString(ref msg, false));

                    // Each record goes to the front, so SD lists pieces in reverse order of
                    // arrival: for '<13>...<14>...' the '<14>' record comes first.
                    SD.Insert(0, sd);
                }
            }

            return Parsed;
        }

        /// <summary>
        /// Reads all syslog events stored in XML file and returns reference to ArrayList.
        /// </summary>
        /// <param name="uri">File path</param>
        public static ArrayList ReadFromXmlFile(string uri)
        {
            // Loads every Event under the root. A missing PRIORITY, PRIORITYVAL or VERSION
            // element, or text short.Parse cannot read, throws and stops the whole read.
            XDocument doc = XDocument.Load(uri);

            ArrayList ar = new ArrayList();

            foreach (var el in doc.Root.Elements("Event"))
            {
                SyslogData sd = new SyslogData();
                sd.SetPriority(short.Parse((string)el.Element("PRIORITY").Element("PRIORITYVAL")));
                sd.SetVersion(short.Parse((string)el.Element("VERSION")));
                sd.SetHostName((string)el.Element("HOSTNAME"));
                sd.SetAppName((string)el.Element("APPNAME"));
                // SetSysMsg runs before SetDateTime, so while the time is still invalid it takes
                // the text and time from the embedded message unless SyslogExtMessage throws; a
                // parsable TIMESTAMP below then replaces the time, but the text stays as taken.
                sd.SetSysMsg((string)el.Element("MESSAGE"));
                sd.SetMsgId((string)el.Element("MSGID"));
                sd.SetProcId((string)el.Element("PROCID"));
                sd.SetSD((string)el.Element("SD"));
                try
                {
                    CultureInfo info = CultureInfo.CreateSpecificCulture("en-US");
                    // ParseExact reads back what GetDataTimeString wrote; the ' invalid time' text
                    // throws here, the catch ignores it, and the event keeps an invalid time.
                    DateTime dt = DateTime.ParseExact((string)el.Element("TIMESTAMP"),
                                                                        SyslogData.EXT_DATETIME_FORMAT,
                                                                         info);
                    sd.SetDateTime(dt);
                }
                catch
                { }
                finally
                {
                    // finally adds the event whether or not its time parsed. Inserting at the
                    // front reverses the file's order, and since the file holds SD's order
                    // reversed, reading gives back SD's original order.
                    ar.Insert(0, sd);
                }
            }
            return ar;
        }

        /// <summary>
        /// Write all parsed events to specified XML file
        /// </summary>
        /// <param name="uri">File path for creation</param>
        /// <returns>Status of execution</returns>
        public bool WriteToXmlFile(string uri)
        {
            // Reloads and resaves the file once per event, adding each event at the top. With a
            // file missing or empty, a new "Events" root is started; a file that holds anything
            // else it cannot read is left as it is and the error is thrown.
            foreach (var sdata in SD)
            {
                if (sdata is SyslogData)
                {
                    SyslogData osd = (SyslogData)sdata;
                    XDocument doc = null;
                    try
                    {
                        doc = XDocument.Load(uri, LoadOptions.SetBaseUri);
                    }
                    catch
                    {
                        if (File.Exists(uri) && new FileInfo(uri).Length > 0)
                            throw;
                        doc = new XDocument();
                        doc.Add(new XElement("Events"));
                    }

                    if (doc == null)
                        throw new System.NullReferenceException("WriteToXmlFile: Cannot create XDocument");

                    // AddFirst puts each event at the top, so SD [m3, m2, m1] leaves m1, m2, m3 at
                    // the top of the file, above older events.
                    doc.Root.AddFirst(osd.ToXElement());
                    doc.Save(uri, SaveOptions.OmitDuplicateNamespaces);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true after writing. A null sd throws ArgumentNullException; an I/O failure is
        /// thrown as it is.
        /// </summary>
        static public bool WriteToTextFile(string uri, SyslogData sd, FileMode fm = FileMode.Append)
        {
            if (sd != null)
            {
                // Only FileMode.Append appends; every other mode passes false to StreamWriter,
                // which overwrites the file.
                using (StreamWriter outfile = new StreamWriter(uri, fm == FileMode.Append))
                {
                    outfile.WriteLine(sd.ToString() + System.Environment.NewLine);
                }
                return true;
            }
            throw new System.ArgumentNullException("WriteToTextFile: Syslog data (sd) cannot be null reference");
        }


        /// <summary>
        /// Parse part of SyslogRfc5424 message as complex priority
        /// </summary>
        /// <param name="msg">SyslogRfc5424 message that is prepared for parsing</param>
        /// <returns>Value of priority</returns>
        protected int GetPri(ref string msg)
        {
            // For '<34>1 x', the text after '<' is '34>1 x', endPri is 2, '34' parses to 34, and
            // msg becomes '1 x'. No leading '<', no digits before '>', text short.Parse cannot
            // read, or a value above 32767 each give -1 and leave msg unchanged.
            int pri = -1;
            int endPri = 0;  // Defines position of '>' that is ending of PRI value
            string tmpStr = msg;  // Any updates doesn't change original string

            try
            {
                if (tmpStr.StartsWith(SyslogData.START_LEADING.ToString()))
                {
                    tmpStr = tmpStr.Remove(0, 1);
                    endPri = tmpStr.IndexOf(SyslogData.END_LEADING);
                    if (endPri > 0)
                    {
                        tmpStr = tmpStr.Substring(0, endPri);
                        pri = short.Parse(tmpStr);
                    }
                }
            }
            catch
            {
                pri = -1;
            }
            finally
            {
                if( pri >= 0 )
                    msg = msg.Substring(endPri+2);  //  Remove '<' + read part of message + '>'
            }
            return pri;
        }

        /// <summary>
        /// Parse part of SyslogRfc5424 message as VERSION value
        /// </summary>
        /// <param name="msg">SyslogRfc5424 message that is prepared for parsing</param>
        /// <returns>Value of version</returns>
        protected virtual int GetVersion(ref string msg)
        {
            // Reads only the first character, so a version of '12' gives 1 and leaves '2' in msg;
            // a non-digit or an empty msg gives -1 and consumes nothing.
            int ver = -1;
            string tmpStr = "";

            try
            {
                tmpStr = msg.Substring(0, 1);
                ver = short.Parse(tmpStr);
            }
            catch
            {
                ver = -1;
            }
            finally
            {
                if( ver >= 0 )
                    msg = msg.Remove(0, 1);
            }
            return ver;
        }

        /// <summary>
        /// Trims msg. With splitted true it returns the text up to the first space and removes it
        /// from msg; with false it returns the whole trimmed rest and leaves msg empty. For ' a b
        /// ', true gives 'a' and leaves msg as ' b'.
        /// </summary>
        protected string GetNextString(ref string msg, bool splitted=true)
        {
            // First remove unexpected blanks, if they are on the border of message
            msg = msg.Trim();

            string[] s = null;
            if (splitted == true)
                s = msg.Split(' ');
            else
            {
                s = new string[1];
                s[0] = msg;
            }

            // Split returns at least one element, so this branch is always taken, and an empty msg
            // yields an empty string rather than null.
            if (s.Length > 0)
            {
                msg = msg.Remove(0, s[0].Length);
                return s[0];
            }

            return null;
        }

        /// <summary>
        /// Returns the trimmed msg from its first '&lt;' onward, or all of it when there is no
        /// '&lt;'; msg itself is trimmed, but nothing is consumed from it.
        /// </summary>
        protected string GetMessageString(ref string msg, bool splitted = true)
        {
            msg = msg.Trim();
            int pos = msg.IndexOf('<');
            if (pos >= 0)
                return msg.Remove(0, pos);
            return msg;
        }

        /// <summary>
        /// Expects msg to start with one space, then a word followed by another space. For ' T
        /// host', the word 'T ' is read and msg becomes ' host', whose leading space GetNextString
        /// trims. DateTime.Parse uses the current culture.
        /// </summary>
        protected virtual bool GetTimeStamp(ref string msg, ref DateTime dt)
        {
            dt = DateTime.Now;
            string tmp = msg;

            // If remaining message part begins from a blank -- skip it checking time stamp
            if (tmp.StartsWith(" "))
            {
                tmp = tmp.Remove(0, 1);

                // Get first word
                int term = tmp.IndexOf(' ');
                // With no space after the word, as when the timestamp ends the message, false is
                // returned and msg is left as it was.
                if (term >= 0)
                {
                    tmp = tmp.Substring(0, term + 1);
                    // A nil '-' timestamp is consumed and reported as not found, so Parse drops
                    // that message.
                    if (tmp[0].Equals(SyslogData.NIL_VALUE))
                    {
                        msg = msg.Remove(0, term+1);
                        return false;
                    }

                    try
                    {
                        // An unparsable time is still consumed and reported as found, leaving dt
                        // at the current time.
                        dt = DateTime.Parse(tmp);
                    }
                    catch
                    { }
                    finally
                    {
                        msg = msg.Remove(0, term+1); // Remove time stamp part with following space  
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
