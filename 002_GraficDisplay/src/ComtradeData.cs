/*
 * Reads a COMTRADE recording into memory: a CFG configuration text, then its DAT sample file in
 * ASCII or binary form. It can also write the samples back out in either form. Load must run
 * first. It walks the CFG lines through a phase counter, fills the channel arrays, sampling rates
 * and time multiplier, picks the DAT reader from the format line, and copies each entry's values
 * into the channels' own lists. Timestamps are held already multiplied by the multiplier, and the
 * save methods divide it back out. Missing analog samples are held as int.MaxValue. GetInfDiary
 * reads an INF text and needs the digital channels that Load created.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GraficDisplay
{
	public class ComtradeData
	{
		/// <summary>
		/// Prefixes and section headers looked for in INF lines by GetInfDiary; matching uses
		/// StartsWith on untrimmed lines, so leading spaces or different case prevent a match.
		/// </summary>
		const string LVQ_INF_EVENTS_ATTR = "Evt#";
		const string ELKO_INF_EVENTS = "[BRANORIO Events_List]";
		const string ELKO_INF_EVENTS_ATTR = "Event#";
		const string ELKO_INF_BINARY = "[BRANORIO Binary_Desicription]";
		const string ELKO_INF_BINARY_ATTR = "Chn#";

		private string stationName;
		private int id;
		private int revYear;
		private int allChannelsNum;
		private int analogChannelsNum;
		private int digitalChannelsNum;
		private AnalogChannelData[] analogChannels;
		private DigitalChannelData[] digitalChannels;
		private double lineFrequency;
		private int samplingRatesNumber;
		private SamplingRateData[] samplingRates;
		private DateTime firstData;
		private DateTime triggerPoint;
		private bool binaryFile;
		/// <summary>
		/// CFG time multiplier, rescaled by Load to the chosen unit, e.g. 1000 becomes 1 with unit
		/// ms.
		/// </summary>
		private double timeMultiplier;
		/// <summary>
		/// One entry per DAT row or record, in file order; replaced on each DAT load and read by
		/// the value getters and both save methods.
		/// </summary>
		private List<ComtradeDatEntry> datValues;
		/// <summary>
		/// Unit of the stored timestamps: µs by default, ms when the CFG multiplier was 1000 or
		/// more, s when it was 1000000 or more.
		/// </summary>
		private string timeUnit;
		
		public string StationName
		{
			get
			{
				return stationName;
			}
			set
			{
				stationName = value;
			}
		}

		public int IdNumber
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public int RevYear
		{
			get
			{
				return revYear;
			}
			set
			{
				revYear = value;
			}
		}

		public int AllChannelsNumber
		{
			get
			{
				return allChannelsNum;
			}
			set
			{
				allChannelsNum = value;
			}
		}

		public int AnalogChannelsNumber
		{
			get
			{
				return analogChannelsNum;
			}
			set
			{
				analogChannelsNum = value;
			}
		}

		public int DigitalChannelsNumber
		{
			get
			{
				return digitalChannelsNum;
			}
			set
			{
				digitalChannelsNum = value;
			}
		}

		public AnalogChannelData[] AnalogChannels
		{
			get
			{
				return analogChannels;
			}
			set
			{
				analogChannels = value;
			}
		}

		public DigitalChannelData[] DigitalChannels
		{
			get
			{
				return digitalChannels;
			}
			set
			{
				digitalChannels = value;
			}
		}

		public double LineFrequency
		{
			get
			{
				return lineFrequency;
			}
			set
			{
				lineFrequency = value;
			}
		}

		public int SamplingRateNumber
		{
			get
			{
				return samplingRatesNumber;
			}
			set
			{
				samplingRatesNumber = value;
			}
		}

		public SamplingRateData[] SamplingRates
		{
			get
			{
				return samplingRates;
			}
			set
			{
				samplingRates = value;
			}
		}

		public DateTime FirstDataTime
		{
			get
			{
				return firstData;
			}
			set
			{
				firstData = value;
			}
		}

		public DateTime TriggerPointTime
		{
			get
			{
				return triggerPoint;
			}
			set
			{
				triggerPoint = value;
			}
		}

		public bool BinaryDataFile
		{
			get
			{
				return binaryFile;
			}
			set
			{
				binaryFile = value;
			}
		}

		public double TimeMultiplier
		{
			get
			{
				return timeMultiplier;
			}
			set
			{
				timeMultiplier = value;
			}
		}

		public List<ComtradeDatEntry> DatValues
		{
			get
			{
				return datValues;
			}
			set
			{
				datValues = value;
			}
		}

		public string TimeUnit
		{
			get
			{
				return timeUnit;
			}
			set
			{
				timeUnit = value;
			}
		}

		/// <summary>
		/// The first two non-empty header lines become the program text and the third, minus its
		/// first ten characters, the source; a third line of ten characters or fewer gives none.
		/// </summary>
		public void GetHdrProgramAndSource(string hdr, out String program, out String source)
		{
			program = "";
			source = "";

			// A missing header file leaves both outputs empty instead of throwing.
			if (!File.Exists(hdr)) return;

			StreamReader sr = new StreamReader(File.OpenRead(hdr));
			string input = sr.ReadToEnd();
			sr.Close();

			string[] lines = input.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < lines.Length; i++)
			{
				if (i == 0) program += lines[i] + "\r\n";
				if (i == 1) program += lines[i];
				if (i == 2) source += lines[i].Substring(Math.Min(10, lines[i].Length));
			}
		}

		/// <summary>
		/// Returns the INF event texts, whitespace-collapsed and each ended by CRLF. As a side
		/// effect, it copies channel descriptions into the FullName of matching digital channels.
		/// </summary>
		public String GetInfDiary(string inf)
		{
			string retString = "";
			if (File.Exists(inf))
			{
				// Read with Encoding.Default; the other readers here use the StreamReader default.
				StreamReader sr = new StreamReader(File.OpenRead(inf), Encoding.Default);
				string input = sr.ReadToEnd();
				sr.Close();
				string[] lines = input.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				int listId = -1;

			// Only the first events header counts. From it to the end of the file, every line
			// starting with either event prefix is taken, including lines in later sections.
			for (int a = 0; a < lines.Length; a++)
				{
				if (lines[a].StartsWith(ELKO_INF_EVENTS))	{ listId = a; break; }
				}

				if (listId != -1)
				{
					for (int a = listId; a < lines.Length; a++)
					{
					if (lines[a].StartsWith(ELKO_INF_EVENTS_ATTR) || lines[a].StartsWith(LVQ_INF_EVENTS_ATTR))
						{
						// Takes the text after the first '='. With no '=', IndexOf gives -1, so
						// index is 0 and the whole line is used. A line ending in '=' is skipped.
						int index = lines[a].IndexOf("=") + 1;
						if (index != -1 && index < lines[a].Length)
						{
							retString += CropString(lines[a].Substring(index)) + "\r\n";
						}
					}
				}
			}

				listId = -1;

				for (int a = 0; a < lines.Length; a++)
				{
				if (lines[a].StartsWith(ELKO_INF_BINARY)) { listId = a; break; }
				}

				// binId counts every Chn# line after the header, whether used or not, so the n-th
				// such line is paired with digitalChannels[n].
				int binId = 0;
				if (listId != -1)
				{
					for (int a = listId; a < lines.Length; a++)
					{
					if (lines[a].StartsWith(ELKO_INF_BINARY_ATTR))
						{
						int index = lines[a].IndexOf("=") + 1;
						if (index != -1 && index < lines[a].Length)
						{
							// Number is the text between '=' and the next comma, and content is
							// the trimmed rest. For example, 'Chn#3=5,Breaker open' gives '5' and
							// 'Breaker open'. Lines without a comma after '=', or ending in it,
							// are skipped.
							int index_end = lines[a].IndexOf(",", index) + 1;
							if (index_end > 0 && index_end < lines[a].Length)
							{
								string number = lines[a].Substring(index, index_end - index - 1);
								string content = lines[a].Substring(index_end).Trim();
								// Exact string comparison with the CFG channel id, whitespace
								// included; a mismatch leaves FullName untouched.
								if (binId < digitalChannels.Length && digitalChannels[binId].ChannelId == number)
								{
									digitalChannels[binId].FullName = content;
								}
							}
						}
						binId++;
					}
				}
			}
		}
			return retString;
		}

		/// <summary>
		/// Collapses runs of spaces, tabs, vertical tabs and form feeds into one space, and turns
		/// CRLF into LF; a single leading or trailing space remains.
		/// </summary>
		public string CropString(string str)
		{
			str = Regex.Replace(str, @"[ \t\v\f]+", " ");
			str = str.Replace("\r\n", "\n");
			return str;
		}

		/// <summary>
		/// Parses the CFG and then the DAT. Getters, CalcValues and the save methods read the
		/// arrays and entries set here. Throws FormatException on bad channel or rate counts, an
		/// unknown data format or badly formed dates; file errors and indexing errors on short
		/// lines pass through.
		/// </summary>
		public void Load(string cfg, string dat)
		{
			StreamReader sr = new StreamReader(File.OpenRead(cfg));
			string input = sr.ReadToEnd();
			sr.Close();

			// Blank lines are dropped, so the phase counter advances only on lines with content.
			String[] lines = input.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

			String[] items;

			// phase names the CFG record the current line holds: 0 station, 1 counts, 2 analog, 3
			// digital, 4 frequency, 5 rate count, 6 rates, 7 first time, 8 trigger, 9 format, 10
			// multiplier. Lines after phase 10 match no branch.
			int phase = 0;
			int cnt = 0;
			// Defaults in effect when the CFG has no multiplier line.
			timeMultiplier = 1.0;
			timeUnit = "µs";
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				items = line.Split(new string[] { "," }, StringSplitOptions.None);
				if(phase == 0) // station name
				{
					StationName = items[0];
					// Without a second field the id keeps its earlier value. A missing revision
					// year becomes 0, which later selects the pre-1999 date format.
					if (items.Length > 1) id = ParseInt(items[1]);
					if (items.Length > 2) revYear = ParseInt(items[2]);
					else revYear = 0;
					phase++;
				}
				else if(phase == 1) // number of channels
				{
					allChannelsNum = ParseInt(items[0]);
					// The analog and digital counts carry a one-character suffix that is cut off,
					// e.g. '12A' gives 12 and '8D' gives 8. The total in items[0] is stored but
					// not compared with them.
					analogChannelsNum = ParseInt(items[1].Substring(0, items[1].Length - 1));
					digitalChannelsNum = ParseInt(items[2].Substring(0, items[2].Length - 1));

					// The sum is taken as long so it cannot overflow. Each channel needs its own
					// line, so a count above the line count cannot describe this file.
					if (analogChannelsNum < 0 || digitalChannelsNum < 0 ||
						(long)analogChannelsNum + digitalChannelsNum > lines.Length)
						throw new FormatException("Wrong number of channels in CFG file");

					phase++;
					cnt = 0;

					// allocate channels
					analogChannels = new AnalogChannelData[analogChannelsNum];
					DigitalChannels = new DigitalChannelData[digitalChannelsNum];

					// No analog lines to read, so the phase moves straight on to the digital
					// channels.
					if (analogChannelsNum == 0) phase++;
				}
				else if(phase == 2) // analog channels
				{
					analogChannels[cnt] = new AnalogChannelData();
					analogChannels[cnt].ChannelIndex = ParseInt(items[0]);
					analogChannels[cnt].ChannelId = items[1];
					analogChannels[cnt].PhaseId = items[2];
					analogChannels[cnt].CircuitComponent = items[3];
					analogChannels[cnt].Units = items[4];
					analogChannels[cnt].A = ParseDouble(items[5]);
					analogChannels[cnt].B = ParseDouble(items[6]);
					analogChannels[cnt].Skew = ParseDouble(items[7]);
					analogChannels[cnt].Min = ParseInt(items[8]);
					analogChannels[cnt].Max = ParseInt(items[9]);

					// Ratio fields and the P/S flag are read only from lines with at least 13
					// fields; shorter lines get a 1:1 ratio on the primary side.
					if (items.Length > 12)
					{
						analogChannels[cnt].Primary = ParseDouble(items[10]);
						analogChannels[cnt].Secondary = ParseDouble(items[11]);
						// Any flag starting with 'P' means primary; anything else means secondary.
						if (items[12][0] == 'P')
							analogChannels[cnt].PS = Winding.Primary;
						else
							analogChannels[cnt].PS = Winding.Secondary;
					}
					else
					{
						analogChannels[cnt].Primary = 1;
						analogChannels[cnt].Secondary = 1;
						analogChannels[cnt].PS = Winding.Primary;
					}

					cnt++;

					if (cnt >= analogChannels.Length) // last analog channel
					{
						cnt = 0;
						phase++;

						if (digitalChannels.Length == 0) phase++;
					}

				}
				else if(phase == 3) // digital channels
				{
					if (digitalChannels.Length > 0)
					{
						digitalChannels[cnt] = new DigitalChannelData();
						digitalChannels[cnt].ChannelIndex = ParseInt(items[0]);
						digitalChannels[cnt].ChannelId = items[1];

						// Lines with five or more fields give index, id, phase, component and
						// normal state. Shorter lines are read as index, id and normal state.
						if (items.Length > 4)
						{
							digitalChannels[cnt].PhaseId = items[2];
							digitalChannels[cnt].CircuitComponent = items[3];
							digitalChannels[cnt].Value = ParseInt(items[4]);
						}
						else
						{
							digitalChannels[cnt].PhaseId = "";
							digitalChannels[cnt].CircuitComponent = "";
							digitalChannels[cnt].Value = ParseInt(items[2]);
						}
					}
					cnt++;

					if (cnt >= digitalChannels.Length)
					{
						cnt = 0;
						phase++;
					}
				}
				else if(phase == 4) // line frequency
				{
					LineFrequency = ParseDouble(items[0]);
					phase++;
				}
				else if(phase == 5) // number of sample rates
				{
					SamplingRateNumber = ParseInt(items[0]);
					if (SamplingRateNumber < 0 || SamplingRateNumber > lines.Length)
						throw new FormatException("Wrong number of sample rates in CFG file");
					// A rate count of zero still allocates one slot, so phase 6 reads exactly one
					// rate line.
					if (SamplingRateNumber == 0)
					{
						SamplingRates = new SamplingRateData[1];
					}
					else
					{
						samplingRates = new SamplingRateData[SamplingRateNumber];
					}
					phase++;
					cnt = 0;
				}
				else if (phase == 6) // sampling rates
				{
					SamplingRates[cnt] = new SamplingRateData();
					SamplingRates[cnt].SampleRate = ParseDouble(items[0]);
					SamplingRates[cnt].EndSample = ParseInt(items[1]);
					cnt++;
					if (cnt >= SamplingRates.Length)
					{
						cnt = 0;
						phase++;
					}
				}
				else if (phase == 7) // first data
				{
					// Revision 1999 and later use day/month/four-digit year; older or absent
					// revisions use month/day/two-digit year. ParseExact needs exactly six
					// fraction digits.
					string dateTemplate = "dd/MM/yyyy HH:mm:ss.ffffff";
					if (revYear < 1999) dateTemplate = "MM/dd/yy HH:mm:ss.ffffff";
					FirstDataTime = DateTime.ParseExact(items[0] + " " + items[1], dateTemplate, CultureInfo.InvariantCulture);
					phase++;
				}
				else if (phase == 8) // trigger point
				{
					string dateTemplate = "dd/MM/yyyy HH:mm:ss.ffffff";
					if (revYear < 1999) dateTemplate = "MM/dd/yy HH:mm:ss.ffffff";
					TriggerPointTime = DateTime.ParseExact(items[0] + " " + items[1], dateTemplate, CultureInfo.InvariantCulture);
					phase++;
				}
				else if (phase == 9) // binary file format
				{
					// Compared case-insensitively; any other word throws.
					if (items[0].ToUpper() == "BINARY")
					{
						BinaryDataFile = true;
					}
					else if (items[0].ToUpper() == "ASCII")
					{
						BinaryDataFile = false;
					}
					else throw new FormatException("Wrong data type for DAT file");

					phase++;
				}
				else if (phase == 10) // time multiplier
				{
					// Only the line after the format is the multiplier; the time code lines of
					// later revisions follow it and are not read. The unit is taken from it once.
					timeMultiplier = ParseDouble(items[0]);
					phase++;

					// For example, 1000000 becomes 1 in s and 2000 becomes 2 in ms. Below 1000 the
					// unit stays µs and the value is unchanged.
					if (TimeMultiplier >= 1000000) // seconds
					{
						timeUnit = "s";
						TimeMultiplier /= 1000000;
					}
					else if (TimeMultiplier >= 1000) // milliseconds
					{
						timeUnit = "ms";
						TimeMultiplier /= 1000;
					}
				}

			}

			// The format line decides which reader builds datValues, and LoadDat needs those
			// entries.
			if (BinaryDataFile)
			{
				LoadBinaryDat(dat);
			}
			else
			{
				LoadASCIIDat(dat);
			}

			// Transposes the row-wise entries into each channel's own value list; the entries are
			// created with the same channel counts as the arrays.
			LoadDat();
		}

		/// <summary>
		/// index is a combined position: analog channels first, then digital channels at index
		/// minus the analog count. With 4 analog channels, index 5 is digital channel 1.
		/// </summary>
		public string GetChannelId(int index)
		{
			if (index < AnalogChannelsNumber)
				return AnalogChannels[index].ChannelId;
			else
				return DigitalChannels[index - AnalogChannelsNumber].ChannelId;
		}

		/// <summary>
		/// Looks up by the CFG channel number (ChannelIndex), not by array position; returns null
		/// when none matches.
		/// </summary>
		public AnalogChannelData GetAnalogChannel(int index)
		{
			for(int a = 0; a < AnalogChannels.Length; a++)
			{
				if (analogChannels[a].ChannelIndex == index)
					return analogChannels[a];
			}
			return null;
		}

		public int GetChannelIndex(int index)
		{
			if (index < AnalogChannelsNumber)
				return AnalogChannels[index].ChannelIndex;
			else
				return DigitalChannels[index - AnalogChannelsNumber].ChannelIndex;
		}

		/// <summary>
		/// Digital positions have no unit and give an empty string.
		/// </summary>
		public string GetChannelUnit(int index)
		{
			if (index < AnalogChannelsNumber)
				return AnalogChannels[index].UnitPrefix + AnalogChannels[index].Units;
			else
				return "";
		}

		/// <summary>
		/// Fills src's samples for the channel at combined position index. x is the stored
		/// timestamp. y is raw × A + B for analog, NaN for a missing sample, and 0 or 1 for
		/// digital. With A=0.01 and B=0, raw 1500 gives 15. src.Length must not exceed the entry
		/// count.
		/// </summary>
		public void CalcValues(DataSource src, int index)
		{
			for(int a = 0; a < src.Length; a++)
			{
				src.Samples[a].x = datValues[a].Timestamp;
				if(index < DatValues[a].AnalogValues.Length)
				{
					if (DatValues[a].AnalogValues[index] == int.MaxValue)
					{
						src.Samples[a].y = float.NaN;
					}
					else
						src.Samples[a].y = (float)(AnalogChannels[index].A * DatValues[a].AnalogValues[index] + AnalogChannels[index].B);
				}
				else
				{
					// The digital position is index minus that entry's analog count; with 3 analog
					// channels, index 4 reads digital value 1.
					if (DatValues[a].DigitalValues[index - DatValues[a].AnalogValues.Length])
						src.Samples[a].y = 1;
					else
						src.Samples[a].y = 0;
				}
			}
		}

		/// <summary>
		/// Same conversion as CalcValues, one value per entry, without timestamps.
		/// </summary>
		public float[] GetFloatValues(int index)
		{
			float[] result = new float[DatValues.Count];
			for (int a = 0; a < result.Length; a++)
			{
				if (index < DatValues[a].AnalogValues.Length)
				{
					if (DatValues[a].AnalogValues[index] == int.MaxValue)
					{
						result[a] = float.NaN;
					}
					else
						result[a] = (float)(AnalogChannels[index].A * DatValues[a].AnalogValues[index] + AnalogChannels[index].B);
				}
				else
				{
					if (DatValues[a].DigitalValues[index - DatValues[a].AnalogValues.Length])
						result[a] = 1;
					else
						result[a] = 0;
				}
			}
			return result;
		}

		public string[] GetTimeValues()
		{
			string[] result = new string[DatValues.Count];
			for (int a = 0; a < result.Length; a++)
			{
				// Unit and divider depend only on TimeUnit, so they are the same for every entry;
				// s steps up to min with a divider of 60.
				string unit = TimeUnit;
				int divider = 1;
				if (TimeUnit == "µs")
				{
					unit = "ms";
					divider = 1000;
				}
				if (TimeUnit == "ms")
				{
					unit = "s";
					divider = 1000;
				}
				if (TimeUnit == "s")
				{
					unit = "min";
					divider = 60;
				}
				// Timestamps are already scaled by the multiplier. Labels are truncated to whole
				// numbers one unit larger, e.g. 2500 µs reads "2 ms".
				result[a] = ((int)(DatValues[a].Timestamp / divider)).ToString() + " " + unit;
			}
			return result;
		}

		/// <summary>
		/// Writes one CRLF-ended line per entry: index, time, analog values, then 0/1 digital
		/// states. Time is the stored timestamp divided back by the multiplier and cast to UInt32,
		/// which drops any fraction. File.Create replaces an existing file.
		/// </summary>
		public void SaveASCIIDat(string dat)
		{
			StreamWriter sw = new StreamWriter(File.Create(dat));
			foreach (ComtradeDatEntry entry in datValues)
			{
				sw.Write(entry.Index);
				sw.Write("," + (UInt32)(entry.Timestamp / TimeMultiplier));
				for (int a = 0; a < entry.AnalogValues.Length; a++)
				{
					if (entry.AnalogValues[a] == int.MaxValue)
					{
						// Missing samples are written as 99999, the ASCII reader's marker; other
						// values are written whole, as ASCII data allows.
						sw.Write(",99999");
					}
					else
					{
						sw.Write("," + entry.AnalogValues[a]);
					}
				}
				for (int a = 0; a < entry.DigitalValues.Length; a++)
				{
					if (entry.DigitalValues[a])
						sw.Write(",1");
					else
						sw.Write(",0");
				}
				sw.Write("\r\n");
			}
			sw.Close();
		}

		/// <summary>
		/// Rows with fewer fields than index, time and all channels together are skipped without
		/// error.
		/// </summary>
		private void LoadASCIIDat(string dat)
		{
			datValues = new List<ComtradeDatEntry>();
			StreamReader sr = new StreamReader(File.OpenRead(dat));
			string input = sr.ReadToEnd();
			sr.Close();

			String[] lines = input.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			String[] items;

			int rates = -1;
			long last_time = 0;
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				items = line.Split(new string[] { "," }, StringSplitOptions.None);
				if (items.Length >= AnalogChannelsNumber + DigitalChannelsNumber + 2)
				{
					ComtradeDatEntry entry = new ComtradeDatEntry(AnalogChannelsNumber, DigitalChannelsNumber);
					entry.Index = ParseInt(items[0]);
					entry.Timestamp = (long)(ParseInt(items[1]) * TimeMultiplier);
					// A zero time on any line but the first is taken as absent and rebuilt from
					// the sampling rates.
					if (entry.Timestamp == 0 && i > 0)
					{
						// rates is -1 before the first rebuild, then the current rate row, then -2
						// after the last row's EndSample, which stops rebuilding so the time stays
						// 0. With rates (1000 Hz to sample 100, 500 Hz to sample 200), sample 101
						// switches to 500 Hz. The step added to last_time is 1/rate × 1000000,
						// e.g. 2000 at 500 Hz. Only one row is advanced per line.
						if ((rates == -1) && (samplingRates.Length > 0)) rates = 0;
						if ((rates >= 0) && (rates < samplingRates.Length) && (entry.Index > samplingRates[rates].EndSample))
						{
							// switching to the other sample rate
							if (rates + 1 < samplingRates.Length) rates++;
							else rates = -2;
						}

						// We have some data where timestamp is not in dat file.
						if ((rates >= 0) && (rates < samplingRates.Length))
							entry.Timestamp = last_time + (long)((1d / samplingRates[rates].SampleRate) * 1000000);
					}

					// Set for every row, rebuilt or not, so the next rebuilt step continues from
					// this row's time.
					last_time = entry.Timestamp;

					for (int j = 0; j < entry.AnalogValues.Length; j++)
					{
						entry.AnalogValues[j] = ParseInt(items[j + 2]);
						// 99999 is the ASCII missing-sample marker. It is held as int.MaxValue,
						// which the getters turn into NaN and SaveASCIIDat writes back as 99999.
						if (entry.AnalogValues[j] == 99999)
						{
							entry.AnalogValues[j] = int.MaxValue;
						}
					}
					for (int j = 0; j < entry.DigitalValues.Length; j++)
					{
						int val = ParseInt(items[j + 2 + entry.AnalogValues.Length]);
						// Only 0 and 1 set a state; any other value, including -1 from a failed
						// parse, leaves the entry's value unchanged.
						if (val == 0) entry.DigitalValues[j] = false;
						else if (val == 1) entry.DigitalValues[j] = true;
					}

					datValues.Add(entry);
				}
			}
		}

		private void LoadDat()
		{
			for (int i = 0; i < datValues.Count; i++)
			{
				for (int j = 0; j < analogChannels.Length; j++)
				{
					analogChannels[j].DatValues.Add(datValues[i].AnalogValues[j]);
				}
				for (int j = 0; j < digitalChannels.Length; j++)
				{
					digitalChannels[j].DatValues.Add(datValues[i].DigitalValues[j]);
				}
			}
		}

		/// <summary>
		/// Each record is a UInt32 index, a UInt32 time divided by the multiplier, an Int16 per
		/// analog value (-32768 when missing), then digital states packed 16 per two bytes. The
		/// Int16 cast keeps only the low 16 bits.
		/// </summary>
		public void SaveBinaryDat(string dat)
		{
			BinaryWriter bw = new BinaryWriter(File.Create(dat));
			try
			{
				foreach (ComtradeDatEntry entry in datValues)
				{
					bw.Write((UInt32)entry.Index);
					bw.Write((UInt32)(entry.Timestamp / TimeMultiplier));

					for (int i = 0; i < entry.AnalogValues.Length; i++)
					{
						if (entry.AnalogValues[i] == int.MaxValue)
						{
							bw.Write((Int16)(-32768));
						}
						else
						{
							bw.Write((Int16)entry.AnalogValues[i]);
						}
					}

					// Each new bit enters at bit 7 and moves down as later bits arrive, so after
					// eight bits the first channel of the byte sits in bit 0.
					byte firstByte = 0;
					byte secondByte = 0;
					int bitsIndex = 0;
					for (int i = 0; i < entry.DigitalValues.Length; i++)
					{
						if (bitsIndex < 8)
						{
							if (entry.DigitalValues[i])
								firstByte = (byte)((firstByte >> 1) | 0x80);
							else
								firstByte = (byte)(firstByte >> 1);
						}
						else
						{
							if (entry.DigitalValues[i])
								secondByte = (byte)((secondByte >> 1) | 0x80);
							else
								secondByte = (byte)(secondByte >> 1);
						}

						bitsIndex++;

						if (bitsIndex == 16)
						{
							bitsIndex = 0;
							// save bytes
							bw.Write(firstByte);
							bw.Write(secondByte);
							firstByte = 0;
							secondByte = 0;
						}
					}

					// A partial word is shifted down by the unfilled places so its first channel
					// still lands in bit 0. With 3 channels, the bits sit at 5..7, and shifting by
					// 5 moves them to 0..2. A full first byte is kept and only the second byte is
					// shifted.
					if (bitsIndex > 0)
					{
						if (bitsIndex < 8)
							firstByte = (byte)(firstByte >> (8 - bitsIndex));
						else
							secondByte = (byte)(secondByte >> (16 - bitsIndex));
						bw.Write(firstByte);
						bw.Write(secondByte);
					}


				}
			}
			finally
			{
				// Closes the writer even when writing throws.
				bw.Close();
			}
		}

		/// <summary>
		/// Reads records until the stream ends, in the same layout SaveBinaryDat writes: Int32
		/// index, Int32 time, Int16 per analog value, and two bytes per 16 digital channels.
		/// </summary>
		private void LoadBinaryDat(string dat)
		{
			datValues = new List<ComtradeDatEntry>();
			BinaryReader br = new BinaryReader(File.OpenRead(dat));
			int rates = -1;
			long last_time = 0;
			while (br.BaseStream.Position < br.BaseStream.Length)
			{
				// An exception within a record, such as EndOfStreamException on a short last
				// record, drops that entry, and the loop goes on from the current stream position.
				try
				{
					ComtradeDatEntry entry = new ComtradeDatEntry(AnalogChannelsNumber, DigitalChannelsNumber);
					entry.Index = br.ReadInt32();
					entry.Timestamp = (long)(br.ReadInt32() * TimeMultiplier);
					// Here an index above 1, rather than the row position, decides when a zero
					// time is rebuilt; rate stepping is the same as in the ASCII reader.
					if (entry.Timestamp == 0 && entry.Index > 1)
					{
						if ((rates == -1) && (samplingRates.Length > 0)) rates = 0;
						if ((rates >= 0) && (rates < samplingRates.Length) && (entry.Index > samplingRates[rates].EndSample))
						{
							// switching to the other sample rate
							if (rates + 1 < samplingRates.Length) rates++;
							else rates = -2;
						}

						// We have some data where timestamp is not in dat file.
						if ((rates >= 0) && (rates < samplingRates.Length))
							entry.Timestamp = last_time + (long)((1d / samplingRates[rates].SampleRate) * 1000000);
					}

					last_time = entry.Timestamp;

					for (int i = 0; i < entry.AnalogValues.Length; i++)
					{
						entry.AnalogValues[i] = br.ReadInt16();
						// -32768 is the binary missing-sample marker and is held as int.MaxValue,
						// as in the ASCII reader.
						if (entry.AnalogValues[i] == -32768)
						{
							entry.AnalogValues[i] = int.MaxValue;
						}
					}
					// The word count rounds up, so 20 channels need 2 words or 4 bytes; bits past
					// the channel count are read and dropped.
					int length = DigitalChannelsNumber / 16;
					if (DigitalChannelsNumber % 16 > 0) length++;
					int index = 0;
					for (int i = 0; i < length; i++)
					{
						byte firstByte = br.ReadByte();
						byte secondByte = br.ReadByte();
						for (int j = 0; j < 8; j++)
						{
							// Bit j of the first byte is channel base+j, and bit j of the second
							// byte is channel base+8+j, matching the packing in SaveBinaryDat.
							if (((firstByte >> j) & 1) != 0)
							{
								if (index < entry.DigitalValues.Length)
									entry.DigitalValues[index] = true;
							}
							else
							{
								if (index < entry.DigitalValues.Length)
									entry.DigitalValues[index] = false;
							}
							index++;
						}
						for (int j = 0; j < 8; j++)
						{
							if (((secondByte >> j) & 1) != 0)
							{
								if (index < entry.DigitalValues.Length)
									entry.DigitalValues[index] = true;
							}
							else
							{
								if (index < entry.DigitalValues.Length)
									entry.DigitalValues[index] = false;
							}
							index++;
						}
					}
					datValues.Add(entry);
				}
				catch (Exception)
				{ }

			}
			br.Close();
		}

		/// <summary>
		/// Returns -1 instead of throwing when the text is not an integer; surrounding whitespace
		/// is accepted.
		/// </summary>
		private int ParseInt(string input)
		{
			int result;
			if (Int32.TryParse(input, out result)) return result;
			return -1;
		}

		/// <summary>
		/// Parses with the invariant culture, so '.' is always the decimal point; returns NaN on
		/// failure.
		/// </summary>
		private double ParseDouble(string input)
		{
			double result;
			if (double.TryParse(input, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out result)) return result;
			return Double.NaN;
		}
	}
}
