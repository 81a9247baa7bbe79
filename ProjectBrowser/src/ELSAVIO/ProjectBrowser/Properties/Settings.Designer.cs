namespace ELSAVIO.ProjectBrowser.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100, 100")]
        public global::System.Drawing.Point LocationMeasurementsEditor {
            get {
                return ((global::System.Drawing.Point)(this["LocationMeasurementsEditor"]));
            }
            set {
                this["LocationMeasurementsEditor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("900, 500")]
        public global::System.Drawing.Size SizeMeasurementsEditor {
            get {
                return ((global::System.Drawing.Size)(this["SizeMeasurementsEditor"]));
            }
            set {
                this["SizeMeasurementsEditor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100, 100")]
        public global::System.Drawing.Point LocationModeProperties {
            get {
                return ((global::System.Drawing.Point)(this["LocationModeProperties"]));
            }
            set {
                this["LocationModeProperties"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 500")]
        public global::System.Drawing.Size SizeModeProperties {
            get {
                return ((global::System.Drawing.Size)(this["SizeModeProperties"]));
            }
            set {
                this["SizeModeProperties"] = value;
            }
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }

        public void OnCloseOrLoadMeasurementsEditor(global::System.Windows.Forms.Form aForm, global::System.EventArgs e)
        {
            try
            {
                if (e.GetType() == typeof(global::System.Windows.Forms.FormClosingEventArgs))
                {
                    if (aForm.WindowState == global::System.Windows.Forms.FormWindowState.Normal)
                    {
                        Default.LocationMeasurementsEditor = aForm.Location;
                        Default.SizeMeasurementsEditor = aForm.Size;
                    }
                    else
                    {
                        Default.LocationMeasurementsEditor = aForm.RestoreBounds.Location;
                        Default.SizeMeasurementsEditor = aForm.RestoreBounds.Size;
                    }

                    Default.Save();
                }
                else
                {
                    aForm.Location = global::ELSAVIO.Common.ScreenDisplay.ValidateScreenLocationVisible(Default.LocationMeasurementsEditor);
                    aForm.Size = Default.SizeMeasurementsEditor;
                    aForm.WindowState = global::System.Windows.Forms.FormWindowState.Normal;
                }
            }
            catch (global::System.Exception ex)
            {
                global::ELSAVIO.Common.Logging.Logger.Error(ex, 69, "OnCloseOrLoadMeasurementsEditor");

                if (global::ELSAVIO.Common.Exceptions.SettingsException.IsConfigurationException(ex))
                    global::ELSAVIO.Common.Exceptions.SettingsException.ApplyFix();
            }
        }

        public void OnCloseOrLoadModePropertiesViewer(global::System.Windows.Forms.Form aForm, global::System.EventArgs e)
        {
            try
            {
                if (e.GetType() == typeof(global::System.Windows.Forms.FormClosingEventArgs))
                {
                    if (aForm.WindowState == global::System.Windows.Forms.FormWindowState.Normal)
                    {
                        Default.LocationModeProperties = aForm.Location;
                        Default.SizeModeProperties = aForm.Size;
                    }
                    else
                    {
                        Default.LocationModeProperties = aForm.RestoreBounds.Location;
                        Default.SizeModeProperties = aForm.RestoreBounds.Size;
                    }

                    Default.Save();
                }
                else
                {
                    aForm.Location = global::ELSAVIO.Common.ScreenDisplay.ValidateScreenLocationVisible(Default.LocationModeProperties);
                    aForm.Size = Default.SizeModeProperties;
                    aForm.WindowState = global::System.Windows.Forms.FormWindowState.Normal;
                }
            }
            catch (global::System.Exception ex)
            {
                global::ELSAVIO.Common.Logging.Logger.Error(ex, 105, "OnCloseOrLoadModePropertiesViewer");

                if (global::ELSAVIO.Common.Exceptions.SettingsException.IsConfigurationException(ex))
                    global::ELSAVIO.Common.Exceptions.SettingsException.ApplyFix();
            }
        }
    }
}
