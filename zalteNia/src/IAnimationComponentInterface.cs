/*
 * Contract, hidden from COM, that adds redrawing of modes and geometries and applying a stored
 * format to the viewer and component interfaces.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [ComVisible( false )]
    public interface IAnimationComponentInterface : IViewerComponentInterface, IComponentInterface
    {
        bool RedrawModes( List<string> modeIds, string workspaceId, string database );
        bool RedrawGeometries(string geometryId, string projectId);
        void ApplyFormat(INetStorage netStorage);
    }
}
