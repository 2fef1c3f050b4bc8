/*
 * Reads and writes user-scoped colours through ApplicationSettingsBase. Each property looks its
 * value up by its own name and casts it to Color. When nothing has been saved, the value comes
 * from its DefaultSettingValue string, converted by Color's type converter.
 */
namespace GraficDisplay.Properties {
    using System.Configuration;
    using System.Drawing;

    /// <summary>
    /// The colours of the menu and tool strips, shared by every strip drawn with CustomColorTable.
    /// The defaults are the values MainForm's designer gives its strips.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase {
        /// <summary>
        /// Synchronized wraps the one instance so that its reads and writes are locked for use from
        /// several threads; Default always returns this same wrapper.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User scope lets a changed colour be stored per user once Save is called; nothing in this
        /// class calls it.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Lavender")]
        public Color MenuStripGradientBegin {
            // The key must equal the property's name, since the base class builds its list of
            // settings from property names; any other key throws
            // SettingsPropertyNotFoundException.
            get { return (Color)this["MenuStripGradientBegin"]; }
            set { this["MenuStripGradientBegin"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("LightSteelBlue")]
        public Color MenuStripGradientEnd {
            get { return (Color)this["MenuStripGradientEnd"]; }
            set { this["MenuStripGradientEnd"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Black")]
        public Color Border {
            get { return (Color)this["Border"]; }
            set { this["Border"] = value; }
        }

        /// <summary>
        /// A comma-separated default is read as red, green and blue, so 0, 0, 192 gives blue at 192
        /// with no red or green.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0, 0, 192")]
        public Color ContentPanelGradientBegin {
            get { return (Color)this["ContentPanelGradientBegin"]; }
            set { this["ContentPanelGradientBegin"] = value; }
        }

        /// <summary>
        /// Likewise, 192, 0, 192 gives red and blue at 192 with no green.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("192, 0, 192")]
        public Color ContentPanelGradientEnd {
            get { return (Color)this["ContentPanelGradientEnd"]; }
            set { this["ContentPanelGradientEnd"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("White")]
        public Color DropDownBackground {
            get { return (Color)this["DropDownBackground"]; }
            set { this["DropDownBackground"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Lavender")]
        public Color GradientBegin {
            get { return (Color)this["GradientBegin"]; }
            set { this["GradientBegin"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("LightSteelBlue")]
        public Color GradientEnd {
            get { return (Color)this["GradientEnd"]; }
            set { this["GradientEnd"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Lavender")]
        public Color GradientMiddle {
            get { return (Color)this["GradientMiddle"]; }
            set { this["GradientMiddle"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Lavender")]
        public Color StatusStripGradientBegin {
            get { return (Color)this["StatusStripGradientBegin"]; }
            set { this["StatusStripGradientBegin"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("LightSteelBlue")]
        public Color StatusStripGradientEnd {
            get { return (Color)this["StatusStripGradientEnd"]; }
            set { this["StatusStripGradientEnd"] = value; }
        }
    }
}
