/*
 * Base class for window-backed components that a manager controls. Initialize stores the manager
 * and ProgId, calls the derived Create, and then hooks the form's FormClosed event. When the form
 * closes, the component removes itself from the manager's component list by Name. Form access from
 * other threads goes through Invoke. Close and Dispose end the form's life in different ways:
 * Close closes the form and reports whether its handle is gone; Dispose unhooks the close event
 * and disposes the form.
 */
using System.Diagnostics;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System.Windows.Forms;
using zalteNia;

namespace lorbeVio
{
    public abstract class ComponentBase : System.IDisposable
    {
        private Form form = null;

        public string Name { get; set; } = "";
        public string ProgId { get; set; } = "";
        public string Version { get; set; } = "";

        public bool Visible
        {
            // Reports false when there is no form.
            get => Form != null && Form.Visible;
            set
            {
                if (Form == null) return;

                // Form properties must be set on the UI thread, so a call from another thread is
                // marshalled with Invoke.
                if (Form.InvokeRequired)
                    Form.Invoke(new MethodInvoker(() => { Form.Visible = value; }));
                else
                    Form.Visible = value;
            }
        }

        public INetManager Manager { get; set; }

        /// <summary>
        /// Gives 0 when there is no form or it is disposed. Otherwise reading Handle can create the
        /// window handle.
        /// </summary>
        public int hWnd => Form?.IsDisposed == false ? Form.Handle.ToInt32() : 0;

        public object Object => null;

        public int Pid => Process.GetCurrentProcess().Id;

        public Form Form
        {
            get { return form; }
            set { form = value; }
        }

        public virtual bool Initialize(INetManager manager, string progId)
        {
            try
            {
                Logger.Info("Initialize " + progId);
                Manager = manager;
                // Manager and ProgId are set before Create so that the derived class can use them
                // while it builds its form.
                ProgId = progId;

                var created = Create();

                // Hooked after Create because the form normally exists only once Create has run. A
                // form assigned later is not hooked here.
                if (Form != null)
                    Form.FormClosed += HandleFormClosed;

                Logger.Info("Initialized");
                // The result of Create is passed through; any exception is logged and turned into
                // false.
                return created;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

        }

        public abstract bool Create();

        private void HandleFormClosed(object sender, FormClosedEventArgs e)
        {
            RemoveFromManagerComponentList();
        }

        public virtual void Execute(
            object varParameter1, object varParameter2, object varParameter3, object varParameter4, object varParameter5,
            object varParameter6, object varParameter7, object varParameter8, object varParameter9, object varParameter10)
        {
        }
        public void OnEvent(ManagerEvent managerEvent, ref object pvarEvent1, ref object pvarEvent2, ref object pvarEvent3, ref object pvarEvent4, ref object pvarEvent5, ref object pvarEvent6, ref object pvarEvent7, ref object pvarEvent8, ref object pvarEvent9, ref object pvarEvent10)
        {
            try
            {
                Logger.Debug($"{ProgId}, Event: {managerEvent.ToString()}, {Events.GetParametersString(pvarEvent1, pvarEvent2, pvarEvent3, pvarEvent4, pvarEvent5, pvarEvent6, pvarEvent7, pvarEvent8, pvarEvent9, pvarEvent10)}");

                if (managerEvent == ManagerEvent.MM_EVENT_ACTION)
                {
                    // For an action event, the first parameter object is filled in through dynamic
                    // as the boolean value true, so that object must expose Type and Value
                    // members.
                    if (pvarEvent1 != null)
                    {
                        ((dynamic)pvarEvent1).Type = netEventParameterType.EVENT_BOOLEAN;
                        ((dynamic)pvarEvent1).Value = true;
                    }
                    //Ensure that the form is not minimized
                    if (Form != null && Form.WindowState == FormWindowState.Minimized)
                        Form.WindowState = FormWindowState.Normal;
                }
            }
            catch(System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void ReadProperties(INetStorage netStorage, eLayoutOptions readOptions)
        {
        }

        public void WriteProperties(INetStorage netStorage, eLayoutOptions writeOptions)
        {
        }

        public bool Close()
        {
            Logger.Debug(string.Empty);

            if (Form != null && !Form.IsDisposed)
            {                
                // Closing from another thread goes through Invoke. The FormClosed handler then
                // removes the component from the manager.
                if (Form.InvokeRequired)
                {
                    Form.Invoke(new MethodInvoker(() =>
                    {
                        Form.Close();

                    }));
                }
                else
                {
                    Form.Close();
                }
            }
            else
                RemoveFromManagerComponentList();

            // Defaults to true, and stays true when there is no form or when the call comes from
            // another thread. Only on the UI thread is the handle actually checked.
            var formHandleWasDismantled = true;
            if (Form != null && !Form.InvokeRequired)
                formHandleWasDismantled = !form.IsHandleCreated;

            return formHandleWasDismantled;
        }

        private void RemoveFromManagerComponentList()
        {
            if (Manager == null) return;
            // Removal is skipped when there is no manager or its component list is empty.
            if (Manager.Components.Count() <= 0) return;

            // Components are keyed by Name, so Name must match the key the manager used when it
            // added the component.
            object key = Name;
            Manager.Components.Remove(ref key);
        }

        public void Dispose()
        {
            Logger.Debug(string.Empty);

            try
            {
                if (Form != null && !Form.IsDisposed)
                {
                    // Unhooked first so this component's handler no longer runs for the form once
                    // it is disposed.
                    Form.FormClosed -= HandleFormClosed;
                    Form.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
