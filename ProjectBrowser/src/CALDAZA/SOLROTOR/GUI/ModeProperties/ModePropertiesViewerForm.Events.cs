/*
 * Event handlers of the mode properties form. Incoming data refills the two lists, and the toolbar
 * buttons and keys close the form or open help. Closing notifies another application and unhooks
 * the external list views, and switching tabs refreshes the list that becomes visible.
 */
using mpNetDispatch;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;
using System;
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.GUI.ModeProperties
{
    public partial class ModePropertiesViewerForm
    {
        private void NewDataReceived(object sender, NewDataEventArgs e)
        {
            // Both lists are suspended while the dataset is refilled, so they redraw once at
            // EndUpdate instead of on every change.
            FDLVShapes.BeginUpdate();
            FDLVParticipations.BeginUpdate();

            // The first data builds the columns from the filled dataset; later data only refills
            // the dataset the lists are already bound to.
            if (InitOfDatabaseAndListViewsRequired)
            {
                InitOfDatabaseAndListViews(e.ClientData);
            }
            else
            {
                ModePropertiesDB.FillDataSet(e.ClientData);
            }

            SetFormCaption(e.ClientData.Caption);

            FDLVShapes.EndUpdate();
            FDLVParticipations.EndUpdate();
        }

        private void ToolStripButtonSaveAndClose_Click(object sender, EventArgs e)
        {
            CmdClose();
        }

        private void ToolStripButtonHelp_Click(object sender, EventArgs e)
        {
            CmdHelp();
        }

        private void KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                CmdHelp();
                // Marking F1 as handled stops further processing of the key once help is shown.
                e.Handled = true;
            }
        }

        private void PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                CmdClose();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                CmdClose();
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            CEventParameter messageAddresses = new CEventParameter();

            CEventParameter messageInfoList = new CEventParameter
            {
                Type = netEventParameterType.EVENT_STRING,
                Value = "mpmodepropertiesviewer.application"
            };

            // Sends the update event to the analyser application with this viewer's application
            // name as a string parameter and an empty address parameter.
            Manager.SendEvent("mpnetanalyser.application", ManagerEvent.MM_EVENT_UPDATE_MODE_PROPERTIES_VIEWER_TEXT, ref messageInfoList, ref messageAddresses);

            // Detaching here stops the external list views from feeding data into a closed form.
            RemoveModePropertiesViewerEventHandler();
        }

        private void HandleTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabControl.SelectedTab == TabPageShapes)
            {
                FDLVShapes.ClearCachedInfo();
            }
            else if (TabControl.SelectedTab == TabPageParticipations)
            {
                FDLVParticipations.ClearCachedInfo();
                // Growing the width by one pixel makes the participations list resize after its
                // cache was cleared; the width grows by one on each switch to this tab.
                FDLVParticipations.Width++;
            }
        }
    }
}
