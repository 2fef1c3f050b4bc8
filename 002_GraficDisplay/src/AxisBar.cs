/*
 * Lets the user drag two marker buttons along a panel. MouseDown and MouseUp on each button set or
 * clear that button's own drag flag. One MouseMove handler serves both buttons: it records the
 * pointer while idle and moves the button while dragging. Pane must be set before any drag,
 * because the move handler reads it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GraficDisplay
{
	/// <summary>
	/// Horizontal bar with the two draggable time cursor markers, the twin of VAxisBar. Each
	/// marker's position is read and written as the X of its centre, in the pane's coordinates.
	/// While the display's snap box is checked, a dragged marker jumps to the nearest edge of a
	/// visible digital signal.
	/// </summary>
	public class AxisBar : UserControl
	{
		private bool move1 = false;
		private bool move2 = false;
		private PlotterGraphPaneEx pane;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Button axis2;
		private System.Windows.Forms.Button axis1;
		/// <summary>
		/// Holds the pointer's spot inside the button when the drag began; it is written only while
		/// neither flag is set.
		/// </summary>
		private System.Drawing.Point mousePos = new Point();

		public AxisBar()
		{
			InitializeComponent();
		}

		public int Axis1Value
		{
			get
			{
				// A button of width 25 at X 100 gives centre 112, and the setter turns 112 back
				// into Left 100.
				return axis1.Location.X + axis1.Width / 2;
			}
			set
			{
				axis1.Left = value - axis1.Width / 2;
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
				return axis2.Location.X + axis2.Width / 2;
			}
			set
			{
				axis2.Left = value - axis2.Width / 2;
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

		private void axis2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			move2 = true;
		}

		private void axis2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			move2 = false;
		}

		/// <summary>
		/// Shared by both markers, as in VAxisBar: the centre stays within the panel, and a snap
		/// found by the pane replaces the dragged position.
		/// </summary>
		private void axis_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Button axis = (Button)sender;
			if (move1 || move2)
			{
				// e.Location is relative to the button, which follows the pointer, so its gap from
				// the grab spot is the pointer's move since the last step. For example, a grab at
				// 10 and a reading of 14 give xi -4, which shifts the button 4 to the right.
				int xi = mousePos.X - e.Location.X;
				int hl = axis.Width / 2;
				int x = axis.Location.X - xi;

				// With hl 12 and a panel 400 wide, x stays between -12 and 388, so half a marker
				// may pass either edge.
				if (x + hl < 0)
				{
					x = -hl;
				}
				if (x + hl > panel.Width)
				{
					x = panel.Width - hl;
				}

				axis.Location = new Point(x, axis.Location.Y);
				if (pane.SnapToSignal)
				{
					double snap = pane.CheckSnap(x + hl);
					if (snap >= 0)
					{
						if (axis == axis1)
							pane.SetSnapAxis1((int)snap);
						else
							Axis2Value = (int)snap;
					}
				}
				Refresh();
				pane.Refresh();
			}
			else
			{
				mousePos = e.Location;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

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
			this.panel.Size = new System.Drawing.Size(400, 20);
			this.panel.TabIndex = 0;
			// 
			// axis1
			// 
			this.axis1.BackColor = System.Drawing.Color.DarkViolet;
			this.axis1.Location = new System.Drawing.Point(0, 0);
			this.axis1.Name = "axis1";
			this.axis1.Size = new System.Drawing.Size(25, 17);
			this.axis1.TabIndex = 0;
			this.axis1.UseVisualStyleBackColor = false;
			this.axis1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.axis1_MouseDown);
			this.axis1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.axis_MouseMove);
			this.axis1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.axis1_MouseUp);
			// 
			// axis2
			// 
			this.axis2.BackColor = System.Drawing.Color.Blue;
			this.axis2.Location = new System.Drawing.Point(0, 0);
			this.axis2.Name = "axis2";
			this.axis2.Size = new System.Drawing.Size(25, 17);
			this.axis2.TabIndex = 1;
			this.axis2.UseVisualStyleBackColor = false;
			this.axis2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.axis2_MouseDown);
			this.axis2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.axis_MouseMove);
			this.axis2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.axis2_MouseUp);
			// 
			// AxisBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Name = "AxisBar";
			this.Size = new System.Drawing.Size(400, 20);
			this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
