/*
 * Shows a fixed, centred dialog built from resources, whose version label gets the running product
 * version added after its resource text. OK or Enter closes it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GraficDisplay
{
    /// <summary>
    /// The program's name and version.
    /// </summary>
    public class About : Form
    {
        private Label nameLabel;
        private Label versionLabel;
        private Button okButton;

        public About()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which sets the resource text that this line
            // extends.
            versionLabel.Text += " " + Application.ProductVersion;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(About));
            this.nameLabel = new Label();
            this.versionLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            resources.ApplyResources(this.nameLabel, "nameLabel");
            this.nameLabel.Name = "nameLabel";
            resources.ApplyResources(this.versionLabel, "versionLabel");
            this.versionLabel.Name = "versionLabel";
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.okButton;
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
