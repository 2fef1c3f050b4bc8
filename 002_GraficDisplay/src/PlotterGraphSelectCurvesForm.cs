/*
 * Shows the data sources of a PlotterGraphPaneEx in a checked list, lets the user tick which ones
 * are drawn, and edits the selected source's name, colour, Y range, height and winding, plus the
 * pane's background and grid colours. The GraphPanel setter builds the list so that item i,
 * lb_Graphs.colors[i] and pane data source i refer to the same curve, and the up/down and remove
 * handlers keep that alignment by changing all three together. When the selection changes,
 * lb_Graphs_SelectedIndexChanged fills the editor fields first, and then
 * OnSelectedGraphIndexChanged copies the check marks into the pane's active flags. Edits are
 * written straight to the DataSource or pane and followed by a pane refresh. Closing only hides
 * the form, so the same instance and its state are reused.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace GraficDisplay
{
    public partial class PlotterGraphSelectCurvesForm : Form
    {
        // Defines the index of graph chosen by the user in the selection dialog.
        private int selectedGraphIndex = -1;
        // Reference to the graph pane control of the graphs.
        private PlotterGraphPaneEx gpane;
        // Reference to the display control for refreshing.
        private PlotterDisplayEx display;

        /// <summary>
        /// Wires the handlers that the designer does not register. GraphPanel must be set before
        /// the user interacts, because most handlers read gpane without a null check.
        /// </summary>
        public PlotterGraphSelectCurvesForm()
        {
            InitializeComponent();
            // OnFormClosing cancels the close and hides the form, so the same instance can be
            // shown again with its selection intact.
            FormClosing += OnFormClosing;
            // This handler runs after the designer-wired lb_Graphs_SelectedIndexChanged,
            // so selectedGraphIndex is already updated when the active flags are refreshed.
            lb_Graphs.SelectedIndexChanged += OnSelectedGraphIndexChanged;
            // Each time the form is shown, the colour buttons are reloaded from the pane's current
            // values.
            VisibleChanged += OnVisibleChanged;
            // This handler does not check the updating flag, so when UpdateSelectedGraphInfo fills
            // tb_GraphName it writes the same name back and refreshes the pane.
            tb_GraphName.TextChanged += tb_GraphName_TextChanged;
        }

        /// <summary>
        /// Renames the selected source as the user types. Empty text is ignored, so clearing the
        /// box never blanks a name. Only ds.Name is changed; the list box entry is not touched.
        /// </summary>
        private void tb_GraphName_TextChanged(object sender, EventArgs e){
            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum){
                DataSource ds = gpane.GetDataSource(selectedGraphIndex);
                string value = tb_GraphName.Text;
                if (!string.IsNullOrEmpty(value)){
                    ds.Name = value;
                    gpane.Refresh();
                }
            }
        }

        /// <summary>
        /// Property accessed by the main menu that provides a reference to the current
        /// graph pane control.
        /// </summary>
        public PlotterGraphPaneEx GraphPanel
        {
            // Rebuilds the list from scratch so that list positions equal data source indices.
            // Setting null only stores the null and leaves the old entries in place.
            set
            {
                gpane = value;
                if (gpane != null)
                {
                    // Items and colors are cleared together because every other handler indexes
                    // both lists with the same number.
                    lb_Graphs.Items.Clear();
                    lb_Graphs.colors.Clear();
                    // fill selection box with all possible curves contained in the curve collection.
                    for (int i = 0; i < gpane.DataSourceNum; i++)
                    {
                        // The colour added here depends only on the graph type: DIGITAL gets
                        // DarkViolet, ANALOG_VOLTAGE gets DarkGreen and any other type gets
                        // DarkBlue. ds.GraphColor is not read.
                        DataSource ds = gpane.GetDataSource(i);
                        // if graph already present, check its check box
                        if (gpane.GetActiveGraph(i))
                            lb_Graphs.Items.Add(ds.Name, CheckState.Checked);
                        else
                            lb_Graphs.Items.Add(ds.Name, CheckState.Unchecked);
                        // take derault color from graph list (may be overwritten by user)
                        if (ds.GraphType == GraphType.DIGITAL)
                            lb_Graphs.colors.Add(System.Drawing.Color.DarkViolet);
                        else if (ds.GraphType == GraphType.ANALOG_VOLTAGE)
                            lb_Graphs.colors.Add(System.Drawing.Color.DarkGreen);
                        else
                            lb_Graphs.colors.Add(System.Drawing.Color.DarkBlue);
                    }
                }
            }
        }

        /// <summary>
        /// Provides a reference to the display control so the form
        /// may request a manual refreh after curves have been added.
        /// </summary>
        public PlotterDisplayEx GraphDisplay
        {
            // The stored display is used only when a source is removed, to reach the MainForm
            // through its Parent.
            set
            {
                display = value;
            }
        }
        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // selectedGraphIndex stays -1 until the first selection, so the editor group stays
                // hidden until an item has been picked.
                if (selectedGraphIndex == -1)
                {
                    // disable info box if nothing selected
                    gB_SelectedGraph.Visible = false;
                }
                if (gpane != null)
                {
                    // update group limits colors
                    bt_bg_col_top.BackColor = gpane.BgndColorTop;
                    bt_bg_col_bot.BackColor = gpane.BgndColorBot;
                    bt_MajorGridColor.BackColor = gpane.MajorGridColor;
                    bt_MinorGridColor.BackColor = gpane.MinorGridColor;
                }
            } 
        }

        /// <summary>
        /// Allows the curve chosen with a left double mouse click in the graph pane
        /// to be chosen as the active curve for cursor measurement.
        /// </summary>
        /// <param name="index"></param>
        public void SelectGraph(int index)
        {
            // Indices outside the list are ignored. Setting SelectedIndex raises
            // SelectedIndexChanged, which runs both selection handlers: the editor fields are
            // filled and the active flags are synchronised.
            if (index >= 0 && index < lb_Graphs.Items.Count)
            {
                lb_Graphs.SelectedIndex = index;
                button1.Focus(); // once curve chosen, shift focus to OK button
            }
        }

        /// <summary>
        /// Once the user has selected the graph to be used for cursor evaluation,
        /// check if the number of graph not overflows.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedGraphIndexChanged(object sender, EventArgs e)
        {
            // When the pane reports it is full, the currently selected item is the one that gets
            // unchecked. RefreshGraphs then pushes the resulting check states into the pane.
            if (gpane.PanelFull && lb_Graphs.SelectedIndex >= 0)
            {
                // show a warning message that the graph is full
                MessageBox.Show(Strings.MaxGraphs, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // remove check mark
                lb_Graphs.SetItemChecked(lb_Graphs.SelectedIndex, false);
            }
            RefreshGraphs();
        }

        /// <summary>
        /// Intercepts the callback from closing the dialog.
        /// Cancels the closing and hides the dialog instead.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Hiding comes first and e.Cancel then stops the close, so the form is not disposed
            // when the user closes it.
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Event callback for the OK button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void lb_Graphs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex can be -1 when nothing is selected, and the range checks in the edit
            // handlers then make them do nothing.
            selectedGraphIndex = lb_Graphs.SelectedIndex;
            UpdateSelectedGraphInfo();
            gB_SelectedGraph.Visible = true;
        }
        /// <summary>
        /// True only while UpdateSelectedGraphInfo writes into the edit controls, so their change
        /// handlers do not write back. Without it, setting maxBox.Text before minBox.Text would
        /// make maxBox_TextChanged apply the new graph's max together with the previous graph's
        /// min.
        /// </summary>
        private Boolean updating = false;

        private void UpdateSelectedGraphInfo()
        {
            updating = true;
            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                DataSource ds = gpane.GetDataSource(selectedGraphIndex);
                btn_GraphColor.BackColor = ds.GraphColor;
                tb_GraphName.Text = ds.Name;
                float min, max;
                // The range is formatted with the current culture, and maxBox_TextChanged parses
                // it back with double.TryParse, which also uses the current culture.
                ds.GetDisplayRangeY(out min, out max);
                maxBox.Text = max.ToString();
                minBox.Text = min.ToString();
                sizeBox.Text = "" + ds.CurGraphHeight;

                // windingBox holds two items, so this relies on the Winding value of the source
                // matching item position 0 or 1.
                windingBox.SelectedIndex = (int)ds.SelectedWinding;

                // DIGITAL sources allow only the colour to be edited here. SUM sources allow
                // scaling and size but not colour or winding. Every other type enables all
                // controls.
                if (ds.GraphType == GraphType.DIGITAL)
                {
                    // for the digital box only name, visibility and color may be changed
                    maxBox.Enabled = false;
                    minBox.Enabled = false;
                    sizeBox.Enabled = false;
                    defaultScaleButton.Enabled = false;
                    autoScaleButton.Enabled = false;
                    btn_GraphColor.Enabled = true;
                    windingBox.Enabled = false;
                }
                else if (ds.GraphType == GraphType.SUM)
                {
                    // for the sum graph color and winding may not be changed
                    maxBox.Enabled = true;
                    minBox.Enabled = true;
                    sizeBox.Enabled = true;
                    defaultScaleButton.Enabled = true;
                    autoScaleButton.Enabled = true;
                    btn_GraphColor.Enabled = false;
                    windingBox.Enabled = false;
                }
                else
                {
                    maxBox.Enabled = true;
                    minBox.Enabled = true;
                    sizeBox.Enabled = true;
                    defaultScaleButton.Enabled = true;
                    autoScaleButton.Enabled = true;
                    btn_GraphColor.Enabled = true;
                    windingBox.Enabled = true;
                }
            }
            updating = false;
        }

        /// <summary>
        /// The chosen colour goes to both the button and the source. Cancelling the dialog changes
        /// nothing.
        /// </summary>
        private void btn_GraphColor_Click(object sender, EventArgs e)
        {
            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                DataSource ds = gpane.GetDataSource(selectedGraphIndex);
                ColorDialog dlg = new ColorDialog();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    btn_GraphColor.BackColor = dlg.Color;
                    ds.GraphColor = dlg.Color;
                    gpane.Refresh();
                }
            }
        }
        
        /// <summary>
        /// The handlers for the two background colours and the two grid colours follow one pattern:
        /// the button's BackColor mirrors the pane value, which keeps them consistent with what
        /// OnVisibleChanged loads.
        /// </summary>
        private void bt_bg_col_top_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                bt_bg_col_top.BackColor = dlg.Color;
                gpane.BgndColorTop = dlg.Color;
                gpane.Refresh();
            }
        }
        
        private void bt_bg_col_bot_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                bt_bg_col_bot.BackColor = dlg.Color;
                gpane.BgndColorBot = dlg.Color;
                gpane.Refresh();
            }
        }
        
        private void bt_MajorGridColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                bt_MajorGridColor.BackColor = dlg.Color;
                gpane.MajorGridColor = dlg.Color;
                gpane.Refresh();
            }
        }

        private void bt_MinorGridColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                bt_MinorGridColor.BackColor = dlg.Color;
                gpane.MinorGridColor = dlg.Color;
                gpane.Refresh();
            }
        }

        /// <summary>
        /// The designer wires this handler to both minBox and maxBox. Both boxes must parse, so
        /// partial input such as "-" leaves the range unchanged. The same pair sets both the
        /// display range and the grid spacing, narrowed to float.
        /// </summary>
        private void maxBox_TextChanged(object sender, EventArgs e)
        {
            if (updating) return;

            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                DataSource ds = gpane.GetDataSource(selectedGraphIndex);
                double min, max;
                if (double.TryParse(minBox.Text, out min) && double.TryParse(maxBox.Text, out max))
                {
                    ds.SetDisplayRangeY((float)min, (float)max);
                    ds.SetGridDistanceY((float)min, (float)max);
                    gpane.Refresh();
                }
            }
        }

        /// <summary>
        /// Text that does not parse as a number is ignored. A valid value is stored as the graph
        /// height, narrowed to float.
        /// </summary>
        private void sizeBox_TextChanged(object sender, EventArgs e)
        {
            if (updating) return;

            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                DataSource ds = gpane.GetDataSource(selectedGraphIndex);
                double val;
                if (double.TryParse(sizeBox.Text, out val))
                {
                    ds.CurGraphHeight = (float)val;
                    gpane.Refresh();
                }
            }
        }

        //move the selected graph up
        private void upButton_Click(object sender, EventArgs e)
        {
            // Index 0 cannot move up, and -1 (no selection) also fails the test.
            int index = selectedGraphIndex;
            if (index > 0)
            {
                // Drawing stays suspended until moveTimer fires. Restarting the timer on every
                // click means a quick run of clicks resumes drawing only once, 500 ms after the
                // last click.
                gpane.SuspendDrawing();

                gpane.MovePaneUp(index);

                moveTimer.Stop();
                moveTimer.Start();

                //move the graph in graph list too
                Boolean ch = lb_Graphs.GetItemChecked(index);
                // Removing and reinserting the item loses its check mark, so the mark is saved
                // first. It is restored before SetSelected because the selection handlers then run
                // RefreshGraphs, which reads the check marks.
                Object o = lb_Graphs.Items[index];

                lb_Graphs.Items.RemoveAt(index);
                lb_Graphs.Items.Insert(index - 1, o);
                
                lb_Graphs.SetItemChecked(index - 1, ch);
                lb_Graphs.SetSelected(index - 1, true);

                //move the graph colors
                Color col = lb_Graphs.colors[index];
                lb_Graphs.colors.RemoveAt(index);
                lb_Graphs.colors.Insert(index - 1, col);  



            }
        }

        // move the graph down
        private void downButton_Click(object sender, EventArgs e)
        {
            int index = selectedGraphIndex;
            // For example, with 5 sources index 4 is the last one and cannot move down, and -1
            // means no selection.
            if (index < gpane.DataSourceNum - 1 && index >= 0)
            {
                gpane.SuspendDrawing();

                gpane.MovePaneDown(index);

                moveTimer.Stop();
                moveTimer.Start();

                //move the graph in graph list too
                Boolean ch = lb_Graphs.GetItemChecked(index);
                Object o = lb_Graphs.Items[index];
                
                lb_Graphs.Items.RemoveAt(index);
                lb_Graphs.Items.Insert(index + 1, o);
                
                lb_Graphs.SetItemChecked(index + 1, ch);
                lb_Graphs.SetSelected(index + 1, true);
                
                //move the graph colors
                Color col = lb_Graphs.colors[index];
                lb_Graphs.colors.RemoveAt(index);
                lb_Graphs.colors.Insert(index + 1, col);

            }
        }

        /// <summary>
        /// The pane computes and applies the range and returns it. Writing the boxes fires
        /// maxBox_TextChanged twice, first with the new min and the old max, then with both new
        /// values, so the final range is the returned pair.
        /// </summary>
        private void autoScaleButton_Click(object sender, EventArgs e)
        {
            if (updating) return;


            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                double max, min;

                gpane.SetAutoGraphScale(selectedGraphIndex, out min, out max);
                minBox.Text = "" + min;
                maxBox.Text = "" + max;
                
            }
        }

        /// <summary>
        /// Same pattern as auto scaling, but the range comes from the pane's group variant.
        /// </summary>
        private void groupScaleButton_Click(object sender, EventArgs e)
        {
            if (updating) return;

            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                double max, min;

                gpane.SetGroupAutoGraphScale(selectedGraphIndex, out min, out max);
                minBox.Text = "" + min;
                maxBox.Text = "" + max;
            }
        }

        private void defaultScaleButton_Click(object sender, EventArgs e)
        {
            if (updating) return;

            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                double max, min;

                // The pane supplies the default range for this source, and the boxes are updated
                // through the same TextChanged path as auto scaling.
                gpane.SetDefaultGraphScale(selectedGraphIndex, out min, out max);
                minBox.Text = "" + min;
                maxBox.Text = "" + max;
            }
        }

        /// <summary>
        /// The combo position is cast to Winding, and RefreshValues(true) recomputes the source's
        /// values before the pane is redrawn.
        /// </summary>
        private void windingBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updating) return;

            if (selectedGraphIndex >= 0 && selectedGraphIndex < gpane.DataSourceNum)
            {
                DataSource ds = gpane.GetDataSource(selectedGraphIndex);
                ds.SelectedWinding = (Winding) windingBox.SelectedIndex;
                ds.RefreshValues(true);
                gpane.Refresh();
            }
        }

        // the item that was clicked
        private int clickedIndex = -1;
        //the item that was selected befor click
        private Object lastSelectedItem = null;

        /// <summary>
        /// A click within the leftmost 15 pixels toggles the check mark only when the item differs
        /// from the one clicked last. For example, clicking at x=10 on item 2 after item 0 toggles
        /// item 2 and records item 2. The comparison is by object reference.
        /// </summary>
        private void lb_Graphs_MouseClick(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < lb_Graphs.Items.Count; i++)
            {
                if (lb_Graphs.GetItemRectangle(i).Contains(new Point(e.X, e.Y)))
                {
                    if (e.X < 15 && lb_Graphs.Items[i] != lastSelectedItem)
                    {
                        Boolean check = lb_Graphs.GetItemChecked(i);
                        lb_Graphs.SetItemChecked(i, !check);  //sets new value in lb_Graphs, it will also refresh graph view
                    }
                    lastSelectedItem = lb_Graphs.Items[i];
                }
            }
        }

        //refreshes the graphs
        private void RefreshGraphs()
        {
            if (gpane != null)
            {
                for (int i = 0; i < gpane.DataSourceNum; i++)
                {
                    if (lb_Graphs.CheckedIndices.Contains(i))
                    {
                        gpane.SetActiveGraph(i, true);
                    }
                    else
                    {
                        gpane.SetActiveGraph(i, false);
                    }
                }
                gpane.Refresh();
            }
        }

        /// <summary>
        /// All items are checked first and the pane is synchronised once afterwards.
        /// </summary>
        private void zaznaczWszystkoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0;i < lb_Graphs.Items.Count ; i++)
            {
                lb_Graphs.SetItemCheckState(i, CheckState.Checked);
            }

            RefreshGraphs();
        }

        /// <summary>
        /// All items are unchecked first and the pane is synchronised once afterwards.
        /// </summary>
        private void odznaczWszystkoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lb_Graphs.Items.Count; i++)
            {
                lb_Graphs.SetItemCheckState(i, CheckState.Unchecked);
            }

            RefreshGraphs();
        }

        private void usuńToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The list is reached through the context menu's SourceControl. The index comes from
            // lb_Graphs_MouseDown, which records the item under the pointer for any mouse button,
            // including the right-click that opens the menu.
            MyCheckedListBox lb = (MyCheckedListBox)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            int i = clickedIndex;

            // A right-click on empty space leaves clickedIndex at -1, so nothing is removed.
            // Otherwise the pane entry, the list item and its colour are removed at the same index
            // to keep the three aligned.
            if (i >= 0)
            {
                gpane.RemoveDataSource(i);
                lb.Items.RemoveAt(i);
                lb.colors.RemoveAt(i);
                // MainForm's colour schemes colour NumGraphs sources, as many as the display holds.
                ((MainForm)display.Parent).NumGraphs--;
            }
        }

        /// <summary>
        /// Records the item under the pointer, or -1 when the click falls outside every item, for
        /// use by the remove command.
        /// </summary>
        private void lb_Graphs_MouseDown(object sender, MouseEventArgs e)
        {
            clickedIndex = -1;
            for (int i = 0; i < lb_Graphs.Items.Count; i++)
            {
                if (lb_Graphs.GetItemRectangle(i).Contains(new Point(e.X, e.Y)))
                {
                    clickedIndex = i;
                }
            }
        }

        /// <summary>
        /// Stopping the timer inside its own Tick makes it fire once per move burst; it is
        /// restarted only by the up and down handlers.
        /// </summary>
        private void moveTimer_Tick(object sender, EventArgs e)
        {
            gpane.ResumeDrawing();
            moveTimer.Stop();
        }


    }
}
