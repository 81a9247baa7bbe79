// Stand-in for the docking pane ActiveX control (AxDockingPane): a plain, hidden WinForms control,
// not an AxHost, that docks its panes as panels at the sides of its form and finds them by id.
// OcxState is kept and ignored.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using XtremeDockingPane;

namespace AxXtremeDockingPane
{
    public class AxDockingPane : Control, ISupportInitialize
    {
        private readonly List<Pane> _panes = new List<Pane>();

        public AxDockingPane()
        {
            Visible = false;
        }

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Docks a new pane at the form's side given by Direction, or on Neighbour's side when a
        /// neighbour pane is given; Width or Height is its size across that side.
        /// </summary>
        public Pane CreatePane(int Id, int Width, int Height, DockingDirection Direction, object Neighbour)
        {
            Pane pane = new Pane(Id, "", p => _panes.Remove(p));
            pane.View.Size = new System.Drawing.Size(Width, Height);
            _panes.Add(pane);
            if (Neighbour is Pane neighbour)
            {
                pane.AttachTo(neighbour);
            }
            else if (Parent != null)
            {
                pane.View.Dock = Direction == DockingDirection.DockLeftOf ? DockStyle.Left
                    : Direction == DockingDirection.DockRightOf ? DockStyle.Right
                    : Direction == DockingDirection.DockTopOf ? DockStyle.Top : DockStyle.Bottom;
                Parent.Controls.Add(pane.View);
                // Innermost of the docked controls, so bars and status strips keep the form's edges.
                Parent.Controls.SetChildIndex(pane.View, 0);
            }
            return pane;
        }

        /// <summary>
        /// The pane with the given id, or null.
        /// </summary>
        public Pane FindPane(int Id)
        {
            return _panes.FirstOrDefault(p => p.Id == Id);
        }

        /// <summary>
        /// One entry a pane: id, visible, width and height.
        /// </summary>
        public string SaveStateToString()
        {
            return string.Join(";", _panes.Select(p => string.Join(",", p.Id, p.Shown ? "1" : "0", p.View.Width, p.View.Height)));
        }

        /// <summary>
        /// Gives the panes named in the state their visible state and size back.
        /// </summary>
        public void LoadStateFromString(string State)
        {
            foreach (string entry in (State ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                if (fields.Length < 4) continue;
                Pane pane = FindPane(int.Parse(fields[0]));
                if (pane == null) continue;
                pane.View.Size = new System.Drawing.Size(int.Parse(fields[2]), int.Parse(fields[3]));
                pane.Shown = fields[1] == "1";
            }
        }
    }
}
