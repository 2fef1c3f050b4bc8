/*
 * Dialog that builds a TimeSpan, starting from zero, with a plus and minus button per unit and a
 * typed value per unit. The span field is the only state. Every change replaces it, then
 * RefreshSpan rewrites the disabled summary box and all five unit boxes from it, so a box keeps no
 * edit that span lacks. OK or Anuluj sets DialogResult and closes the form, after which Span gives
 * the chosen value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GraficDisplay
{
	public class TimeSpanPicker : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button dayPButton;
		private System.Windows.Forms.Button dayMButton;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Panel dayPanel;
		private System.Windows.Forms.Panel hourPanel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button hourPButton;
		private System.Windows.Forms.Button hourMButton;
		private System.Windows.Forms.Panel minutePanel;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button minutePButton;
		private System.Windows.Forms.Button minuteMButton;
		private System.Windows.Forms.Panel secondPanel;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button secondPButton;
		private System.Windows.Forms.Button secondMButton;
		private System.Windows.Forms.Panel millisecondPanel;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button millisecondPButton;
		private System.Windows.Forms.Button millisecondMButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox dayBox;
		private System.Windows.Forms.TextBox hourBox;
		private System.Windows.Forms.TextBox minuteBox;
		private System.Windows.Forms.TextBox secondBox;
		private System.Windows.Forms.TextBox millisecondBox;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSpanPicker));
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.dayPButton = new System.Windows.Forms.Button();
			this.dayMButton = new System.Windows.Forms.Button();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.dayPanel = new System.Windows.Forms.Panel();
			this.dayBox = new System.Windows.Forms.TextBox();
			this.hourPanel = new System.Windows.Forms.Panel();
			this.hourBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.hourPButton = new System.Windows.Forms.Button();
			this.hourMButton = new System.Windows.Forms.Button();
			this.minutePanel = new System.Windows.Forms.Panel();
			this.minuteBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.minutePButton = new System.Windows.Forms.Button();
			this.minuteMButton = new System.Windows.Forms.Button();
			this.secondPanel = new System.Windows.Forms.Panel();
			this.secondBox = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.secondPButton = new System.Windows.Forms.Button();
			this.secondMButton = new System.Windows.Forms.Button();
			this.millisecondPanel = new System.Windows.Forms.Panel();
			this.millisecondBox = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.millisecondPButton = new System.Windows.Forms.Button();
			this.millisecondMButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.flowLayoutPanel1.SuspendLayout();
			this.dayPanel.SuspendLayout();
			this.hourPanel.SuspendLayout();
			this.minutePanel.SuspendLayout();
			this.secondPanel.SuspendLayout();
			this.millisecondPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.Lavender;
			this.textBox1.Enabled = false;
			this.textBox1.Location = new System.Drawing.Point(12, 12);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(203, 20);
			this.textBox1.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 7);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(23, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "Dni";
			// 
			// dayPButton
			// 
			this.dayPButton.Location = new System.Drawing.Point(186, 2);
			this.dayPButton.Name = "dayPButton";
			this.dayPButton.Size = new System.Drawing.Size(23, 23);
			this.dayPButton.TabIndex = 6;
			this.dayPButton.Text = "+";
			this.dayPButton.UseVisualStyleBackColor = true;
			this.dayPButton.Click += new System.EventHandler(this.dayPButton_Click);
			// 
			// dayMButton
			// 
			this.dayMButton.Location = new System.Drawing.Point(100, 2);
			this.dayMButton.Name = "dayMButton";
			this.dayMButton.Size = new System.Drawing.Size(23, 23);
			this.dayMButton.TabIndex = 7;
			this.dayMButton.Text = "-";
			this.dayMButton.UseVisualStyleBackColor = true;
			this.dayMButton.Click += new System.EventHandler(this.dayMButton_Click);
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.dayPanel);
			this.flowLayoutPanel1.Controls.Add(this.hourPanel);
			this.flowLayoutPanel1.Controls.Add(this.minutePanel);
			this.flowLayoutPanel1.Controls.Add(this.secondPanel);
			this.flowLayoutPanel1.Controls.Add(this.millisecondPanel);
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(1, 38);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(223, 171);
			this.flowLayoutPanel1.TabIndex = 16;
			// 
			// dayPanel
			// 
			this.dayPanel.Controls.Add(this.dayBox);
			this.dayPanel.Controls.Add(this.label5);
			this.dayPanel.Controls.Add(this.dayPButton);
			this.dayPanel.Controls.Add(this.dayMButton);
			this.dayPanel.Location = new System.Drawing.Point(3, 3);
			this.dayPanel.Name = "dayPanel";
			this.dayPanel.Size = new System.Drawing.Size(220, 27);
			this.dayPanel.TabIndex = 0;
			// 
			// dayBox
			// 
			this.dayBox.Location = new System.Drawing.Point(130, 4);
			this.dayBox.Name = "dayBox";
			this.dayBox.Size = new System.Drawing.Size(50, 20);
			this.dayBox.TabIndex = 8;
			this.dayBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dayBox_KeyPress);
			this.dayBox.Leave += new System.EventHandler(this.dayBox_Leave);
			// 
			// hourPanel
			// 
			this.hourPanel.Controls.Add(this.hourBox);
			this.hourPanel.Controls.Add(this.label6);
			this.hourPanel.Controls.Add(this.hourPButton);
			this.hourPanel.Controls.Add(this.hourMButton);
			this.hourPanel.Location = new System.Drawing.Point(3, 36);
			this.hourPanel.Name = "hourPanel";
			this.hourPanel.Size = new System.Drawing.Size(220, 27);
			this.hourPanel.TabIndex = 1;
			// 
			// hourBox
			// 
			this.hourBox.Location = new System.Drawing.Point(130, 3);
			this.hourBox.Name = "hourBox";
			this.hourBox.Size = new System.Drawing.Size(50, 20);
			this.hourBox.TabIndex = 9;
			this.hourBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hourBox_KeyPress);
			this.hourBox.Leave += new System.EventHandler(this.hourBox_Leave);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 7);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(45, 13);
			this.label6.TabIndex = 5;
			this.label6.Text = "Godziny";
			// 
			// hourPButton
			// 
			this.hourPButton.Location = new System.Drawing.Point(186, 2);
			this.hourPButton.Name = "hourPButton";
			this.hourPButton.Size = new System.Drawing.Size(23, 23);
			this.hourPButton.TabIndex = 6;
			this.hourPButton.Text = "+";
			this.hourPButton.UseVisualStyleBackColor = true;
			this.hourPButton.Click += new System.EventHandler(this.hourPButton_Click);
			// 
			// hourMButton
			// 
			this.hourMButton.Location = new System.Drawing.Point(100, 2);
			this.hourMButton.Name = "hourMButton";
			this.hourMButton.Size = new System.Drawing.Size(23, 23);
			this.hourMButton.TabIndex = 7;
			this.hourMButton.Text = "-";
			this.hourMButton.UseVisualStyleBackColor = true;
			this.hourMButton.Click += new System.EventHandler(this.hourMButton_Click);
			// 
			// minutePanel
			// 
			this.minutePanel.Controls.Add(this.minuteBox);
			this.minutePanel.Controls.Add(this.label7);
			this.minutePanel.Controls.Add(this.minutePButton);
			this.minutePanel.Controls.Add(this.minuteMButton);
			this.minutePanel.Location = new System.Drawing.Point(3, 69);
			this.minutePanel.Name = "minutePanel";
			this.minutePanel.Size = new System.Drawing.Size(220, 27);
			this.minutePanel.TabIndex = 2;
			// 
			// minuteBox
			// 
			this.minuteBox.Location = new System.Drawing.Point(130, 4);
			this.minuteBox.Name = "minuteBox";
			this.minuteBox.Size = new System.Drawing.Size(50, 20);
			this.minuteBox.TabIndex = 9;
			this.minuteBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.minuteBox_KeyPress);
			this.minuteBox.Leave += new System.EventHandler(this.minuteBox_Leave);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 7);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(38, 13);
			this.label7.TabIndex = 5;
			this.label7.Text = "Minuty";
			// 
			// minutePButton
			// 
			this.minutePButton.Location = new System.Drawing.Point(186, 2);
			this.minutePButton.Name = "minutePButton";
			this.minutePButton.Size = new System.Drawing.Size(23, 23);
			this.minutePButton.TabIndex = 6;
			this.minutePButton.Text = "+";
			this.minutePButton.UseVisualStyleBackColor = true;
			this.minutePButton.Click += new System.EventHandler(this.minutePButton_Click);
			// 
			// minuteMButton
			// 
			this.minuteMButton.Location = new System.Drawing.Point(100, 2);
			this.minuteMButton.Name = "minuteMButton";
			this.minuteMButton.Size = new System.Drawing.Size(23, 23);
			this.minuteMButton.TabIndex = 7;
			this.minuteMButton.Text = "-";
			this.minuteMButton.UseVisualStyleBackColor = true;
			this.minuteMButton.Click += new System.EventHandler(this.minuteMButton_Click);
			// 
			// secondPanel
			// 
			this.secondPanel.Controls.Add(this.secondBox);
			this.secondPanel.Controls.Add(this.label8);
			this.secondPanel.Controls.Add(this.secondPButton);
			this.secondPanel.Controls.Add(this.secondMButton);
			this.secondPanel.Location = new System.Drawing.Point(3, 102);
			this.secondPanel.Name = "secondPanel";
			this.secondPanel.Size = new System.Drawing.Size(220, 27);
			this.secondPanel.TabIndex = 3;
			// 
			// secondBox
			// 
			this.secondBox.Location = new System.Drawing.Point(130, 4);
			this.secondBox.Name = "secondBox";
			this.secondBox.Size = new System.Drawing.Size(50, 20);
			this.secondBox.TabIndex = 9;
			this.secondBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.secondBox_KeyPress);
			this.secondBox.Leave += new System.EventHandler(this.secondBox_Leave);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 7);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(49, 13);
			this.label8.TabIndex = 5;
			this.label8.Text = "Sekundy";
			// 
			// secondPButton
			// 
			this.secondPButton.Location = new System.Drawing.Point(186, 2);
			this.secondPButton.Name = "secondPButton";
			this.secondPButton.Size = new System.Drawing.Size(23, 23);
			this.secondPButton.TabIndex = 6;
			this.secondPButton.Text = "+";
			this.secondPButton.UseVisualStyleBackColor = true;
			this.secondPButton.Click += new System.EventHandler(this.secondPButton_Click);
			// 
			// secondMButton
			// 
			this.secondMButton.Location = new System.Drawing.Point(100, 2);
			this.secondMButton.Name = "secondMButton";
			this.secondMButton.Size = new System.Drawing.Size(23, 23);
			this.secondMButton.TabIndex = 7;
			this.secondMButton.Text = "-";
			this.secondMButton.UseVisualStyleBackColor = true;
			this.secondMButton.Click += new System.EventHandler(this.secondMButton_Click);
			// 
			// millisecondPanel
			// 
			this.millisecondPanel.Controls.Add(this.millisecondBox);
			this.millisecondPanel.Controls.Add(this.label9);
			this.millisecondPanel.Controls.Add(this.millisecondPButton);
			this.millisecondPanel.Controls.Add(this.millisecondMButton);
			this.millisecondPanel.Location = new System.Drawing.Point(3, 135);
			this.millisecondPanel.Name = "millisecondPanel";
			this.millisecondPanel.Size = new System.Drawing.Size(220, 27);
			this.millisecondPanel.TabIndex = 4;
			// 
			// millisecondBox
			// 
			this.millisecondBox.Location = new System.Drawing.Point(130, 4);
			this.millisecondBox.Name = "millisecondBox";
			this.millisecondBox.Size = new System.Drawing.Size(50, 20);
			this.millisecondBox.TabIndex = 9;
			this.millisecondBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.millisecondBox_KeyPress);
			this.millisecondBox.Leave += new System.EventHandler(this.millisecondBox_Leave);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 7);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(62, 13);
			this.label9.TabIndex = 5;
			this.label9.Text = "Milisekundy";
			// 
			// millisecondPButton
			// 
			this.millisecondPButton.Location = new System.Drawing.Point(186, 2);
			this.millisecondPButton.Name = "millisecondPButton";
			this.millisecondPButton.Size = new System.Drawing.Size(23, 23);
			this.millisecondPButton.TabIndex = 6;
			this.millisecondPButton.Text = "+";
			this.millisecondPButton.UseVisualStyleBackColor = true;
			this.millisecondPButton.Click += new System.EventHandler(this.millisecondPButton_Click);
			// 
			// millisecondMButton
			// 
			this.millisecondMButton.Location = new System.Drawing.Point(100, 2);
			this.millisecondMButton.Name = "millisecondMButton";
			this.millisecondMButton.Size = new System.Drawing.Size(23, 23);
			this.millisecondMButton.TabIndex = 7;
			this.millisecondMButton.Text = "-";
			this.millisecondMButton.UseVisualStyleBackColor = true;
			this.millisecondMButton.Click += new System.EventHandler(this.millisecondMButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cancelButton.Location = new System.Drawing.Point(124, 221);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 18;
			this.cancelButton.Text = "Anuluj";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.okButton.Location = new System.Drawing.Point(28, 221);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 17;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// TimeSpanPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Lavender;
			this.ClientSize = new System.Drawing.Size(225, 256);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.textBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TimeSpanPicker";
			this.Text = "Okres uśredniania";
			this.flowLayoutPanel1.ResumeLayout(false);
			this.dayPanel.ResumeLayout(false);
			this.dayPanel.PerformLayout();
			this.hourPanel.ResumeLayout(false);
			this.hourPanel.PerformLayout();
			this.minutePanel.ResumeLayout(false);
			this.minutePanel.PerformLayout();
			this.secondPanel.ResumeLayout(false);
			this.secondPanel.PerformLayout();
			this.millisecondPanel.ResumeLayout(false);
			this.millisecondPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Cancel does not reset the value, so DialogResult tells whether to use it.
		/// </summary>
		public TimeSpan Span
		{
			get
			{
				return span;
			}
		}
		/// <summary>
		/// Starts at zero ticks; TimeSpan is immutable, so every handler assigns a new value here.
		/// </summary>
		TimeSpan span = new TimeSpan(0);
		public TimeSpanPicker()
		{
			InitializeComponent();

			RefreshSpan();
		}

		/// <summary>
		/// Each flag shows or hides one unit row, in the order days, hours, minutes, seconds,
		/// milliseconds. A hidden unit is still kept in span but can't be edited.
		/// </summary>
		public TimeSpanPicker(bool d, bool h, bool min,bool s,bool ms)
		{
			InitializeComponent();

			dayPanel.Visible = d;
			hourPanel.Visible = h;
			minutePanel.Visible = min;
			secondPanel.Visible = s;
			millisecondPanel.Visible = ms;
			RefreshSpan();
		}


		/// <summary>
		/// The boxes show components, not totals: 1 day 2 hours shows Days 1 and Hours 2, and
		/// ToString gives 1.02:00:00. A negative span gives negative components.
		/// </summary>
		private void RefreshSpan()
		{
			textBox1.Text = span.ToString();
			dayBox.Text = span.Days.ToString();
			hourBox.Text = span.Hours.ToString();
			minuteBox.Text = span.Minutes.ToString();
			secondBox.Text = span.Seconds.ToString();
			millisecondBox.Text = span.Milliseconds.ToString();
		}

		/// <summary>
		/// Each button adds or subtracts one unit and lets TimeSpan carry: 23 hours plus one hour
		/// shows Days 1, Hours 0. Going below zero makes the span negative.
		/// </summary>
		private void dayPButton_Click(object sender, EventArgs e)
		{
			span = span.Add(new TimeSpan(1, 0, 0, 0, 0));
			RefreshSpan();
		}

		private void dayMButton_Click(object sender, EventArgs e)
		{
			span = span.Subtract(new TimeSpan(1, 0, 0, 0, 0));
			RefreshSpan();
		}

		private void hourPButton_Click(object sender, EventArgs e)
		{
			span = span.Add(new TimeSpan(0, 1, 0, 0, 0));
			RefreshSpan();
		}

		private void hourMButton_Click(object sender, EventArgs e)
		{
			span = span.Subtract(new TimeSpan(0, 1, 0, 0, 0));
			RefreshSpan();
		}

		private void minutePButton_Click(object sender, EventArgs e)
		{
			span = span.Add(new TimeSpan(0, 0, 1, 0, 0));
			RefreshSpan();
		}

		private void minuteMButton_Click(object sender, EventArgs e)
		{
			span = span.Subtract(new TimeSpan(0, 0, 1, 0, 0));
			RefreshSpan();

		}

		private void secondPButton_Click(object sender, EventArgs e)
		{
			span = span.Add(new TimeSpan(0, 0, 0, 1, 0));
			RefreshSpan();

		}

		private void secondMButton_Click(object sender, EventArgs e)
		{
			span = span.Subtract(new TimeSpan(0, 0, 0, 1, 0));
			RefreshSpan();

		}

		private void millisecondPButton_Click(object sender, EventArgs e)
		{
			span = span.Add(new TimeSpan(0, 0, 0, 0, 1));
			RefreshSpan();

		}

		private void millisecondMButton_Click(object sender, EventArgs e)
		{
			span = span.Subtract(new TimeSpan(0, 0, 0, 0, 1));
			RefreshSpan();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Enter adds or subtracts only the difference from the current Days, so the other
		/// components stay. Non-integer or negative text leaves span unchanged, and RefreshSpan
		/// puts the old value back.
		/// </summary>
		private void dayBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				int d;
			
				if (int.TryParse(dayBox.Text, out d) && d>=0)
				{
					if (d > span.Days)
					{
						span = span.Add(new TimeSpan(d - span.Days, 0, 0, 0, 0));
					}
					else
					{
						span = span.Subtract(new TimeSpan(span.Days-d, 0, 0, 0, 0));
					}
				}

				
				RefreshSpan();
			}
			
		}

		/// <summary>
		/// Leaving a box without pressing Enter drops the typed text, since RefreshSpan rewrites
		/// every box from span.
		/// </summary>
		private void dayBox_Leave(object sender, EventArgs e)
		{
			RefreshSpan();
		}

		private void hourBox_Leave(object sender, EventArgs e)
		{
			RefreshSpan();
		}

		/// <summary>
		/// As for days, but a value above 23 carries into days: over 05:00:00, typing 30 adds 25
		/// hours and gives 1.06:00:00.
		/// </summary>
		private void hourBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				int t;
			
				if (int.TryParse(hourBox.Text, out t) && t>=0)
				{
					if (t > span.Hours)
					{
						span = span.Add(new TimeSpan(0, t - span.Hours, 0, 0, 0));
					}
					else
					{
						span = span.Subtract(new TimeSpan(0, span.Hours - t, 0, 0, 0));
					}
				}

				
				RefreshSpan();
			}
		}

		/// <summary>
		/// Over 00:10:00, typing 75 adds 65 minutes, which then shows as 1 hour 15 minutes.
		/// </summary>
		private void minuteBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				int t;
			
				if (int.TryParse(minuteBox.Text, out t) && t>=0)
				{
					if (t > span.Minutes)
					{
						span = span.Add(new TimeSpan(0, 0, t - span.Minutes, 0, 0));
					}
					else
					{
						span = span.Subtract(new TimeSpan(0, 0, span.Minutes-t, 0, 0));
					}
				}

				
				RefreshSpan();
			}
		}
		
		private void secondBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				int t;
			
				if (int.TryParse(secondBox.Text, out t) && t>=0)
				{
					if (t > span.Seconds)
					{
						span = span.Add(new TimeSpan(0, 0, 0, t - span.Seconds, 0));
					}
					else
					{
						span = span.Subtract(new TimeSpan(0, 0, 0, span.Seconds-t, 0));
					}
				}

				
				RefreshSpan();
			}
		}

		/// <summary>
		/// Over zero, typing 1500 adds 1.5 seconds, so this box then shows 500 and the seconds box
		/// 1.
		/// </summary>
		private void millisecondBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				int t;
			
				if (int.TryParse(millisecondBox.Text, out t) && t>=0)
				{
					if (t > span.Milliseconds)
					{
						span = span.Add(new TimeSpan(0, 0, 0, 0, t - span.Milliseconds ));
					}
					else
					{
						span = span.Subtract(new TimeSpan(0, 0, 0, 0, span.Milliseconds-t));
					}
				}

				
				RefreshSpan();
			}
		}

		private void minuteBox_Leave(object sender, EventArgs e)
		{
			RefreshSpan();
		}

		private void secondBox_Leave(object sender, EventArgs e)
		{
			RefreshSpan();
		}

		private void millisecondBox_Leave(object sender, EventArgs e)
		{
			RefreshSpan();
		}
		
	}
}
