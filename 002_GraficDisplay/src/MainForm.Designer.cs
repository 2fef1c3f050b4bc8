namespace GraficDisplay
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new CustomMenuStrip();
            this.comtradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.zapiszJakoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zapiszJakoPlikBinarnyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorSchemesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightBlueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.greenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.skalaAutomatycznaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skalaAutomatycznaGrupowaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.skalaDomyślnaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.stronaPierwotnaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stronaWtórnaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ukryjToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.oProgramieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wykresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.przybliżToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.oddalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.stwórzNowyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stwórzNowyWNowymOknieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wykresWskazowyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.informacjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.toolStrip1 = new CustomToolStrip();
            this.openStripButton = new System.Windows.Forms.ToolStripButton();
            this.printStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.autoScaleStripButton = new System.Windows.Forms.ToolStripButton();
            this.defaultScaleStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.hideToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomStripButton = new System.Windows.Forms.ToolStripButton();
            this.unzoomStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.newStripButton = new System.Windows.Forms.ToolStripButton();
            this.newWindowStripButton = new System.Windows.Forms.ToolStripButton();
            this.phasorStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.infoStripButton = new System.Windows.Forms.ToolStripButton();
            this.display = new PlotterDisplayEx();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comtradeToolStripMenuItem,
            this.layoutToolStripMenuItem,
            this.wykresToolStripMenuItem});
            this.menuStrip1.MenuStripGradientBegin = System.Drawing.Color.Lavender;
            this.menuStrip1.MenuStripGradientEnd = System.Drawing.Color.LightSteelBlue;
            this.menuStrip1.Name = "menuStrip1";
            // 
            // comtradeToolStripMenuItem
            // 
            resources.ApplyResources(this.comtradeToolStripMenuItem, "comtradeToolStripMenuItem");
            this.comtradeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadToolStripMenuItem,
            this.toolStripSeparator1,
            this.zapiszJakoToolStripMenuItem,
            this.zapiszJakoPlikBinarnyToolStripMenuItem,
            this.toolStripSeparator10,
            this.printToolStripMenuItem});
            this.comtradeToolStripMenuItem.Name = "comtradeToolStripMenuItem";
            // 
            // loadToolStripMenuItem
            // 
            resources.ApplyResources(this.loadToolStripMenuItem, "loadToolStripMenuItem");
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // zapiszJakoToolStripMenuItem
            // 
            resources.ApplyResources(this.zapiszJakoToolStripMenuItem, "zapiszJakoToolStripMenuItem");
            this.zapiszJakoToolStripMenuItem.Name = "zapiszJakoToolStripMenuItem";
            this.zapiszJakoToolStripMenuItem.Click += new System.EventHandler(this.zapiszJakoToolStripMenuItem_Click);
            // 
            // zapiszJakoPlikBinarnyToolStripMenuItem
            // 
            resources.ApplyResources(this.zapiszJakoPlikBinarnyToolStripMenuItem, "zapiszJakoPlikBinarnyToolStripMenuItem");
            this.zapiszJakoPlikBinarnyToolStripMenuItem.Name = "zapiszJakoPlikBinarnyToolStripMenuItem";
            this.zapiszJakoPlikBinarnyToolStripMenuItem.Click += new System.EventHandler(this.zapiszJakoPlikBinarnyToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // printToolStripMenuItem
            // 
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // layoutToolStripMenuItem
            // 
            resources.ApplyResources(this.layoutToolStripMenuItem, "layoutToolStripMenuItem");
            this.layoutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.colorSchemesToolStripMenuItem,
            this.toolStripSeparator2,
            this.skalaAutomatycznaToolStripMenuItem,
            this.skalaAutomatycznaGrupowaToolStripMenuItem,
            this.skalaDomyślnaToolStripMenuItem,
            this.toolStripSeparator4,
            this.stronaPierwotnaToolStripMenuItem,
            this.stronaWtórnaToolStripMenuItem,
            this.toolStripSeparator5,
            this.ukryjToolStripMenuItem,
            this.toolStripSeparator6,
            this.oProgramieToolStripMenuItem});
            this.layoutToolStripMenuItem.Name = "layoutToolStripMenuItem";
            // 
            // colorSchemesToolStripMenuItem
            // 
            resources.ApplyResources(this.colorSchemesToolStripMenuItem, "colorSchemesToolStripMenuItem");
            this.colorSchemesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.blueToolStripMenuItem,
            this.whiteToolStripMenuItem,
            this.grayToolStripMenuItem,
            this.lightBlueToolStripMenuItem,
            this.blackToolStripMenuItem,
            this.redToolStripMenuItem,
            this.greenToolStripMenuItem});
            this.colorSchemesToolStripMenuItem.Name = "colorSchemesToolStripMenuItem";
            // 
            // blueToolStripMenuItem
            // 
            resources.ApplyResources(this.blueToolStripMenuItem, "blueToolStripMenuItem");
            this.blueToolStripMenuItem.Name = "blueToolStripMenuItem";
            this.blueToolStripMenuItem.Click += new System.EventHandler(this.blueToolStripMenuItem_Click);
            // 
            // whiteToolStripMenuItem
            // 
            resources.ApplyResources(this.whiteToolStripMenuItem, "whiteToolStripMenuItem");
            this.whiteToolStripMenuItem.Name = "whiteToolStripMenuItem";
            this.whiteToolStripMenuItem.Click += new System.EventHandler(this.whiteToolStripMenuItem_Click);
            // 
            // grayToolStripMenuItem
            // 
            resources.ApplyResources(this.grayToolStripMenuItem, "grayToolStripMenuItem");
            this.grayToolStripMenuItem.Name = "grayToolStripMenuItem";
            this.grayToolStripMenuItem.Click += new System.EventHandler(this.grayToolStripMenuItem_Click);
            // 
            // lightBlueToolStripMenuItem
            // 
            resources.ApplyResources(this.lightBlueToolStripMenuItem, "lightBlueToolStripMenuItem");
            this.lightBlueToolStripMenuItem.Name = "lightBlueToolStripMenuItem";
            this.lightBlueToolStripMenuItem.Click += new System.EventHandler(this.lightBlueToolStripMenuItem_Click);
            // 
            // blackToolStripMenuItem
            // 
            resources.ApplyResources(this.blackToolStripMenuItem, "blackToolStripMenuItem");
            this.blackToolStripMenuItem.Name = "blackToolStripMenuItem";
            this.blackToolStripMenuItem.Click += new System.EventHandler(this.blackToolStripMenuItem_Click);
            // 
            // redToolStripMenuItem
            // 
            resources.ApplyResources(this.redToolStripMenuItem, "redToolStripMenuItem");
            this.redToolStripMenuItem.Name = "redToolStripMenuItem";
            this.redToolStripMenuItem.Click += new System.EventHandler(this.redToolStripMenuItem_Click);
            // 
            // greenToolStripMenuItem
            // 
            resources.ApplyResources(this.greenToolStripMenuItem, "greenToolStripMenuItem");
            this.greenToolStripMenuItem.Name = "greenToolStripMenuItem";
            this.greenToolStripMenuItem.Click += new System.EventHandler(this.greenToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // skalaAutomatycznaToolStripMenuItem
            // 
            resources.ApplyResources(this.skalaAutomatycznaToolStripMenuItem, "skalaAutomatycznaToolStripMenuItem");
            this.skalaAutomatycznaToolStripMenuItem.Name = "skalaAutomatycznaToolStripMenuItem";
            this.skalaAutomatycznaToolStripMenuItem.Click += new System.EventHandler(this.skalaAutomatycznaToolStripMenuItem_Click);
            // 
            // skalaAutomatycznaGrupowaToolStripMenuItem
            // 
            resources.ApplyResources(this.skalaAutomatycznaGrupowaToolStripMenuItem, "skalaAutomatycznaGrupowaToolStripMenuItem");
            this.skalaAutomatycznaGrupowaToolStripMenuItem.Name = "skalaAutomatycznaGrupowaToolStripMenuItem";
            this.skalaAutomatycznaGrupowaToolStripMenuItem.Click += new System.EventHandler(this.skalaAutomatycznaGrupowaToolStripMenuItem_Click);
            // 
            // skalaDomyślnaToolStripMenuItem
            // 
            resources.ApplyResources(this.skalaDomyślnaToolStripMenuItem, "skalaDomyślnaToolStripMenuItem");
            this.skalaDomyślnaToolStripMenuItem.Name = "skalaDomyślnaToolStripMenuItem";
            this.skalaDomyślnaToolStripMenuItem.Click += new System.EventHandler(this.skalaDomyślnaToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // stronaPierwotnaToolStripMenuItem
            // 
            resources.ApplyResources(this.stronaPierwotnaToolStripMenuItem, "stronaPierwotnaToolStripMenuItem");
            this.stronaPierwotnaToolStripMenuItem.Name = "stronaPierwotnaToolStripMenuItem";
            this.stronaPierwotnaToolStripMenuItem.Click += new System.EventHandler(this.stronaPierwotnaToolStripMenuItem_Click);
            // 
            // stronaWtórnaToolStripMenuItem
            // 
            resources.ApplyResources(this.stronaWtórnaToolStripMenuItem, "stronaWtórnaToolStripMenuItem");
            this.stronaWtórnaToolStripMenuItem.Name = "stronaWtórnaToolStripMenuItem";
            this.stronaWtórnaToolStripMenuItem.Click += new System.EventHandler(this.stronaWtórnaToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // ukryjToolStripMenuItem
            // 
            resources.ApplyResources(this.ukryjToolStripMenuItem, "ukryjToolStripMenuItem");
            this.ukryjToolStripMenuItem.Name = "ukryjToolStripMenuItem";
            this.ukryjToolStripMenuItem.Click += new System.EventHandler(this.ukryjToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // oProgramieToolStripMenuItem
            // 
            resources.ApplyResources(this.oProgramieToolStripMenuItem, "oProgramieToolStripMenuItem");
            this.oProgramieToolStripMenuItem.Name = "oProgramieToolStripMenuItem";
            this.oProgramieToolStripMenuItem.Click += new System.EventHandler(this.oProgramieToolStripMenuItem_Click);
            // 
            // wykresToolStripMenuItem
            // 
            resources.ApplyResources(this.wykresToolStripMenuItem, "wykresToolStripMenuItem");
            this.wykresToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.opcjeToolStripMenuItem,
            this.toolStripSeparator7,
            this.przybliżToolStripMenuItem,
            this.oddalToolStripMenuItem,
            this.toolStripSeparator8,
            this.stwórzNowyToolStripMenuItem,
            this.stwórzNowyWNowymOknieToolStripMenuItem,
            this.wykresWskazowyToolStripMenuItem,
            this.toolStripSeparator9,
            this.informacjeToolStripMenuItem});
            this.wykresToolStripMenuItem.Name = "wykresToolStripMenuItem";
            // 
            // opcjeToolStripMenuItem
            // 
            resources.ApplyResources(this.opcjeToolStripMenuItem, "opcjeToolStripMenuItem");
            this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
            this.opcjeToolStripMenuItem.Click += new System.EventHandler(this.opcjeToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // przybliżToolStripMenuItem
            // 
            resources.ApplyResources(this.przybliżToolStripMenuItem, "przybliżToolStripMenuItem");
            this.przybliżToolStripMenuItem.Name = "przybliżToolStripMenuItem";
            this.przybliżToolStripMenuItem.Click += new System.EventHandler(this.przybliżToolStripMenuItem_Click);
            // 
            // oddalToolStripMenuItem
            // 
            resources.ApplyResources(this.oddalToolStripMenuItem, "oddalToolStripMenuItem");
            this.oddalToolStripMenuItem.Name = "oddalToolStripMenuItem";
            this.oddalToolStripMenuItem.Click += new System.EventHandler(this.oddalToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // stwórzNowyToolStripMenuItem
            // 
            resources.ApplyResources(this.stwórzNowyToolStripMenuItem, "stwórzNowyToolStripMenuItem");
            this.stwórzNowyToolStripMenuItem.Name = "stwórzNowyToolStripMenuItem";
            this.stwórzNowyToolStripMenuItem.Click += new System.EventHandler(this.stwórzNowyToolStripMenuItem_Click);
            // 
            // stwórzNowyWNowymOknieToolStripMenuItem
            // 
            resources.ApplyResources(this.stwórzNowyWNowymOknieToolStripMenuItem, "stwórzNowyWNowymOknieToolStripMenuItem");
            this.stwórzNowyWNowymOknieToolStripMenuItem.Name = "stwórzNowyWNowymOknieToolStripMenuItem";
            this.stwórzNowyWNowymOknieToolStripMenuItem.Click += new System.EventHandler(this.stwórzNowyWNowymOknieToolStripMenuItem_Click);
            // 
            // wykresWskazowyToolStripMenuItem
            // 
            resources.ApplyResources(this.wykresWskazowyToolStripMenuItem, "wykresWskazowyToolStripMenuItem");
            this.wykresWskazowyToolStripMenuItem.Name = "wykresWskazowyToolStripMenuItem";
            this.wykresWskazowyToolStripMenuItem.Click += new System.EventHandler(this.wykresWskazowyToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // informacjeToolStripMenuItem
            // 
            resources.ApplyResources(this.informacjeToolStripMenuItem, "informacjeToolStripMenuItem");
            this.informacjeToolStripMenuItem.Name = "informacjeToolStripMenuItem";
            this.informacjeToolStripMenuItem.Click += new System.EventHandler(this.informacjeToolStripMenuItem_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openStripButton,
            this.printStripButton,
            this.toolStripSeparator3,
            this.autoScaleStripButton,
            this.defaultScaleStripButton,
            this.toolStripSeparator15,
            this.hideToolStripButton,
            this.toolStripSeparator11,
            this.zoomStripButton,
            this.unzoomStripButton,
            this.toolStripSeparator12,
            this.optionsButton,
            this.toolStripSeparator13,
            this.newStripButton,
            this.newWindowStripButton,
            this.phasorStripButton,
            this.toolStripSeparator14,
            this.infoStripButton});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ToolStripBorder = System.Drawing.Color.Black;
            this.toolStrip1.ToolStripContentPanelGradientBegin = System.Drawing.Color.FromArgb(0, 0, 192);
            this.toolStrip1.ToolStripContentPanelGradientEnd = System.Drawing.Color.FromArgb(192, 0, 192);
            this.toolStrip1.ToolStripDropDownBackground = System.Drawing.Color.White;
            this.toolStrip1.ToolStripGradientBegin = System.Drawing.Color.Lavender;
            this.toolStrip1.ToolStripGradientEnd = System.Drawing.Color.LightSteelBlue;
            this.toolStrip1.ToolStripGradientMiddle = System.Drawing.Color.Lavender;
            // 
            // openStripButton
            // 
            resources.ApplyResources(this.openStripButton, "openStripButton");
            this.openStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openStripButton.Name = "openStripButton";
            this.openStripButton.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // printStripButton
            // 
            resources.ApplyResources(this.printStripButton, "printStripButton");
            this.printStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printStripButton.Name = "printStripButton";
            this.printStripButton.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // autoScaleStripButton
            // 
            resources.ApplyResources(this.autoScaleStripButton, "autoScaleStripButton");
            this.autoScaleStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.autoScaleStripButton.Name = "autoScaleStripButton";
            this.autoScaleStripButton.Click += new System.EventHandler(this.skalaAutomatycznaToolStripMenuItem_Click);
            // 
            // defaultScaleStripButton
            // 
            resources.ApplyResources(this.defaultScaleStripButton, "defaultScaleStripButton");
            this.defaultScaleStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.defaultScaleStripButton.Name = "defaultScaleStripButton";
            this.defaultScaleStripButton.Click += new System.EventHandler(this.skalaDomyślnaToolStripMenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // hideToolStripButton
            // 
            resources.ApplyResources(this.hideToolStripButton, "hideToolStripButton");
            this.hideToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hideToolStripButton.Name = "hideToolStripButton";
            this.hideToolStripButton.Click += new System.EventHandler(this.ukryjToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // zoomStripButton
            // 
            resources.ApplyResources(this.zoomStripButton, "zoomStripButton");
            this.zoomStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomStripButton.Name = "zoomStripButton";
            this.zoomStripButton.Click += new System.EventHandler(this.przybliżToolStripMenuItem_Click);
            // 
            // unzoomStripButton
            // 
            resources.ApplyResources(this.unzoomStripButton, "unzoomStripButton");
            this.unzoomStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unzoomStripButton.Name = "unzoomStripButton";
            this.unzoomStripButton.Click += new System.EventHandler(this.oddalToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // optionsButton
            // 
            resources.ApplyResources(this.optionsButton, "optionsButton");
            this.optionsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optionsButton.Name = "optionsButton";
            this.optionsButton.Click += new System.EventHandler(this.opcjeToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // newStripButton
            // 
            resources.ApplyResources(this.newStripButton, "newStripButton");
            this.newStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newStripButton.Name = "newStripButton";
            this.newStripButton.Click += new System.EventHandler(this.stwórzNowyToolStripMenuItem_Click);
            // 
            // newWindowStripButton
            // 
            resources.ApplyResources(this.newWindowStripButton, "newWindowStripButton");
            this.newWindowStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newWindowStripButton.Name = "newWindowStripButton";
            this.newWindowStripButton.Click += new System.EventHandler(this.stwórzNowyWNowymOknieToolStripMenuItem_Click);
            // 
            // phasorStripButton
            // 
            resources.ApplyResources(this.phasorStripButton, "phasorStripButton");
            this.phasorStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.phasorStripButton.Name = "phasorStripButton";
            this.phasorStripButton.Click += new System.EventHandler(this.wykresWskazowyToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // infoStripButton
            // 
            resources.ApplyResources(this.infoStripButton, "infoStripButton");
            this.infoStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.infoStripButton.Name = "infoStripButton";
            this.infoStripButton.Click += new System.EventHandler(this.informacjeToolStripMenuItem_Click);
            // 
            // display
            // 
            resources.ApplyResources(this.display, "display");
            this.display.AnalogHeight = 100F;
            this.display.BackColor = System.Drawing.Color.Lavender;
            this.display.BackgroundColorBot = System.Drawing.Color.White;
            this.display.BackgroundColorTop = System.Drawing.Color.White;
            this.display.ComData = null;
            this.display.DashedGridColor = System.Drawing.Color.Blue;
            this.display.DigitalHeight = 10F;
            this.display.DoubleBuffering = true;
            this.display.Name = "display";
            this.display.OpenFilePath = "";
            this.display.SolidGridColor = System.Drawing.Color.Blue;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.display);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStripMenuItem layoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem colorSchemesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem whiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lightBlueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem greenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem comtradeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private PlotterDisplayEx display;
        private System.Windows.Forms.ToolStripMenuItem oProgramieToolStripMenuItem;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.ToolStripMenuItem skalaAutomatycznaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem skalaDomyślnaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zapiszJakoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stronaPierwotnaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stronaWtórnaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zapiszJakoPlikBinarnyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ukryjToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem skalaAutomatycznaGrupowaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem wykresToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem przybliżToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oddalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stwórzNowyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stwórzNowyWNowymOknieToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wykresWskazowyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem informacjeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton openStripButton;
        private System.Windows.Forms.ToolStripButton printStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton autoScaleStripButton;
        private System.Windows.Forms.ToolStripButton defaultScaleStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton hideToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton zoomStripButton;
        private System.Windows.Forms.ToolStripButton unzoomStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton optionsButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripButton newStripButton;
        private System.Windows.Forms.ToolStripButton newWindowStripButton;
        private System.Windows.Forms.ToolStripButton phasorStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton infoStripButton;
        private CustomMenuStrip menuStrip1;
        private CustomToolStrip toolStrip1;
    }
}
