/*
 * User control with two draggable marker buttons in a white panel; it reports each marker's
 * vertical centre in pixels. Mouse down on a marker sets its drag flag and mouse up clears it.
 * While either flag is set, mouse moves shift the marker and repaint this control and the pane
 * given through Pane, so Pane must be set before any drag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GraficDisplay
{
	public class VAxisBar : UserControl
	{
		/// <summary>
		/// The shared move handler moves whichever button raised the event while either flag is
		/// set.
		/// </summary>
		private bool move1 = false;
		private bool move2 = false;
		private PlotterGraphPaneEx pane;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button axis2;
		private System.Windows.Forms.Button axis1;
		/// <summary>
		/// Cursor position inside the button, recorded while not dragging and used as the grab
		/// point.
		/// </summary>
		private System.Drawing.Point mousePos = new Point();
		
		public VAxisBar()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Button centre: with height 25, Height/2 is 12, so setting 100 gives Top 88. Setting 0
		/// gives Top -12, which LocationChanged moves to 0, so reading then returns 12.
		/// </summary>
		public int Axis1Value
		{
			get
			{
				return axis1.Location.Y + axis1.Height / 2;
			}
			set
			{
				axis1.Top = value - axis1.Height / 2;
			}
		}

		public PlotterGraphPaneEx Pane
		{
			set
			{
				pane = value;
			}
		}
		
		public int Axis2Value
		{
			get
			{
				return axis2.Location.Y+axis2.Height/2;
			}
			set
			{
				axis2.Top = value-axis2.Height/2;
			}
		}

		private void axis1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			move1 = true;
		}

		private void axis1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			move1 = false;
		}

		private void axis_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Button axis = (Button)sender;
			if (move1 || move2)
			{
				// The button moves by this offset, which keeps the grab point under the cursor.
				int yi = mousePos.Y-e.Location.Y;

				System.Drawing.Point loc = axis.Location;
				int hl = axis.Height / 2;

				int y = loc.Y - yi;

				// Keep the centre within the panel height.
				if (y + hl < 0)
				{
					y = -hl;
				}
				if (y + hl > panel.Height)
				{
					y = panel.Height - hl;
				}

				axis.Location = new Point(loc.X, y);
				Refresh();
				pane.Refresh();
			}
			else
			{
				mousePos=e.Location;
			}
		}

		private void axis2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			move2 = true;
		}

		private void axis2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			move2 = false;
		}


		/// <summary>
		/// Clamps Top to 0 through control height minus button height: at 400 and 25, Top stops at
		/// 375. Setting Location here raises this event again, which then finds it in range.
		/// </summary>
		private void axis_LocationChanged(object sender, System.EventArgs e)
		{
			Button bt = (Button)sender;
			if (bt.Location.Y<0)
			{
				bt.Location = new System.Drawing.Point(bt.Location.X, 0);
			}
			if (bt.Location.Y > this.Height -bt.Height)
			{
				bt.Location = new System.Drawing.Point(bt.Location.X, this.Height - bt.Height);
			}
		}
		#region Component Designer generated code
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new System.Windows.Forms.Panel();
			this.axis1 = new System.Windows.Forms.Button();
			this.axis2 = new System.Windows.Forms.Button();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.Color.White;
			this.panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel.Controls.Add(this.axis1);
			this.panel.Controls.Add(this.axis2);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(20, 400);
			this.panel.TabIndex = 0;
			// 
			// axis1
			// 
			this.axis1.BackColor = System.Drawing.Color.DarkViolet;
			this.axis1.Location = new System.Drawing.Point(0, 0);
			this.axis1.Name = "axis1";
			this.axis1.Size = new System.Drawing.Size(17, 25);
			this.axis1.TabIndex = 0;
			this.axis1.UseVisualStyleBackColor = false;
			this.axis1.LocationChanged += new System.EventHandler(this.axis_LocationChanged);
			this.axis1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.axis1_MouseDown);
			this.axis1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.axis_MouseMove);
			this.axis1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.axis1_MouseUp);
			// 
			// axis2
			// 
			this.axis2.BackColor = System.Drawing.Color.Blue;
			this.axis2.Location = new System.Drawing.Point(0, 0);
			this.axis2.Name = "axis2";
			this.axis2.Size = new System.Drawing.Size(17, 25);
			this.axis2.TabIndex = 1;
			this.axis2.UseVisualStyleBackColor = false;
			this.axis2.LocationChanged += new System.EventHandler(this.axis_LocationChanged);
			this.axis2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.axis2_MouseDown);
			this.axis2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.axis_MouseMove);
			this.axis2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.axis2_MouseUp);
			// 
			// VAxisBar
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Name = "VAxisBar";
			this.Size = new System.Drawing.Size(20, 400);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
	#endregion
}
