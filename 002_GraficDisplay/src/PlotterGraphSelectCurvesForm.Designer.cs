namespace GraficDisplay
{
    partial class PlotterGraphSelectCurvesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotterGraphSelectCurvesForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lb_Graphs = new MyCheckedListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zaznaczWszystkoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.odznaczWszystkoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usuńToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gB_SelectedGraph = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.windingBox = new System.Windows.Forms.ComboBox();
            this.defaultScaleButton = new System.Windows.Forms.Button();
            this.autoScaleButton = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.downButton = new System.Windows.Forms.Button();
            this.upButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.sizeBox = new System.Windows.Forms.TextBox();
            this.label = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.minBox = new System.Windows.Forms.TextBox();
            this.maxBox = new System.Windows.Forms.TextBox();
            this.tb_GraphName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_GraphColor = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.bt_MinorGridColor = new System.Windows.Forms.Button();
            this.bt_bg_col_bot = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.bt_MajorGridColor = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.bt_bg_col_top = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.moveTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.gB_SelectedGraph.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lb_Graphs);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gB_SelectedGraph);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Panel2.Controls.Add(this.button1);
            // 
            // lb_Graphs
            // 
            this.lb_Graphs.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.lb_Graphs, "lb_Graphs");
            this.lb_Graphs.FormattingEnabled = true;
            this.lb_Graphs.Name = "lb_Graphs";
            this.lb_Graphs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lb_Graphs_MouseClick);
            this.lb_Graphs.SelectedIndexChanged += new System.EventHandler(this.lb_Graphs_SelectedIndexChanged);
            this.lb_Graphs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_Graphs_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zaznaczWszystkoToolStripMenuItem,
            this.odznaczWszystkoToolStripMenuItem,
            this.usuńToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // zaznaczWszystkoToolStripMenuItem
            // 
            this.zaznaczWszystkoToolStripMenuItem.Name = "zaznaczWszystkoToolStripMenuItem";
            resources.ApplyResources(this.zaznaczWszystkoToolStripMenuItem, "zaznaczWszystkoToolStripMenuItem");
            this.zaznaczWszystkoToolStripMenuItem.Click += new System.EventHandler(this.zaznaczWszystkoToolStripMenuItem_Click);
            // 
            // odznaczWszystkoToolStripMenuItem
            // 
            this.odznaczWszystkoToolStripMenuItem.Name = "odznaczWszystkoToolStripMenuItem";
            resources.ApplyResources(this.odznaczWszystkoToolStripMenuItem, "odznaczWszystkoToolStripMenuItem");
            this.odznaczWszystkoToolStripMenuItem.Click += new System.EventHandler(this.odznaczWszystkoToolStripMenuItem_Click);
            // 
            // usuńToolStripMenuItem
            // 
            this.usuńToolStripMenuItem.Name = "usuńToolStripMenuItem";
            resources.ApplyResources(this.usuńToolStripMenuItem, "usuńToolStripMenuItem");
            this.usuńToolStripMenuItem.Click += new System.EventHandler(this.usuńToolStripMenuItem_Click);
            // 
            // gB_SelectedGraph
            // 
            this.gB_SelectedGraph.Controls.Add(this.label9);
            this.gB_SelectedGraph.Controls.Add(this.windingBox);
            this.gB_SelectedGraph.Controls.Add(this.defaultScaleButton);
            this.gB_SelectedGraph.Controls.Add(this.autoScaleButton);
            this.gB_SelectedGraph.Controls.Add(this.label8);
            this.gB_SelectedGraph.Controls.Add(this.downButton);
            this.gB_SelectedGraph.Controls.Add(this.upButton);
            this.gB_SelectedGraph.Controls.Add(this.label3);
            this.gB_SelectedGraph.Controls.Add(this.sizeBox);
            this.gB_SelectedGraph.Controls.Add(this.label);
            this.gB_SelectedGraph.Controls.Add(this.label1);
            this.gB_SelectedGraph.Controls.Add(this.minBox);
            this.gB_SelectedGraph.Controls.Add(this.maxBox);
            this.gB_SelectedGraph.Controls.Add(this.tb_GraphName);
            this.gB_SelectedGraph.Controls.Add(this.label2);
            this.gB_SelectedGraph.Controls.Add(this.btn_GraphColor);
            resources.ApplyResources(this.gB_SelectedGraph, "gB_SelectedGraph");
            this.gB_SelectedGraph.Name = "gB_SelectedGraph";
            this.gB_SelectedGraph.TabStop = false;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // windingBox
            // 
            this.windingBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.windingBox.FormattingEnabled = true;
            this.windingBox.Items.AddRange(new object[] {
            resources.GetString("windingBox.Items"),
            resources.GetString("windingBox.Items1")});
            resources.ApplyResources(this.windingBox, "windingBox");
            this.windingBox.Name = "windingBox";
            this.windingBox.SelectedIndexChanged += new System.EventHandler(this.windingBox_SelectedIndexChanged);
            // 
            // defaultScaleButton
            // 
            resources.ApplyResources(this.defaultScaleButton, "defaultScaleButton");
            this.defaultScaleButton.Name = "defaultScaleButton";
            this.defaultScaleButton.UseVisualStyleBackColor = true;
            this.defaultScaleButton.Click += new System.EventHandler(this.defaultScaleButton_Click);
            // 
            // autoScaleButton
            // 
            resources.ApplyResources(this.autoScaleButton, "autoScaleButton");
            this.autoScaleButton.Name = "autoScaleButton";
            this.autoScaleButton.UseVisualStyleBackColor = true;
            this.autoScaleButton.Click += new System.EventHandler(this.autoScaleButton_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // downButton
            // 
            this.downButton.Image = global::GraficDisplay.Properties.Resources.down_arrow2;
            resources.ApplyResources(this.downButton, "downButton");
            this.downButton.Name = "downButton";
            this.downButton.UseVisualStyleBackColor = true;
            this.downButton.Click += new System.EventHandler(this.downButton_Click);
            // 
            // upButton
            // 
            this.upButton.Image = global::GraficDisplay.Properties.Resources.up_arrow2;
            resources.ApplyResources(this.upButton, "upButton");
            this.upButton.Name = "upButton";
            this.upButton.UseVisualStyleBackColor = true;
            this.upButton.Click += new System.EventHandler(this.upButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // sizeBox
            // 
            resources.ApplyResources(this.sizeBox, "sizeBox");
            this.sizeBox.Name = "sizeBox";
            this.sizeBox.TextChanged += new System.EventHandler(this.sizeBox_TextChanged);
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.Name = "label";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // minBox
            // 
            resources.ApplyResources(this.minBox, "minBox");
            this.minBox.Name = "minBox";
            this.minBox.TextChanged += new System.EventHandler(this.maxBox_TextChanged);
            // 
            // maxBox
            // 
            resources.ApplyResources(this.maxBox, "maxBox");
            this.maxBox.Name = "maxBox";
            this.maxBox.TextChanged += new System.EventHandler(this.maxBox_TextChanged);
            // 
            // tb_GraphName
            // 
            resources.ApplyResources(this.tb_GraphName, "tb_GraphName");
            this.tb_GraphName.Name = "tb_GraphName";
            this.tb_GraphName.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btn_GraphColor
            // 
            resources.ApplyResources(this.btn_GraphColor, "btn_GraphColor");
            this.btn_GraphColor.Name = "btn_GraphColor";
            this.btn_GraphColor.UseVisualStyleBackColor = true;
            this.btn_GraphColor.Click += new System.EventHandler(this.btn_GraphColor_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.bt_MinorGridColor);
            this.groupBox1.Controls.Add(this.bt_bg_col_bot);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.bt_MajorGridColor);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.bt_bg_col_top);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // bt_MinorGridColor
            // 
            resources.ApplyResources(this.bt_MinorGridColor, "bt_MinorGridColor");
            this.bt_MinorGridColor.Name = "bt_MinorGridColor";
            this.bt_MinorGridColor.UseVisualStyleBackColor = true;
            this.bt_MinorGridColor.Click += new System.EventHandler(this.bt_MinorGridColor_Click);
            // 
            // bt_bg_col_bot
            // 
            resources.ApplyResources(this.bt_bg_col_bot, "bt_bg_col_bot");
            this.bt_bg_col_bot.Name = "bt_bg_col_bot";
            this.bt_bg_col_bot.UseVisualStyleBackColor = true;
            this.bt_bg_col_bot.Click += new System.EventHandler(this.bt_bg_col_bot_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // bt_MajorGridColor
            // 
            resources.ApplyResources(this.bt_MajorGridColor, "bt_MajorGridColor");
            this.bt_MajorGridColor.Name = "bt_MajorGridColor";
            this.bt_MajorGridColor.UseVisualStyleBackColor = true;
            this.bt_MajorGridColor.Click += new System.EventHandler(this.bt_MajorGridColor_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // bt_bg_col_top
            // 
            resources.ApplyResources(this.bt_bg_col_top, "bt_bg_col_top");
            this.bt_bg_col_top.Name = "bt_bg_col_top";
            this.bt_bg_col_top.UseVisualStyleBackColor = true;
            this.bt_bg_col_top.Click += new System.EventHandler(this.bt_bg_col_top_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // moveTimer
            // 
            this.moveTimer.Interval = 500;
            this.moveTimer.Tick += new System.EventHandler(this.moveTimer_Tick);
            // 
            // PlotterGraphSelectCurvesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlotterGraphSelectCurvesForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.gB_SelectedGraph.ResumeLayout(false);
            this.gB_SelectedGraph.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_GraphColor;
        private System.Windows.Forms.GroupBox gB_SelectedGraph;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bt_bg_col_top;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button bt_bg_col_bot;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button bt_MinorGridColor;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button bt_MajorGridColor;
        private System.Windows.Forms.TextBox tb_GraphName;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox minBox;
        private System.Windows.Forms.TextBox maxBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox sizeBox;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.Button upButton;
        private MyCheckedListBox lb_Graphs;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button autoScaleButton;
        private System.Windows.Forms.Button defaultScaleButton;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox windingBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem zaznaczWszystkoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem odznaczWszystkoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usuńToolStripMenuItem;
        private System.Windows.Forms.Timer moveTimer;
    }
}
