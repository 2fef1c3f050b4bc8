using System;
using System.Globalization;

namespace SyslogServer
{
    /// <summary>
    /// The free text of a syslog message, which may begin with its own date and time in one of the
    /// SyslogData formats. That time stands in for the header's when the header has none.
    /// </summary>
    public class SyslogExtMessage
    {
        private static readonly string[] DateTimeFormats =
        {
            SyslogRfc5424MsgParser.SyslogData.EXT_DATETIME_FORMAT,
            SyslogRfc5424MsgParser.SyslogData.DATETIME_FORMAT
        };

        private static readonly string[] SingleFormats =
        {
            SyslogRfc5424MsgParser.SyslogData.EXT_TIME_FORMAT,
            SyslogRfc5424MsgParser.SyslogData.TIME_FORMAT,
            SyslogRfc5424MsgParser.SyslogData.DATE_FORMAT
        };

        public SyslogRfc5424MsgParser.SyslogDateTime MessageTimestamp;
        public string MessageData;

        /// <summary>
        /// With readTimestamp, a leading "date time", time or date is taken off the text into
        /// MessageTimestamp; otherwise, or when none is there, the time is now and marked invalid.
        /// </summary>
        public SyslogExtMessage(string msg, bool readTimestamp)
        {
            MessageTimestamp = new SyslogRfc5424MsgParser.SyslogDateTime();
            MessageData = msg;
            if (!readTimestamp || msg == null)
                return;

            string[] words = msg.Trim().Split(new char[] { ' ' }, 3);
            DateTime dt;
            if (words.Length >= 2 && DateTime.TryParseExact(words[0] + " " + words[1], DateTimeFormats,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                MessageTimestamp = new SyslogRfc5424MsgParser.SyslogDateTime(dt, true);
                MessageData = words.Length > 2 ? words[2] : "";
            }
            else if (DateTime.TryParseExact(words[0], SingleFormats, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                MessageTimestamp = new SyslogRfc5424MsgParser.SyslogDateTime(dt, true);
                MessageData = msg.Trim().Substring(words[0].Length).TrimStart();
            }
        }
    }
}
