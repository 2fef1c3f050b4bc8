namespace GraficDisplay
{
    partial class PlotterDisplayEx
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ImageList imgList1;

        private System.Windows.Forms.ToolStripMenuItem otwórzWNowymOknieToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem uncropToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cropToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem selectGraphsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stwórzNowyWNowymOknieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wykresWskazowyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        #region Component Designer generated code

        private System.Windows.Forms.Panel mainPanel;

        private PlotterGraphPaneEx gPane;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotterDisplayEx));
            this.imgList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.otwórzWNowymOknieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncropToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cropToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectGraphsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stwórzNowyWNowymOknieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wykresWskazowyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.sampleBox = new System.Windows.Forms.CheckBox();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.vAxisBar = new GraficDisplay.VAxisBar();
            this.topPanel = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.vDifferenceBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.vAxis2Box = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.vAxis1Box = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.timeDifferenceBox = new System.Windows.Forms.TextBox();
            this.timeBox2 = new System.Windows.Forms.TextBox();
            this.timeBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.snapBox = new System.Windows.Forms.CheckBox();
            this.unitLabel3 = new System.Windows.Forms.Label();
            this.unitLabel2 = new System.Windows.Forms.Label();
            this.unitLabel1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.axis2Box = new System.Windows.Forms.TextBox();
            this.axis1Box = new System.Windows.Forms.TextBox();
            this.timeBox = new System.Windows.Forms.TextBox();
            this.axisBar = new GraficDisplay.AxisBar();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.gPane = new GraficDisplay.PlotterGraphPaneEx();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.leftPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgList1
            // 
            this.imgList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList1.ImageStream")));
            this.imgList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList1.Images.SetKeyName(0, "media-playback-start.png");
            this.imgList1.Images.SetKeyName(1, "media-playback-stop.png");
            this.imgList1.Images.SetKeyName(2, "media-playback-pause.png");
            this.imgList1.Images.SetKeyName(3, "printer.png");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.otwórzWNowymOknieToolStripMenuItem,
            this.uncropToolStripMenuItem,
            this.cropToolStripMenuItem,
            this.toolStripSeparator1,
            this.selectGraphsToolStripMenuItem,
            this.createToolStripMenuItem,
            this.stwórzNowyWNowymOknieToolStripMenuItem,
            this.wykresWskazowyToolStripMenuItem,
            this.infoToolStripMenuItem,
            this.toolStripSeparator3,
            this.toolStripSeparator2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // otwórzWNowymOknieToolStripMenuItem
            // 
            this.otwórzWNowymOknieToolStripMenuItem.Name = "otwórzWNowymOknieToolStripMenuItem";
            resources.ApplyResources(this.otwórzWNowymOknieToolStripMenuItem, "otwórzWNowymOknieToolStripMenuItem");
            this.otwórzWNowymOknieToolStripMenuItem.Click += new System.EventHandler(this.otwórzWNowymOknieToolStripMenuItem_Click);
            // 
            // uncropToolStripMenuItem
            // 
            this.uncropToolStripMenuItem.Name = "uncropToolStripMenuItem";
            resources.ApplyResources(this.uncropToolStripMenuItem, "uncropToolStripMenuItem");
            this.uncropToolStripMenuItem.Click += new System.EventHandler(this.uncropToolStripMenuItem_Click);
            // 
            // cropToolStripMenuItem
            // 
            this.cropToolStripMenuItem.Name = "cropToolStripMenuItem";
            resources.ApplyResources(this.cropToolStripMenuItem, "cropToolStripMenuItem");
            this.cropToolStripMenuItem.Click += new System.EventHandler(this.cropToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // selectGraphsToolStripMenuItem
            // 
            this.selectGraphsToolStripMenuItem.Name = "selectGraphsToolStripMenuItem";
            resources.ApplyResources(this.selectGraphsToolStripMenuItem, "selectGraphsToolStripMenuItem");
            this.selectGraphsToolStripMenuItem.Click += new System.EventHandler(this.selectGraphsToolStripMenuItem_Click);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            resources.ApplyResources(this.createToolStripMenuItem, "createToolStripMenuItem");
            this.createToolStripMenuItem.Click += new System.EventHandler(this.createToolStripMenuItem_Click);
            // 
            // stwórzNowyWNowymOknieToolStripMenuItem
            // 
            this.stwórzNowyWNowymOknieToolStripMenuItem.Name = "stwórzNowyWNowymOknieToolStripMenuItem";
            resources.ApplyResources(this.stwórzNowyWNowymOknieToolStripMenuItem, "stwórzNowyWNowymOknieToolStripMenuItem");
            this.stwórzNowyWNowymOknieToolStripMenuItem.Click += new System.EventHandler(this.stwórzNowyWNowymOknieToolStripMenuItem_Click);
            // 
            // wykresWskazowyToolStripMenuItem
            // 
            this.wykresWskazowyToolStripMenuItem.Name = "wykresWskazowyToolStripMenuItem";
            resources.ApplyResources(this.wykresWskazowyToolStripMenuItem, "wykresWskazowyToolStripMenuItem");
            this.wykresWskazowyToolStripMenuItem.Click += new System.EventHandler(this.wykresWskazowyToolStripMenuItem_Click);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            resources.ApplyResources(this.infoToolStripMenuItem, "infoToolStripMenuItem");
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.infoToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // sampleBox
            // 
            resources.ApplyResources(this.sampleBox, "sampleBox");
            this.sampleBox.Name = "sampleBox";
            this.toolTip1.SetToolTip(this.sampleBox, resources.GetString("sampleBox.ToolTip"));
            this.sampleBox.UseVisualStyleBackColor = true;
            this.sampleBox.CheckedChanged += new System.EventHandler(this.sampleBox_CheckedChanged);
            // 
            // leftPanel
            // 
            resources.ApplyResources(this.leftPanel, "leftPanel");
            this.leftPanel.Controls.Add(this.vAxisBar);
            this.leftPanel.Name = "leftPanel";
            // 
            // vAxisBar
            // 
            this.vAxisBar.Axis1Value = 12;
            this.vAxisBar.Axis2Value = 12;
            resources.ApplyResources(this.vAxisBar, "vAxisBar");
            this.vAxisBar.Name = "vAxisBar";
            // 
            // topPanel
            // 
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.Controls.Add(this.label10);
            this.topPanel.Controls.Add(this.label8);
            this.topPanel.Controls.Add(this.label9);
            this.topPanel.Controls.Add(this.vDifferenceBox);
            this.topPanel.Controls.Add(this.label7);
            this.topPanel.Controls.Add(this.vAxis2Box);
            this.topPanel.Controls.Add(this.label6);
            this.topPanel.Controls.Add(this.vAxis1Box);
            this.topPanel.Controls.Add(this.sampleBox);
            this.topPanel.Controls.Add(this.label3);
            this.topPanel.Controls.Add(this.label5);
            this.topPanel.Controls.Add(this.label4);
            this.topPanel.Controls.Add(this.timeDifferenceBox);
            this.topPanel.Controls.Add(this.timeBox2);
            this.topPanel.Controls.Add(this.timeBox1);
            this.topPanel.Controls.Add(this.button2);
            this.topPanel.Controls.Add(this.button1);
            this.topPanel.Controls.Add(this.snapBox);
            this.topPanel.Controls.Add(this.unitLabel3);
            this.topPanel.Controls.Add(this.unitLabel2);
            this.topPanel.Controls.Add(this.unitLabel1);
            this.topPanel.Controls.Add(this.label2);
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Controls.Add(this.axis2Box);
            this.topPanel.Controls.Add(this.axis1Box);
            this.topPanel.Controls.Add(this.timeBox);
            this.topPanel.Controls.Add(this.axisBar);
            this.topPanel.Name = "topPanel";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Blue;
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ForeColor = System.Drawing.Color.DarkViolet;
            this.label9.Name = "label9";
            // 
            // vDifferenceBox
            // 
            resources.ApplyResources(this.vDifferenceBox, "vDifferenceBox");
            this.vDifferenceBox.Name = "vDifferenceBox";
            this.vDifferenceBox.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Blue;
            this.label7.Name = "label7";
            // 
            // vAxis2Box
            // 
            resources.ApplyResources(this.vAxis2Box, "vAxis2Box");
            this.vAxis2Box.Name = "vAxis2Box";
            this.vAxis2Box.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.DarkViolet;
            this.label6.Name = "label6";
            // 
            // vAxis1Box
            // 
            resources.ApplyResources(this.vAxis1Box, "vAxis1Box");
            this.vAxis1Box.Name = "vAxis1Box";
            this.vAxis1Box.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.DarkGreen;
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Name = "label4";
            // 
            // timeDifferenceBox
            // 
            resources.ApplyResources(this.timeDifferenceBox, "timeDifferenceBox");
            this.timeDifferenceBox.Name = "timeDifferenceBox";
            this.timeDifferenceBox.ReadOnly = true;
            // 
            // timeBox2
            // 
            resources.ApplyResources(this.timeBox2, "timeBox2");
            this.timeBox2.Name = "timeBox2";
            this.timeBox2.ReadOnly = true;
            // 
            // timeBox1
            // 
            resources.ApplyResources(this.timeBox1, "timeBox1");
            this.timeBox1.Name = "timeBox1";
            this.timeBox1.ReadOnly = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // snapBox
            // 
            resources.ApplyResources(this.snapBox, "snapBox");
            this.snapBox.Checked = true;
            this.snapBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.snapBox.Name = "snapBox";
            this.snapBox.UseVisualStyleBackColor = true;
            // 
            // unitLabel3
            // 
            resources.ApplyResources(this.unitLabel3, "unitLabel3");
            this.unitLabel3.Name = "unitLabel3";
            // 
            // unitLabel2
            // 
            resources.ApplyResources(this.unitLabel2, "unitLabel2");
            this.unitLabel2.Name = "unitLabel2";
            // 
            // unitLabel1
            // 
            resources.ApplyResources(this.unitLabel1, "unitLabel1");
            this.unitLabel1.Name = "unitLabel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.DarkGreen;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // axis2Box
            // 
            resources.ApplyResources(this.axis2Box, "axis2Box");
            this.axis2Box.Name = "axis2Box";
            this.axis2Box.ReadOnly = true;
            // 
            // axis1Box
            // 
            resources.ApplyResources(this.axis1Box, "axis1Box");
            this.axis1Box.Name = "axis1Box";
            this.axis1Box.ReadOnly = true;
            // 
            // timeBox
            // 
            resources.ApplyResources(this.timeBox, "timeBox");
            this.timeBox.Name = "timeBox";
            this.timeBox.ReadOnly = true;
            // 
            // axisBar
            // 
            this.axisBar.Axis1Value = 931;
            this.axisBar.Axis2Value = 931;
            resources.ApplyResources(this.axisBar, "axisBar");
            this.axisBar.Name = "axisBar";
            // 
            // mainPanel
            // 
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Controls.Add(this.gPane);
            this.mainPanel.Name = "mainPanel";
            // 
            // gPane
            // 
            this.gPane.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.gPane, "gPane");
            this.gPane.LastLabelWidth = 0;
            this.gPane.Name = "gPane";
            this.gPane.ParentDisplay = null;
            this.gPane.PhasorLoc = -1;
            this.gPane.UseDoubleBuffer = false;
            // 
            // PlotterDisplayEx
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.leftPanel);
            this.Name = "PlotterDisplayEx";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.leftPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox vDifferenceBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox vAxis2Box;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox vAxis1Box;
        private System.Windows.Forms.CheckBox sampleBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox timeDifferenceBox;
        private System.Windows.Forms.TextBox timeBox2;
        private System.Windows.Forms.TextBox timeBox1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox snapBox;
        private System.Windows.Forms.Label unitLabel3;
        private System.Windows.Forms.Label unitLabel2;
        private System.Windows.Forms.Label unitLabel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox axis2Box;
        private System.Windows.Forms.TextBox axis1Box;
        private System.Windows.Forms.TextBox timeBox;
        public AxisBar axisBar;
        private System.Windows.Forms.Panel leftPanel;
        public VAxisBar vAxisBar;
    }
}
