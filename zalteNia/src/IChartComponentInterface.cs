/*
 * Contract, hidden from COM, for a chart component built on the viewer and component interfaces.
 * It is created from a column and row count, redraws measurement and recorder collections, and
 * sets value display, time format and formats loaded from storage or a file.
 */
using System.Runtime.InteropServices;

namespace zalteNia
{
    [ComVisible( false )]
    public interface IChartComponentInterface : IViewerComponentInterface, IComponentInterface
    {
        string Title { get; set; }
        ELSAVIO.Common.Enums.eControlType ControlType { get; set; }
        bool OnlineMode { get; set; }
        bool Create( int iColumns, int iRows );
        bool RedrawMeasurements( INetSqLiteCollection cMeasurements );
        bool RedrawRecorders(INetSqLiteCollection Recorders);
        void SetValueDisplayAll();
        void SetTimeFormatAll(int timeFormat);
        void ApplyFormat(INetStorage netStorage);
        bool LoadFormat(ELSAVIO.Common.Enums.eControlType controlType, string strFileName = "");
    }
}
