/*
 * Starts Windows Forms drag-drop operations from a control, packing either a CNetDragCollection
 * serialized to XML text or arbitrary keyed values into a new DataObject. Both overloads wait in
 * Control.DoDragDrop until the drop ends. On any exception they pass it to Logger.Error and return
 * DragDropEffects.None.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ELSAVIO.Common.Logging;

namespace mpNetDragDrop
{
    /// <summary>
    /// Methods to start drag-drop operations.
    /// </summary>
    public static class CNetDrag
    {
        public static DragDropEffects DoDragDrop(Control control, DragDropEffects allowedEffects, CNetDragCollection Collection)
        {
            DragDropEffects DropEffect = DragDropEffects.None;

            try
            {
                IDataObject dataObject = CreateDataObject();
                // The collection travels as plain text under DataFormats.Text, so a receiving
                // window must parse the XML produced by ToXml; a null Collection throws here and
                // ends in the catch, which returns None.
                dataObject.SetData(DataFormats.Text, Collection.ToXml());
                DropEffect = control.DoDragDrop(dataObject, allowedEffects);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                ELSAVIO.Common.WaitingWindow.Hide();
            }
            return DropEffect;
        }

        public static DragDropEffects DoDragDrop(Control control, DragDropEffects allowedEffects, params KeyValuePair<string, object>[] data)
        {
            var dragDropEffect = DragDropEffects.None;

            try
            {
                var dataObject = CreateDataObject();
                foreach (var item in data)
                {
                    // Each key becomes the data format name for its value, and a repeated key
                    // replaces the value stored earlier under that format.
                    dataObject.SetData(item.Key, item.Value);
                }

                dragDropEffect = control.DoDragDrop(dataObject, allowedEffects);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            return dragDropEffect;
        }

        private static IDataObject CreateDataObject()
        {
            return new DataObject();
        }
    }
}
