/*
 * Drives FormLogfileReport through reflection. Field reads its private fields by name, and the
 * private CreateSupportZip method is invoked with the report texts, the company first and the
 * description last. The tests then open the zip whose path the form keeps in zipFileName. They
 * check that it lies in the Error Reports folder under the user data log path and holds the main
 * log file and a description text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELSAVIO.Common;
using galtaNix;
using Xunit;

namespace ErrorReport.Tests
{
    public class ErrorReportTests
    {
        /// <summary>
        /// GetField needs the exact private field name; if no field has that name, GetValue is
        /// called on null and the test fails there.
        /// </summary>
        private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void ReportZipHoldsTodaysLogAndDescriptionAndMailIsOffWithoutMailClient()
        {
            _ = Install.CommonUserPath;
            using (var form = new FormLogfileReport())
            {
                // No mailto handler is registered here: the form's own check offers only the zip.
                Assert.Contains("not available", Field<RadioButton>(form, "radioButtonMailWithScreenShot").Text);
                Assert.False(Field<GroupBox>(form, "groupBox1").Enabled);

                form.GetType().GetMethod("CreateSupportZip", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { "ACME", "Tester", "Nowhere", "Graph stays empty" });

                string zip = Field<string>(form, "zipFileName");
                // The zip must land directly in Error Reports, not in a folder below it.
                Assert.Equal(Path.Combine(RegistryItem.UserDataLogPath, "Error Reports"), Path.GetDirectoryName(zip));
                using (ZipArchive archive = ZipFile.OpenRead(zip))
                {
                    Assert.Contains(archive.Entries, e => e.Name == Path.GetFileName(RegistryItem.MainLogFile));
                    // Single demands exactly one entry ending in _Description.txt and fails on
                    // none or several.
                    ZipArchiveEntry description = archive.Entries.Single(e => e.Name.EndsWith("_Description.txt"));
                    using (var reader = new StreamReader(description.Open()))
                    {
                        string text = reader.ReadToEnd();
                        Assert.Contains("Company: ACME", text);
                        Assert.Contains("Description: Graph stays empty", text);
                    }
                }
            }
        }

        [Fact]
        public void ReportZipStaysInErrorReportsWhenCompanyHoldsASlash()
        {
            _ = Install.CommonUserPath;
            using (var form = new FormLogfileReport())
            {
                form.GetType().GetMethod("CreateSupportZip", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { "R/D", "Tester", "Nowhere", "x" });

                string zip = Field<string>(form, "zipFileName");
                Assert.Equal(Path.Combine(RegistryItem.UserDataLogPath, "Error Reports"), Path.GetDirectoryName(zip));
                Assert.True(File.Exists(zip));
            }
        }
    }
}
