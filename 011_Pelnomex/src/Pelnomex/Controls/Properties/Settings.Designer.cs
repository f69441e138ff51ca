namespace Pelnomex.Controls.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("219, 226, 236")]
        public global::System.Drawing.Color MenuStripGradientBegin {
            get {
                return ((global::System.Drawing.Color)(this["MenuStripGradientBegin"]));
            }
            set {
                this["MenuStripGradientBegin"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("219, 226, 236")]
        public global::System.Drawing.Color MenuStripGradientEnd {
            get {
                return ((global::System.Drawing.Color)(this["MenuStripGradientEnd"]));
            }
            set {
                this["MenuStripGradientEnd"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Note: To protect against computer viruses, e-mail programs may prevent sendi" +
            "ng or receiving certain types of file attachments.  Check your e-mail security se" +
            "ttings to determine how attachments are handled.")]
        public string EmailFooter {
            get {
                return ((string)(this["EmailFooter"]));
            }
            set {
                this["EmailFooter"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Your message is ready to be sent with the following file or link attachments:")]
        public string EmailHeader {
            get {
                return ((string)(this["EmailHeader"]));
            }
            set {
                this["EmailHeader"] = value;
            }
        }
    }
}
