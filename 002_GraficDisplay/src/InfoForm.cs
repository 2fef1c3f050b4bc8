/*
 * Lays out a recording's info, first, dist, diary, program and source texts in lavender read-only
 * boxes, whose positions and captions come from the form's resources. The constructor fills the
 * boxes once InitializeComponent has created them. The FormClosing handler, wired at the end of
 * InitializeComponent, turns a user's close into a hide.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace GraficDisplay
{
  /// <summary>
  /// Read-only window of recording details. All six text boxes are filled once by the constructor,
  /// and a close by the user is canceled, so one instance keeps its text for every showing.
  /// </summary>
  public class InfoForm : System.Windows.Forms.Form
  {
    #region Variables
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox programBox;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TextBox sourceBox;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox diaryBox;


    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// The three boxes declared here receive the constructor's info, first and dist arguments.
    /// </summary>
    private System.Windows.Forms.TextBox infoBox;
    private System.Windows.Forms.TextBox firstBox;
    private System.Windows.Forms.TextBox distBox;
    #endregion
    #region Constructor/Destructor

    /// <summary>
    /// The default constructor
    /// </summary>
    public InfoForm(string info, string first, string dist, string diary, string program, string source)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // The boxes exist only after InitializeComponent has run, so these assignments must come
      // after it.
      infoBox.Text = info;
      firstBox.Text = first;
      distBox.Text = dist;
      diaryBox.Text = diary;
      programBox.Text = program;
      sourceBox.Text = source;
    }

    #endregion

    #region Event Handlers
    private void InfoForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Cancel the user's close so the form is only hidden and can be shown again; an application
      // exit or a shutdown closes it.
      if (e.CloseReason == CloseReason.UserClosing)
      {
        // Hiding alone would let the close go on; setting Cancel keeps this instance and its six
        // texts ready for the next Show.
        this.Hide();
        e.Cancel = true;
      }
    }
    #endregion

    /// <summary>
    /// Replaces the program text after construction; the box stays read-only to the user.
    /// </summary>
    private void SetProgram(string text)
    {
      programBox.Text = text;
    }

    private void SetSource(string text)
    {
      sourceBox.Text = text;
    }

    private void SetDiary(string text)
    {
      diaryBox.Text = text;
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only a call from Dispose() frees the designer components; a call with disposing false goes
      // straight to the base class.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoForm));
      this.infoBox = new System.Windows.Forms.TextBox();
      this.firstBox = new System.Windows.Forms.TextBox();
      this.distBox = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.programBox = new System.Windows.Forms.TextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.sourceBox = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.diaryBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // infoBox
      // 
      resources.ApplyResources(this.infoBox, "infoBox");
      this.infoBox.BackColor = System.Drawing.Color.Lavender;
      this.infoBox.Name = "infoBox";
      this.infoBox.ReadOnly = true;
      // 
      // firstBox
      // 
      resources.ApplyResources(this.firstBox, "firstBox");
      this.firstBox.BackColor = System.Drawing.Color.Lavender;
      this.firstBox.Name = "firstBox";
      this.firstBox.ReadOnly = true;
      // 
      // distBox
      // 
      resources.ApplyResources(this.distBox, "distBox");
      this.distBox.BackColor = System.Drawing.Color.Lavender;
      this.distBox.Name = "distBox";
      this.distBox.ReadOnly = true;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // programBox
      // 
      resources.ApplyResources(this.programBox, "programBox");
      this.programBox.BackColor = System.Drawing.Color.Lavender;
      this.programBox.Name = "programBox";
      this.programBox.ReadOnly = true;
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // sourceBox
      // 
      resources.ApplyResources(this.sourceBox, "sourceBox");
      this.sourceBox.BackColor = System.Drawing.Color.Lavender;
      this.sourceBox.Name = "sourceBox";
      this.sourceBox.ReadOnly = true;
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // diaryBox
      // 
      resources.ApplyResources(this.diaryBox, "diaryBox");
      this.diaryBox.BackColor = System.Drawing.Color.Lavender;
      this.diaryBox.Name = "diaryBox";
      this.diaryBox.ReadOnly = true;
      // 
      // InfoForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Lavender;
      this.Controls.Add(this.diaryBox);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.sourceBox);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.programBox);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.distBox);
      this.Controls.Add(this.firstBox);
      this.Controls.Add(this.infoBox);
      this.Name = "InfoForm";
      this.FormClosing += new FormClosingEventHandler(this.InfoForm_FormClosing);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
