/*
 * Exposes the add-in's settings as typed properties over the string-keyed indexer of
 * ApplicationSettingsBase, plus one application-scoped web service address. Each property reads
 * and writes this["Key"] with a key equal to its own name and casts the stored object back to its
 * declared type. Values left unset fall back to the DefaultSettingValue attribute, so strings
 * start empty and the bools start false. User-scoped values changed here live only in memory until
 * Save on the base class is called. The other half of this partial class turns CustomHttpHeaders
 * into name and value pairs.
 */
namespace Excel4Cytetia.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes from several threads are
        /// serialized on one lock.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Every caller shares this one instance, so a value set through Default is seen by all
        /// other code at once.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomAPIURL {
            get {
                // The indexer returns object, so each getter casts; a key that differs from the
                // declared property name makes the indexer throw instead of returning null.
                return ((string)(this["CustomAPIURL"]));
            }
            set {
                // Setting a value marks it changed and raises PropertyChanged, but writes nothing
                // to disk on its own.
                this["CustomAPIURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ForceCustomApiUrl {
            get {
                // The default text "False" is converted to a bool when first read, so this
                // unboxing cast gets false, not a string.
                return ((bool)(this["ForceCustomApiUrl"]));
            }
            set {
                this["ForceCustomApiUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomHttpHeaders {
            get {
                // Holds raw multi-line text; CustomHttpHeadersParsed splits it, so "X-A: 1" plus a
                // line ":x" yields the single pair X-A and 1.
                return ((string)(this["CustomHttpHeaders"]));
            }
            set {
                this["CustomHttpHeaders"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Username {
            get {
                return ((string)(this["Username"]));
            }
            set {
                this["Username"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Password {
            get {
                return ((string)(this["Password"]));
            }
            set {
                this["Password"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseProxy {
            get {
                return ((bool)(this["UseProxy"]));
            }
            set {
                this["UseProxy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Proxy {
            get {
                return ((string)(this["Proxy"]));
            }
            set {
                this["Proxy"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyUser {
            get {
                return ((string)(this["ProxyUser"]));
            }
            set {
                this["ProxyUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyPassword {
            get {
                return ((string)(this["ProxyPassword"]));
            }
            set {
                this["ProxyPassword"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.cytetia.com/api/soap")]
        public string Excel4Cytetia_CytetiaSvc_Cytetia {
            // No setter exists because application-scoped settings are read-only at run time; the
            // value comes from the configuration file or else the default attribute.
            get {
                return ((string)(this["Excel4Cytetia_CytetiaSvc_Cytetia"]));
            }
        }
    }
}
