namespace GraficDisplay
{
  partial class PlotterGraphPaneEx
  {
    /// <summary> 
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Nettoyage des ressources utilisées.
    /// </summary>
    /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      this.layoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.SuspendLayout();
      // 
      // layoutPanel
      // 
      this.layoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.layoutPanel.AutoSize = true;
      this.layoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this.layoutPanel.Location = new System.Drawing.Point(0, 0);
      this.layoutPanel.Margin = new System.Windows.Forms.Padding(0);
      this.layoutPanel.Name = "layoutPanel";
      this.layoutPanel.Size = new System.Drawing.Size(426, 477);
      this.layoutPanel.TabIndex = 0;
      // 
      // PlotterGraphPaneEx
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Controls.Add(this.layoutPanel);
      this.DoubleBuffered = true;
      this.Name = "PlotterGraphPaneEx";
      this.Size = new System.Drawing.Size(409, 477);
      this.Resize += new System.EventHandler(this.OnResizeForm);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.FlowLayoutPanel layoutPanel;
  }
}
