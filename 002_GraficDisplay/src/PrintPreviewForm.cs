/*
 * Previews the print document of the MainForm that holds a given pane and prints it with a
 * standard controller. Closing only hides the form, so the same instance can be shown again with
 * another pane.
 */
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GraficDisplay
{
    /// <summary>
    /// Shows the window holding the graphs as MainForm's print document prints it, and prints it.
    /// The display keeps one instance, so closing only hides it.
    /// </summary>
    public class PrintPreviewForm : Form
    {
        private PrintPreviewControl preview;
        private Panel buttonPanel;
        private Button printButton;
        private Button closeButton;

        public PrintPreviewForm()
        {
            InitializeComponent();
        }

        /// <summary>The pane whose window is previewed; its display sits in a MainForm.</summary>
        public PlotterGraphPaneEx GraphPanel
        {
            set
            {
                // The cast throws InvalidCastException unless the pane's display sits directly in
                // a MainForm; invalidating makes the control render the document's pages afresh.
                preview.Document = ((MainForm)value.ParentDisplay.Parent).PrintDocument;
                preview.InvalidatePreview();
            }
        }

        private void printButton_Click(object sender, System.EventArgs e)
        {
            // Mono's preview leaves its preview controller on the document, which prints nothing.
            preview.Document.PrintController = new StandardPrintController();
            preview.Document.Print();
        }

        private void closeButton_Click(object sender, System.EventArgs e)
        {
            Hide();
        }

        private void PrintPreviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            // Cancelling keeps Close from disposing the form and its preview control.
            e.Cancel = true;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintPreviewForm));
            this.preview = new PrintPreviewControl();
            this.buttonPanel = new Panel();
            this.printButton = new Button();
            this.closeButton = new Button();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.preview, "preview");
            this.preview.Name = "preview";
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Controls.Add(this.printButton);
            this.buttonPanel.Controls.Add(this.closeButton);
            this.buttonPanel.Name = "buttonPanel";
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.Name = "printButton";
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.preview);
            this.Controls.Add(this.buttonPanel);
            this.Name = "PrintPreviewForm";
            this.FormClosing += new FormClosingEventHandler(this.PrintPreviewForm_FormClosing);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
