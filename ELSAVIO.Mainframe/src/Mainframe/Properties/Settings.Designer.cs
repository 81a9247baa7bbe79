#pragma warning disable 1591

namespace ELSAVIO.Mainframe.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100, 100")]
        public global::System.Drawing.Point Location {
            get {
                return ((global::System.Drawing.Point)(this["Location"]));
            }
            set {
                this["Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000, 700")]
        public global::System.Drawing.Size Size {
            get {
                return ((global::System.Drawing.Size)(this["Size"]));
            }
            set {
                this["Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("normal")]
        public string WindowState {
            get {
                return ((string)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
        }

        public void OnCloseOrLoad(global::System.Windows.Forms.Form aForm, global::System.EventArgs e)
        {

            try
            {
                if (e.GetType() == typeof(global::System.Windows.Forms.FormClosingEventArgs))
                {
                    /* save size and location of form */
                    if (aForm.WindowState == global::System.Windows.Forms.FormWindowState.Normal)
                    {
                        Settings.Default.Location = aForm.Location;
                        Settings.Default.Size = aForm.Size;
                        Settings.Default.WindowState = "normal";
                    }
                    else if (aForm.WindowState == global::System.Windows.Forms.FormWindowState.Maximized)
                    {
                        Settings.Default.Location = aForm.RestoreBounds.Location;
                        Settings.Default.Size = aForm.RestoreBounds.Size;
                        Settings.Default.WindowState = "maximized";
                    }
                    else
                    {
                        Settings.Default.Location = aForm.RestoreBounds.Location;
                        Settings.Default.Size = aForm.RestoreBounds.Size;
                    }
                    Settings.Default.Save();
                }
                else
                {
                    /* set location and size of form */
                    /* the saved place stands: no start position moves the form after Load */
                    aForm.StartPosition = global::System.Windows.Forms.FormStartPosition.Manual;
                    if (Settings.Default.WindowState == "maximized")
                    {
                        aForm.WindowState = global::System.Windows.Forms.FormWindowState.Maximized;
                        aForm.Location = ELSAVIO.Common.ScreenDisplay.ValidateScreenLocationVisible(Settings.Default.Location);
                    }
                    else
                    {
                        aForm.WindowState = global::System.Windows.Forms.FormWindowState.Normal;
                        aForm.Location = ELSAVIO.Common.ScreenDisplay.ValidateScreenLocationVisible(Settings.Default.Location);
                        aForm.Size = Settings.Default.Size;
                    }
                }
            }
            catch (global::System.Exception exc)
            {
                ELSAVIO.Common.Logging.Logger.Error(exc, 83, "OnCloseOrLoad");

                if (ELSAVIO.Common.Exceptions.SettingsException.IsConfigurationException(exc)) ELSAVIO.Common.Exceptions.SettingsException.ApplyFix();
            }
        }
    }
}

#pragma warning restore 1591
