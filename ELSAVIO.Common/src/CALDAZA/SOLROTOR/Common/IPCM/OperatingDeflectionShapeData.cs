/*
 * A serializable value bundling lookup tables for operating deflection shape data: name-to-id maps
 * for geometries, workspaces and modes, and per workspace id a list of measurement records. Being
 * a struct, a copy still shares the same dictionary instances.
 */
using System;

namespace CALDAZA.SOLROTOR.Common.IPCM
{
    [Serializable] // https://docs.microsoft.com/en-us/dotnet/standard/serialization/binary-serialization
    public struct OperatingDeflectionShapeData
    {
        public bool IsValid { get; set; }
        public KindOfData KindOfData { get; set; }
        public string MasterProjectFileName { get; set; }

        public string ProjectId { get; set; }

        public string CurrentWorkspaceId { get; set; }

        public System.Collections.Generic.SortedDictionary<string, string> MapGeometryNameToId { get; set; }

        public System.Collections.Generic.SortedDictionary<string, string> MapWorkspaceNameToId { get; set; }

        /// <summary>
        /// Keyed by workspace id; each tuple is one measurement with its ids, order index, name,
        /// mode and unit.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<string, System.Collections.Generic.List<(string measurementId, long orderIndex, string measuringpointId, string name, string mode, string modeId, string unit, string geometryPointId)>> MapWorkspaceIdToMeasurementsData { get; set; }

        public System.Collections.Generic.SortedDictionary<string, string> MapModeNameToId { get; set; }
    }
}
