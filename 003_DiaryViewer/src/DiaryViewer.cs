/*
 * A Windows Forms viewer that reads one or more comma-separated diary logs, splits each row into a
 * date, a code field and a text field, and shows the rows in a rich text box, filtered by view
 * type and an optional wildcard search. LoadDiary appends parsed rows to the shared dates, codes
 * and texts lists, so callers clear them first. ShowDiary then rebuilds the box from those lists,
 * colours hits green and restart rows red, and records hit offsets in foundlist for
 * nextButton_Click. The Shown handler, the sort box and the open menu reload every file in
 * filepath and redraw.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Resources;
using GraficDisplay;

namespace DiaryViewer
{
	public class DiaryViewer : Form
	{
        private System.ComponentModel.IContainer components;   // required designer variable
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label currentLabel;
		private System.Windows.Forms.Label foundLabel;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.CheckBox sortCheckBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton userButton;
		private System.Windows.Forms.RadioButton systemButton;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton paintButton;
		private System.Windows.Forms.RadioButton printButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button searchButton;
		private System.Windows.Forms.TextBox searchBox;
		private System.Windows.Forms.RichTextBox diaryBox;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.ComboBox typeBox;
		private System.Windows.Forms.ToolStripMenuItem plikToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem otwórzToolStripMenuItem;
		private System.Windows.Forms.Button unsearchButton;
		private System.Windows.Forms.ToolStripMenuItem zapiszToolStripMenuItem;
		private CustomMenuStrip menuStrip1;

        /// <summary>
        /// Files read on every reload, in order; the path constructor adds one and the open menu
        /// replaces the whole list.
        /// </summary>
        List<String> filepath = new List<String>();

		/// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Applies text and layout from resources for the current UI culture, which is why the
		/// constructors set the culture before calling it.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(DiaryViewer));
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.currentLabel = new System.Windows.Forms.Label();
			this.foundLabel = new System.Windows.Forms.Label();
			this.nextButton = new System.Windows.Forms.Button();
			this.sortCheckBox = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.userButton = new System.Windows.Forms.RadioButton();
			this.systemButton = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.paintButton = new System.Windows.Forms.RadioButton();
			this.printButton = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.searchButton = new System.Windows.Forms.Button();
			this.searchBox = new System.Windows.Forms.TextBox();
			this.diaryBox = new System.Windows.Forms.RichTextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.typeBox = new System.Windows.Forms.ComboBox();
			this.menuStrip1 = new CustomMenuStrip();
			this.plikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.otwórzToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zapiszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.unsearchButton = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// currentLabel
			// 
			resources.ApplyResources(this.currentLabel, "currentLabel");
			this.currentLabel.Name = "currentLabel";
			// 
			// foundLabel
			// 
			resources.ApplyResources(this.foundLabel, "foundLabel");
			this.foundLabel.Name = "foundLabel";
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.Name = "nextButton";
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// sortCheckBox
			// 
			resources.ApplyResources(this.sortCheckBox, "sortCheckBox");
			this.sortCheckBox.Name = "sortCheckBox";
			this.sortCheckBox.UseVisualStyleBackColor = true;
			this.sortCheckBox.Click += new System.EventHandler(this.sortCheckBox_CheckedChanged);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.userButton);
			this.panel2.Controls.Add(this.systemButton);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// userButton
			// 
			resources.ApplyResources(this.userButton, "userButton");
			this.userButton.Checked = true;
			this.userButton.Name = "userButton";
			this.userButton.TabStop = true;
			this.userButton.UseVisualStyleBackColor = true;
			// 
			// systemButton
			// 
			resources.ApplyResources(this.systemButton, "systemButton");
			this.systemButton.Name = "systemButton";
			this.systemButton.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.paintButton);
			this.panel1.Controls.Add(this.printButton);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// paintButton
			// 
			resources.ApplyResources(this.paintButton, "paintButton");
			this.paintButton.Name = "paintButton";
			this.paintButton.UseVisualStyleBackColor = true;
			// 
			// printButton
			// 
			resources.ApplyResources(this.printButton, "printButton");
			this.printButton.Checked = true;
			this.printButton.Name = "printButton";
			this.printButton.TabStop = true;
			this.printButton.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// searchButton
			// 
			resources.ApplyResources(this.searchButton, "searchButton");
			this.searchButton.Name = "searchButton";
			this.searchButton.UseVisualStyleBackColor = true;
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// searchBox
			// 
			resources.ApplyResources(this.searchBox, "searchBox");
			this.searchBox.Name = "searchBox";
			// 
			// diaryBox
			// 
			resources.ApplyResources(this.diaryBox, "diaryBox");
			this.diaryBox.Name = "diaryBox";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// typeBox
			// 
			this.typeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.typeBox.FormattingEnabled = true;
			this.typeBox.Items.AddRange(new object[] {
            resources.GetString("typeBox.Items"),
            resources.GetString("typeBox.Items1")});
			resources.ApplyResources(this.typeBox, "typeBox");
			this.typeBox.Name = "typeBox";
			// SelectedIndexChanged, not TextChanged: Mono raises no TextChanged for a drop-down list.
			this.typeBox.SelectedIndexChanged += new System.EventHandler(this.typeBox_SelectedIndexChanged);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plikToolStripMenuItem});
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.MenuStripGradientBegin = System.Drawing.Color.Lavender;
            this.menuStrip1.MenuStripGradientEnd = System.Drawing.Color.LightSteelBlue;
			this.menuStrip1.Name = "menuStrip1";
			// 
			// plikToolStripMenuItem
			// 
			this.plikToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otwórzToolStripMenuItem,
            this.zapiszToolStripMenuItem});
			this.plikToolStripMenuItem.Name = "plikToolStripMenuItem";
			resources.ApplyResources(this.plikToolStripMenuItem, "plikToolStripMenuItem");
			// 
			// otwórzToolStripMenuItem
			// 
			this.otwórzToolStripMenuItem.Name = "otwórzToolStripMenuItem";
			resources.ApplyResources(this.otwórzToolStripMenuItem, "otwórzToolStripMenuItem");
			this.otwórzToolStripMenuItem.Click += new System.EventHandler(this.otwórzToolStripMenuItem_Click);
			// 
			// zapiszToolStripMenuItem
			// 
			this.zapiszToolStripMenuItem.Name = "zapiszToolStripMenuItem";
			resources.ApplyResources(this.zapiszToolStripMenuItem, "zapiszToolStripMenuItem");
			this.zapiszToolStripMenuItem.Click += new System.EventHandler(this.zapiszToolStripMenuItem_Click);
			// 
			// unsearchButton
			// 
			resources.ApplyResources(this.unsearchButton, "unsearchButton");
			this.unsearchButton.Name = "unsearchButton";
			this.unsearchButton.UseVisualStyleBackColor = true;
			this.unsearchButton.Click += new System.EventHandler(this.unsearchButton_Click);
			// 
			// DiaryViewer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Lavender;
			this.Controls.Add(this.unsearchButton);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.currentLabel);
			this.Controls.Add(this.foundLabel);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.sortCheckBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.searchButton);
			this.Controls.Add(this.searchBox);
			this.Controls.Add(this.diaryBox);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.typeBox);
			this.Name = "DiaryViewer";
			this.Shown += new System.EventHandler(this.DiaryViewer_Shown);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Parallel lists: one index is one diary row, and LoadDiary always adds to all three
		/// together.
		/// </summary>
		List<String> dates = new List<String>();
		List<String> texts = new List<String>();
		List<String> codes = new List<String>();
        /// <summary>
        /// Character offsets in diaryBox.Text where green hit rows begin, ascending; ShowDiary
        /// trims it to foundlistindex entries.
        /// </summary>
        int[] foundlist;
        int foundlistindex;

		public DiaryViewer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// lang 1 switches the UI culture to English before InitializeComponent loads the
		/// resources; any other value keeps the current culture.
		/// </summary>
		public DiaryViewer(int lang)
		{
			if (lang == 1)
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
			}

			InitializeComponent();
		}

		public DiaryViewer(String _path, int lang)
		{
			filepath.Add(_path);

			if (lang == 1)
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
			}

			InitializeComponent();

			// Walks back over up to four backslashes so the label shows the last four path parts:
			// for C:\a\b\c\d\e.log that gives b\c\d\e.log. With fewer backslashes i ends at -1 and
			// the label keeps its designer text.
			int i = _path.Length;

			for (int j = 0; j < 4; j++)
			{
				if (i > 0)
				{
					i = _path.LastIndexOf("\\", i - 1);
				}
			}

			if (i >= 0)
			{
				nameLabel.Text = _path.Substring(i + 1);
			}

			foundlist = new int[100];
			foundlistindex = 0;
		}


		/// <summary>
		/// An empty regexp means no filter. In print mode only matching rows are drawn; in paint
		/// mode every row is drawn and matches turn green. userButton tests the pattern against the
		/// text field, otherwise against the code field.
		/// </summary>
		private void ShowDiary(String regexp)
		{
			foundlist = new int[100];
			foundlistindex = 0;

			if ((dates != null) && (texts != null))
			{
				Boolean filter = false;
				Boolean user = false;
				Boolean full = false;
				Boolean paint = false;
				Boolean matchTexts = false;

				if (regexp != "")
				{
					filter = true;
				}
				else
				{
					filter = false;
				}
				// If typeBox shows neither of these resource strings, nothing is drawn and
				// diaryBox stays hidden.
				if (typeBox.Text == Forms.user)
				{
					user = true;
				}

				if (typeBox.Text == Forms.full)
				{
					full = true;
				}

				if (paintButton.Checked)
				{
					paint = true;
				}

				if (userButton.Checked)
				{
					matchTexts = true;
				}

				diaryBox.Text = "";
				diaryBox.Visible = false;
				progressBar.Maximum = dates.Count;
				progressBar.Value = 0;

				int i, j;

				if ((user) || (full))
				{
					// Uncoloured rows are batched here and flushed before each coloured row, so
					// the order holds while AppendText runs rarely.
					StringBuilder plainRows = new StringBuilder(201000);
					String row = "";

					for (i = 0; i < texts.Count; i++)
					{
						row = "";

						if (i < progressBar.Maximum)
						{
							progressBar.Value = i;
							Application.DoEvents();
						}

						if (texts[i].Length > 0)
						{
							// User view shows date and text only, and skips rows whose text is one
							// character long, such as the "," placeholder LoadDiary adds for
							// unparsable lines.
							if (((user) && (!filter) && (texts[i].Length > 1)) ||
								((user) && (filter) && (paint) && (texts[i].Length >
								1)) ||
								((user) && (filter) && (matchTexts) &&
								(Regex.IsMatch(texts[i], regexp)) && (texts[i].Length > 1)) ||
								((user) && (filter) && (!matchTexts) && (Regex.IsMatch(
								codes[i], regexp)) && (texts[i].Length > 1)))
							{
								row = dates[i] + texts[i] + "\r\n";
							}
							else
							{
								// Full view also appends the code field and has no length rule.
								if (((full) && (!filter)) ||
									((full) && (filter) && (paint)) ||
									((full) && (filter) && (matchTexts) && (Regex.IsMatch(
									texts[i], regexp))) ||
									((full) && (filter) && (!matchTexts) && (Regex.IsMatch(
									codes[i], regexp))))
								{
									row = dates[i] + texts[i] + codes[i] + "\r\n";
								}
							}

							// Pending rows go in first, so the recorded offset is exactly where
							// this hit row starts in diaryBox.Text, the same scale SelectionStart
							// uses.
							if (((row != "") && (filter) && (paint) && (matchTexts) && (Regex.IsMatch(texts[i], regexp))) ||
								((row != "") && (filter) && (paint) && (!matchTexts) && (Regex.IsMatch(codes[i], regexp))))
							{
								diaryBox.AppendText(plainRows.ToString());

								if (foundlistindex >= foundlist.Length)
								{
									Array.Resize(ref foundlist, foundlist.Length * 2);
								}
								foundlist[foundlistindex] = diaryBox.Text.Length;
								foundlistindex++;
								plainRows.Length = 0;
								// SelectionColor set at the end of the text colours what
								// AppendText adds next; it is reset to black afterwards.
								diaryBox.SelectionColor = Color.Green;
								diaryBox.AppendText(row);
								diaryBox.SelectionColor = Color.Black;
							}
							else
							{
								// Rows whose code contains "restart" turn red, unless they are
								// already green hits.
								if (codes[i].Contains("restart") &&
									(row != ""))
								{
									diaryBox.AppendText(plainRows.ToString());
									plainRows.Length = 0;
									diaryBox.SelectionColor = Color.Red;
									diaryBox.AppendText(row);
									diaryBox.SelectionColor = Color.Black;
								}
								else
								{
									if (row != "")
									{
										plainRows.Append(row);
									}
								}
							}

							if (plainRows.Length > 200000)
							{
								diaryBox.AppendText(plainRows.ToString());
								plainRows.Length = 0;
							}
						}
					}

					diaryBox.AppendText(plainRows.ToString());
					progressBar.Value = progressBar.Maximum;

					// The caret goes to the end, so the view opens at the last rows.
					diaryBox.Focus();
					diaryBox.SelectionStart = diaryBox.Text.Length;
					diaryBox.SelectionLength = 0;
					diaryBox.ScrollToCaret();
					diaryBox.Visible = true;
				}
			}

			// Offsets were added in growing order; the sort keeps nextButton_Click's ascending
			// scan valid.
			Array.Resize(ref foundlist, foundlistindex);
			Array.Sort(foundlist);
			foundLabel.Text = Forms.found + " " + foundlistindex + " " + Forms.entries;
			currentLabel.Text = Forms.current + ": 0";
		}

		/// <summary>
		/// Appends to the lists without clearing them, so callers reset them first. Any exception
		/// ends the load with its message, and rows added before it stay.
		/// </summary>
		private void LoadDiary(String path, Boolean sort)
		{
			try
			{
				// Read access and FileShare.ReadWrite let a read-only log, or one that another process
				// still has open, be read.
				BinaryReader br = new BinaryReader(File.Open(path, FileMode.Open,
					FileAccess.Read, FileShare.ReadWrite), Encoding.Default);
				FileInfo fi = new FileInfo(path);
				Byte[] buffer = br.ReadBytes((int)fi.Length);
				int nulCount = 0;

				// NUL bytes become '!' before decoding, and their count is reported as a warning.
				for (int i = 0; i < buffer.Length; i++)
				{
					if (buffer[i] == 0)
					{
						buffer[i] = 33; // 33 = "!"
						nulCount++;
					}
				}

				if (nulCount > 0)
				{
					MessageBox.Show(Forms.diaryError + "!!!\r\n" + Forms.errors + ": " + nulCount, Forms.warning, MessageBoxButtons.OK);
				}

				br.Close();

				// The cleaned bytes are written to a side file with the suffix x, read back as
				// text with Encoding.Default, then deleted.
				BinaryWriter bw = new BinaryWriter(File.Open(path + "x", FileMode.Append), Encoding.Default);
				bw.Write(buffer);
				bw.Close();

				StreamReader sr = new StreamReader(path + "x", Encoding.Default);
				String line = sr.ReadToEnd();
				sr.Close();

				File.Delete(path + "x");

				// The first pass only bounds the line count for lineTab; the resize after the
				// second pass trims it.
				int j = -1;
				int k = 0, l = 0;

				for (; k >= 0 && l >= 0; k = l)
				{
					l = line.IndexOf("\r\n", (k + 1));

					if (l >= 0 && (l - k > 0))
					{
						j++;
					}
				}

				String[] lineTab = new String[j + 1];

				k = 0; l = 0;
				j = -1;

				// The second pass keeps only non-empty, trimmed lines that end in \r\n; k = l + 2
				// steps over the break.
				for (; k >= 0 && (l >= 0 && k < line.Length); k = l + 2)
				{
					l = line.IndexOf("\r\n", k);

					if (l >= 0 && (l - k > 0))
					{
						j++;
						lineTab[j] = line.Substring(k, l - k).Trim();
					}
				}

				Array.Resize(ref lineTab, j + 1);

				String tempTxt = "";

				for (int i = 0; i < lineTab.Length; i++)
				{
					// Longer lines are taken to start with a DD?MM?YYYY date, rewritten as
					// YYYY-MM-DD so that string order is date order.
					if (lineTab[i].Length > 10)
					{
						lineTab[i] = lineTab[i].Substring(6, 4) + "-" + lineTab[i].Substring(3, 2) + "-" + lineTab[i].Substring(0, 2) + lineTab[i].Substring(10);

						// tempTxt keeps the part before the first comma of the last long line;
						// short lines get it as a prefix so they carry that date and sort beside
						// it.
						k = lineTab[i].IndexOf(",");

						if (k > 10)
						{
							tempTxt = lineTab[i].Substring(0, k);
						}
					}
					else
					{
						lineTab[i] = tempTxt + lineTab[i];
					}
				}

				if (sort)
				{
					Array.Sort(lineTab);
				}

				k = 0; l = 0;

				// The line is split at its first two commas. A,B,C gives date A, code ,B and text
				// ,C, each keeping its leading comma. A line with fewer than two commas becomes
				// the placeholder row " ", ",", ",".
				for (int i = 0; i < lineTab.Length; i++)
				{
					k = lineTab[i].IndexOf(",");

					if (k >= 0)
					{
						l = lineTab[i].IndexOf(",", (k + 1));
					}

					if (k >= 0 && l >= 0 && l > k)
					{
						dates.Add(lineTab[i].Substring(0, k).Trim());
						codes.Add(lineTab[i].Substring(k, l - k).Trim());
						texts.Add(lineTab[i].Substring(l).Trim());
					}
					else
					{
						dates.Add(" ");
						codes.Add(",");
						texts.Add(",");
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Forms.warning, MessageBoxButtons.OK);
			}
		}

		private void DiaryViewer_Shown(object sender, EventArgs e)
		{
			// Setting the index raises typeBox_SelectedIndexChanged, which does nothing here
			// because diaryBox is still empty.
			typeBox.SelectedIndex = 0;
			// Cleared because LoadDiary only appends.
			dates = new List<String>();
			texts = new List<String>();
			codes = new List<String>();

			foreach (String s in filepath)
			{
				LoadDiary(s, false);
			}

			ShowDiary("");
			diaryBox.Focus();
		}

		/// <summary>
		/// Keeps the reader's place across a view switch. A full-view line is date+text+code and
		/// the code field ends it with its one comma, so cutting at the last comma leaves the
		/// user-view line. A user-view line is a prefix of its full-view line, so Find locates it
		/// either way.
		/// </summary>
		private void typeBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (diaryBox.Text.Length > 0)
			{
				// The caret's line of the text, not of the screen, where long lines wrap.
				int i = diaryBox.Text.Substring(0, diaryBox.SelectionStart).Split('\n').Length - 1;
				String s = "";

				if (i >= 0)
				{
					s = diaryBox.Lines[i];

					if (typeBox.Text == Forms.user)
					{
						i = s.LastIndexOf(",");

						if (i >= 0)
						{
							s = s.Substring(0, i);
						}
					}
				}

				ShowDiary("");
				// Mono's Find throws on an empty string, the caret's line when it stands at the end.
				i = s != "" ? diaryBox.Find(s) : -1;

				if (i >= 0)
				{
					diaryBox.SelectionStart = i;
					diaryBox.SelectionLength = 0;
					diaryBox.ScrollToCaret();
				}

				diaryBox.Focus();
			}
		}

		/// <summary>
		/// "*" means any run and "?" one character; every other character is matched as it is.
		/// </summary>
		private void searchButton_Click(object sender, EventArgs e)
		{
			// Regex.Escape turns * into \* and ? into \?; the replacements restore them as
			// wildcards, so err*5 becomes err.*5. The pattern is unanchored and matches anywhere
			// in the field.
			String regexp = Regex.Escape(searchBox.Text);
			regexp = regexp.Replace("\\*", ".*");
			regexp = regexp.Replace("\\?", ".");

			ShowDiary(regexp);
		}

		private void unsearchButton_Click(object sender, EventArgs e)
		{
			ShowDiary("");
		}

		/// <summary>
		/// Wired to Click; reloads every file with the new sort setting, since sorting happens only
		/// inside LoadDiary.
		/// </summary>
		private void sortCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			dates = new List<String>();
			texts = new List<String>();
			codes = new List<String>();

			foreach (String s in filepath)
			{
				LoadDiary(s, sortCheckBox.Checked);
			}

			ShowDiary("");
			diaryBox.Focus();
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			// The first hit after the caret is selected and numbered from 1. The one-character
			// selection leaves SelectionStart on the hit, so the strict > moves on at the next
			// click.
			int current = diaryBox.SelectionStart;
			int i;

			for (i = 0; i < foundlist.Length; i++)
			{
				if (foundlist[i] > current)
				{
					diaryBox.SelectionStart = foundlist[i];
					diaryBox.SelectionLength = 1;
					diaryBox.ScrollToCaret();
					currentLabel.Text = Forms.current + ": " + (i + 1);

					return;
				}
			}

			// -1 so that a match at the very start is found after wrapping.
			current = -1;

			// Wraps to the first hit; with no hits nothing changes.
			for (i = 0; i < foundlist.Length; i++)
			{
				if (foundlist[i] > current)
				{
					diaryBox.SelectionStart = foundlist[i];
					diaryBox.SelectionLength = 1;
					diaryBox.ScrollToCaret();
					currentLabel.Text = Forms.current + ": " + (i + 1);

					return;
				}
			}
		}

		private void otwórzToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var ofd = new OpenFileDialog();
			ofd.Multiselect = true;
			ofd.Filter = Forms.fileWildcard;
			ofd.FilterIndex = 1;
			ofd.RestoreDirectory = true;

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				String s = "";
				dates = new List<String>();
				texts = new List<String>();
				codes = new List<String>();
				filepath = new List<String>();

				foreach (String fileName in ofd.FileNames)
				{
					filepath.Add(fileName);

					// The label starts with the first file's last three directory parts, e.g.
					// b\c\d for C:\a\b\c\d, then adds each file name after a space.
					int i = Path.GetDirectoryName(fileName).Length;

					if (s == "")
					{
						String directory = Path.GetDirectoryName(fileName);

						for (int j = 0; j < 3; j++)
						{
							if (i > 0)
							{
								i = directory.LastIndexOf("\\", i - 1);
							}
						}

						if (i >= 0)
						{
							s = directory.Substring(i + 1);
						}
					}

					s = s + " " + Path.GetFileName(fileName);

					LoadDiary(fileName, sortCheckBox.Checked);
				}

				nameLabel.Text = s;
				ShowDiary("");
				diaryBox.Focus();
			}
		}

		private void zapiszToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var sfd = new SaveFileDialog();
			sfd.FileName = "diary.txt";
			sfd.RestoreDirectory = true;

			if (sfd.ShowDialog() == DialogResult.OK)
			{
				StreamWriter file = new StreamWriter(sfd.FileName);
				// RichTextBox text holds \n breaks, so they are turned back into \r\n for the
				// saved file.
				file.Write(diaryBox.Text.Replace("\n", "\r\n"));
				file.Close();
			}
		}
	}
}
