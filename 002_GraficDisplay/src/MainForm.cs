/*
 * Main window of a COMTRADE recording viewer: it reads a .cfg/.dat pair plus the .hdr, .inf and
 * .xml files that share its base name, builds one DataSource per analog or digital channel and
 * hands them to the PlotterDisplayEx control. Menu items and toolbar buttons both route to the
 * handlers here, and many of them only forward to the display. Three fields hold the shared state:
 * openCfgFile is set only after a recording has loaded and decides whether saving is possible,
 * CurColorSchema picks the palette applied after each load or scheme change, and NumGraphs counts
 * the channels of the last load. On close, Save writes each channel's position, visibility, Y
 * range and derivation into the .xml side file, and LoadXml reads it back during the next
 * LoadFile.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Xml;

namespace GraficDisplay
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Exposes the plot control so other windows can reach the loaded channels and graph
        /// operations.
        /// </summary>
        public PlotterDisplayEx Display
        {
            get { return display; }
        }

        /// <summary>The document that prints this window, through PrintToGraphics.</summary>
        public System.Drawing.Printing.PrintDocument PrintDocument
        {
            get { return printDocument1; }
        }
        
        /// <summary>
        /// Scheme key matched by the switch statements and by UpdateColorSchemaMenu; a value none
        /// of them knows gives no colors and no checked menu item.
        /// </summary>
        string CurColorSchema = "WHITE";
        /// <summary>
        /// Total of analog plus digital channels of the last loaded recording; ApplyColorSchema
        /// uses it as the loop bound for most schemes.
        /// </summary>
        public int NumGraphs;
        DateTime lastTimerTick = DateTime.Now;       
        
        PlotterGraphSelectCurvesForm graphPropertiesForm;

        /// <summary>
        /// Full path of the loaded .cfg, or empty before any load succeeds; both save-as handlers
        /// and Save do nothing while it is empty.
        /// </summary>
        string openCfgFile = "";

        /// <summary>
        /// Opens an empty window in the thread's current culture and applies the default WHITE
        /// scheme through UpdateColorSchemaMenu.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            display.Smoothing = System.Drawing.Drawing2D.SmoothingMode.None;
            display.Refresh();
            UpdateColorSchemaMenu();

            display.SetInfo("", "", "", "", "", "");
        }

        /// <summary>
        /// Sets the culture first and then builds the controls, so the localized texts and the date
        /// and number formats below follow the chosen language.
        /// </summary>
        public MainForm(string path, Language lang)
        {
            // Any language other than English falls back to Polish.
            if (lang == Language.English)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }
            else
            {
                // CurrentCulture also decides the date separator: the "/" in the custom formats
                // used by LoadFile becomes the culture's separator.
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("pl");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl");                
            }

            // InitializeComponent must run after the culture change, because ApplyResources picks
            // texts by CurrentUICulture at that moment.
            InitializeComponent();

            display.Smoothing = System.Drawing.Drawing2D.SmoothingMode.None;
            display.Refresh();
            // Checks the WHITE menu item, colors the display and redraws it before any recording
            // is shown.
            UpdateColorSchemaMenu();

            // The info window starts empty, and LoadFile fills it. A missing path opens an empty
            // window. Errors from LoadFile are not caught here.
            display.SetInfo("", "", "", "", "", "");
            // A path that does not exist leaves the window empty without any message.
            if (File.Exists(path))
            {
                LoadFile(path);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        private void RefreshGraph()
        {
            display.Refresh();            
        }

        //get correct color number for graphs depending on color schema
        public System.Drawing.Color GetGraphColorFromSchema(int num)
        {
            // Returns the palette color for the graph at position num and also stores it in that
            // source's GraphColor through the assignment expression.
            DataSource ds = display.GetDataSource(num);
            // Each scheme has seven colors that repeat by num % 7; for num = 9 the index is 2, so
            // WHITE gives DarkCyan.
            switch (CurColorSchema)
            {
                case "DARK_GREEN":
                    // Every entry of the DARK_GREEN palette is the same green, so all graphs look
                    // alike under that scheme.
                    Color[] greenColors = { Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0)};
                    return ds.GraphColor = greenColors[num % 7];                               

                case "WHITE":
                    Color[] whiteColors = { Color.DarkRed, Color.DarkSlateGray, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    return ds.GraphColor = whiteColors[num % 7];
                      
                case "BLUE":
                    Color[] blueColors = { Color.Red, Color.Orange, Color.Yellow, Color.LightGreen, Color.Blue, Color.DarkSalmon, Color.LightPink};
                    return ds.GraphColor = blueColors[num % 7];                   
                    

                case "GRAY":
                    Color[] grayColors = { Color.DarkRed, Color.DarkSlateGray, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    return ds.GraphColor = grayColors[num % 7];                                        

                case "RED":
                    Color[] redColors = { Color.DarkCyan, Color.Yellow, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    return ds.GraphColor = redColors[num % 7];                                        

                case "LIGHT_BLUE":
                    Color[] lightBlueColors = { Color.DarkRed, Color.DarkSlateGray, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    return ds.GraphColor = lightBlueColors[num % 7];
                    

                case "BLACK":
                    Color[] blackColors = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(64, 64, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(255, 128, 0) };
                    return ds.GraphColor = blackColors[num % 7];                                      
            }
            // Only an unknown scheme reaches here; the source's color is then left as it was.
            return Color.Black;
        }

        /// <summary>
        /// Recolors the graphs and sets the background gradient and grid colors of the current
        /// scheme; the caller has to refresh the display afterwards.
        /// </summary>
        private void ApplyColorSchema()
        {
            switch (CurColorSchema)
            {               

                case "DARK_GREEN":
                    Color[] greenColors = { Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 0) };
                    // DARK_GREEN walks every source the display holds, while the other schemes
                    // below walk indices 0 to NumGraphs - 1.
                    for (int i = 0; i < display.DataSourceNum; i++)
                        display.SetDataSourceColor(i, greenColors[i % 7]);

                    display.BackgroundColorTop = Color.FromArgb(0, 64, 0);
                    display.BackgroundColorBot = Color.FromArgb(0, 64, 0);
                    display.SolidGridColor = Color.FromArgb(0, 128, 0);
                    display.DashedGridColor = Color.FromArgb(0, 128, 0);
                    break;

                case "WHITE":
                    Color[] whiteColors = { Color.DarkRed, Color.DarkSlateGray, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    // Colors repeat every seven graphs, so graph 7 gets the same DarkRed as graph
                    // 0.
                    for (int i = 0; i < NumGraphs; i++)
                        display.SetDataSourceColor(i, whiteColors[i % 7]);

                    display.BackgroundColorTop = Color.White;
                    display.BackgroundColorBot = Color.White;
                    display.SolidGridColor = Color.LightGray;
                    display.DashedGridColor = Color.LightGray;
                    break;

                case "BLUE":
                    Color[] blueColors = { Color.Red, Color.Orange, Color.Yellow, Color.LightGreen, Color.Blue, Color.DarkSalmon, Color.LightPink };
                    for (int i = 0; i < NumGraphs; i++)
                        display.SetDataSourceColor(i, blueColors[i % 7]);

                    display.BackgroundColorTop = Color.Navy;
                    display.BackgroundColorBot = Color.FromArgb(0, 0, 64);
                    display.SolidGridColor = Color.Blue;
                    display.DashedGridColor = Color.Blue;                    
                    break;

                case "GRAY":
                    Color[] grayColors = { Color.DarkRed, Color.DarkSlateGray, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    for (int i = 0; i < NumGraphs; i++)
                        display.SetDataSourceColor(i, grayColors[i % 7]);

                    display.BackgroundColorTop = Color.White;
                    display.BackgroundColorBot = Color.LightGray;
                    display.SolidGridColor = Color.LightGray;
                    display.DashedGridColor = Color.LightGray;
                    break;
                    
                case "RED":
                    Color[] redColors = { Color.DarkCyan, Color.Yellow, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    for (int i = 0; i < NumGraphs; i++)
                        display.SetDataSourceColor(i, redColors[i % 7]);

                    display.BackgroundColorTop = Color.DarkRed;
                    display.BackgroundColorBot = Color.Black;
                    display.SolidGridColor = Color.Red;
                    display.DashedGridColor = Color.Red;
                    break;  

                case "LIGHT_BLUE":
                    Color[] lightBlueColors = { Color.DarkRed, Color.DarkSlateGray, Color.DarkCyan, Color.DarkGreen, Color.DarkBlue, Color.DarkMagenta, Color.DeepPink };
                    for (int i = 0; i < NumGraphs; i++)
                        display.SetDataSourceColor(i, lightBlueColors[i % 7]);

                    display.BackgroundColorTop = Color.White;
                    display.BackgroundColorBot = Color.FromArgb(183, 183, 255);
                    display.SolidGridColor = Color.Blue;
                    display.DashedGridColor = Color.Blue; 
                    break;

                case "BLACK":
                    Color[] blackColors = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(64, 64, 255), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(255, 128, 0) };
                    for (int i = 0; i < NumGraphs; i++)
                        display.SetDataSourceColor(i, blackColors[i % 7]);

                    display.BackgroundColorTop = Color.Black;
                    display.BackgroundColorBot = Color.Black;
                    display.SolidGridColor = Color.DarkGray;
                    display.DashedGridColor = Color.DarkGray; 
                    break;
            }                       
        }

        /// <summary>
        /// The side file is written before the display is disposed, because Save reads every
        /// source's state from it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            Save();

            display.Dispose();
            base.OnClosing(e);
        }

        /// <summary>
        /// Each scheme handler only stores the key; UpdateColorSchemaMenu then moves the check
        /// mark, applies the colors and redraws.
        /// </summary>
        private void blueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurColorSchema = "BLUE";
            UpdateColorSchemaMenu();
        }

        private void whiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurColorSchema = "WHITE";
            UpdateColorSchemaMenu();
        }

        private void grayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurColorSchema = "GRAY";
            UpdateColorSchemaMenu();
        }

        private void lightBlueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurColorSchema = "LIGHT_BLUE";
            UpdateColorSchemaMenu();
        }

        private void blackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurColorSchema = "BLACK";
            UpdateColorSchemaMenu();
        }

        private void redToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurColorSchema = "RED";
            UpdateColorSchemaMenu();
        }

        private void greenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurColorSchema = "DARK_GREEN";
            UpdateColorSchemaMenu();
        }

        /// <summary>
        /// Clears all seven check marks and then checks only the one matching CurColorSchema, so
        /// exactly one item is checked for a known key.
        /// </summary>
        private void UpdateColorSchemaMenu()
        {
            blueToolStripMenuItem.Checked = false;
            whiteToolStripMenuItem.Checked = false;
            grayToolStripMenuItem.Checked = false;
            lightBlueToolStripMenuItem.Checked = false;
            blackToolStripMenuItem.Checked = false;
            redToolStripMenuItem.Checked = false;
            greenToolStripMenuItem.Checked = false;            

            if (CurColorSchema == "WHITE")
                whiteToolStripMenuItem.Checked = true;

            if (CurColorSchema == "BLUE")
                blueToolStripMenuItem.Checked = true;

            if (CurColorSchema == "GRAY")
                grayToolStripMenuItem.Checked = true;

            if (CurColorSchema == "LIGHT_BLUE")
                lightBlueToolStripMenuItem.Checked = true;

            if (CurColorSchema == "BLACK")
                blackToolStripMenuItem.Checked = true;

            if (CurColorSchema == "RED")
                redToolStripMenuItem.Checked = true;

            if (CurColorSchema == "DARK_GREEN")
                greenToolStripMenuItem.Checked = true;

            // Applying the colors here means a scheme change takes effect at once on an already
            // loaded recording.
            ApplyColorSchema();
            display.Refresh();
        }

        /// <summary>
        /// Loads a recording, replaces every graph in the display, restores the saved layout and
        /// redraws. Errors from reading the .cfg or .dat propagate to the caller; the menu and
        /// drag-drop handlers show them in a message box.
        /// </summary>
        public void LoadFile(string cfg)
        {
            // A bare file name gets its folder, so the companion files are found beside it.
            cfg = Path.GetFullPath(cfg);
            // The companion files share the .cfg base name and folder, for example C:\rec\a.cfg
            // gives C:\rec\a.dat, a.hdr, a.inf and a.xml.
            string dat = Path.GetDirectoryName(cfg) + "\\" + Path.GetFileNameWithoutExtension(cfg) + ".dat";
            string hdr = Path.GetDirectoryName(cfg) + "\\" + Path.GetFileNameWithoutExtension(cfg) + ".hdr";
            string inf = Path.GetDirectoryName(cfg) + "\\" + Path.GetFileNameWithoutExtension(cfg) + ".inf";
            string xml = Path.GetDirectoryName(cfg) + "\\" + Path.GetFileNameWithoutExtension(cfg) + ".xml";

            ComtradeData cd = new ComtradeData();
            cd.Load(cfg, dat);
            // The X range ends at the last sample's timestamp; a recording without a sample fails
            // here, before anything is cleared.
            long lastTimestamp = cd.DatValues[cd.DatValues.Count - 1].Timestamp;
            // A recording that cannot be read leaves the open one, and its side file, as they were.
            openCfgFile = cfg;

            // Diary text and the header's program and source lines go only to the display's info
            // panel.
            string diary = cd.GetInfDiary(inf);

            string hdrFileProgram;
            string hdrFileSource;
            cd.GetHdrProgramAndSource(hdr, out hdrFileProgram, out hdrFileSource);

            // Layout stays suspended until the graphs and the side file are applied, and is
            // resumed near the end of this method.
            SuspendLayout();

            // Analog channels come first and digital ones follow, and the loop below relies on
            // that order.
            NumGraphs = cd.AnalogChannels.Length + cd.DigitalChannels.Length;

            // Clearing the display's sources drops every graph of the previous recording,
            // including derived ones, before the new ones are inserted.
            display.ClearDataSource();
            display.SetDisplayRangeX(0, lastTimestamp);
            display.SetMaxXValue(lastTimestamp);
            display.SetInfo(cd.StationName + ", " + cd.IdNumber, cd.FirstDataTime.ToString("dd/MM/yyyy HH:mm:ss.ffffff"),
                            cd.TriggerPointTime.ToString("dd/MM/yyyy HH:mm:ss.ffffff"), diary, hdrFileProgram, hdrFileSource);

            // The trigger offset from the first sample is passed to SetDistStart in a number that
            // depends on the time unit.
            TimeSpan ts = cd.TriggerPointTime.Subtract(cd.FirstDataTime);

            // For a trigger 0.25 s after the first sample, "s" and "ms" both give 250, and any
            // other unit, such as "µs", gives 250000.
            if (cd.TimeUnit == "s")
                display.SetDistStart((int)(ts.TotalSeconds * 1000));
            else if (cd.TimeUnit == "ms")
                display.SetDistStart((int)(ts.TotalMilliseconds));
            else
                display.SetDistStart((int)(ts.TotalMilliseconds * 1000));
            display.SetDistStartInfo(cd.TriggerPointTime.ToString("dd/MM/yyyy HH:mm:ss.ffffff"));
            display.SetDistStartInfoDT(cd.TriggerPointTime);
            display.ComData = cd;

            // The axis unit label is one step coarser than the file's time unit; an unknown unit
            // leaves the label unchanged.
            if (cd.TimeUnit == "µs")
                display.SetUnit("ms");
            if (cd.TimeUnit == "ms")
                display.SetUnit("s");
            if (cd.TimeUnit == "s")
                display.SetUnit("min");
                                 
            // Keeps the too-many-graphs warning to a single message box per load, and the flag is
            // also passed to InsertDataSource.
            bool maxGraphsMessageHasBeenShown = false;
            //create graphs
            for (int i = 0; i < NumGraphs; i++)
            {
                DataSource ds = new DataSource(i);

                // Index i below the analog count selects an analog channel; later indices map to
                // digital channel i minus the analog count.
                if (i < cd.AnalogChannels.Length)
                {
                    ds.AnalogData = cd.AnalogChannels[i];
                    ds.CurGraphHeight = display.AnalogHeight;
                    ds.GraphType = GraphType.ANALOG;
                    // Each analog graph starts on the winding side its channel declares; the
                    // primary and secondary menu items change this later.
                    ds.SelectedWinding = cd.AnalogChannels[i].PS;
                }
                else
                {                    
                    ds.DigitalData = cd.DigitalChannels[i - cd.AnalogChannelsNumber];
                    ds.CurGraphHeight = display.DigitalHeight;
                    ds.GraphType = GraphType.DIGITAL;
                }

                // Digital graphs show only the channel id, analog ones add the unit in
                // parentheses, for example "IL1(A)".
                if (ds.GraphType == GraphType.DIGITAL)
                    ds.Name = cd.GetChannelId(i);
                else
                    ds.Name = cd.GetChannelId(i) + "(" + cd.GetChannelUnit(i) + ")";
                // The caption and the display's file path are set once per channel, and the values
                // all come from the same cfg.
                Text = "ComtradeViewer - " + cfg;
                display.OpenFilePath = cfg;

                ds.Length = cd.DatValues.Count;

                //default y range for source
                double minVal, maxVal;
                // The starting Y range is the channel's raw minimum and maximum scaled by A and B;
                // with Min = -100, Max = 100, A = 0.5 and B = 2 it becomes -48 to 52.
                if (cd.AnalogChannelsNumber > i)
                {
                    minVal = cd.AnalogChannels[i].Min * cd.AnalogChannels[i].A + cd.AnalogChannels[i].B;
                    maxVal = cd.AnalogChannels[i].Max * cd.AnalogChannels[i].A + cd.AnalogChannels[i].B;
                }
                else
                {
                    // Digital channels get a fixed 0 to 1 range.
                    minVal = 0;
                    maxVal = 1;
                }

                // Analog values are refreshed before the Y range is set, and digital graphs skip
                // this step.
                if (ds.GraphType != GraphType.DIGITAL)
                    ds.RefreshValues(true);
                
                ds.SetDisplayRangeY((float)minVal, (float)maxVal);
                ds.SetGridDistanceY((float)minVal, (float)maxVal);

                //calculate rms, avg, sum, etc. values for given channels
                cd.CalcValues(ds, i);

                // A true result is treated as the display having hit its graph limit, and the
                // warning is shown only the first time.
                if (display.InsertDataSource(ds, false, maxGraphsMessageHasBeenShown))
                {
                    if (!maxGraphsMessageHasBeenShown)
                        MessageBox.Show(Strings.MaxGraphs, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    maxGraphsMessageHasBeenShown = true;
                }
            }

            // Heights are recomputed only after every source is inserted, so the layout takes all
            // graphs into account.
            display.RefreshHeight(true);

            // Colors are applied after insertion because the scheme loops address graphs by their
            // position in the display.
            ApplyColorSchema();

            // Every analog graph then gets the group automatic scale, the same steps as the group
            // auto-scale menu item, and the side file below can still override the range.
            for (int i = 0; i < display.DataSourceNum; i++)
            {
                DataSource ds = display.GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    double minValue, maxValue;
                    display.SetGroupAutoGraphScale(i, out minValue, out maxValue);
                    ds.RefreshValues(false);
                }
            }

            // The saved layout is applied last, so its Y ranges, visibility and channel order win
            // over the defaults computed above.
            LoadXml(xml);

            ResumeLayout();

            display.Refresh();
        }

        /// <summary>
        /// Forwards a phasor position to the display unchanged.
        /// </summary>
        public void SetPhasorLoc(int loc)
        {
            display.SetPhasorLoc(loc);
        }

        /// <summary>
        /// Shared by the load menu item and the open toolbar button.
        /// </summary>
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Filter index 1 is the first pair in the localized filter string.
                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Filter = Strings.PlikiCOMTRADECfgCfgAllFiles;
                openFileDialog.FilterIndex = 1;

                DialogResult dialogResult = openFileDialog.ShowDialog();

                if (dialogResult == DialogResult.OK)
                {
                    string cfg = openFileDialog.FileName;
                    LoadFile(cfg);
                }
            }
            catch (Exception ex)
            {
                // A failure while opening ends the handler with its message.
                MessageBox.Show(ex.Message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

        }

        private void oProgramieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About aboutForm = new About();
            aboutForm.Show();
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops show the copy cursor; other data shows that it cannot be dropped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Only the first dropped file is used, and only if its name ends in .cfg in any
                // letter case; anything else is ignored without a message.
                Array a = (Array)e.Data.GetData(DataFormats.FileDrop);

                if (a != null)
                {
                    string filePath = a.GetValue(0).ToString();
                    if (filePath.ToLower().EndsWith(".cfg"))
                        LoadFile(filePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Used by both the print menu item and the print toolbar button; the preview belongs to
        /// the display control.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.ShowPrintPreview();
        }

        /// <summary>
        /// Renders the whole window, menus and toolbar included, into a bitmap and draws it scaled
        /// into the given page area with its aspect ratio kept.
        /// </summary>
        public void PrintToGraphics(Graphics graphics, Rectangle bounds)
        {
            // The bitmap has the window's outer size and is disposed after drawing.
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            this.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));

            // Only the size of bounds is used; the image is placed at (0,0) of the page graphics.
            Rectangle nb = new Rectangle(0, 0, bounds.Width, bounds.Height);

            double ratio1 = (double)bmp.Width / bounds.Width;
            double ratio2 = (double)bmp.Height / bounds.Height;

            // The side with the smaller ratio shrinks. A 800x600 window in 400x400 bounds gives
            // ratios 2 and 1.5, so the height becomes 1.5 * 400 / 2 = 300 and the image is
            // 400x300.
            if (ratio1 < ratio2)
                nb.Width = (int)(ratio1 * nb.Width / ratio2);
            else
                nb.Height = (int)(ratio2 * nb.Height / ratio1);

            // Display units make the target rectangle measured in the page's display units.
            graphics.PageUnit = GraphicsUnit.Display;            
            graphics.DrawImage(bmp, nb);
            bmp.Dispose();
        }

        /// <summary>
        /// Prints into the margin area of each page; one page is produced, since HasMorePages is
        /// never set.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            PrintToGraphics(e.Graphics, e.MarginBounds);
        }

        /// <summary>
        /// Per-graph automatic scale: each analog graph's values are refreshed first and then its
        /// own range is fitted; digital graphs keep theirs.
        /// </summary>
        private void skalaAutomatycznaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < display.DataSourceNum; i++)
            {
                DataSource ds = display.GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    // The min and max that the scale methods return are not used by these
                    // handlers.
                    ds.RefreshValues(true);

                    double minValue, maxValue;
                    display.SetAutoGraphScale(i, out minValue, out maxValue);
                }
            }
        }

        /// <summary>
        /// Group automatic scale, the same steps LoadFile runs after inserting the graphs; here the
        /// scale is set before the values are refreshed.
        /// </summary>
        private void skalaAutomatycznaGrupowaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < display.DataSourceNum; i++)
            {
                DataSource ds = display.GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    double minValue, maxValue;
                    display.SetGroupAutoGraphScale(i, out minValue, out maxValue);
                    ds.RefreshValues(false);
                }
            }
        }

        /// <summary>
        /// Returns each analog graph to the display's default range after refreshing its values.
        /// </summary>
        private void skalaDomyślnaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < display.DataSourceNum; i++)
            {
                DataSource ds = display.GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    ds.RefreshValues(true);

                    double minValue, maxValue;
                    display.SetDefaultGraphScale(i, out minValue, out maxValue);
                }
            }
        }

        /// <summary>
        /// Writes the open recording under a new name with an ASCII .dat; without a loaded
        /// recording the item does nothing.
        /// </summary>
        private void zapiszJakoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (openCfgFile != "")
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    saveFileDialog.FileName = Path.GetFileName(openCfgFile);
                    saveFileDialog.Filter = Strings.PlikiCOMTRADECfgCfgAllFiles;
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.AddExtension = true;

                    // A cancelled dialog writes nothing.
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        //dat & cfg files
                        string cfg = openCfgFile;
                        string dat = Path.GetDirectoryName(cfg) + "\\" + Path.GetFileNameWithoutExtension(cfg) + ".dat";

                        // The data is read again from the source files on disk, so the output
                        // reflects those files and not the display's current graphs.
                        ComtradeData cd = new ComtradeData();
                        cd.Load(cfg, dat);

                        //copy other files
                        string[] files = Directory.GetFiles(Path.GetDirectoryName(openCfgFile), Path.GetFileNameWithoutExtension(openCfgFile) + ".*");
                        // Every file that shares the source base name is copied under the new name
                        // with overwrite, and this includes the .xml layout. The .dat and .cfg are
                        // written after the copy so they replace the copied ones.
                        // Under the recording's own name its files stay, and the .dat and .cfg are
                        // rewritten below.
                        if (Path.GetFullPath(saveFileDialog.FileName) != Path.GetFullPath(cfg))
                        {
                            foreach (string file in files)
                            {
                                File.Copy(file, Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + Path.GetExtension(file), true);
                            }
                        }
                        // The new .dat takes the chosen file's base name and folder, whatever
                        // extension was typed.
                        cd.SaveASCIIDat(Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + ".dat");

                        //replace content of .cfg file
                        StreamReader sr = new StreamReader(cfg);
                        // The reader is closed before the writer opens, which matters when the
                        // target .cfg is the source file itself.
                        string content = sr.ReadToEnd();
                        sr.Close();
                        // Only a BINARY word standing on its own CRLF-delimited line is changed;
                        // every other line of the .cfg is copied as it is.
                        content = content.Replace("\r\nBINARY\r\n", "\r\nASCII\r\n");
                        StreamWriter sw = new StreamWriter(Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + ".cfg");
                        sw.Write(content);
                        sw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure during the save ends the handler with its message.
                MessageBox.Show(ex.Message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Switches every analog graph to primary values; graphs already on the primary side are
        /// not recomputed, and a single redraw follows.
        /// </summary>
        private void stronaPierwotnaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < display.DataSourceNum; i++)
            {
                DataSource ds = display.GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    // The value refresh runs only on an actual change, which skips repeated work
                    // when the menu item is clicked twice.
                    if (ds.SelectedWinding != Winding.Primary)
                    {
                        ds.SelectedWinding = Winding.Primary;
                        ds.RefreshValues(true);
                    }
                }
            }
            display.Refresh();
        }

        /// <summary>
        /// Mirror of the primary handler for the secondary side.
        /// </summary>
        private void stronaWtórnaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < display.DataSourceNum; i++)
            {
                DataSource ds = display.GetDataSource(i);
                if (ds.GraphType != GraphType.DIGITAL)
                {
                    if (ds.SelectedWinding != Winding.Secondary)
                    {
                        ds.SelectedWinding = Winding.Secondary;
                        ds.RefreshValues(true);
                    }
                }
            }
            display.Refresh();
        }

        /// <summary>
        /// Same flow as the ASCII save, but it writes a binary .dat and marks the .cfg BINARY.
        /// </summary>
        private void zapiszJakoPlikBinarnyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (openCfgFile != "")
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();

                    saveFileDialog.FileName = Path.GetFileName(openCfgFile);
                    saveFileDialog.Filter = Strings.PlikiCOMTRADECfgCfgAllFiles;
                    saveFileDialog.FilterIndex = 1;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.AddExtension = true;

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        //dat & cfg files
                        string cfg = openCfgFile;
                        string dat = Path.GetDirectoryName(cfg) + "\\" + Path.GetFileNameWithoutExtension(cfg) + ".dat";

                        ComtradeData cd = new ComtradeData();
                        cd.Load(cfg, dat);

                        //copy other file
                        string[] files = Directory.GetFiles(Path.GetDirectoryName(openCfgFile), Path.GetFileNameWithoutExtension(openCfgFile) + ".*");
                        // The sibling copy is skipped when the target is the open recording
                        // itself, so its own files are not copied onto themselves.
                        if (Path.GetFullPath(saveFileDialog.FileName) != Path.GetFullPath(cfg))
                        {
                            foreach (string file in files)
                            {
                                File.Copy(file, Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + Path.GetExtension(file), true);
                            }
                        }
                        cd.SaveBinaryDat(Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + ".dat");

                        //replace content of .cfg file
                        StreamReader sr = new StreamReader(cfg);
                        string content = sr.ReadToEnd();
                        sr.Close();
                        // Lines that already say BINARY, or an ASCII word not on its own CRLF
                        // line, stay unchanged.
                        content = content.Replace("\r\nASCII\r\n", "\r\nBINARY\r\n");
                        StreamWriter sw = new StreamWriter(Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + ".cfg");
                        sw.Write(content);
                        sw.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        private void display_KeyDown(object sender, KeyEventArgs e)
        {            
        }

        private void display_KeyUp(object sender, KeyEventArgs e)
        {            
        }

        /// <summary>
        /// Shared by the hide menu item and the hide toolbar button; the display decides which
        /// graphs count as selected.
        /// </summary>
        private void ukryjToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.HideSelected();
        }


        /// <summary>
        /// Writes the side file on demand, through the same Save that runs on closing.
        /// </summary>
        private void zapiszToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Applies a saved .xml layout: channels it still finds get their Y range and visibility,
        /// and entries with no matching channel are offered for recreation as derived graphs.
        /// </summary>
        private void LoadXml(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);

                    // Entries whose Index has no source in the display are collected, because they
                    // describe derived graphs that a fresh load does not create.
                    List<XmlNode> added = new List<XmlNode>();
                    foreach (XmlNode ch in doc.SelectNodes(".//CHANNEL"))
                    {
                        // Index is the data source's own index, not its position, so a saved entry
                        // matches its channel even after the graphs were reordered.
                        var index = int.Parse(Utilities.FindAttrValue(ch, "Index"));
                        var ds = Display.GetDataSourceByIndex(index);
                        if (ds != null)
                        {
                            // YD0 and YD1 are written and read with the invariant culture, so a
                            // file saved in one language opens with the same ranges in the other.
                            ds.SetDisplayRangeY(float.Parse(Utilities.FindAttrValue(ch, "YD0"), CultureInfo.InvariantCulture), float.Parse(Utilities.FindAttrValue(ch, "YD1"), CultureInfo.InvariantCulture));
                            ds.SetGridDistanceY(float.Parse(Utilities.FindAttrValue(ch, "YD0"), CultureInfo.InvariantCulture), float.Parse(Utilities.FindAttrValue(ch, "YD1"), CultureInfo.InvariantCulture));
                            // Visible must parse as a boolean; text such as "True" or "false"
                            // works, anything else throws and ends the whole layout load.
                            Display.SetActiveGraph(ds, bool.Parse(Utilities.FindAttrValue(ch, "Visible")));
                        }
                        else
                            added.Add(ch);
                    }

                    // The dialog lists the unmatched entries, and only those the user picks are
                    // rebuilt.
                    if (added.Count > 0)
                    {
                        var frm = new GraphSumForm();
                        frm.AddItemsFromXML(added);
                        frm.ShowDialog();

                        if (frm.DialogResult == DialogResult.OK)
                        {
                            if (frm.chosenGraphs.Length >= 0)
                            {
                                foreach (var number in frm.chosenGraphs)
                                {
                                    int v1 = 0;
                                    // chosenGraphs holds positions in the added list, not channel
                                    // indices.
                                    var node = added[number];
                                    var genType = Utilities.FindAttrValue(node, "GenType");

                                    // GenType is compared with the Strings values, so it has to
                                    // equal the text Save wrote from the source's GenType.
                                    if (genType == Strings.RMS)
                                    {
                                        v1 = int.Parse(Utilities.FindAttrValue(node, "V1"));
                                        
                                        DataSource ds = display.GetDataSourceByIndex(v1);
                                        if (ds != null) display.AddRMSGraph(ds, this);
                                    }
                                    else if (genType == Strings.Avg)
                                    {
                                        v1 = int.Parse(Utilities.FindAttrValue(node, "V1"));                                        
                                        DataSource ds = display.GetDataSourceByIndex(v1);

                                        // V2 is read as whole milliseconds for the averaging
                                        // window, so "20" gives a 20 ms span.
                                        TimeSpan span = new TimeSpan(0, 0, 0, 0, int.Parse(Utilities.FindAttrValue(node, "V2")));
                                        if (ds != null) display.AddAverageGraph(ds, this, span);
                                    }
                                    else if (genType == Strings.DIF || genType == Strings.MUL || genType == Strings.MPW || genType == Strings.MI || genType == Strings.DIV || genType == Strings.FI0)
                                    {                                       
                                        // The two-source kinds read V1 and V2 as source indices,
                                        // and the graph is added only when both exist.
                                        v1 = int.Parse(Utilities.FindAttrValue(node, "V1"));
                                        DataSource ds1 = display.GetDataSourceByIndex(v1);
                                        v1 = int.Parse(Utilities.FindAttrValue(node, "V2"));
                                        DataSource ds2 = display.GetDataSourceByIndex(v1);
                                        if (ds1 != null && ds2 != null) display.AddDoubleGraph(ds1, ds2, genType, this);
                                    }
                                    else if (genType == Strings.SUM)
                                    {                                      
                                        // V1 holds indices separated by '|'; "0||3|" gives {0, 3},
                                        // because empty pieces are dropped, and any other text
                                        // fails int.Parse.
                                        string ch = Utilities.FindAttrValue(node, "V1");
                                        var chnumsStr = ch.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                        var chnumsInt = new int[chnumsStr.Length];
                                        for (int i = 0; i < chnumsStr.Length; i++)
                                            chnumsInt[i] = int.Parse(chnumsStr[i]);

                                        display.AddSumGraph(this, chnumsInt);
                                    }
                                    else if (genType == Strings.COMPLEX)
                                    {
                                        string ch = Utilities.FindAttrValue(node, "V1");
                                        var chnumsStr = ch.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                        var chnumsInt = new int[chnumsStr.Length];
                                        for (int i = 0; i < chnumsStr.Length; i++)
                                            chnumsInt[i] = int.Parse(chnumsStr[i]);

                                        display.AddComplexGraph(this, chnumsInt);
                                    }
                                    else if (genType == Strings.HAR)
                                    {
                                        // For harmonics, V1 is the source index and V2 the
                                        // harmonic order handed to the display.
                                        v1 = int.Parse(Utilities.FindAttrValue(node, "V1"));
                                        DataSource ds = display.GetDataSourceByIndex(v1);

                                        int har = int.Parse(Utilities.FindAttrValue(node, "V2"));
                                        
                                        if (ds != null) display.AddHarmonicsGraph(ds, this, har);

                                    }
                                    else if (genType == Strings.HARRMS)
                                    {
                                        v1 = int.Parse(Utilities.FindAttrValue(node, "V1"));
                                        DataSource ds = display.GetDataSourceByIndex(v1);

                                        int har = int.Parse(Utilities.FindAttrValue(node, "V2"));
                                    
                                        if (ds != null) display.AddHarmonicsRMSGraph(ds, this, har);

                                    }
                                }
                            }
                        }
                    }

                    // Channel order is restored from the document even when the dialog was
                    // cancelled or nothing was picked.
                    display.SortChannels(doc);
                }
            }
            catch (Exception)
            {                
                // Any error in the side file stops the layout load silently; settings applied
                // before the failing entry remain.
                return;
            }
        }

        /// <summary>
        /// Writes one CHANNEL node per data source into the .xml beside the open .cfg; it does
        /// nothing without a loaded file or when the .cfg no longer exists.
        /// </summary>
        private void Save()
        {
            if (openCfgFile != "")
            {
                if (File.Exists(openCfgFile))
                {
                    string xml = Path.GetDirectoryName(openCfgFile) + "\\" + Path.GetFileNameWithoutExtension(openCfgFile) + ".xml";
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml("<CHANNELS></CHANNELS>");
                    XmlNode root = doc.SelectSingleNode("./CHANNELS");

                    // The outer loop runs over source indices and the inner one finds where each
                    // sits in the display, so nodes come out in index order with their display
                    // position in Location. Positions [2, 0, 1] give Index 0 at Location 1, Index
                    // 1 at 2 and Index 2 at 0.
                    for (int i = 0; i <= display.GetLastDataSourceIndex(); i++)
                        for (int j = 0; j < display.DataSourceNum; j++)
                            if (display.GetDataSource(j).Index == i)
                            {
                                var ds = display.GetDataSource(j);

                                XmlNode ch = doc.CreateNode(XmlNodeType.Element, "CHANNEL", "");
                                XmlAttribute attr = doc.CreateAttribute("Index");
                                attr.Value = ds.Index.ToString();
                                ch.Attributes.Append(attr);

                                // Location is what SortChannels reads back to restore the
                                // on-screen order.
                                attr = doc.CreateAttribute("Location");
                                attr.Value = j.ToString();
                                ch.Attributes.Append(attr);

                                attr = doc.CreateAttribute("Name");
                                attr.Value = ds.Name;
                                ch.Attributes.Append(attr);

                                attr = doc.CreateAttribute("Visible");
                                // Visibility is taken by display position j, the same position
                                // used for Location.
                                attr.Value = display.GetActiveGraph(j).ToString();
                                ch.Attributes.Append(attr);

                                attr = doc.CreateAttribute("YD0");
                                // The invariant culture keeps the decimal point fixed so LoadXml
                                // can parse the value in either language.
                                attr.Value = ds.YD0.ToString(CultureInfo.InvariantCulture);
                                ch.Attributes.Append(attr);

                                attr = doc.CreateAttribute("YD1");
                                attr.Value = ds.YD1.ToString(CultureInfo.InvariantCulture);
                                ch.Attributes.Append(attr);

                                attr = doc.CreateAttribute("GenType");
                                // Ordinary channels have no derivation, so these three attributes
                                // become empty strings instead of being left out.
                                attr.Value = ds.GenType ?? "";
                                ch.Attributes.Append(attr);

                                attr = doc.CreateAttribute("V1");
                                attr.Value = ds.V1 ?? "";
                                ch.Attributes.Append(attr);

                                attr = doc.CreateAttribute("V2");
                                attr.Value = ds.V2 ?? "";
                                ch.Attributes.Append(attr);

                                root.AppendChild(ch);
                                // Only the first source with a given index is written; indices
                                // with no source are skipped.
                                break;
                            }

                    // A side file that cannot be written, as in a read-only folder, is reported and
                    // the window still closes.
                    try
                    {
                        // The old file is deleted before saving, and a failure in either step is
                        // reported.
                        if (File.Exists(xml))
                            File.Delete(xml);

                        doc.Save(xml);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// The options item, the zoom items, both create items, the phasor item and the info item,
        /// with their toolbar buttons, only forward to the display's own handlers.
        /// </summary>
        private void opcjeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.selectGraphsToolStripMenuItem_Click(sender, e);
        }

        private void przybliżToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.cropToolStripMenuItem_Click(sender, e);
        }

        private void oddalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.uncropToolStripMenuItem_Click(sender, e);
        }

        private void stwórzNowyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.createToolStripMenuItem_Click(sender, e);
        }

        private void stwórzNowyWNowymOknieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.stwórzNowyWNowymOknieToolStripMenuItem_Click(sender, e);
        }

        private void wykresWskazowyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.wykresWskazowyToolStripMenuItem_Click(sender, e);
        }

        private void informacjeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            display.infoToolStripMenuItem_Click(sender, e);
        }
    }
}
