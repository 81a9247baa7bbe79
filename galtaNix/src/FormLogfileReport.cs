/*
 * Collects contact details and a problem description in a dialog, then builds one support zip and
 * hands it to the user either as a MAPI mail attachment or by selecting it in Explorer. The
 * constructor prefills the text boxes and preselects a radio button, and that selection sets
 * createMail through HandleLogFileTypeChanged. On OK, CreateSupportZip sets zipFileName and writes
 * the archive, and only then does the chosen route run, because both routes read that path. A MAPI
 * error raised by the mail route falls back to the Explorer route with the same zip.
 */
namespace galtaNix
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using ELSAVIO.Common.Logging;
    using System.Globalization;
    using ELSAVIO.Common.Hardware;
    using System.Text;
    using ELSAVIO.Common;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Dialog that collects submitter details, packs logs, screenshots and configuration files into
    /// one zip, then mails it or shows it in Explorer.
    /// </summary>
    public class FormLogfileReport : Form
    {
        private string company;
        /// <summary>
        /// Chooses the route on OK. The constructor's Checked assignment raises CheckedChanged,
        /// which InitializeComponent has already wired, so this value matches the preselected
        /// button from the start.
        /// </summary>
        private bool createMail;
        private string description;
        private string country;
        private string submitterName;
        /// <summary>
        /// Full path of the report zip. CreateSupportZip sets it, and both sending routes and the
        /// MAPI fallback read it; it stays null until OK is pressed.
        /// </summary>
        private string zipFileName;

        /// <summary>
        /// Prefills the fields before the dialog is shown. The placeholder description is selected
        /// in the Shown handler, so the first keystroke replaces it.
        /// </summary>
        public FormLogfileReport()
        {
            Logger.Info("Start creation of jaltero");

            this.InitializeComponent();
            this.textBoxCompany.Text = XMLUse.Current.RegisteredOrganization; 
            this.textBoxName.Text = XMLUse.Current.RegisteredOwner;
            // Follows the user's regional settings, for example "Germany" for a German region; the
            // user can still overwrite it.
            this.textBoxCountry.Text = RegionInfo.CurrentRegion.EnglishName;
            this.richTextBoxDescription.Text = "Please type your description here!";

            // Without a default mail client the mail option stays visible but the whole option
            // group is disabled, so the zip path is the only reachable choice.
            if(Logger.HasDefaultMailClient()) { 
               // Raises HandleLogFileTypeChanged with the mail button as sender, which sets
               // createMail to true.
               this.radioButtonMailWithScreenShot.Checked = true;

            } else { 
               this.radioButtonMailWithScreenShot.Text += " (not available: no email-client found)";
               // Raises the handler with the zip button as sender, which leaves createMail false.
               this.radioButtonZipWithScreenShot.Checked = true;
               this.groupBox1.Enabled = false;
            }
        }

        /// <summary>
        /// Sealed override lets the constructor-path designer code set Text without a virtual call
        /// into a derived class.
        /// </summary>
        public sealed override string Text {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// Fires for both radio buttons on check and uncheck; the final state follows whichever
        /// button raised the last event, and any non-radio sender falls back to the zip path.
        /// </summary>
        private void HandleLogFileTypeChanged(object sender, EventArgs e){
            var rb = sender as RadioButton;
            if (rb != null){
                // Checked is never read, so even the event raised when the mail button becomes
                // unchecked sets true. Mail to zip gives true and then false, and zip to mail
                // gives false and then true, so the result depends on the checked button's event
                // arriving last.
                if (this.radioButtonMailWithScreenShot == rb){
                    this.createMail = true;
                }else{
                    this.createMail = false;
                }
            }else{
                this.createMail = false;
            }
        }

        /// <summary>
        /// The zip must be built before either branch, because both the mail attachment and the
        /// Explorer selection read zipFileName.
        /// </summary>
        private void HandleButtonOK(object sender, EventArgs e){
            this.company = this.textBoxCompany.Text;
            this.submitterName = this.textBoxName.Text;
            this.country = this.textBoxCountry.Text;
            this.description = this.richTextBoxDescription.Text;
            
            // Passes the control texts directly; the cached fields are only kept for later use by
            // this instance.
            this.CreateSupportZip(this.textBoxCompany.Text, this.textBoxName.Text, this.textBoxCountry.Text, this.richTextBoxDescription.Text);

            // Even after choosing mail, the user can end up on the Explorer route through
            // message_mapiErrorEventHandler.
            if (this.createMail){
                this.SendSupporEmail();
            }else{
                this.SendSupportZipManually();
            }

            Logger.Info("End creation of jaltero");
            // Reached even when zipping or mailing threw, because CreateSupportZip and
            // SendSupporEmail catch and log their own exceptions.
            this.Close();
        }
        /// <summary>
        /// Closes without calling CreateSupportZip, so nothing is written to disk.
        /// </summary>
        private void buttonAbort_Click(object sender, EventArgs e) {
            Logger.Info("Creation of jaltero aborted");
            this.Close();
        }
        private void FormLogfileReport_Shown(object sender, EventArgs e) {
            this.richTextBoxDescription.Focus();
            this.richTextBoxDescription.Select(0, this.richTextBoxDescription.Text.Length);
        }
        /// <summary>
        /// When MAPI reports a failure the user still gets the archive through the manual Explorer
        /// route.
        /// </summary>
        private void message_mapiErrorEventHandler(object sender, MapiErrorEventArgs args){
            // Reuses the zipFileName already built on OK; the archive is not rebuilt.
            this.SendSupportZipManually();
        }

        /// <summary>
        /// Any failure is logged and swallowed, so zipFileName may point to a file that was never
        /// written and callers still proceed.
        /// </summary>
        private void CreateSupportZip(string companyName, string submitterName, string country, string description){
            try{
                // Time uses "hh", a 12-hour clock, so 09:15 and 21:15 give the same name, e.g.
                // "..._20240105_091500.zip". Company and name have characters invalid in file
                // names replaced by "_" before they go into the file name.
                this.zipFileName = Path.Combine(RegistryItem.UserDataLogPath, "Error Reports", string.Format("obnero Analyzer ({0} - {1}) - " + DateTime.Now.ToString("yyyyMMdd_hhmmss") + ".zip", ToFileNamePart(companyName), ToFileNamePart(submitterName)));
                // CreateDirectory also creates any missing parent folders of the report folder.
                if (Directory.Exists(Path.GetDirectoryName(this.zipFileName)) == false){
                    Directory.CreateDirectory(Path.GetDirectoryName(this.zipFileName));
                }

                var zipper = new ELSAVIO.Common.Logging.ZipHelper(this.zipFileName);

                // The main log is added without an existence check, unlike every other entry.
                zipper.AddEntry(RegistryItem.MainLogFile);

                if (File.Exists(RegistryItem.YesterdaysMainLogFile)){
                    zipper.AddEntry(RegistryItem.YesterdaysMainLogFile);
                }

                // This is read separately from the timestamp in the zip name, so a report that
                // crosses midnight can pair one day's zip name with the next day's screenshot
                // prefix.
                string date = DateTime.Now.ToString("yyyyMMdd");
                // Only the top level of the main log's folder is scanned, because GetFiles without
                // options does not recurse into subfolders.
                var directory = new DirectoryInfo(Path.GetDirectoryName(RegistryItem.MainLogFile));

                // Screenshots and the hardware selector log are limited to today by a "yyyyMMdd"
                // name prefix; the other listed logs are taken whatever their date.
                foreach (var f in directory.GetFiles()) {
                    // Extension comparison is case-sensitive, so ".PNG" or ".LOG" files are
                    // skipped.
                    if (f.Extension == ".png"){
                        if(f.Name.StartsWith(date)){
                            zipper.AddEntry(f.FullName);
                        }
                    }else if(f.Extension == ".log"){
                        // These prefix tests ignore case, so "VibPilot_1.log" and "vibpilot_1.log"
                        // both match. "Ni" matches any .log name starting with those two letters,
                        // such as "Nightly.log".
                        if (f.Name.StartsWith("vibpilot", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (f.Name.StartsWith("DummyAcq", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (f.Name.StartsWith("Spectrum", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (f.Name.StartsWith("Ni", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (f.Name.StartsWith("Audio", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (string.Equals(f.Name, "License.log", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (string.Equals(f.Name, "Dongle.log", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (f.Name.Contains("lanraVelRegisterAll")) {
                            zipper.AddEntry(f.FullName);
                        } else if (string.Equals(f.Name, "Installation.log", StringComparison.OrdinalIgnoreCase)) {
                            zipper.AddEntry(f.FullName);
                        } else if (f.Name.EndsWith("_HardwareSelector.log", StringComparison.OrdinalIgnoreCase) && f.Name.StartsWith(date)){
                                zipper.AddEntry(f.FullName);
                        }
                    }
                }

                // Each configuration file is optional and is added only when it exists; a missing
                // one does not stop the zip.
                if (File.Exists(Path.Combine(RegistryItem.UserDataConfigPath, "Audio_Device_Cfg.ini"))) {
                    zipper.AddEntry(Path.Combine(RegistryItem.UserDataConfigPath, "Audio_Device_Cfg.ini"));
                }

                if (File.Exists(Path.Combine(RegistryItem.UserDataConfigPath, "VibPilot_Device_Cfg.ini"))){
                    zipper.AddEntry(Path.Combine(RegistryItem.UserDataConfigPath, "VibPilot_Device_Cfg.ini"));
                }

                if (File.Exists(Path.Combine(RegistryItem.UserDataConfigPath, "lanraVelConfigSettings.xml"))){
                    zipper.AddEntry(Path.Combine(RegistryItem.UserDataConfigPath, "lanraVelConfigSettings.xml"));
                }

                if (File.Exists(Path.Combine(RegistryItem.BasePath, "SmartOffice LicenseInfo.txt"))){
                    zipper.AddEntry(Path.Combine(RegistryItem.BasePath, "SmartOffice LicenseInfo.txt"));
                }

                if (File.Exists(FrontendConfiguration.strCurrentFrontendConfigFilePath)) {
                    zipper.AddEntry(FrontendConfiguration.strCurrentFrontendConfigFilePath);
                }

                if (File.Exists(FrontendConfiguration.strLatestFrontendConfigFilePath)){
                    zipper.AddEntry(FrontendConfiguration.strLatestFrontendConfigFilePath);
                }

                // The description file lands in the log directory, not the zip directory, and a
                // second report on the same day overwrites it.
                string filename = string.Format("{0}\\{1}_Description.txt", directory, date);
                // The empty entry writes a blank line between the contact lines and the
                // description.
                var data = new List<string> {
                    string.Format("Company: {0}", companyName),
                    string.Format("Submitter: {0}", submitterName),
                    string.Format("Country: {0}", country),
                    string.Empty,
                    string.Format("Description: {0}", description)                    
                };

                // Written as UTF-8 so names and descriptions with non-ASCII text survive.
                File.WriteAllLines(filename, data, Encoding.UTF8);
                // Added after writing, so the zip carries the text from this run.
                zipper.AddEntry(filename);
                // Entries are only collected above; the archive is written here, so anything added
                // after this call is not included.
                zipper.StartZip();
            } catch (Exception ex){
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces each invalid file-name character with "_", and null becomes an empty string;
        /// for example "A/B:C" becomes "A_B_C".
        /// </summary>
        private static string ToFileNamePart(string value) {
            string result = value ?? string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars()) {
                result = result.Replace(c, '_');
            }
            return result;
        }

        /// <summary>
        /// Called directly on OK and as the MAPI fallback. It reads only zipFileName, so
        /// CreateSupportZip must have run first.
        /// </summary>
        private void SendSupportZipManually() {
            // "/select," opens Explorer with the zip highlighted; the path is quoted because the
            // generated name contains spaces and parentheses.
            Process.Start("explorer.exe", "/select, \"" + this.zipFileName + "\"");
            // A new TopMost owner keeps the message above the Explorer window just opened.
            MessageBox.Show(new Form(){ TopMost = true }, "Please send the report-file\r\n\r\n" + Path.GetFileName(this.zipFileName) + "\r\n\r\nfrom\r\n\r\n" + Path.GetDirectoryName(this.zipFileName) + "\r\n\r\nto\r\n\r\nsupport@vendor.example", "Send jaltero", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Attaches the zip plus extra files from the zip folder to a MAPI message. Exceptions
        /// thrown here are only logged and do not start the manual route; only the MAPI error event
        /// does that.
        /// </summary>
        private void SendSupporEmail(){
            try{
                // Subject and body come from the controls at send time rather than the text
                // written into the zip.
                var message = new MapiMailMessage(string.Format("Jaltero from {0} (submitter: {1}, country: {2})", this.textBoxCompany.Text, this.textBoxName.Text, this.textBoxCountry.Text), this.richTextBoxDescription.Text);
                // The handler is attached before ShowDialog, so failures reported while sending
                // reach the fallback.
                message.mapiErrorEventHandler += new EventHandler<MapiErrorEventArgs>(this.message_mapiErrorEventHandler);
                message.Files.Add(this.zipFileName);

                string date = DateTime.Now.ToString("yyyyMMdd");
                // Scans the zip directory, so files attached here are those next to the reports,
                // not the log directory scanned while zipping.
                var directory = new DirectoryInfo(Path.GetDirectoryName(this.zipFileName));

                foreach (var f in directory.GetFiles()){
                    if (f.Extension == ".png") {
                        // The zip itself has extension .zip, so this loop never attaches it a
                        // second time.
                        if (f.Name.StartsWith(date)) {
                            message.Files.Add(f.FullName);
                        }
                    } else if (f.Extension == ".log") {
                        // Case-sensitive match, so "vibpilot" logs included in the zip are not
                        // attached here.
                        if (f.Name.Contains("RegisterAll") || f.Name.Contains("VibPilot")) {
                            message.Files.Add(f.FullName);
                        }
                    }
                }
                // A MAPI failure is reported through mapiErrorEventHandler, which then shows the
                // manual route.
                message.ShowDialog();
            }catch (Exception ex) {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// base.Dispose also disposes the child controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing){
            if (disposing && (this.components != null)){
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires both radio buttons to HandleLogFileTypeChanged, the toolbar buttons to OK and
        /// Cancel, and Shown to the description focus. Layout stays suspended while the controls
        /// are added and resumes at the end.
        /// </summary>
        private void InitializeComponent(){
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLogfileReport));
            this.radioButtonZipWithScreenShot = new RadioButton();
            this.radioButtonMailWithScreenShot = new RadioButton();
            this.toolStrip1 = new tallaTra.ToolStripEx.ToolStripEx();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.textBoxCountry = new TextBox();
            this.labelCountry = new Label();
            this.panel1 = new Panel();
            this.richTextBoxDescription = new RichTextBox();
            this.label5 = new Label();
            this.textBoxName = new TextBox();
            this.label4 = new Label();
            this.textBoxCompany = new TextBox();
            this.label1 = new Label();
            this.buttonOK = new ToolStripButton();
            this.buttonAbort = new ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonZipWithScreenShot
            // 
            this.radioButtonZipWithScreenShot.AutoSize = true;
            this.radioButtonZipWithScreenShot.Location = new System.Drawing.Point(13, 49);
            this.radioButtonZipWithScreenShot.Name = "radioButtonZipWithScreenShot";
            this.radioButtonZipWithScreenShot.Size = new System.Drawing.Size(351, 17);
            this.radioButtonZipWithScreenShot.TabIndex = 3;
            this.radioButtonZipWithScreenShot.Text = "Save zip file and send manually to \"support@vendor.example\"";
            this.radioButtonZipWithScreenShot.UseVisualStyleBackColor = true;
            this.radioButtonZipWithScreenShot.CheckedChanged += new EventHandler(this.HandleLogFileTypeChanged);
            // 
            // radioButtonMailWithScreenShot
            // 
            this.radioButtonMailWithScreenShot.AutoSize = true;
            this.radioButtonMailWithScreenShot.Location = new System.Drawing.Point(13, 19);
            this.radioButtonMailWithScreenShot.Name = "radioButtonMailWithScreenShot";
            this.radioButtonMailWithScreenShot.Size = new System.Drawing.Size(181, 17);
            this.radioButtonMailWithScreenShot.TabIndex = 1;
            this.radioButtonMailWithScreenShot.Text = "Create email for direct submission";
            this.radioButtonMailWithScreenShot.UseVisualStyleBackColor = true;
            this.radioButtonMailWithScreenShot.CheckedChanged += new EventHandler(this.HandleLogFileTypeChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.buttonOK, this.buttonAbort });
            this.toolStrip1.Location = new System.Drawing.Point(0, 359);
            this.toolStrip1.MinimumSize = new System.Drawing.Size(0, 31);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(467, 31);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.TabStop = true;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add((Control)this.radioButtonMailWithScreenShot);
            this.groupBox1.Controls.Add((Control)this.radioButtonZipWithScreenShot);
            this.groupBox1.Location = new System.Drawing.Point(6, 273);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(455, 81);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Submission settings";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add((Control)this.textBoxCountry);
            this.groupBox2.Controls.Add((Control)this.labelCountry);
            this.groupBox2.Controls.Add((Control)this.panel1);
            this.groupBox2.Controls.Add((Control)this.label5);
            this.groupBox2.Controls.Add((Control)this.textBoxName);
            this.groupBox2.Controls.Add((Control)this.label4);
            this.groupBox2.Controls.Add((Control)this.textBoxCompany);
            this.groupBox2.Controls.Add((Control)this.label1);
            this.groupBox2.Location = new System.Drawing.Point(6, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 262);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Basic information";
            // 
            // textBoxCountry
            // 
            this.textBoxCountry.Location = new System.Drawing.Point(81, 72);
            this.textBoxCountry.Name = "textBoxCountry";
            this.textBoxCountry.Size = new System.Drawing.Size(367, 20);
            this.textBoxCountry.TabIndex = 5;
            // 
            // labelCountry
            // 
            this.labelCountry.AutoSize = true;
            this.labelCountry.Location = new System.Drawing.Point(10, 75);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(43, 13);
            this.labelCountry.TabIndex = 4;
            this.labelCountry.Text = "Country";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add((Control)this.richTextBoxDescription);
            this.panel1.Location = new System.Drawing.Point(81, 103);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(367, 151);
            this.panel1.TabIndex = 6;
            // 
            // richTextBoxDescription
            // 
            this.richTextBoxDescription.ImeMode = ImeMode.NoControl;
            this.richTextBoxDescription.Location = new System.Drawing.Point(-1, -1);
            this.richTextBoxDescription.Margin = new Padding(0);
            this.richTextBoxDescription.Name = "richTextBoxDescription";
            this.richTextBoxDescription.Size = new System.Drawing.Size(368, 152);
            this.richTextBoxDescription.TabIndex = 4;
            this.richTextBoxDescription.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Description";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(81, 45);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(367, 20);
            this.textBoxName.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Name";
            // 
            // textBoxCompany
            // 
            this.textBoxCompany.Location = new System.Drawing.Point(81, 19);
            this.textBoxCompany.Name = "textBoxCompany";
            this.textBoxCompany.Size = new System.Drawing.Size(367, 20);
            this.textBoxCompany.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Company";
            // 
            // buttonOK
            // 
            this.buttonOK.Alignment = ToolStripItemAlignment.Right;
            this.buttonOK.Image = galtaNix.Properties.Resources.checkmark_16;
            this.buttonOK.ImageScaling = ToolStripItemImageScaling.None;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(43, 28);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.HandleButtonOK);
            // 
            // buttonAbort
            // 
            this.buttonAbort.Alignment = ToolStripItemAlignment.Right;
            this.buttonAbort.Image = galtaNix.Properties.Resources.cancel_16;
            this.buttonAbort.ImageScaling = ToolStripItemImageScaling.None;
            this.buttonAbort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(63, 28);
            this.buttonAbort.Text = "Cancel";
            this.buttonAbort.Click += new EventHandler(this.buttonAbort_Click);
            // 
            // FormLogfileReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 390);
            this.Controls.Add((Control)this.groupBox2);
            this.Controls.Add((Control)this.groupBox1);
            this.Controls.Add((Control)this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormLogfileReport";
            this.Text = "Jaltero";
            this.Shown += new EventHandler(this.FormLogfileReport_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private TextBox textBoxCompany;
        private TextBox textBoxCountry;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox2;
        /// <summary>
        /// Holds both radio buttons, so they form one exclusive group, which the constructor can
        /// disable as a whole.
        /// </summary>
        private GroupBox groupBox1;
        private Label label4;
        private Label label5;
        private Label label1;
        private Label labelCountry;
        private Panel panel1;
        private RadioButton radioButtonMailWithScreenShot;
        private RadioButton radioButtonZipWithScreenShot;
        /// <summary>
        /// Placed at -1,-1 inside panel1 and one pixel larger than it, so its top row and left
        /// column lie outside the panel and are clipped.
        /// </summary>
        private RichTextBox richTextBoxDescription;
        private ToolStripButton buttonAbort;
        private ToolStripButton buttonOK;
        private TextBox textBoxName;
        private tallaTra.ToolStripEx.ToolStripEx toolStrip1;
    }
}
