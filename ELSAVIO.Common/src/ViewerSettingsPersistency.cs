/*
 * Saves and restores the text of selected combo boxes as a small XML string. Backup walks a
 * control tree and writes a Control element with Name and Value for each visible combo box named
 * in a fixed list, then returns the document text. Restore parses such text and sets the Text of
 * the first control found by each name anywhere below the given collection.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace ELSAVIO.Common
{
    public class ViewerSettingsPersistency
    {
        public static string Backup(Control.ControlCollection controls)
        {
            var xml = string.Empty;
            // Only combo boxes with these names are saved; all others are skipped.
            var controlsToSave = new List<string>() { "cmbFunctions", "cmbResponses", "cmbChannels", "cmbReferences" };

            using (var stream = new MemoryStream())
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                writer.WriteStartDocument(true);
                writer.WriteStartElement("Controls");

                foreach (var control in GetAllComboxControls(controls))
                {
                    if (control == null || !controlsToSave.Contains(control.Name) || !control.Visible)
                        continue;
                    writer.WriteStartElement("Control");
                    writer.WriteAttributeString("Name", control.Name);
                    writer.WriteAttributeString("Value", control.Text);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                // The writer's default encoding is UTF-8, so after the flush the stream bytes are
                // decoded back with Encoding.UTF8.
                xml = Encoding.UTF8.GetString(stream.ToArray());
            }

            return xml;
        }

        public static bool Restore(string xmlSettings, Control.ControlCollection controls)
        {
            // Null or empty input returns false; malformed XML makes XDocument.Parse throw to the
            // caller.
            if (string.IsNullOrEmpty(xmlSettings))
                return false;

            var controlsList = XDocument.Parse(CNetPreamble.RemoveIfAny(xmlSettings)).Descendants("Control").Select(iControls => iControls);
            if (controlsList == null)
                return false;

            foreach (var rule in controlsList)
            {
                if (!rule.Attributes("Name").Any() || !rule.Attributes("Value").Any())
                    continue;

                var controlKey = Convert.ToString(rule.Attribute("Name").Value);
                var controlValue = Convert.ToString(rule.Attribute("Value").Value);
                // Entries with a missing or empty name or value are skipped, so a combo box saved
                // with empty text is left unchanged on restore.
                if (string.IsNullOrEmpty(controlKey) || string.IsNullOrEmpty(controlValue))
                    continue;

                // Find with true searches all nested controls. The value goes to the first match
                // whatever its control type, and unknown names are ignored while true is still
                // returned.
                var control = controls.Find(controlKey, true).FirstOrDefault();
                if (control != null)
                    control.Text = controlValue;
            }

            return true;
        }

        /// <summary>
        /// Collects combo boxes depth first, a parent before its children; the exact type check
        /// leaves out classes derived from ComboBox.
        /// </summary>
        private static List<Control> GetAllComboxControls(Control.ControlCollection ctrls)
        {
            var foundControls = new List<Control>();

            foreach (Control c in ctrls)
            {
                if (c.GetType() == typeof(ComboBox))
                    foundControls.Add(c);

                if (c.Controls.Count > 0)
                    foreach (var contr in GetAllComboxControls(c.Controls))
                        foundControls.Add(contr);
            }
            return foundControls;

        }
    }
}
