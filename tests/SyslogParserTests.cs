/*
 * Tests SyslogRfc5424MsgParser on several tasks: parsing a buffer that holds two RFC 5424 messages
 * back to back, dropping a message whose timestamp is nil, round-tripping parsed events through an
 * XML file, taking the time from message text, and appending events to a text file. Each test
 * builds its own parser, and the file tests write to random names in the temp folder.
 */
using System;
using System.IO;
using SyslogServer;
using Xunit;

public class SyslogParserTests
{
    /// <summary>
    /// The two messages are joined with no separator, and Parse must still yield two events. Each
    /// priority splits as facility*8+severity: 34 is 4*8+2 and 165 is 20*8+5.
    /// </summary>
    const string Two = "<34>1 2026-12-13T10:00:00.250Z relay1 app1 12 ID47 - first message" +
                       "<165>1 2026-12-13T10:00:01.000Z relay2 app2 - - - second message";

    [Fact]
    public void ParseSplitsABufferNewestFirst()
    {
        var parser = new SyslogRfc5424MsgParser(Two);
        Assert.True(parser.Parse());
        Assert.Equal(2, parser.SD.Count);
        // SD lists events newest first, so index 0 holds the second message in the buffer.
        var newest = (SyslogRfc5424MsgParser.SyslogData)parser.SD[0];
        var oldest = (SyslogRfc5424MsgParser.SyslogData)parser.SD[1];
        Assert.Equal(165, newest.GetPriority());
        Assert.Equal(20, newest.FacilityVal);
        Assert.Equal(5, newest.SeverityVal);
        Assert.Equal("relay2", newest.GetHostNameString());
        Assert.Equal("app2", newest.GetAppNameString());
        Assert.Equal("second message", newest.GetMessage());
        Assert.Equal(4, oldest.FacilityVal);
        Assert.Equal(2, oldest.SeverityVal);
        Assert.Equal("12", oldest.GetProcId());
        Assert.Equal("ID47", oldest.GetMsgId());
        Assert.Equal("first message", oldest.GetMessage());
        // The ".250" fraction must survive as 250 ms, and MsgTime is converted to UTC before it is
        // compared with the "Z" time.
        Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0, 250), oldest.DataDateTime.MsgTime.ToUniversalTime());
    }

    [Fact]
    public void ParseDropsAMessageWithANilTimestamp()
    {
        // "-" is the nil timestamp, so Parse returns false and adds no event.
        var parser = new SyslogRfc5424MsgParser("<34>1 - relay1 app1 - - - no time");
        Assert.False(parser.Parse());
        Assert.Empty(parser.SD);
    }

    [Fact]
    public void EventsWrittenToXmlReadBack()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var parser = new SyslogRfc5424MsgParser(Two);
        parser.Parse();
        Assert.True(parser.WriteToXmlFile(file));
        var read = SyslogRfc5424MsgParser.ReadFromXmlFile(file);
        Assert.Equal(2, read.Count);
        for (int i = 0; i < 2; i++)
        {
            var written = (SyslogRfc5424MsgParser.SyslogData)parser.SD[i];
            var back = (SyslogRfc5424MsgParser.SyslogData)read[i];
            Assert.Equal(written.ToXElement().ToString(), back.ToXElement().ToString());
        }
        // With truncated XML left in the file, WriteToXmlFile throws XmlException, and the file
        // keeps its broken text.
        File.WriteAllText(file, "<Events><Event>");
        Assert.Throws<System.Xml.XmlException>(() => parser.WriteToXmlFile(file));
        Assert.Equal("<Events><Event>", File.ReadAllText(file));
    }

    [Fact]
    public void MessageTextGivesTheTimeWhenTheHeaderHasNone()
    {
        var sd = new SyslogRfc5424MsgParser.SyslogData();
        // The message has no header time, so ".5" gives 500 ms and the leading time is removed
        // from the message.
        Assert.True(sd.SetSysMsg("13-12-2026 10:20:30.5 breaker open"));
        Assert.True(sd.DataDateTime.IsValid);
        Assert.Equal(new DateTime(2026, 12, 13, 10, 20, 30, 500), sd.DataDateTime.MsgTime);
        Assert.Equal("breaker open", sd.GetMessage());
        // Once a time is set, a leading time in the text is neither taken nor stripped.
        sd.SetDateTime(new DateTime(2020, 1, 1));
        sd.SetSysMsg("13-12-2026 10:20:30 kept as it is");
        Assert.Equal("13-12-2026 10:20:30 kept as it is", sd.GetMessage());
    }

    [Fact]
    public void WriteToTextFileAppendsAndRefusesNull()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var parser = new SyslogRfc5424MsgParser(Two);
        parser.Parse();
        var sd = (SyslogRfc5424MsgParser.SyslogData)parser.SD[0];
        Assert.True(SyslogRfc5424MsgParser.WriteToTextFile(file, sd));
        Assert.True(SyslogRfc5424MsgParser.WriteToTextFile(file, sd));
        string text = File.ReadAllText(file);
        // Two appends leave "second message" twice, so Split gives 3 pieces and 3 - 1 = 2.
        Assert.Equal(2, text.Split(new[] { "second message" }, StringSplitOptions.None).Length - 1);
        // Passing null data throws rather than returning false.
        Assert.Throws<ArgumentNullException>(() => SyslogRfc5424MsgParser.WriteToTextFile(file, null));
    }
}
