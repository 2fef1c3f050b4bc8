/*
 * Gives a tool bar the professional renderer with a CustomColorTable, and exposes seven colours as
 * properties grouped under Style in the designer's property grid. The properties keep no state in
 * the strip: each one passes straight through to the application's default settings.
 */
namespace GraficDisplay {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Tool bar drawn by the professional renderer with CustomColorTable, the twin of
    /// CustomMenuStrip; its colour properties read and write the shared settings.
    /// </summary>
    public class CustomToolStrip : ToolStrip {
        public CustomToolStrip() {
            // Setting RenderMode after Renderer would swap in a stock renderer, so Renderer has to
            // come second.
            this.RenderMode = ToolStripRenderMode.Professional;
            this.Renderer = new ToolStripProfessionalRenderer(new CustomColorTable());
        }

        [Category("Style")]
        public Color ToolStripBorder {
            // The setting names drop the ToolStrip prefix. A value set here changes the shared
            // settings object that any other reader sees, and this class never saves it.
            get { return Properties.Settings.Default.Border; }
            set { Properties.Settings.Default.Border = value; }
        }

        /// <summary>
        /// Each remaining property follows the same pattern, mapping to the setting of the same
        /// name without the prefix.
        /// </summary>
        [Category("Style")]
        public Color ToolStripContentPanelGradientBegin {
            get { return Properties.Settings.Default.ContentPanelGradientBegin; }
            set { Properties.Settings.Default.ContentPanelGradientBegin = value; }
        }

        [Category("Style")]
        public Color ToolStripContentPanelGradientEnd {
            get { return Properties.Settings.Default.ContentPanelGradientEnd; }
            set { Properties.Settings.Default.ContentPanelGradientEnd = value; }
        }

        [Category("Style")]
        public Color ToolStripDropDownBackground {
            get { return Properties.Settings.Default.DropDownBackground; }
            set { Properties.Settings.Default.DropDownBackground = value; }
        }

        [Category("Style")]
        public Color ToolStripGradientBegin {
            get { return Properties.Settings.Default.GradientBegin; }
            set { Properties.Settings.Default.GradientBegin = value; }
        }

        [Category("Style")]
        public Color ToolStripGradientEnd {
            get { return Properties.Settings.Default.GradientEnd; }
            set { Properties.Settings.Default.GradientEnd = value; }
        }

        [Category("Style")]
        public Color ToolStripGradientMiddle {
            get { return Properties.Settings.Default.GradientMiddle; }
            set { Properties.Settings.Default.GradientMiddle = value; }
        }
    }
}
