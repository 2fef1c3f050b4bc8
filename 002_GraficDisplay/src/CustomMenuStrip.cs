namespace GraficDisplay {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Menu bar drawn by the professional renderer with a colour table that takes its colours from
    /// the application settings.
    /// </summary>
    public class CustomMenuStrip : MenuStrip {
        #region Fields (1) 

        private IContainer components;

        #endregion Fields 

        #region Methods (3) 

        // Protected Methods (1) 

        protected override void Dispose(bool disposing) {
            // The container is created in the constructor, so it is null only if construction
            // failed before that point.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Base disposal runs whether or not the container exists, so the strip always releases
            // its own resources.
            base.Dispose(disposing);
        }

        // Private Methods (1) 

        private void InitializeComponent() {
            components = new Container();
        }

        #endregion Methods 

        #region Constructors (1) 

        public CustomMenuStrip() {
            InitializeComponent();
            this.RenderMode = ToolStripRenderMode.Professional;
            // The table reads the settings on every property get, so changed settings show on the
            // next repaint without replacing the renderer.
            this.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
        }

        #endregion Constructors 

        #region Properties (2) 

        [Category("Style")]
        [DisplayName("MenuStripGradientBegin")]
        public Color MenuStripGradientBegin {
            // Backed by the shared settings rather than a field, so setting it on one strip
            // recolours every strip drawn with CustomColorTable.
            get { return GraficDisplay.Properties.Settings.Default.MenuStripGradientBegin; }
            // Settings.Default keeps the new value in memory only; this setter alone does not save
            // it.
            set { GraficDisplay.Properties.Settings.Default.MenuStripGradientBegin = value; }
        }

        [Category("Style")]
        [DisplayName("MenuStripGradientEnd")]
        public Color MenuStripGradientEnd {
            get { return GraficDisplay.Properties.Settings.Default.MenuStripGradientEnd; }
            set { GraficDisplay.Properties.Settings.Default.MenuStripGradientEnd = value; }
        }
    #endregion Properties 
    }
    /// <summary>
    /// Only the overridden colours come from the settings; all others keep the
    /// ProfessionalColorTable defaults.
    /// </summary>
    class CustomColorTable : ProfessionalColorTable {
        #region Properties (11) 

        /// <summary>
        /// Get the border color to use with ToolStripBorder.
        /// </summary>
        public override Color ToolStripBorder {
            get { return Properties.Settings.Default.Border; }
        }

        /// <summary>
        /// Gets the starting color of the gradient used when the ToolStripContentPanel is in Sunken mode.
        /// </summary>
        public override Color ToolStripContentPanelGradientBegin {
            get { return Properties.Settings.Default.ContentPanelGradientBegin; }
        }

        /// <summary>
        /// Gets the end color of the gradient used when the ToolStripContentPanel is in Sunken mode.
        /// </summary>
        public override Color ToolStripContentPanelGradientEnd {
            get { return Properties.Settings.Default.ContentPanelGradientEnd; }
        }

        /// <summary>
        /// Gets the solid background color of the ToolStripDropDown.
        /// </summary>
        public override Color ToolStripDropDownBackground {
            get { return Properties.Settings.Default.DropDownBackground; }
        }

        /// <summary>
        /// Gets the starting color of the gradient used in the ToolStrip background.
        /// </summary>
        public override Color ToolStripGradientBegin {
            get { return Properties.Settings.Default.GradientBegin; }
        }

        /// <summary>
        /// Gets the end color of the gradient used in the ToolStrip background.
        /// </summary>
        public override Color ToolStripGradientEnd {
            get { return Properties.Settings.Default.GradientEnd; }
        }

        /// <summary>
        /// Gets the middle color of the gradient used in the ToolStrip background.
        /// </summary>
        public override Color ToolStripGradientMiddle {
            get { return Properties.Settings.Default.GradientMiddle; }
        }

        /// <summary>
        /// Gets the starting color of the gradient used in the MenuStrip background.
        /// </summary>
        public override Color MenuStripGradientBegin {
            get { return Properties.Settings.Default.MenuStripGradientBegin; }
        }

        /// <summary>
        /// Gets the end color of the gradient used in the MenuStrip background.
        /// </summary>
        public override Color MenuStripGradientEnd {
            get { return Properties.Settings.Default.MenuStripGradientEnd; }
        }

        /// <summary>
        /// Gets the starting color of the gradient used in the StatusStrip background.
        /// </summary>
        public override Color StatusStripGradientBegin {
            get { return Properties.Settings.Default.StatusStripGradientBegin; }
        }

        /// <summary>
        /// Gets the end color of the gradient used in the StatusStrip background.
        /// </summary>
        public override Color StatusStripGradientEnd {
            get { return Properties.Settings.Default.StatusStripGradientEnd; }
        }
        #endregion Properties 
    }
}
