/*
 * Builds a dialog from resources and fills its list with the caller's items, selecting the first
 * one. OK, Enter or a double-click closes it with OK; Cancel or Escape closes it with Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GraficDisplay
{
    /// <summary>
    /// Asks for one entry of a list; the title and the prompt come from the caller.
    /// </summary>
    public class ChooserForm : Form
    {
        private Label promptLabel;
        private ListBox listBox;
        private Button okButton;
        private Button cancelButton;

        public ChooserForm(string[] items, string title, string prompt)
        {
            InitializeComponent();
            Text = title;
            promptLabel.Text = prompt;
            listBox.Items.AddRange(items);
            // Without this, OK on an untouched list would leave ChosenEntry null. An empty array
            // leaves nothing selected.
            if (items.Length > 0)
                listBox.SelectedIndex = 0;
        }

        /// <summary>The chosen entry's text, or null when none is chosen.</summary>
        public string ChosenEntry
        {
            get { return (string)listBox.SelectedItem; }
        }

        private void listBox_DoubleClick(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChooserForm));
            this.promptLabel = new Label();
            this.listBox = new ListBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.promptLabel, "promptLabel");
            this.promptLabel.Name = "promptLabel";
            resources.ApplyResources(this.listBox, "listBox");
            this.listBox.Name = "listBox";
            this.listBox.DoubleClick += new System.EventHandler(this.listBox_DoubleClick);
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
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
            this.Name = "ChooserForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
