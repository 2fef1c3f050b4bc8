using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace GraficDisplay
{
    /// <summary>
    /// Asks for one or more graphs: the analog graphs of a pane, or the derived graphs saved in a
    /// recording's side file. After OK, chosenGraphs holds the chosen positions in the list.
    /// </summary>
    public class GraphSumForm : Form
    {
        public int[] chosenGraphs = new int[0];

        private Label promptLabel;
        private ListBox listBox;
        private Button okButton;
        private Button cancelButton;

        public GraphSumForm()
        {
            InitializeComponent();
        }

        /// <summary>Lists the pane's analog graphs, as GetSourceNameArr gives them.</summary>
        public PlotterGraphPaneEx GraphPanel
        {
            set
            {
                listBox.Items.Clear();
                listBox.Items.AddRange(value.GetSourceNameArr());
            }
        }

        /// <summary>
        /// Selects each graph whose channel id, the name before its unit, ends in one of names,
        /// in any letter case, as the group scale matches channels.
        /// </summary>
        public void SelectItems(List<string> names)
        {
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                string id = ((string)listBox.Items[i]).Split('(')[0].ToLower();
                if (names.Any(name => id.EndsWith(name)))
                    listBox.SetSelected(i, true);
            }
        }

        /// <summary>Lists the saved derived graphs by name, in the given order, all selected.</summary>
        public void AddItemsFromXML(List<XmlNode> nodes)
        {
            foreach (XmlNode node in nodes)
                listBox.SetSelected(listBox.Items.Add(Utilities.FindAttrValue(node, "Name")), true);
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            chosenGraphs = listBox.SelectedIndices.Cast<int>().ToArray();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GraphSumForm));
            this.promptLabel = new Label();
            this.listBox = new ListBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.promptLabel, "promptLabel");
            this.promptLabel.Name = "promptLabel";
            resources.ApplyResources(this.listBox, "listBox");
            this.listBox.Name = "listBox";
            this.listBox.SelectionMode = SelectionMode.MultiExtended;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.listBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphSumForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
