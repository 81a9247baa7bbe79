using System.ComponentModel;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;

namespace pelsaVio
{
    /// <summary>Result types of the mode queries (CNetSqLiteModes.BuildSqlQueries).</summary>
    public enum mpeTableTypes
    {
        Modes = 1,
        OriginParticipations,
        Participations,
        OriginShapes,
        Shapes
    }

    /// <summary>Type of a new mode row.</summary>
    public enum mpeModeType
    {
        mpTYPE_EXPERIMENTAL = 1
    }

    /// <summary>Estimation method of a new mode row.</summary>
    public enum mpeModeMethod
    {
        mpMETHOD_POLYREFERENCE_LSCE = 1
    }

    /// <summary>NameIds of the setups that mark their creator (CheckForSetupCreators).</summary>
    public enum SetupName
    {
        Output = (int)NameIds.Measure,
        Master = (int)NameIds.Post_Process
    }

    /// <summary>Creator bits CheckForSetupCreators returns: 1 Measure, 2 Post Process.</summary>
    public enum SetupCreatorType
    {
        Master = (int)ELSAVIO.Common.DBH.CreatorType.Measure,
        Local = (int)ELSAVIO.Common.DBH.CreatorType.PostProcess
    }

    /// <summary>Defaults of the fallback setups' rows.</summary>
    public enum AcquisitionFormat
    {
        ACQUISITION_INTEGER = (int)DataFormat.DATA_SIZE_32
    }

    public enum EnumWindowType
    {
        BlackmanHarris = (int)WindowType.WIN_BLACKMAN
    }

    public enum EnumMikPos
    {
        LIN = 0
    }

    public enum MeasMaster
    {
        MEASMASTER_MANUAL = (int)SetupMaster.MASTER_OFF
    }

    public enum MeasDataMode
    {
        MEASDATAMODE_ALL = (int)netDataMode.BLOCK_MODE
    }

    public enum FrontEndType
    {
        FRONTEND_UNDEF = (int)netFrontendType.UNKNOWN
    }

    /// <summary>Log code of the business layer's errors.</summary>
    public enum LogCode
    {
        BU = 1
    }

    /// <summary>A text shown in a list (nodes, point lists) with the id of the row it came from.</summary>
    public class StringValue
    {
        public StringValue(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public string Id { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}

namespace ELSAVIO.Common
{
    /// <summary>Result types of the geometry queries (CNetSqLiteGeometries).</summary>
    public static class SQLiteQueryResult
    {
        public static class eResultType
        {
            public const int eGeometry = 1;
            public const int eComponent = 2;
            public const int eNode = 3;
            public const int eLine = 4;
            public const int eTriangle = 5;
        }
    }
}
