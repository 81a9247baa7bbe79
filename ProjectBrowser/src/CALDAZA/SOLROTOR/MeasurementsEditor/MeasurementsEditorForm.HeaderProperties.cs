/*
 * Builds, on first read, a shared static table that maps each measurement header column to its
 * position, its display name and the editing flags the measurements editor uses for it. The
 * HeaderPropertyValues getter fills the backing dictionary only while it is empty. It adds the
 * entries in a fixed order, so each entry's index equals the number of entries added before it. It
 * then returns that same dictionary on every call. Callers get the live dictionary, not a copy, so
 * any entry they add or remove changes what every later read sees.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ELSAVIO.Common.Database;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    /// <summary>
    /// Мeasurements editor window
    /// </summary>
    public partial class MeasurementsEditorForm : ProjectForm
    {
        #region Objects
        #region Configurator
        /// <summary>
        /// Configurator dictionaries.
        /// </summary>
        // Header properties
        internal static partial class ColProp
        {
            // Header properties dictionary
            public static Dictionary<string, Tuple<int, string, MeasurementsEditorFlags>> HeaderPropertyValues
            {
                // Every read returns the same backing dictionary instance. Only a read that finds
                // it empty does the filling work; every later read goes straight to the return at
                // the end.
                get
                {
                    // Filling runs only while the dictionary has no entries; if any entry is
                    // present, nothing is added and the dictionary is returned as it stands. Item1
                    // of each tuple is read from Count() before its Add runs, so it is a
                    // zero-based insertion index: Name, added first, gets 0. Dictionary.Add throws
                    // if a key already exists, so each MeasurementsColumns member may appear only
                    // once in this list. The key is the member's ToString() text, while Item2
                    // holds the plain name string.
                    if (_HeaderPropertyValues.Count() <= 0)
                    {
                        // Standard properties
                        _HeaderPropertyValues.Add(MeasurementsColumns._Name.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Name",
                                                                      MeasurementsEditorFlags.ESRandEMRwithCompositeValue));
                        // FunctionType gets index 1, because only Name precedes it. It combines
                        // both editable-row flags with ComboBox and MapValueToString. XAxisType,
                        // AverageType and WindowType use exactly the same four-flag set.
                        _HeaderPropertyValues.Add(MeasurementsColumns._FunctionType.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "FunctionType",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.ComboBox |
                                                                                    MeasurementsEditorFlags.MapValueToString));
                        // Response gets index 2. It shares the single composite flag value
                        // ESRandEMRwithCompositeValue with Name and Reference, the only three
                        // entries that use it.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Response.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Response",
                                                                      MeasurementsEditorFlags.ESRandEMRwithCompositeValue));
                        // ResponseChannel gets index 3. It pairs both editable-row flags with
                        // Integer, a combination that only ReferenceChannel repeats.
                        _HeaderPropertyValues.Add(MeasurementsColumns._ResponseChannel.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "ResponseChannel",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Integer));
                        // Reference gets index 4, using the same composite-value flag as Name and
                        // Response.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Reference.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Reference",
                                                                      MeasurementsEditorFlags.ESRandEMRwithCompositeValue));
                        // ReferenceChannel gets index 5. It mirrors ResponseChannel, with both
                        // editable-row flags plus Integer.
                        _HeaderPropertyValues.Add(MeasurementsColumns._ReferenceChannel.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "ReferenceChannel",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Integer));
                        // XAxisType gets index 6 and carries the combo-box and map-value-to-string
                        // flag set that FunctionType also uses.
                        _HeaderPropertyValues.Add(MeasurementsColumns._XAxisType.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "XAxisType",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.ComboBox |
                                                                                    MeasurementsEditorFlags.MapValueToString));
                        // XStart gets index 7. It is the first of many entries that combine both
                        // editable-row flags with Float; the others are XIncrement,
                        // AveragingParameter, Overlap, WindowParameter, Order, RPM, Z,
                        // BandwidthCorrectionFactor, CompressionFactor, dBRef and
                        // ForceExponentialParameter.
                        _HeaderPropertyValues.Add(MeasurementsColumns._XStart.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "XStart",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // XIncrement gets index 8, with the same editable Float flag set as
                        // XStart.
                        _HeaderPropertyValues.Add(MeasurementsColumns._XIncrement.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "XIncrement",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // XDimension gets index 9. Instead of an OR of separate flags, it uses the
                        // single named value ESRandEMR. YDimension, StorageUnitX, StorageUnitY,
                        // TestId, FunctionQualifier, UserId, ZDimension, OriginWorkspace and UnitZ
                        // use the same value.
                        _HeaderPropertyValues.Add(MeasurementsColumns._XDimension.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "XDimension",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // YDimension gets index 10, with ESRandEMR like XDimension.
                        _HeaderPropertyValues.Add(MeasurementsColumns._YDimension.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "YDimension",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // StorageUnitX gets index 11, with the ESRandEMR flag value.
                        _HeaderPropertyValues.Add(MeasurementsColumns._StorageUnitX.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "StorageUnitX",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // StorageUnitY gets index 12. It follows StorageUnitX so that the X and Y
                        // storage units sit at adjacent indices.
                        _HeaderPropertyValues.Add(MeasurementsColumns._StorageUnitY.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "StorageUnitY",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // Size gets index 13. It is the only entry flagged IntegerGT0; Averages,
                        // FileSamples and Usage use IntegerGE0 instead. Swapping the two flags
                        // changes whether zero counts as an allowed value for the column, as far
                        // as those flag names describe.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Size.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Size",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.IntegerGT0));
                        // Complex gets index 14. It uses ESRandEMRwithComboBoxBoolean, which only
                        // IsUsefullData and CheckOnUnicId share.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Complex.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Complex",
                                                                      MeasurementsEditorFlags.ESRandEMRwithComboBoxBoolean));
                        // AverageType gets index 15 and carries the same four editable combo-box
                        // flags as FunctionType, XAxisType and WindowType.
                        _HeaderPropertyValues.Add(MeasurementsColumns._AverageType.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "AverageType",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.ComboBox |
                                                                                    MeasurementsEditorFlags.MapValueToString));
                        // AveragingParameter gets index 16, as an editable Float column.
                        _HeaderPropertyValues.Add(MeasurementsColumns._AveragingParameter.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "AveragingParameter",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // Averages gets index 17. It uses IntegerGE0 together with both
                        // editable-row flags, unlike Size, which uses IntegerGT0.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Averages.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Averages",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.IntegerGE0));
                        // Overlap gets index 18, as another editable Float column.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Overlap.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Overlap",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // WindowType gets index 19. It is the last entry in the list that combines
                        // ComboBox and MapValueToString with the editable-row flags.
                        _HeaderPropertyValues.Add(MeasurementsColumns._WindowType.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "WindowType",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.ComboBox |
                                                                                    MeasurementsEditorFlags.MapValueToString));
                        // WindowParameter gets index 20. It directly follows WindowType and is
                        // flagged as an editable Float.
                        _HeaderPropertyValues.Add(MeasurementsColumns._WindowParameter.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "WindowParameter",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // MeasurementTime gets index 21. It is the only entry whose flag value is
                        // ESRandEMRwithDateTimePicker.
                        _HeaderPropertyValues.Add(MeasurementsColumns._MeasurementTime.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "MeasurementTime",
                                                                      MeasurementsEditorFlags.ESRandEMRwithDateTimePicker));
                        // TestId gets index 22, using the plain ESRandEMR value.
                        _HeaderPropertyValues.Add(MeasurementsColumns._TestId.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "TestId",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // FunctionQualifier gets index 23, also using ESRandEMR.
                        _HeaderPropertyValues.Add(MeasurementsColumns._FunctionQualifier.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "FunctionQualifier",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // AcousticWeighting gets index 24. It is the only entry with
                        // ESRandEMRwithComboBox, the variant that carries neither the Boolean nor
                        // the composite-value suffix.
                        _HeaderPropertyValues.Add(MeasurementsColumns._AcousticWeighting.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "AcousticWeighting",
                                                                      MeasurementsEditorFlags.ESRandEMRwithComboBox));
                        // OctaveType gets index 25. It carries MapValueToString alone, without the
                        // editable-row or ComboBox flags that every other MapValueToString entry
                        // combines with it.
                        _HeaderPropertyValues.Add(MeasurementsColumns._OctaveType.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "OctaveType",
                                                                                    MeasurementsEditorFlags.MapValueToString));
                        // Environment gets index 26 with MeasurementsEditorFlags.None, an empty
                        // flag set. Power and SoftwareRevision are the only other entries given
                        // None.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Environment.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Environment",
                                                                                    MeasurementsEditorFlags.None));
                        // UserId gets index 27, using the ESRandEMR value.
                        _HeaderPropertyValues.Add(MeasurementsColumns._UserId.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "UserId",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // Order gets index 28 and is an editable Float column.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Order.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Order",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // RPM gets index 29 and is an editable Float column.
                        _HeaderPropertyValues.Add(MeasurementsColumns._RPM.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "RPM",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // Z gets index 30 and is an editable Float column. It sits just before
                        // ZDimension.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Z.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Z",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // ZDimension gets index 31. It uses ESRandEMR, as XDimension and
                        // YDimension do.
                        _HeaderPropertyValues.Add(MeasurementsColumns._ZDimension.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "ZDimension",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // BandwidthCorrectionFactor gets index 32 and is flagged as an editable
                        // Float.
                        _HeaderPropertyValues.Add(MeasurementsColumns._BandwidthCorrectionFactor.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "BandwidthCorrectionFactor",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // Power gets index 33 and carries the empty None flag set, like
                        // Environment.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Power.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Power",
                                                                                    MeasurementsEditorFlags.None));
                        // FileSamples gets index 34 and uses IntegerGE0 together with both
                        // editable-row flags.
                        _HeaderPropertyValues.Add(MeasurementsColumns._FileSamples.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "FileSamples",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.IntegerGE0));
                        // IsUsefullData gets index 35. It uses the Boolean combo-box value shared
                        // with Complex and CheckOnUnicId; its key and name keep the spelling used
                        // by the MeasurementsColumns member.
                        _HeaderPropertyValues.Add(MeasurementsColumns._IsUsefullData.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "IsUsefullData",
                                                                      MeasurementsEditorFlags.ESRandEMRwithComboBoxBoolean));
                        // CompressionFactor gets index 36 and is flagged as an editable Float.
                        _HeaderPropertyValues.Add(MeasurementsColumns._CompressionFactor.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "CompressionFactor",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // CheckOnUnicId gets index 37. It is the third and last entry with
                        // ESRandEMRwithComboBoxBoolean.
                        _HeaderPropertyValues.Add(MeasurementsColumns._CheckOnUnicId.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "CheckOnUnicId",
                                                                      MeasurementsEditorFlags.ESRandEMRwithComboBoxBoolean));
                        // Usage gets index 38. It is the last of the three IntegerGE0 entries,
                        // after Averages and FileSamples.
                        _HeaderPropertyValues.Add(MeasurementsColumns._Usage.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "Usage",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.IntegerGE0));
                        // SoftwareRevision gets index 39. It is the third entry given the None
                        // flag set.
                        _HeaderPropertyValues.Add(MeasurementsColumns._SoftwareRevision.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "SoftwareRevision",
                                                                      MeasurementsEditorFlags.None));
                        // OriginWorkspace gets index 40, using the ESRandEMR value.
                        _HeaderPropertyValues.Add(MeasurementsColumns._OriginWorkspace.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "OriginWorkspace",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                        // dBRef gets index 41 and is flagged as an editable Float.
                        _HeaderPropertyValues.Add(MeasurementsColumns._dBRef.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "dBRef",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // ForceExponentialParameter gets index 42. It is the last editable Float
                        // entry in the list.
                        _HeaderPropertyValues.Add(MeasurementsColumns._ForceExponentialParameter.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "ForceExponentialParameter",
                                                                                    MeasurementsEditorFlags.EditableSingleRow |
                                                                                    MeasurementsEditorFlags.EditableMultipleRows |
                                                                                    MeasurementsEditorFlags.Float));
                        // UnitZ is added last with index 43, so a fully filled dictionary holds 44
                        // entries with indices 0 to 43. A new entry appended after this one takes
                        // index 44 and leaves every existing index unchanged. Inserting it
                        // anywhere earlier instead shifts the index of every entry that follows
                        // it.
                        _HeaderPropertyValues.Add(MeasurementsColumns._UnitZ.ToString(),
                                         new Tuple<int, string, MeasurementsEditorFlags>(_HeaderPropertyValues.Count(),
                                                                                    "UnitZ",
                                                                      MeasurementsEditorFlags.ESRandEMR));
                    }
                    // Returns the backing dictionary itself, whether it was filled during this
                    // call or on an earlier one, so every caller shares one instance.
                    return _HeaderPropertyValues;
                }
            }
        }
        #endregion
    #endregion
    }
}
