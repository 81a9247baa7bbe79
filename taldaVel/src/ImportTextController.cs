/*
 * Imports numeric text from a file or the clipboard as a new workspace of measurements and saves
 * that workspace to a database. ImportToWs builds the workspace name, ReadMeasurements turns the
 * text lines into measurements, and SaveChangesToDatabase commits the result. ReadMeasurements
 * finds data rows by their first character and takes the delimiter and column count from the first
 * data row. It reads units, function type, time and names from the lines above that row, and opens
 * a dialog when a unit or the function type is missing. The unit lookups store per-measurement y
 * and phase units, plus one shared x unit, in instance fields; the value-reading loop uses them
 * afterwards to scale every sample, so the lookups must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using tallaTra;
using zalteNia;
using lorbeVio;
using CALDAZA.Common.Services.UnitTableSvc;
using CALDAZA.Common.UnitTableLibrary;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

namespace taldaVel
{
    /// <summary>
    ///     Defines the <see cref="ImportTextController" />.
    /// </summary>
    public sealed class ImportTextController
    {
        #region Fields

        /// <summary>
        /// Gives access to the main frame's progress bar and to the viewer flag that decides
        /// whether the browser is refreshed after a save.
        /// </summary>
        private readonly INetManager manager;
        /// <summary>
        /// Replaced by a new dialog for every prompt and read right after ShowDialog returns, so it
        /// holds only the answers to the latest prompt.
        /// </summary>
        private FormImportTextUnits dlg;
        /// <summary>
        /// Created in the constructor. If creation throws, the error is only logged and the field
        /// stays null.
        /// </summary>
        private readonly UnitTableService unitTableService;

        /// <summary>
        /// Maps a measurement Id to the unit found for its y values. GetDimensionAndUnitForYAxis
        /// writes the entry and overwrites it on a second call for the same Id. The reading loops
        /// then apply the entry's ScaleFactor and Offset; a null entry leaves the values as read.
        /// </summary>
        private readonly Dictionary<string, Unit> yUnitPerMeasurement  = new Dictionary<string, Unit>();
        /// <summary>
        /// Filled by SetPhaseUnit, and only for measurements whose column group was detected as
        /// amplitude and phase. The reading loop scales each phase value with this entry before the
        /// polar conversion.
        /// </summary>
        private readonly Dictionary<string, Unit> phaseUnitPerMeasurement = new Dictionary<string, Unit>();

        /// <summary>
        /// One x unit for the whole import, not one per measurement. Every
        /// GetDimensionAndUnitForXAxis call overwrites it, null included, and a null value leaves
        /// the x values as read.
        /// </summary>
        private Unit unitX;

        /// <summary>
        /// Set after the first parse failure, so only the first bad value gets a message box and
        /// later ones are only logged. Nothing in this class resets it, so it holds for the
        /// controller's lifetime.
        /// </summary>
        private bool parsingErrorMessageShown;

        #endregion

        #region Constructor

        /// <summary>
        /// Errors here are logged and not rethrown, so a controller can exist with a null unit
        /// table service or manager.
        /// </summary>
        public ImportTextController(INetManager manager)
        {
            try
            {
                this.unitTableService = new UnitTableService();
                this.manager = manager;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        #region MainFrame And Mediaplayer Side

        /// <summary>
        /// Drives the main frame's progress bar, which runs beside the WaitingWindow's own bar
        /// during an import.
        /// </summary>
        private void SetProgressBarValue(int value)
        {
            this.manager.Mainframe.SetProgressBarValue(value);
        }

        private void ResetProgressBar()
        {
            this.manager.Mainframe.ResetProgress();
        }

        #endregion

        #region General Methods

        /// <summary>
        /// On the clipboard path, databaseFilename and fileName are not passed on; empty strings go
        /// instead, so clipboard data is always saved to the reference database. Any exception is
        /// logged and not shown to the user.
        /// </summary>
        public void ImportToWs(string databaseFilename, bool fromClipboard, string fileName = "")
        {
            try
            {
                if (fromClipboard)
                {
                    this.ReadFromFileOrClipboard(string.Empty, string.Empty, true);
                }
                else
                {
                    this.ReadFromFileOrClipboard(databaseFilename, fileName);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Names a new workspace, fills it from ReadMeasurements and saves it. Each failure is
        /// reported to the user with a message box, and nothing is returned.
        /// </summary>
        private void ReadFromFileOrClipboard(string databaseFilename, string fileName, bool clipboard = false)
        {
            try
            {
                CNetWorkspace cNetWorkspace = new CNetWorkspace();

                if (clipboard)
                {
                    // if option "Prefix leading timestamp" is set to yes, add timestamp to workspace name
                    if (Convert.ToBoolean(XMLUse.Current.OptionUseLeadingTimeStamp))
                    {
                        // The OptionUseLeadingTimeStamp option puts the current time, in
                        // yyyyMMdd_HHmmss form, either before or after the fixed clipboard name.
                        cNetWorkspace.Name = string.Format("{0:yyyyMMdd_HHmmss}_ImportClipboard", DateTime.Now);
                    }
                    else
                    {
                        cNetWorkspace.Name = string.Format("ImportClipboard_{0:yyyyMMdd_HHmmss}", DateTime.Now);
                    }
                }
                else
                {
                    // File imports use a separate option. The name is the file name without its
                    // extension: a file named run.txt gives "run", or "run" with the current time
                    // prefixed.
                    var logOption = Convert.ToBoolean(XMLUse.Current.OptionUseLeadingTimeStampForNewWorkspace);
                    var name = Path.GetFileNameWithoutExtension(fileName);

                    // if option "Prefix leading timestamp for new workspaces" is set to yes, add timestamp to workspace name
                    if (logOption)
                    {
                        cNetWorkspace.Name = string.Format("{0:yyyyMMdd_HHmmss}_{1}", DateTime.Now, name);
                    }
                    else
                    {
                        cNetWorkspace.Name = name;
                    }

                    // Only file imports record where the data came from.
                    cNetWorkspace.OriginFile = fileName;
                }

                // ReadMeasurements returns null for an empty clipboard or after any error, once it
                // has shown or logged that case itself.
                cNetWorkspace.Measurements = this.ReadMeasurements(fileName, cNetWorkspace, clipboard);

                // A null result and an empty list both lead to the same "No valid data found"
                // message.
                if (cNetWorkspace.Measurements != null && cNetWorkspace.Measurements.Count() > 0)
                {
                    if (!SaveChangesToDatabase(databaseFilename, cNetWorkspace))
                    {
                        MessageBox.Show("Import of measurements not possible.\r\nThe measurements could not be saved.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if(!manager.IsAnalyzerViewer)
                    {
                        // The browser is refreshed only after a successful save, and not when the
                        // manager runs as an analyzer viewer.
                        CNetManagerOperations.RefreshBrowserWorkspaceAdded(this.manager, cNetWorkspace.Id);
                    }                    
                }
                else
                {
                    MessageBox.Show("Import of measurements not possible.\r\nNo valid data found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static bool SaveChangesToDatabase(string fullPathName, CNetWorkspace workspace)
        {
            try
            {
                // An empty or whitespace path falls back to the reference database. Clipboard
                // imports always take this path because ImportToWs passes an empty name.
                if (string.IsNullOrWhiteSpace(fullPathName))
                {
                    fullPathName = DBH.GetDatabaseFilenameFromReferenceDB();
                }

                var projectId = DBH.GetDatabaseProjectId(fullPathName);

                // The project object carries only the database's project Id. It serves as the
                // parent link for the insert.
                var project = new CNetProject
                {
                    Id = projectId
                };
                workspace.Parent = project;

                // The commit result is returned directly. Any exception gives false, which the
                // caller reports as "could not be saved".
                return workspace.CommitToDatabase(eCommitType.Insert, fullPathName);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads every line with the encoding GetEncoding detects. FileShare.ReadWrite lets the
        /// file open even while another process has it open for writing. On an error, the error is
        /// logged and the lines read so far are returned, possibly none.
        /// </summary>
        private static List<string> ReadLines(string path)
        {
            var lines = new List<string>();

            try
            {
                // Encoding detection opens the file a first time on its own, before the read
                // below.
                var encoding = GetEncoding(path);

                using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4096, FileOptions.SequentialScan))
                using (var stream = new StreamReader(file, encoding))
                {
                    string line;
                    while ((line = stream.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return lines;
        }

        /// <summary>
        /// Reads up to four leading bytes and compares them, in the order below, with
        /// byte-order-mark signatures. The first match picks the encoding. With no match, or on any
        /// error, Encoding.Default is returned.
        /// </summary>
        private static Encoding GetEncoding(string filename)
        {
            try
            {
                var encodingDectionarybyfilebytes = new byte[4];

                using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4096, FileOptions.SequentialScan))
                {
                    // Read can return fewer than four bytes for a short file. The unread slots
                    // then stay 0 and still take part in the comparisons below.
                    file.Read(encodingDectionarybyfilebytes, 0, 4);
                }

                if (encodingDectionarybyfilebytes[0] == 0x2b &&
                    encodingDectionarybyfilebytes[1] == 0x2f &&
                    encodingDectionarybyfilebytes[2] == 0x76)
                {
                    return Encoding.UTF7;
                }

                if (encodingDectionarybyfilebytes[0] == 0xef &&
                    encodingDectionarybyfilebytes[1] == 0xbb &&
                    encodingDectionarybyfilebytes[2] == 0xbf)
                {
                    return Encoding.UTF8;
                }

                if (encodingDectionarybyfilebytes[0] == 0xff &&
                    encodingDectionarybyfilebytes[1] == 0xfe)
                {
                    return Encoding.Unicode;
                }

                if (encodingDectionarybyfilebytes[0] == 0xfe &&
                    encodingDectionarybyfilebytes[1] == 0xff)
                {
                    return Encoding.BigEndianUnicode;
                }

                if (encodingDectionarybyfilebytes[0] == 0 &&
                    encodingDectionarybyfilebytes[1] == 0 &&
                    encodingDectionarybyfilebytes[2] == 0xfe &&
                    encodingDectionarybyfilebytes[3] == 0xff)
                {
                    return Encoding.UTF32;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return Encoding.Default;
        }

        /// <summary>
        /// Turns text lines into measurements in stages: locate data rows, take the delimiter and
        /// column count from the first one, read headers, function type and units from the lines
        /// above, build one measurement per column group, then read every row into per-measurement
        /// arrays. Returns null on an empty clipboard or an error.
        /// </summary>
        private ParentedBindingList<CNetMeasurement> ReadMeasurements(string fileName, CNetBusinessObjectBase workspace, bool fromClipboard = false)
        {
            try
            {
                List<string> fileLines;

                if (fromClipboard)
                {
                    var clpBrdTxt = Clipboard.GetText();
                    if (string.IsNullOrWhiteSpace(clpBrdTxt))
                    {
                        MessageBox.Show("Clipboard contains no data.", "Empty clipboard", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return null;
                    }

                    // Splitting on "\r" and "\n" separately turns each CRLF into an extra empty
                    // entry. The next step removes those entries.
                    fileLines = clpBrdTxt.Split(new[] { "\r", "\n" }, StringSplitOptions.None).ToList();
                }
                else
                {
                    fileLines = ReadLines(fileName);
                }

                // From here on, every index refers to this filtered list and not to raw line
                // numbers in the file.
                fileLines = fileLines.Where(s => !string.IsNullOrEmpty(s)).ToList();

                // Every line that passes LineContainsMeasurements counts as a data row, wherever
                // it stands in the text.
                var measurementsLinesIndexes = GetMeasurementsLineIndexes(fileLines);

                string functionType = string.Empty;
                string delim = string.Empty;
                var countOfCols = 0;

                var measurements = new ParentedBindingList<CNetMeasurement>(workspace);

                // List that has the same number of items as measurements. Each item is an array that has the same number of values as measurement sample count.
                var realMeasurementLists = new List<float[]>();
                var imagMeasurementLists = new List<float[]>();

                var numberOfSubsequentColumns = 0;
                var columnsContainsAmplitude = false;
                var columnsContainsReal = false;
                var columnsContainsPhase = false;
                var columnsContainsImaginary = false;

                // The first data row alone fixes the delimiter and the column count for the whole
                // import. Rows with extra fields have them ignored, and the guard in the reading
                // loop handles rows with too few.
                if (measurementsLinesIndexes.Any())
                {
                    var linePlaceholder = fileLines[measurementsLinesIndexes[0]];
                    delim = GetDelimiter(linePlaceholder);
                    countOfCols = CountColumns(linePlaceholder, delim);
                }

                // read headers
                List<string> headers;
                // There are no header lines when no data row exists or when data starts on the
                // first line.
                if (!measurementsLinesIndexes.Any() || measurementsLinesIndexes[0] < 1)
                {
                    headers = new List<string>();
                }
                else
                {
                    headers = GetHeaders(fileLines, measurementsLinesIndexes[0], delim, countOfCols);
                }

                // find function type
                var lastFunctionTypeLine = measurementsLinesIndexes.Any() ? measurementsLinesIndexes[0] - 1 : 0;
                var functionTypeLines = new List<string>();
                for (var i = 0; i <= lastFunctionTypeLine; i++)
                {
                    var line = fileLines[i];
                    // Collects every mapping value contained in each header line; the first
                    // collected one wins below, so line order and then mapping order decide. Empty
                    // mapping values are skipped because every line contains the empty string.
                    var searchItemCountStrings = EnumTranslate.FunctionTypeMapping.Values.Where(w => line.Contains(w) && !string.IsNullOrWhiteSpace(w));
                    if (searchItemCountStrings != null)
                    {
                        var searchItemCountStringsList = searchItemCountStrings.ToList();
                        functionTypeLines.AddRange(searchItemCountStringsList);
                    }
                }

                if (functionTypeLines != null && functionTypeLines.Count > 0)
                {
                    functionType = functionTypeLines[0];
                }

                // The first header field gives the x unit. For example, "Frequency [Hz]" yields
                // "Hz".
                var xUnit = GetUnit(headers.Any() ? headers[0].Trim() : string.Empty);

                // The layout is judged only from header fields 1 and 2 and then applied to every
                // column group. For example, "Magnitude [m]" followed by "Phase [deg]" marks
                // amplitude and phase pairs.
                if (headers.Count > 1)
                {
                    if (headers[1].Contains("Magnitude") || headers[1].Contains("Amplitude"))
                    {
                        columnsContainsAmplitude = true;
                    }
                    else if (headers[1].Contains("Real"))
                    {
                        columnsContainsReal = true;
                    }
                }

                if (headers.Count > 2)
                {
                    if (headers[2].Contains("Phase"))
                    {
                        columnsContainsPhase = true;
                    }
                    else if (headers[2].Contains("Imag"))
                    {
                        columnsContainsImaginary = true;
                    }
                }

                // The result is 2 only when both a first-kind header (amplitude or real) and a
                // second-kind header (phase or imaginary) were found; otherwise it is 1. A "Real"
                // header without an "Imag" header therefore makes every column stand alone.
                if (columnsContainsAmplitude || columnsContainsReal)
                {
                    numberOfSubsequentColumns++;
                }

                if (columnsContainsPhase || columnsContainsImaginary)
                {
                    numberOfSubsequentColumns++;
                }

                if (numberOfSubsequentColumns == 0)
                {
                    numberOfSubsequentColumns = 1;
                }

                // reference numbers measurements 1, 2, 3 in creation order, whatever their column
                // index. fileRef and fileXUnit keep the last dialog answers so that later dialogs
                // are prefilled with them.
                var reference = 1;
                var fileRef = string.Empty;
                var fileXUnit = string.Empty;

                // Builds one measurement per column group. With 5 columns in pairs, columIndex
                // takes the values 1 and 3, which gives two measurements with ResponseChannel 1
                // and 2.
                for (var columIndex = 1; columIndex < countOfCols; columIndex++)
                {
                    var measurement = new CNetMeasurement();

                    var header = headers.Count > columIndex ? headers[columIndex].Trim() : string.Empty;
                    measurement.ResponseChannel = reference;

                    // Defaults
                    measurement.Averages = 0;
                    measurement.IsUsefullData = true;
                    measurement.CompressionFactor = 1.0F;
                    measurement.Usage = InputUsage.INPUT_RESPONSE;
                    // A measurement is complex exactly when columns come in pairs.
                    measurement.Complex = numberOfSubsequentColumns == 2;
                    reference++;

                    // Assume two subsequent columns
                    var yUnit = GetUnit(header);
                    var suppliedColumnInformation = string.Empty;

                    // unitX is set by each call (see GetDimensionAndUnitForXAxis), so a unit the
                    // user types into the dialog sets the x scaling applied to the data.
                    this.GetDimensionAndUnitForXAxis(ref xUnit, measurement);
                    this.GetDimensionAndUnitForYAxis(ref yUnit, measurement);

                    // read phase unit
                    if (columnsContainsPhase)
                    {
                        // The phase header is the column right after the amplitude column.
                        var phaseHeader = headers.Count > columIndex+1 ? headers[columIndex+1].Trim() : string.Empty;
                        var phaseUnit = GetUnit(phaseHeader);
                        SetPhaseUnit(phaseUnit, measurement);
                    }

                    // When no function type was found and the x unit is seconds, the mapping entry
                    // under key 1001 is used.
                    if (string.IsNullOrWhiteSpace(functionType) && xUnit == "s")
                    {
                        functionType = EnumTranslate.FunctionTypeMapping[1001];
                    }

                    // xUnit and functionType are declared outside this loop and keep their values.
                    // Once the first column has settled them, later columns open the dialog only
                    // when their own y unit is missing. The ref calls above clear a unit to empty
                    // when the unit table has no dimension for it, and that also opens the dialog.
                    if (string.IsNullOrWhiteSpace(yUnit) || string.IsNullOrWhiteSpace(xUnit) || string.IsNullOrWhiteSpace(functionType))
                    {
                        // When all three are empty, the function type defaults to mapping entry
                        // 1001 and the x unit to "s".
                        if (string.IsNullOrWhiteSpace(yUnit) && string.IsNullOrWhiteSpace(xUnit) && string.IsNullOrWhiteSpace(functionType))
                        {
                            functionType = EnumTranslate.FunctionTypeMapping[1001];
                            xUnit = "s";
                        }

                        // An x unit of "Hz" with no function type selects mapping entry 1002.
                        if (string.IsNullOrWhiteSpace(functionType) && xUnit == "Hz")
                        {
                            functionType = EnumTranslate.FunctionTypeMapping[1002];
                        }

                        // fileRef is "1" only before the user has answered any dialog. It prefills
                        // the y field.
                        if (string.IsNullOrWhiteSpace(yUnit) && string.IsNullOrWhiteSpace(fileRef))
                        {
                            fileRef = "1";
                        }

                        // An empty x unit is prefilled with the last x unit the user typed. An
                        // empty y unit is prefilled with the last typed y unit, or with "1" before
                        // any answer.
                        this.dlg = new FormImportTextUnits
                        {
                            comboBoxFunctionType =
                            {
                                DataSource = EnumTranslate.FunctionTypeMapping.Values.ToList(),
                                SelectedItem = functionType
                            },
                            txtXdim =
                            {
                                Text = string.IsNullOrWhiteSpace(xUnit) ? fileXUnit : xUnit
                            },
                            txtYdim =
                            {
                                Text = string.IsNullOrWhiteSpace(yUnit) ? fileRef : yUnit
                            }
                        };

                        // Without a header, the dialog offers an editable generic column name.
                        // With a header, the header text is shown.
                        if (string.IsNullOrWhiteSpace(header))
                        {
                            this.dlg.textBoxColumn.Text = "Data column " + columIndex.ToString();
                            this.dlg.textBoxColumn.ReadOnly = false;
                        }
                        else
                        {
                            this.dlg.textBoxColumn.Text = header;
                        }

                        // bCancel is reset before the dialog is shown. Only a DialogResult of OK
                        // is used below.
                        this.dlg.bCancel = false;
                        if (this.dlg.ShowDialog() == DialogResult.OK)
                        {
                            // On OK, the answers replace the current values and are remembered for
                            // later columns. On cancel, the earlier values and the units already
                            // stored for this measurement stay as they are.
                            functionType = (string)this.dlg.comboBoxFunctionType.SelectedItem;
                            xUnit = this.dlg.txtXdim.Text;
                            fileXUnit = xUnit;
                            yUnit = this.dlg.txtYdim.Text;
                            fileRef = yUnit;

                            // A typed column name is kept only when the column had no header and
                            // the user changed the default text.
                            if (string.IsNullOrWhiteSpace(header) && this.dlg.textBoxColumn.Text != "Data column " + columIndex.ToString())
                            {
                                suppliedColumnInformation = this.dlg.textBoxColumn.Text;
                            }

                            // The second lookup overwrites this measurement's y unit entry and the
                            // shared unitX with the typed units. A typed unit that the unit table
                            // does not know is cleared to empty again.
                            this.GetDimensionAndUnitForXAxis(ref xUnit, measurement);
                            this.GetDimensionAndUnitForYAxis(ref yUnit, measurement);
                        }
                    }

                    // find time
                    var foundTimeInHeader = false;
                    // The header lines are searched again for each column. The text between a
                    // line's first and last digit is passed to DateTime.TryParse with the current
                    // culture, and the first success is used. Lines with no digit or only one
                    // digit are skipped, because then first equals last.
                    for (var timeIndex = 0; timeIndex <= lastFunctionTypeLine; timeIndex++)
                    {
                        var timeLine = fileLines[timeIndex];
                        var firstNumberIndex = timeLine.IndexOfAny("0123456789".ToCharArray());
                        if (firstNumberIndex < 0) firstNumberIndex = 0;
                        var lastNumberIndex = timeLine.LastIndexOfAny("0123456789".ToCharArray());
                        if (lastNumberIndex < 0) lastNumberIndex = 0;
                        if (lastNumberIndex != firstNumberIndex)
                        {
                            timeLine = timeLine.Substring(firstNumberIndex, lastNumberIndex - firstNumberIndex + 1);

                            DateTime ofTime;
                            var success = DateTime.TryParse(timeLine, out ofTime);
                            if (success)
                            {
                                measurement.MeasurementTime = ofTime;
                                foundTimeInHeader = true;
                                break;
                            }
                        }
                    }

                    if (!foundTimeInHeader)
                    {
                        // When no header line holds a parseable time, the import time is used.
                        measurement.MeasurementTime = DateTime.Now;
                    }

                    // Try to get responses
                    var measurementInformation = GetMeasurementInformation(columIndex, lastFunctionTypeLine, delim, fileLines, xUnit, yUnit, countOfCols, numberOfSubsequentColumns);
                    if (string.IsNullOrEmpty(measurementInformation) && !string.IsNullOrEmpty(suppliedColumnInformation))
                    {
                        measurementInformation = suppliedColumnInformation;
                    }

                    // Remove response name
                    measurement.Response = GetResponseReferenceName(measurementInformation, true, yUnit, columIndex);
                    if (string.IsNullOrWhiteSpace(measurement.Response))
                    {
                        measurement.Response = $"Channel {columIndex}";
                    }

                    // Remove reference name
                    var enumVal = (int)EnumTranslate.Translate(functionType, typeof(FunctionType));
                    measurement.FunctionType = (FunctionType)enumVal;
                    // For mapping entry 1001, the reference equals the response and a uniform
                    // window with factor 1 is set. Other types take the reference from the second
                    // part of the text, "b" in "H(a,b)", or the column number when that is empty.
                    if ((int)measurement.FunctionType == 1001)
                    {
                        measurement.ReferenceChannel = measurement.ResponseChannel;
                        measurement.Reference = measurement.Response;
                        measurement.WindowType = WindowType.WIN_UNIFORM;
                        measurement.BandwidthCorrectionFactor = 1.0f;
                    }
                    else
                    {
                        measurement.ReferenceChannel = measurement.ResponseChannel;
                        measurement.Reference = GetResponseReferenceName(measurementInformation, false, yUnit, columIndex);
                        if (string.IsNullOrWhiteSpace(measurement.Reference))
                        {
                            measurement.Reference = $"Channel {columIndex}";
                        }
                    }


                    // Remove reference name and unit from name
                    measurementInformation = RemoveRedundantParts(measurementInformation, measurement);

                    // With no text left, the name is built from the function type. For example,
                    // "Spectrum" with response "Channel 2" gives "Spectrum(Channel 2)". Types
                    // other than these three and "unknown" also get the reference, as in
                    // "Type(response,reference)".
                    if (string.IsNullOrWhiteSpace(measurementInformation))
                    {
                        if (functionType == "unknown")
                        {
                            measurement.Name = measurement.Response;
                        }
                        else if (functionType == "Time record" || functionType == "Spectrum" || functionType == "PSD")
                        {
                            measurement.Name = $"{functionType}({measurement.Response})";
                        }
                        else
                        {
                            measurement.Name = $"{functionType}({measurement.Response},{measurement.Reference})";
                        }
                    }
                    else
                    {
                        measurement.Name = measurementInformation;
                    }

                    // Mapping entry 1023 gets a category axis. All other types start arbitrary and
                    // may become equidistant after reading.
                    if ((int)measurement.FunctionType == 1023)
                    {
                        measurement.XAxisType = AxisType.AXIS_CATEGORIES;
                    }
                    else
                    {
                        measurement.XAxisType = AxisType.AXIS_ARBITRARY;
                    }

                    // Every measurement gets zero-filled arrays with one slot per data row. Rows
                    // that are too short therefore leave 0 in their slot.
                    measurement.Size = measurementsLinesIndexes.Count;
                    measurements.Add(measurement);
                    realMeasurementLists.Add(new float[measurementsLinesIndexes.Count]);
                    imagMeasurementLists.Add(new float[measurementsLinesIndexes.Count]);

                    // Together with the for-loop's own ++, this skips the phase or imaginary
                    // column that belongs to this measurement. With pairs, the indexes go 1, 3, 5
                    // and so on, the same data columns (col) used when reading values.
                    columIndex += numberOfSubsequentColumns - 1;
                }

                // Prepare arrays for x-axes
                var xAxisValues = new double[measurementsLinesIndexes.Count];

                var loadingText = fromClipboard ? "Importing clipboard data" : "Importing " + fileName;

                var progressInPercent = 0;
                // A single column means no delimiter was found or the row had one field. That path
                // has no x column and shows the WaitingWindow itself.
                if (countOfCols == 1)
                {
                    this.ReadFileWithOnlyOneColumn(fileLines, measurementsLinesIndexes, measurements, 0);
                }
                else
                {
                    WaitingWindow.SetTitleTextAndShow(loadingText, "Loading...", null);
                    WaitingWindow.SetProgressBarMaximum(measurementsLinesIndexes.Count);
                    WaitingWindow.SetProgressBarValue(0);
                    var sep = new[] { delim };

                    Logger.Debug("Start reading measurement lines");

                    float progress = 0;
                    // maxLoopValue is the row count divided by 100 in integer division, so under
                    // 100 rows it is 0 and the bars never move. With 1000 rows it is 10; row index
                    // 60 gives 6, which exceeds 0 + 5, so both bars update and progress becomes 6.
                    // measurementIndex is the position in the filtered line list, header lines
                    // included.
                    float maxLoopValue = measurementsLinesIndexes.Count / 100;

                    foreach (var measurementIndex in measurementsLinesIndexes)
                    {
                        if (maxLoopValue > 0)
                        {
                            var loopValue = measurementIndex / maxLoopValue;
                            if (progress + 5 < loopValue)
                            {
                                progress = loopValue;
                                WaitingWindow.SetProgressBarValue(measurementIndex);

                                this.SetProgressBarValue((int)progress);
                            }
                        }

                        // Empty entries are dropped, so repeated delimiters count as one. A row
                        // with a missing field therefore shifts its later values one column left.
                        var columns = fileLines[measurementIndex].Trim().Split(sep, StringSplitOptions.RemoveEmptyEntries);

                        // The first field is the x value, scaled by the shared unitX.
                        var xAxisValue = this.ParseToDouble(columns[0]);
                        if (this.unitX != null) // Apply x-offset and factor
                        {
                            xAxisValue = xAxisValue * this.unitX.ScaleFactor + this.unitX.Offset;
                        }
                        // The number of measurements is (countOfCols - 1) /
                        // numberOfSubsequentColumns: with 5 columns in pairs, that is 2. Their
                        // data columns are col = columnIndex * 2 + 1, which gives 1 and 3, and
                        // each partner column follows at col + 1.
                        for (var columnIndex = 0; columnIndex < (countOfCols-1) / numberOfSubsequentColumns; columnIndex++)
                        {
                            var measurement = measurements[columnIndex];
                            // Each measurement writes the same x value to the same slot.
                            // progressInPercent counts data rows from 0 and indexes every sample
                            // array.
                            xAxisValues[progressInPercent] = xAxisValue;

                            var col = (columnIndex * numberOfSubsequentColumns) + 1;

                            // Rows shorter than the first data row, also by the phase or
                            // imaginary column alone, leave this sample at 0 in the
                            // preallocated array instead of throwing.
                            if (col + numberOfSubsequentColumns - 1 < columns.Length)
                            {
                                var yAxisValueReal = this.ParseToDouble(columns[col]);
                                var headerCount = headers.Count;
                                var value = string.Empty;
                                // The header of the data column itself, or an empty string when
                                // the headers are shorter.
                                if (col < headerCount)
                                {
                                    value = headers[col];
                                }

                                // Under an "rms" header a value is multiplied by √2 (1.0 becomes
                                // about 1.414); under a "peak-peak" header it is halved (2.0
                                // becomes 1.0). "rms" is tested first, and samples whose x value
                                // is exactly 0 are left as read.
                                if (headerCount > columnIndex && value.Contains("rms"))
                                {
                                    if (xAxisValue != 0.0)
                                    {
                                        yAxisValueReal *= Math.Sqrt(2.0); // convert from rms to peak values
                                    }
                                }
                                else if (headerCount > columnIndex && value.Contains("peak-peak"))
                                {
                                    // convert from peak-to-peak to peak values
                                    if (xAxisValue != 0.0)
                                    {
                                        yAxisValueReal /= 2.0;
                                    }
                                }
                                // The imaginary part stays 0 for single columns.
                                var yAxisValueImaginary = 0.0;
                                if (numberOfSubsequentColumns == 2)
                                {
                                    var phaseOrImagInDeg = 0.0;

                                    // The second column of the pair, right after col.
                                    phaseOrImagInDeg = this.ParseToDouble(columns[columnIndex * numberOfSubsequentColumns + 2]);

                                    // Amplitude and phase are converted to real and imaginary
                                    // parts. FromPolarCoordinates takes the phase in radians, so
                                    // the phase unit's factor and offset decide how the number in
                                    // the file becomes radians; amplitude 2 at π/2 gives about 0
                                    // real and 2 imaginary. Any other pair uses the second value
                                    // directly as the imaginary part.
                                    if (columnsContainsAmplitude & columnsContainsPhase)
                                    {
                                        var phaseUnit = phaseUnitPerMeasurement[measurement.Id];
                                        if (phaseUnit != null) // Apply offset and factor
                                        {
                                            phaseOrImagInDeg = phaseOrImagInDeg * phaseUnit.ScaleFactor + phaseUnit.Offset;
                                        }
                                        var amplitude = yAxisValueReal;
                                        yAxisValueReal = Complex.FromPolarCoordinates(amplitude, phaseOrImagInDeg).Real;
                                        yAxisValueImaginary = Complex.FromPolarCoordinates(amplitude, phaseOrImagInDeg).Imaginary;
                                    }
                                    else
                                    {
                                        yAxisValueImaginary = phaseOrImagInDeg;
                                    }
                                }
                                
                                // Both parts get the same y factor and offset. With factor 1000
                                // and offset 0, 0.002 becomes 2; a null unit leaves both parts as
                                // read.
                                var yUnit = yUnitPerMeasurement[measurement.Id];
                                if (yUnit != null) // Apply offset and factor
                                {
                                    yAxisValueReal = yAxisValueReal * yUnit.ScaleFactor + yUnit.Offset;
                                    yAxisValueImaginary = yAxisValueImaginary * yUnit.ScaleFactor + yUnit.Offset;
                                }

                                // When the slot lies past the array end, the array is copied to a
                                // list, the value appended and the list copied back. Otherwise the
                                // value is written in place.
                                if (realMeasurementLists[columnIndex].Length <= progressInPercent)
                                {
                                    var list = realMeasurementLists[columnIndex].ToList(); 
                                    list.Add((float)yAxisValueReal);

                                    realMeasurementLists[columnIndex] = list.ToArray(); 
                                }
                                else
                                {
                                    realMeasurementLists[columnIndex][progressInPercent] = (float)yAxisValueReal;
                                }

                                // Imaginary values are stored only for paired columns.
                                if (numberOfSubsequentColumns == 2)
                                {
                                    if (imagMeasurementLists[columnIndex].Length <= progressInPercent)
                                    {
                                        var list = imagMeasurementLists[columnIndex].ToList();
                                        list.Add((float)yAxisValueImaginary);

                                        imagMeasurementLists[columnIndex] = list.ToArray();
                                    }
                                    else
                                    {
                                        imagMeasurementLists[columnIndex][progressInPercent] = (float)yAxisValueImaginary;
                                    }
                                }
                            }
                        }

                        // The row counter advances for every data row, including rows too short to
                        // be read.
                        progressInPercent++;
                    }

                    Logger.Debug("Finish reading measurement lines");
                    var makeEquidistant = false;
                    var sourceLines = new float[0];
                    // Go through all measurements to check for equidistant spacing of x-axis
                    for (var columnIndex = 0; columnIndex < (countOfCols - 1) / numberOfSubsequentColumns; columnIndex++)
                    {
                        var measurement = measurements[columnIndex];
                        // if first measurement is not equidistant, x-axis will not be equidistant and there is no point is checking the other measurements
                        if (columnIndex == 0)
                        {
                            // Only the first measurement is tested against the full list of x
                            // values, and its result decides for all measurements.
                            makeEquidistant = measurement.TryMakeEquidistant(xAxisValues);

                            if (!makeEquidistant)
                            {
                                // The x values become one float array, and that same array object
                                // is assigned to every measurement.
                                sourceLines = new float[measurements[0].Size];
                                for (var i = 0; i < measurements[0].Size; i ++)
                                {
                                    sourceLines[i] = (float)xAxisValues[i];
                                }
                            }
                        }

                        // In the equidistant case, every measurement copies XStart and XIncrement
                        // from the first one.
                        if (makeEquidistant)
                        {
                            measurements[columnIndex].XAxisType = AxisType.AXIS_EQUIDISTANT;
                            measurements[columnIndex].XStart = measurements[0].XStart;
                            measurements[columnIndex].XIncrement = measurements[0].XIncrement;
                        }
                        else
                        {
                            measurements[columnIndex].XArray = sourceLines;
                        }

                        // The y arrays are attached, and the imaginary array only for complex
                        // measurements.
                        measurement.YRealArray = realMeasurementLists[columnIndex];
                        if (measurement.Complex)
                        {
                            measurement.YImagArray = imagMeasurementLists[columnIndex];
                        }
                    }
                    Logger.Debug("Finish updating measurements");
                }

                // The waiting window is hidden here, and again in the finally block so that error
                // returns hide it too.
                this.ResetProgressBar();
                WaitingWindow.Hide();

                return measurements;
            }
            catch (IOException ex)
            {
                // ReadLines catches its own read errors, so this message covers IOExceptions
                // raised elsewhere in this method.
                MessageBox.Show("The file can not be opened, it seems to be used in another program.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.Warn(ex);
                return null;
            }
            catch (Exception ex)
            {
                // The caller turns the null result into its "No valid data found" message.
                Logger.Error(ex);

                return null;
            }
            finally
            {
                WaitingWindow.Hide();
            }
        }

        /// <summary>
        /// Builds one measurement from a file with a single value per row. There is no x column:
        /// the user chooses units in the dialog and then types an x step, and x is the row position
        /// times that step. The measurement is added to cNetMeasurements, which the caller returns.
        /// </summary>
        private void ReadFileWithOnlyOneColumn(IReadOnlyList<string> fileLines, IReadOnlyCollection<int> measurementLinesIndexes, ParentedBindingList<CNetMeasurement> cNetMeasurements, long nLineCount)
        {
            try
            {
                string functionType = string.Empty;
                string xUnit = string.Empty;
                string yUnit = string.Empty;

                var nRowNum = 0;

                var xstepWidth = 0.0;
                var xstart = 0.0;

                // Channel -1 and "Channel 1" names are used because there is no header to name the
                // column.
                var cNetMeasurement = new CNetMeasurement();

                // Defaults
                cNetMeasurement.Averages = 0;
                cNetMeasurement.IsUsefullData = true;
                cNetMeasurement.CompressionFactor = 1.0F;
                cNetMeasurement.Usage = InputUsage.INPUT_RESPONSE;
                cNetMeasurement.Complex = false;
                cNetMeasurement.MeasurementTime = DateTime.Now;
                cNetMeasurement.ResponseChannel = -1;
                cNetMeasurement.Response = $"Channel {1}";
                cNetMeasurement.ReferenceChannel = cNetMeasurement.ResponseChannel;
                cNetMeasurement.Reference = $"Channel {1}";

                // The dialog opens with empty fields, because no header information is read on
                // this path.
                this.dlg = new FormImportTextUnits
                {
                    comboBoxFunctionType =
                    {
                        DataSource = EnumTranslate.FunctionTypeMapping.Values.ToList(),
                        SelectedItem = functionType
                    },
                    txtXdim =
                    {
                        Text = xUnit
                    },
                    txtYdim =
                    {
                        Text = yUnit
                    },
                    bCancel = false
                };

                // On cancel, the function type stays empty and no unit lookup runs. No y unit
                // entry is stored, and unitX keeps whatever an earlier lookup on this controller
                // left in it, null for a fresh controller.
                if (this.dlg.ShowDialog() == DialogResult.OK)
                {
                    functionType = (string)this.dlg.comboBoxFunctionType.SelectedItem;
                    xUnit = this.dlg.txtXdim.Text;
                    yUnit = this.dlg.txtYdim.Text;

                    this.GetDimensionAndUnitForXAxis(ref xUnit, cNetMeasurement);
                    this.GetDimensionAndUnitForYAxis(ref yUnit, cNetMeasurement);
                }

                var enumVal = (int)EnumTranslate.Translate(functionType, typeof(FunctionType));
                cNetMeasurement.FunctionType = (FunctionType)enumVal;

                // Unlike the multi-column path, this name has a space before the parenthesis.
                cNetMeasurement.Name = $"{functionType} ({cNetMeasurement.Response},{cNetMeasurement.Reference})";

                if ((int)cNetMeasurement.FunctionType == 1023)
                {
                    cNetMeasurement.XAxisType = AxisType.AXIS_CATEGORIES;
                }
                else
                {
                    cNetMeasurement.XAxisType = AxisType.AXIS_ARBITRARY;
                }

                cNetMeasurements.Add(cNetMeasurement);
                // Each pass resets the same x settings. The step prompt repeats on every row while
                // the parsed step is still 0, so an entry of 0 or one that cannot be parsed asks
                // again.
                foreach (var measurementIndex in measurementLinesIndexes)
                {
                    if (xstepWidth == 0.0) // we need the step width to display the data on the x axis. 
                    {
                        if (cNetMeasurement.XDimension == "s")
                        {
                            // ParseToDouble evaluates text containing "/" as an expression, so
                            // "1/1000" gives a step of 0.001.
                            xstepWidth = this.ParseToDouble(Interaction.InputBox($"Enter X-increment. {Environment.NewLine}{Environment.NewLine}Note: 1/x can be used to enter sample frequency directly.", "X-Increment", "1"));
                        }
                        else
                        {
                            xstepWidth = this.ParseToDouble(Interaction.InputBox("Enter X-increment", "X-Increment", "1"));
                        }
                    }
                    nLineCount++;
                    foreach (var measurement in cNetMeasurements)
                    {
                        measurement.XStart = 0.0F;
                        measurement.XIncrement = (float)xstepWidth;
                        measurement.XAxisType = AxisType.AXIS_EQUIDISTANT;
                    }
                }

                WaitingWindow.SetTextAndShow("Loading...", null);
                WaitingWindow.SetProgressBarMaximum(measurementLinesIndexes.Count);
                WaitingWindow.SetProgressBarValue(0);

                Logger.Debug("Start reading measurement lines");

                var progress = 0.0F;
                // Progress here is a true percentage. With 1000 rows, index 60 gives 6%, which
                // exceeds 0 + 5 and moves both bars.
                var maxLoopValue = measurementLinesIndexes.Count;

                var arrayList = new List<float>();
                foreach (var measurementIndex in measurementLinesIndexes)
                {
                    var loopValue = measurementIndex / (float)maxLoopValue * 100;
                    if (progress + 5 < loopValue)
                    {
                        progress = loopValue;
                        this.SetProgressBarValue((int)progress);
                        WaitingWindow.SetProgressBarValue(measurementIndex);
                    }

                    var line = fileLines[measurementIndex].Trim();

                    // every single value scaled by it factor and offset
                    if (this.unitX != null)
                    {
                        xstart = xstart * this.unitX.ScaleFactor + this.unitX.Offset;
                    }

                    // Only the first row sets the stored x start and step.
                    if (nRowNum == 0)
                    {
                        cNetMeasurements[0].XStart = (float)xstart;
                        cNetMeasurements[0].XIncrement = (float)xstepWidth;
                        cNetMeasurements[0].XAxisType = AxisType.AXIS_EQUIDISTANT;
                    }

                    // Each trimmed line is one y value.
                    var fYRealvalue = this.ParseToDouble(line);
                    // A cancelled unit dialog stores no unit, so the values are then taken as read.
                    this.yUnitPerMeasurement.TryGetValue(cNetMeasurements[0].Id, out var unit);
                    if (unit != null)
                    {
                        fYRealvalue = fYRealvalue * unit.ScaleFactor + unit.Offset;
                    }

                    arrayList.Add((float)fYRealvalue);
                    nRowNum++;
                }
                


                // The size is the number of values actually collected.
                cNetMeasurements[0].Size = arrayList.Count();

                cNetMeasurements[0].YRealArray = arrayList.ToArray();

                Logger.Debug("Finish reading measurement lines");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Parses text to a double and tolerates either decimal separator. The result is 0 when
        /// parsing fails; the first failure shows a message, and every failure is logged.
        /// </summary>
        private double ParseToDouble(string valueToParse)
        {
            var returnValue = 0.0;
            try
            {
                // Text containing "/" is evaluated by DataTable.Compute as an arithmetic
                // expression, so "1/4" gives 0.25.
                if (valueToParse.Contains("/"))
                {
                    var dataTable = new DataTable();
                    returnValue = Convert.ToDouble(dataTable.Compute(valueToParse, string.Empty));

                    return returnValue;
                }
                else
                {
                    // A trailing comma is dropped, so "3.5," becomes "3.5".
                    if (valueToParse.EndsWith(",", StringComparison.Ordinal))
                    {
                        valueToParse = valueToParse.Substring(0, valueToParse.Length - 1);
                    }

                    // Text with both separators, or with only the current culture's separator, is
                    // parsed as it stands. "1.5" under a culture that uses "." gives 1.5.
                    if (((valueToParse.Contains(".") && valueToParse.Contains(","))) ||
                        (valueToParse.Contains(".") && CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".") ||
                        (valueToParse.Contains(",") && CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ","))
                    {
                        returnValue = double.Parse(valueToParse);
                    }
                    else if (valueToParse.Contains(".") && CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
                    {
                        returnValue = double.Parse(valueToParse.Replace(".", ","));
                    }
                    else if (valueToParse.Contains(",") && CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator != ",")
                    {
                        returnValue = double.Parse(valueToParse.Replace(",", "."));
                    }
                    else
                    {
                        // Text with no separator, such as "42" or "1e3", is parsed directly.
                        returnValue = double.Parse(valueToParse);
                    }

                    return returnValue;
                }
            }
            catch (FormatException ex)
            {
                // After a FormatException, text with both separators is tried again as en-US, so
                // "1,234.5" gives 1234.5. Other text is rethrown to the inner catch below.
                try
                {
                    if (valueToParse.Contains(".") && valueToParse.Contains(","))
                    {
                        returnValue = double.Parse(valueToParse, new CultureInfo("en-US"));

                        return returnValue;
                    }
                    
                    throw ex;
                }
                catch (Exception ex2)
                {
                    // A message is shown only once per controller. The error is logged and 0 is
                    // returned.
                    if (!parsingErrorMessageShown)
                    { 
                        MessageBox.Show("The value\r\n\r\n" + valueToParse + "\r\n\r\ncould not be parsed.", "Text import", MessageBoxButtons.OK);
                        parsingErrorMessageShown = true;
                    }
                    Logger.Error(ex2);
                    Logger.Error($"Could not parse value '{valueToParse}' to double!");

                    return returnValue;
                }
            }
            catch (Exception ex)
            {
                // Other exceptions, such as overflow, are logged and give 0.
                Logger.Error(ex);
                Logger.Error($"Error while parsing index value '{valueToParse}' to double!");

                return returnValue;
            }
        }

        /// <summary>
        /// Looks up the dimension and unit for a y unit text. The result sets the measurement's y
        /// dimension, its stored unit text, its dB reference and its scaling entry. The unit text
        /// is cleared through ref when no dimension matches.
        /// </summary>
        private void GetDimensionAndUnitForYAxis(ref string yUnit, INetMeasurement measurement)
        {
            try
            {
                var yAxisDimension = this.unitTableService.Dimensions().GetDimensionByUnitName(yUnit);
                // A second try without carets lets "m/s^2" match a unit stored as "m/s2".
                if (yAxisDimension == null && yUnit.Contains("^")) // Try again without "^" 
                {
                    yAxisDimension = this.unitTableService.Dimensions().GetDimensionByUnitName(yUnit.Replace("^", string.Empty));
                }

                // With no dimension found, the measurement becomes dimensionless and the caller's
                // y unit text is cleared. ReadMeasurements treats an empty y unit as missing and
                // opens the dialog.
                if (yAxisDimension == null)
                {
                    yAxisDimension = this.unitTableService.Dimensions().GetDimensionByName("Dimensionless");
                    yUnit = string.Empty;
                }

                // The unit is searched within the dimension found, with the same caret retry. It
                // may still be null, and then the values are not scaled.
                var unit = this.unitTableService.Units(yAxisDimension.Id).GetUnitByName(yUnit);
                if (unit == null && yUnit.Contains("^"))
                {
                    unit = unitTableService.Units(yAxisDimension.Id).GetUnitByName(yUnit.Replace("^", string.Empty));
                }

                measurement.YDimension = yAxisDimension.Formula;
                // Assignment through the indexer replaces any earlier entry for this Id, so a unit
                // typed in the dialog wins over the one from the header.
                this.yUnitPerMeasurement[measurement.Id] = unit;
                // The unit text is stored as given, caret included, even when the match needed the
                // caret removed.
                measurement.StorageUnitY = yUnit;

                if (unit != null)
                {
                    measurement.dBRef = unit.DbRef;
                }
                else
                {
                    measurement.dBRef = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Finds the unit for a phase column and stores it under the measurement's Id. When the
        /// text names no known phase unit, the default unit of the matched dimension, or of
        /// "Angle", is stored instead and a warning is shown.
        /// </summary>
        private void SetPhaseUnit(string phaseUnit, INetMeasurement measurement)
        {
            try
            {
                Unit phaseUnitO = null;
                // Any text containing the degree sign, such as "[°]", is treated as "deg".
                if (phaseUnit.Contains("°"))
                {
                    phaseUnit = "deg";
                }
                var phaseDimension = this.unitTableService.Dimensions().GetDimensionByUnitName(phaseUnit);
                if (phaseDimension == null)
                {
                    // With no matching dimension, "Angle" is used and phaseUnitO stays null, so
                    // the default-unit branch below runs.
                    phaseDimension = this.unitTableService.Dimensions().GetDimensionByName("Angle");
                }
                else
                {
                    phaseUnitO = unitTableService.Units(phaseDimension.Id).GetUnitByName(phaseUnit);
                }

                // An empty phase header also ends here. The warning is shown once for every
                // measurement that needs the default unit.
                if (phaseUnitO == null)
                {
                    phaseUnitO = phaseDimension.DefaultUnit;
                    MessageBox.Show($"Unknown unit '{phaseUnit}' in phase column.\r\n\r\nAssuming values to be in unit '{phaseUnitO.Name}'.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);  
                }

                this.phaseUnitPerMeasurement[measurement.Id] = phaseUnitO;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Sets the x dimension for each measurement and the x scaling unit of the import, so the
        /// last x unit given, in the header or the dialog, scales the x values.
        /// </summary>
        private void GetDimensionAndUnitForXAxis(ref string xUnit, INetMeasurementStaticHeader measurement)
        {
            // Follows the same lookup steps as the y axis, but stores the unit in the shared unitX
            // field instead of a per-measurement entry.
            try
            {
                var xAxisDimension = this.unitTableService.Dimensions().GetDimensionByUnitName(xUnit);
                if (xAxisDimension == null && xUnit.Contains("^")) // Try again without "^" 
                {
                    xAxisDimension = this.unitTableService.Dimensions().GetDimensionByUnitName(xUnit.Replace("^", string.Empty));
                }

                if (xAxisDimension == null)
                {
                    xAxisDimension = this.unitTableService.Dimensions().GetDimensionByName("Dimensionless");
                    xUnit = string.Empty;
                }

                // unitX is replaced on every call, even by null. After the column loop, the last
                // lookup therefore decides the x scaling of every row.
                this.unitX = unitTableService.Units(xAxisDimension.Id).GetUnitByName(xUnit);
                if (this.unitX == null && xUnit.Contains("^"))
                {
                    this.unitX = unitTableService.Units(xAxisDimension.Id).GetUnitByName(xUnit.Replace("^", string.Empty));
                }

                // The dimension is null here only when even "Dimensionless" could not be found.
                if (xAxisDimension != null)
                {
                    measurement.XDimension = xAxisDimension.Formula;
                }

                // The unit text is stored as given, or as empty once cleared above.
                measurement.StorageUnitX = xUnit;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Joins the text found in one column across the header lines, after removing units and
        /// value-type words from it. lastColumnIndex is the index of the last line above the data.
        /// jumpStep is 1 or 2, the columns per measurement; any other value collects nothing.
        /// </summary>
        private static string GetMeasurementInformation(int currentColumnIndex, int lastColumnIndex, string delim, IReadOnlyList<string> fileLines, string xUnit, string yUnit, int numberOfColumns, int jumpStep)
        {
            var information = string.Empty;

            try
            {
                var informationCollection = new List<string>();
                for (var i = 0; i <= lastColumnIndex; i++)
                {
                    var firstMeasurementLine = fileLines[i].TrimEnd();
                    var sep = new[] { delim };
                    // Splitting with StringSplitOptions.None keeps empty fields, so "a;;b" yields
                    // one empty entry, which the tests below count.
                    var arr = firstMeasurementLine.Split(sep, StringSplitOptions.None);
                    switch (jumpStep)
                    {
                        case 1:
                            // With single columns, a line is skipped when it has more than one
                            // empty field or fewer fields than the data rows.
                            if (arr.Count(x => x == string.Empty) > 1 || arr.Length < numberOfColumns)
                            {
                                continue;
                            }

                            informationCollection.Add(arr[currentColumnIndex]);
                            break;
                        case 2:
                            {
                                // With pairs, 5 columns give max = 2. A line may then have up to 3
                                // empty fields but needs at least 4 fields.
                                var max = (numberOfColumns - 1) / jumpStep;

                                if (arr.Count(x => x == string.Empty) > max + 1 || arr.Length < numberOfColumns - 1)
                                {
                                    continue;
                                }

                                // The field at the data column is taken; with pairs, that is the
                                // amplitude or real column.
                                informationCollection.Add(arr[(currentColumnIndex)]);
                                break;
                            }
                    }
                }


                // remove unit like [s] or (s) from any 
                for (var i = 0; i < informationCollection.Count; i++)
                {
                    // The first [..] part is removed, so "Accel [m/s^2]" becomes "Accel".
                    if (informationCollection[i].Contains("[") && informationCollection[i].Contains("]"))
                    {
                        var first = informationCollection[i].IndexOf("[", StringComparison.Ordinal);
                        var last = informationCollection[i].IndexOf("]", StringComparison.Ordinal);
                        informationCollection[i] = informationCollection[i].Remove(first, (last - first) + 1);
                        informationCollection[i] = informationCollection[i].Trim();
                    }

                    // Units containing "/" or "^" are removed wherever they appear. Plain units
                    // are removed only when surrounded by spaces, so a unit "m" does not cut
                    // letters out of words.
                    if (yUnit.Contains("/") || yUnit.Contains("^"))
                    {
                        informationCollection[i] = informationCollection[i].Replace(yUnit, string.Empty);
                    }
                    else
                    {
                        informationCollection[i] = informationCollection[i].Replace(string.Format(" {0} ", yUnit), string.Empty);
                    }

                    if (xUnit.Contains("/") || xUnit.Contains("^"))
                    {
                        informationCollection[i] = informationCollection[i].Replace(xUnit, string.Empty);
                    }
                    else
                    {
                        informationCollection[i] = informationCollection[i].Replace(string.Format(" {0} ", xUnit), string.Empty);
                    }

                    // "peak-peak" is removed before "peak", so the longer word goes as a whole.
                    informationCollection[i] = informationCollection[i].Replace("Amplitude", string.Empty);
                    informationCollection[i] = informationCollection[i].Replace("Magnitude", string.Empty);
                    informationCollection[i] = informationCollection[i].Replace("Phase", string.Empty);
                    informationCollection[i] = informationCollection[i].Replace("Real", string.Empty);
                    informationCollection[i] = informationCollection[i].Replace("Imag", string.Empty);
                    informationCollection[i] = informationCollection[i].Replace("peak-peak", string.Empty);
                    informationCollection[i] = informationCollection[i].Replace("peak", string.Empty);
                    informationCollection[i] = informationCollection[i].Replace("rms", string.Empty);
                    informationCollection[i] = informationCollection[i].Trim();

                    // The cleaned parts are joined with spaces and trimmed. Two header lines
                    // holding "Accel" and "Point1" give "Accel Point1".
                    information += informationCollection[i];
                    information += " ";
                }

                return information.Trim();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return information;
            }
        }

        private static string RemoveRedundantParts(string information, INetMeasurementStaticHeader measurement)
        {
            // When a stored unit is empty, these replacements remove any "()" or "[]" from the
            // text.
            information = information.Replace($"({measurement.StorageUnitX})", string.Empty);
            information = information.Trim();
            information = information.Replace($"({measurement.StorageUnitY})", string.Empty);
            information = information.Trim();
            information = information.Replace($"[{measurement.StorageUnitX}]", string.Empty);
            information = information.Trim();
            information = information.Replace($"[{measurement.StorageUnitY}]", string.Empty);
            information = information.Trim();

            return information;
        }

        /// <summary>
        /// Extracts the response (when response is true) or the reference name from a measurement
        /// text. The text between the first "(" and ")" is split at a comma, or the word around a
        /// single colon is taken. The result is "Channel z" when it equals the y unit.
        /// </summary>
        private static string GetResponseReferenceName(string measurementName, bool response, string yUnit, int z)
        {
            var description = measurementName;
            try
            {
                // Only the text between the first "(" and the first ")" is kept: "H(a,b) x"
                // becomes "a,b".
                if (description.Contains("(") && description.Contains(")"))
                {
                    var first = description.IndexOf("(", StringComparison.Ordinal);
                    var last = description.IndexOf(")", StringComparison.Ordinal);
                    description = description.Substring(first + 1, (last - first) - 1);
                }

                // Explicit first/second
                if (description.Contains(","))
                {
                    // The response is the part before the first comma and the reference the part
                    // after it, so "a,b" gives "a" or "b".
                    var startIndex = description.IndexOf(",", StringComparison.Ordinal);
                    if (response)
                    {
                        // get first part before the ","
                        description = description.Substring(0, startIndex);
                    }
                    else
                    {
                        // get second part after the ","
                        description = description.Substring(0, description.Length);
                        description = description.Substring(startIndex + 1);
                    }
                }

                else if (description.Split(':').Count() == 2)
                {
                    // With exactly one colon, the space-separated word holding it is taken: "Node
                    // 12:+Z" gives "12:+Z". Text without spaces is kept whole.
                    var startIndex = description.IndexOf(":", StringComparison.Ordinal);
                    if (description.Contains(" "))
                    {
                        var first = description.LastIndexOf(" ", startIndex, StringComparison.Ordinal);
                        var last = description.IndexOf(" ", startIndex, StringComparison.Ordinal);

                        if (last > 0)
                        {
                            description = description.Substring(first + 1, last - first - 1);
                        }
                        else
                        {
                            description = description.Substring(first + 1);
                        }
                    }
                }

                //if string is equal to yunit a channel index will returned.
                if (description == yUnit)
                {
                    // A name equal to the y unit is no name. With unit "m/s^2" and z = 3, the
                    // result is "Channel 3".
                    description = $"Channel {z}";
                }
                return description;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return description;
            }
        }

        /// <summary>
        /// Extracts a unit from header text. Value-type words are removed first, then the first
        /// [..] part is preferred over the first (..) part, and the whole remaining text is used
        /// when neither exists. The result is not trimmed.
        /// </summary>
        private static string GetUnit(string yDimensionWithUnit)
        {
            var unit = string.Empty;
            try
            {
                // last step, remove the words that belongs to one unit
                yDimensionWithUnit = yDimensionWithUnit.Replace("Frequency", string.Empty);
                // These words are removed so that, for example, "Frequency [Hz]" is reduced to its
                // unit.
                yDimensionWithUnit = yDimensionWithUnit.Replace("Amplitude", string.Empty);
                yDimensionWithUnit = yDimensionWithUnit.Replace("Magnitude", string.Empty);
                yDimensionWithUnit = yDimensionWithUnit.Replace("Phase", string.Empty);
                yDimensionWithUnit = yDimensionWithUnit.Replace("Real", string.Empty);
                yDimensionWithUnit = yDimensionWithUnit.Replace("Imag", string.Empty);
                yDimensionWithUnit = yDimensionWithUnit.Replace("peak-peak", string.Empty);
                yDimensionWithUnit = yDimensionWithUnit.Replace("peak", string.Empty);
                yDimensionWithUnit = yDimensionWithUnit.Replace("rms", string.Empty);


                // read under shortest path a text inside between [...]
                if (yDimensionWithUnit.Contains("[") && yDimensionWithUnit.Contains("]"))
                {
                    // Brackets win over parentheses, so "Force (N) [kN]" gives "kN".
                    var first = yDimensionWithUnit.IndexOf("[", StringComparison.Ordinal);
                    var last = yDimensionWithUnit.IndexOf("]", StringComparison.Ordinal);
                    var strNew = yDimensionWithUnit.Substring(first, (last - first) + 1);
                    unit = strNew.Substring(1, strNew.Length - 2);
                }
                // new find the unit of y dimension. Some people supply this info as m(m)
                else if (yDimensionWithUnit.Contains("(") && yDimensionWithUnit.Contains(")"))
                {
                    // "Magnitude (m)" gives "m".
                    var first = yDimensionWithUnit.IndexOf("(", StringComparison.Ordinal);
                    var last = yDimensionWithUnit.IndexOf(")", StringComparison.Ordinal);
                    var strNew = yDimensionWithUnit.Substring(first, (last - first) + 1);
                    unit = strNew.Substring(1, strNew.Length - 2);
                }

                // if unit was not specified, assume it is the whole string
                else
                {
                    // Text without any brackets is taken as the unit itself, so "Hz" stays "Hz".
                    unit = yDimensionWithUnit;
                }

                return unit;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return unit;
            }
        }

        /// <summary>
        /// Builds one header per data column from the lines above firstMeasLine. The first line
        /// whose field count equals the column count sets the headers, and later such lines are
        /// appended field by field with a space. An error gives an empty list.
        /// </summary>
        private static List<string> GetHeaders(List<string> fileLines, int firstMeasLine, string delim, int numberOfColumns)
        {
            try
            {
                if (firstMeasLine == 0)
                {
                    return new List<string>();
                }

                var sep = new[] { delim };
                var headers = new string[0];
                for (var i = 0; i < firstMeasLine; i++)
                {
                    var firstMeasurementLine = fileLines[i].TrimEnd();
                    var result = firstMeasurementLine.Split(sep, StringSplitOptions.RemoveEmptyEntries);

                    // Title lines whose field count differs from the data rows are ignored. Empty
                    // fields do not count because they are removed.
                    if (result.Length == numberOfColumns)
                    {
                        if (headers.Length == 0)
                        {
                            headers = result;
                        }
                        else
                        {
                            for (var j = 0; j < result.Length; j++)
                            {
                                // "Freq Amp" followed by "[Hz] [m]" gives "Freq [Hz]" and "Amp
                                // [m]".
                                headers[j] = headers[j] + " " + result[j];
                            }
                        }
                    }
                }

                // The list is empty when no line matches, and every header lookup then falls back
                // to empty text.
                return headers.ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<string>();
            }
        }

        /// <summary>
        /// Counts the non-empty fields in the first data row. Repeated delimiters count once, so "1
        /// 2  3" with a space gives 3. The result is 0 on an error, and then no measurement is
        /// built.
        /// </summary>
        private static int CountColumns(string firstMeasurementLine, string delimeter)
        {
            try
            {
                if (delimeter == "")
                {
                    // An empty delimiter means one column, which sends ReadMeasurements to the
                    // single-column path.
                    return 1;
                }

                firstMeasurementLine = firstMeasurementLine.Trim();
                var sep = new[] { delimeter };
                return firstMeasurementLine.Split(sep, StringSplitOptions.RemoveEmptyEntries).Length;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Decides whether a line is a data row from its first character. "-3" and "7 8" count as
        /// data. "7", "[Header]" and text starting with a letter do not.
        /// </summary>
        private static bool LineContainsMeasurements(string line)
        {
            try
            {
                line = line.TrimStart();
                if (string.IsNullOrWhiteSpace(line))
                {
                    return false;
                }

                // A line holding any bracket is never data, since brackets mark unit headers.
                if (line.Contains("[") || line.Contains("]"))
                {
                    return false;
                }

                if (line.StartsWith("+", StringComparison.Ordinal))
                {
                    return true;
                }

                if (line.StartsWith("-", StringComparison.Ordinal))
                {
                    return true;
                }

                // A single digit on its own is not enough; the line needs at least two characters.
                if (char.IsDigit(line, 0) && line.Length > 1)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        private static List<int> GetMeasurementsLineIndexes(IEnumerable<string> fileLines)
        {
            // The indexes are positions in the sequence passed in, which is the filtered list in
            // ReadMeasurements.
            var measurementsLinesIndexes = new List<int>();
            try
            {
                var index = 0;
                foreach (var line in fileLines)
                {
                    if (LineContainsMeasurements(line))
                    {
                        measurementsLinesIndexes.Add(index);
                    }

                    index++;
                }

                return measurementsLinesIndexes;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return measurementsLinesIndexes;
            }
        }

        /// <summary>
        /// Picks the delimiter from the first data row in this order: tab, comma followed by space,
        /// space, semicolon, comma. So "1, 2" gives ",", "1 2;3" gives " ", "1;2" gives ";" and
        /// "12" gives an empty delimiter, which means one column. An error also gives an empty
        /// delimiter.
        /// </summary>
        private static string GetDelimiter(string firstMeasurementLine)
        {
            var delim = string.Empty;
            try
            {
                firstMeasurementLine = firstMeasurementLine.Trim();
                if (firstMeasurementLine.Contains('\t'))
                {
                    delim = "\t";
                }
                else if (firstMeasurementLine.Contains(", "))
                {
                    // A comma with a space splits on the comma alone, so later fields keep a
                    // leading space. ParseToDouble's double.Parse calls accept that with their
                    // default number style.
                    delim = ",";
                }
                else if (firstMeasurementLine.Contains(" "))
                {
                    delim = " ";
                }
                else if (firstMeasurementLine.Contains(";"))
                {
                    delim = ";";
                }
                else if (firstMeasurementLine.Contains(","))
                {
                    delim = ",";
                }

                return delim;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return delim;
            }
        }

        #endregion
    }
}
