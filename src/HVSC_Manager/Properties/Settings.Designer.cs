namespace HVSC_Manager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SidPlayPath {
            get {
                return ((string)(this["SidPlayPath"]));
            }
            set {
                this["SidPlayPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SidPlayDOSPath {
            get {
                return ((string)(this["SidPlayDOSPath"]));
            }
            set {
                this["SidPlayDOSPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SIDDUMPPath {
            get {
                return ((string)(this["SIDDUMPPath"]));
            }
            set {
                this["SIDDUMPPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HVSCPath {
            get {
                return ((string)(this["HVSCPath"]));
            }
            set {
                this["HVSCPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SIDIDPath {
            get {
                return ((string)(this["SIDIDPath"]));
            }
            set {
                this["SIDIDPath"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SCANSIDID {
            get {
                return ((string)(this["SCANSIDID"]));
            }
            set {
                this["SCANSIDID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SCANSNGlength {
            get {
                return ((string)(this["SCANSNGlength"]));
            }
            set {
                this["SCANSNGlength"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PLAYDEFLENGTH {
            get {
                return ((string)(this["PLAYDEFLENGTH"]));
            }
            set {
                this["PLAYDEFLENGTH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SHOWRASTERBARS {
            get {
                return ((string)(this["SHOWRASTERBARS"]));
            }
            set {
                this["SHOWRASTERBARS"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FADEOUT {
            get {
                return ((string)(this["FADEOUT"]));
            }
            set {
                this["FADEOUT"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RANDOMPLAY {
            get {
                return ((string)(this["RANDOMPLAY"]));
            }
            set {
                this["RANDOMPLAY"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SCANSTIL {
            get {
                return ((string)(this["SCANSTIL"]));
            }
            set {
                this["SCANSTIL"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string JUKEBOXMODE {
            get {
                return ((string)(this["JUKEBOXMODE"]));
            }
            set {
                this["JUKEBOXMODE"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PLAYSONGLENGTH {
            get {
                return ((string)(this["PLAYSONGLENGTH"]));
            }
            set {
                this["PLAYSONGLENGTH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AUTOLOADPLAYLIST {
            get {
                return ((string)(this["AUTOLOADPLAYLIST"]));
            }
            set {
                this["AUTOLOADPLAYLIST"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string REPEATTIMES {
            get {
                return ((string)(this["REPEATTIMES"]));
            }
            set {
                this["REPEATTIMES"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AUTOLOADPLAYLISTPATH {
            get {
                return ((string)(this["AUTOLOADPLAYLISTPATH"]));
            }
            set {
                this["AUTOLOADPLAYLISTPATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DEFTIME {
            get {
                return ((string)(this["DEFTIME"]));
            }
            set {
                this["DEFTIME"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MAINPANEL {
            get {
                return ((string)(this["MAINPANEL"]));
            }
            set {
                this["MAINPANEL"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LAMEENCPATH {
            get {
                return ((string)(this["LAMEENCPATH"]));
            }
            set {
                this["LAMEENCPATH"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HARDRESTART {
            get {
                return ((string)(this["HARDRESTART"]));
            }
            set {
                this["HARDRESTART"] = value;
            }
        }
    }
}
