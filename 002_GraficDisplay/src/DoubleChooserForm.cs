/*
 * Builds a two-list dialog from resources and fills each list from the caller's array. It reports
 * the chosen positions rather than the texts, so callers index their own arrays with them. Unlike
 * ChooserForm, it selects nothing in advance, so OK may return with a list untouched. Cancel or
 * Escape closes it with Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GraficDisplay
{
    /// <summary>
    /// Asks for one entry of each of two lists, such as the two factors of a product.
    /// </summary>
    public class DoubleChooserForm : Form
    {
        private Label promptLabel1;
        private ListBox listBox1;
        private Label promptLabel2;
        private ListBox listBox2;
        private Button okButton;
        private Button cancelButton;

        public DoubleChooserForm(string[] names1, string[] names2, string title, string prompt1, string prompt2)
        {
            InitializeComponent();
            Text = title;
            promptLabel1.Text = prompt1;
            promptLabel2.Text = prompt2;
            listBox1.Items.AddRange(names1);
            listBox2.Items.AddRange(names2);
        }

        /// <summary>The position chosen in the first list, -1 for none.</summary>
        public int ChosenIndex1
        {
            get { return listBox1.SelectedIndex; }
        }

        /// <summary>
        /// Gives derived forms the second list itself; the first list has no such accessor.
        /// </summary>
        protected ListBox SecondList
        {
            get { return listBox2; }
        }

        /// <summary>The position chosen in the second list, -1 for none.</summary>
        public int ChosenIndex2
        {
            get { return listBox2.SelectedIndex; }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DoubleChooserForm));
            this.promptLabel1 = new Label();
            this.listBox1 = new ListBox();
            this.promptLabel2 = new Label();
            this.listBox2 = new ListBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.promptLabel1, "promptLabel1");
            this.promptLabel1.Name = "promptLabel1";
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.Name = "listBox1";
            resources.ApplyResources(this.promptLabel2, "promptLabel2");
            this.promptLabel2.Name = "promptLabel2";
            resources.ApplyResources(this.listBox2, "listBox2");
            this.listBox2.Name = "listBox2";
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.promptLabel1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.promptLabel2);
            this.Controls.Add(this.listBox2);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoubleChooserForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
