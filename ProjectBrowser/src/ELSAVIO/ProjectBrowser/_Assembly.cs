/*
 * Sets the assembly's identity and interop attributes: title, product, matching assembly and file
 * versions, the type-library GUID and COM visibility. It also lets ProjectBrowser.Tests see
 * internal members. The file declares the ELSAVIO.ProjectBrowser.Enums types as well; they have no
 * access modifier, so they are internal and only this assembly and that test assembly can use
 * them. Several of these types are flag sets whose named combinations are built by OR-ing single
 * bits.
 */
using System.Reflection;
using System;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("ProjectBrowser")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("ProjectBrowser")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("5.6.9554.14231")]
[assembly: AssemblyFileVersion("5.6.9554.14231")]
[assembly: Guid("6454e361-9125-492c-98f0-c5d67674ba3c")]
[assembly: ComVisible(true)]
[assembly: CLSCompliant(false)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ProjectBrowser.Tests")]

namespace ELSAVIO.ProjectBrowser
{
    #region Enums

    namespace Enums
    {
        enum Attribute
        {
            SharedMemoryName,
        }

        /// <summary>
        /// Members carry no explicit values, so they count up from 0 in order (Position is 0,
        /// IsEnumValue is 9); inserting a member renumbers every later one.
        /// </summary>
        enum Column
        {
            Position,
            Visible,
            ColumnText,
            DefaultColumnText,
            ColumnName,
            ColumnWidth,
            TableName,
            Flags,
            Id,
            IsEnumValue
        }

        /// <summary>
        /// Each single flag has its own bit, so flags combine with OR; for example, BitFieldVME is
        /// 0x02|0x04|0x08 = 0x0E and BitFieldMEI is 0x04|0x08|0x40 = 0x4C.
        /// </summary>
        [Flags]
        enum ColumnFlags
        {
            None = 0x00,
            Ignore = 0x01,
            Visible = 0x02,
            Modifiable = 0x04,
            Editable = 0x08,
            ParametersBlobColumn = 0x10,
            Hide = 0x20,
            IgnoreProjectAndWorkspaceColumn = 0x40,

            BitFieldVME = Visible | Modifiable | Editable,
            BitFieldVE = Visible | Editable,
            BitFieldVM = Visible | Modifiable,
            BitFieldME = Modifiable | Editable,

            BitFieldMEI = Modifiable | Editable | IgnoreProjectAndWorkspaceColumn
        }

        enum DragSource
        {
            None,
            TreeView,
            ListView,
            Extern,
        }

        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named result.
        /// </summary>
        enum FileNotFoundFormResults
        {
            PathSeleted = 1,
            Ignore,
            IgnoreAll,
            Delete
        }

        enum KindOfLoad
        {
            AutoInitiated = 0x00,
            UserInitiated = 0x01,
            RetryWithDefaultFile = 0x02,
        }

        /// <summary>
        /// Each single flag takes one bit, from 0x0001 to 0x4000. The ESR names add a cell-editor
        /// bit to one or both row-editing bits; for example, ESRandEMRwithComboBox is
        /// 0x0001|0x0002|0x0004 = 0x0007.
        /// </summary>
        [Flags]
        enum MeasurementsEditorFlags
        {
            None = 0x0000,
            EditableSingleRow = 0x0001,
            EditableMultipleRows = 0x0002,
            ComboBox = 0x0004,
            ComboBoxBoolean = 0x0008,
            ComboBoxOnOff = 0x0010,
            DateTimePicker = 0x0020,
            Float = 0x0040,
            FloatGE0 = 0x0080,
            FloatGT0 = 0x0100,
            FloatPhase = 0x0200,
            Integer = 0x0400,
            IntegerGE0 = 0x0800,
            IntegerGT0 = 0x1000,
            CompositeValue = 0x2000,
            MapValueToString = 0x4000,

            ESR = (EditableSingleRow),
            ESRandEMR = (ESR | EditableMultipleRows),
            ESRwithComboBox = (ESR | ComboBox),
            ESRandEMRwithComboBox = (ESRandEMR | ComboBox),
            ESRwithComboBoxBoolean = (ESR | ComboBoxBoolean),
            ESRandEMRwithComboBoxBoolean = (ESRandEMR | ComboBoxBoolean),
            ESRwithComboBoxOnOff = (ESR | ComboBoxOnOff),
            ESRandEMRwithComboBoxOnOff = (ESRandEMR | ComboBoxOnOff),
            ESRwithDateTimePicker = (ESR | MeasurementsEditorFlags.DateTimePicker),
            ESRandEMRwithDateTimePicker = (ESRandEMR | MeasurementsEditorFlags.DateTimePicker),
            ESRandEMRwithCompositeValue = (ESRandEMR | CompositeValue),
            /// <summary>
            /// Covers every bit from ComboBox (0x0004) through CompositeValue (0x2000), which gives
            /// 0x3FFC; it leaves out the two row-editing bits and MapValueToString.
            /// </summary>
            CellEditors = ComboBox | ComboBoxBoolean | ComboBoxOnOff | DateTimePicker | Float | FloatGE0 | FloatGT0 | FloatPhase | Integer | IntegerGE0 | IntegerGT0 | CompositeValue,
            /// <summary>
            /// This is 0x0004|0x0008|0x0010 = 0x001C; a nonzero AND with this mask means at least
            /// one kind of combo box is set.
            /// </summary>
            CellEditorsAnyComboBox = ComboBox | ComboBoxBoolean | ComboBoxOnOff,
        }

        enum OperationState
        {
            None,
            Success,
            Cancel,
            Failure,
            AlreadyAdded
        }

        /// <summary>
        /// The values are powers of two from 0x01 to 0x40, so one value can hold several
        /// operations, such as Delete|DeleteSetups = 0x11.
        /// </summary>
        [Flags]
        enum Operations
        {
            None = 0x00,
            Delete = 0x01,
            MoveToRecycleBin = 0x02,
            RestoreFromRecyleBin = 0x04,
            DeleteFromRecyleBin = 0x08,
            DeleteSetups = 0x10,
            DeleteGroup = 0x20,
            MoveGroupToRecycleBin = 0x40
        }

        enum PerformTask
        {
            None,
            Create,
            Prepare,
            Count,
            Insert,
            SelectId,
            Select,
            Delete,
            Update,
        }

        enum TagXDOM
        {
            Drag,
            Collection,
            Element,
            Filename,
            Item,
            Name,
            Type,
            Id
        }

        enum TasksToPerform
        {
            None = 0x00,     // Nothing to do!
            SetDefaultSetup = 0x01,  // Do we have a new setup to deliver/send?
        }
    }
    #endregion
}
