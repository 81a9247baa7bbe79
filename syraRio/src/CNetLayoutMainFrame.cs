/*
 * Saves and restores a desktop window layout as XML: the main form's position, size and window
 * state, plus the state strings of an attached command bar control and docking pane control. The
 * host assigns the form and the two controls through the object-typed properties. Serialize then
 * builds a standalone "Mainframe" element from their current state. Deserialize reads one back
 * from the tree set in ElementRoot and applies it only when its Version matches the current build
 * number. A second COM-visible class wraps a component storage collection under a "Components"
 * element, and forwards serialize, deserialize and list operations to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using zalteNia;

using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Runtime.InteropServices;

using System.Windows.Forms;

using XtremeCommandBars;
using AxXtremeCommandBars;
using AxXtremeDockingPane;
using System.Drawing;

namespace syraRio
{
    /// <summary>
    /// COM-visible layout holder. The caller must set MainForm, CommandBars and DockingPane before
    /// Serialize. ElementRoot must also be set before Deserialize. A part whose reference is null
    /// is skipped in both directions.
    /// </summary>
    [Guid("EF575939-8742-43c6-AF82-728B1976C62C")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CNetLayoutMainFrame : INetLayoutMainFrame
    {
        /// <summary>
        /// Flags copied into the command bar state options by CreateStateOptions; none of them is
        /// read anywhere else in this class.
        /// </summary>
        private bool _bSerializeControls = true;
        private bool _bSaveOriginalControls = true;
        private bool _bSerializeLayout = true;
        private bool _bSerializeOptions = true;
        private bool _bSerializeImages = true;
        /// <summary>
        /// XML names shared by Serialize and Deserialize; changing one breaks reading layouts
        /// already written with the old name.
        /// </summary>
        private const string _cMainframeRoot = "Mainframe";
        private const string _cMainframeWindow = "Window";
        private const string _cMainframeVersion = "Version";
        private const string _cMainframeWindowAttributX = "X";
        private const string _cMainframeWindowAttributY = "Y";
        private const string _cMainframeWindowAttributwidth = "width";
        private const string _cMainframeWindowAttributheight = "height";
        private const string _cMainframeWindowAttributWindowState = "WindowState";
        private const string _cMainframeCommandBars = "CommandBars";
        private const string _cMainframeDockPane = "DockPane";

        /// <summary>
        /// Tree searched by Deserialize for a descendant "Mainframe" element; Serialize neither
        /// reads nor writes it.
        /// </summary>
        private XElement _ElementRoot = null;
        public XElement ElementRoot
        {
            get{return _ElementRoot;}
            set{_ElementRoot = value;}
        }

        /// <summary>
        /// Null unless CommandBars was assigned an AxCommandBars; while null, command bar state is
        /// neither saved nor loaded.
        /// </summary>
        private AxCommandBars _CommandBars = null;
        
        private AxDockingPane _DockingPane = null;

        private Form _mainForm = null;

        /// <summary>
        /// Filled only by CreateStateOptions; Serialize and Deserialize pass literal flags to the
        /// controls instead of this object.
        /// </summary>
        private XtremeCommandBars.StateOptions _StateOptions = null;
        private bool _bSaveOnlyCustomized = false;
        private bool _bLoadSilent = false;
        private bool _bSerializeDesignerControls = false;

        public CNetLayoutMainFrame()
        {
        }

        // Serialize to XML
        public XElement Serialize()
        {
            // sBars is shared by the command bar and docking pane steps below, so the docking pane
            // step sees what the command bar step left in it.
            XElement o = null;
            XElement elBars = null;
            string sBars = string.Empty;

            // Create root Element
            o = new XElement
                (
                    _cMainframeRoot
                );

            if (o != null)
            {
                // Serialize _mainForm
                if (_mainForm != null)
                {
                    // Version and Window are added only when a form is attached, so a layout saved
                    // without a form has no Version and Deserialize will ignore it entirely.
                    try
                    {
                        // Write Version value out
                        o.Add
                            (
                                new XElement
                                    (
                                        _cMainframeVersion,
                                        RegistryItem.BuildNumber
                                    )
                            );

                        // Create mainForm element and add to root
                        o.Add
                        (
                            new XElement
                            (
                                _cMainframeWindow,
                                new XAttribute(_cMainframeWindowAttributX, XmlConvert.ToString(_mainForm.Location.X)),
                                new XAttribute(_cMainframeWindowAttributY, XmlConvert.ToString(_mainForm.Location.Y)),
                                new XAttribute(_cMainframeWindowAttributwidth, XmlConvert.ToString(_mainForm.Size.Width)),
                                new XAttribute(_cMainframeWindowAttributheight, XmlConvert.ToString(_mainForm.Size.Height)),
                                new XAttribute(_cMainframeWindowAttributWindowState, _mainForm.WindowState.ToString())
                            )
                        );
                    }
                    catch(ArgumentNullException oE)
                    {
                        Logger.Error(oE,92,"Serialize");
                    }
                }

                // Serialize CommandBars
                if (_CommandBars != null)
                {
                    try
                    {
                        Logger.Info("Saving _CommandBars");
                        // Each early return below gives back the root with whatever was added so
                        // far, so a failure or an empty command bar state also leaves out the
                        // docking pane.
                        elBars = new XElement
                            (
                                _cMainframeCommandBars
                            );
                        if (elBars == null)
                        {
                            return o;
                        }
                        // The three true arguments are passed the same way to LoadStateFromString
                        // in Deserialize, which keeps saving and loading symmetric.
                        sBars = _CommandBars.SaveStateToString
                            (
                                true,
                                true,
                                true
                            );
                        if (string.IsNullOrEmpty(sBars))
                        {
                            return o;
                        }
                        elBars.Value = sBars;
                        o.Add(elBars);
                    }
                    catch(Exception oE)
                    {
                        // Any exception from the command bar control is logged and ends
                        // serialization with the version and window data only.
                        Logger.Error(oE,119,"Serialize");
                        return o;
                    }
                }

                // Serialize DockingPane
                if (_DockingPane != null)
                {
                    try
                    {
                        Logger.Info("Saving _DockingPane");
                        elBars = new XElement
                            (
                                _cMainframeDockPane
                            );
                        if (elBars != null)
                        {
                            // The docking pane is saved only when sBars still holds a non-empty
                            // command bar string, so with no command bars attached no DockPane
                            // element is written.
                            if (!string.IsNullOrEmpty(sBars))
                            {
                                sBars = _DockingPane.SaveStateToString();
                                if (!string.IsNullOrEmpty(sBars))
                                {
                                    elBars.Value = sBars;
                                    o.Add(elBars);
                                }
                            }
                        }
                    }
                    catch(Exception oE)
                    {
                        Logger.Error(oE,148,"Serialize");
                    }
                }
            }
            return o;
        }

        /// <summary>
        /// The "as" cast turns a value of another type into null rather than throwing, which
        /// silently disables that part of the layout.
        /// </summary>
        public object CommandBars
        {
            get{return _CommandBars;}
            set
            {
                _CommandBars = value as AxCommandBars;
            }
        }
        public object MainForm
        {
            get{return _mainForm;}
            set{_mainForm = value as Form;}
        }
        public object DockingPane
        {
            get{return _DockingPane;}
            set
            {
                _DockingPane = value as AxDockingPane;
            }
        }

        // Deserialize from XML
        public bool Deserialize()
        {
            // Returns true only when a "Mainframe" element with a Version child is found and its
            // version matches the current build and no empty state string ends the walk early. A
            // null ElementRoot, a missing Version or a mismatch all return false.
            bool bRet = false;
            string sStgData = string.Empty;

            // Deserialize
            if (_ElementRoot != null)
            {
                // Get Mainframe root
                var vLayoutSettings = from iResults in _ElementRoot.Descendants(_cMainframeRoot)
                                      select iResults;

                // Are there any layout settings
                if
                    (
                    vLayoutSettings != null
                    && vLayoutSettings.Count() > 0
                    && vLayoutSettings.Elements(_cMainframeVersion).Any()
                    )
                {
                    // Check layout version
                    var elVersion = vLayoutSettings.Elements(_cMainframeVersion).First();
                    // Only the first Version element found across all matched Mainframe elements
                    // is compared; a layout from another build is logged and skipped as a whole.
                    if (elVersion.Value.ToString() != RegistryItem.BuildNumber)
                    {
                        Logger.Info(string.Format("{0}!={1} application layout skipped", elVersion.Value.ToString(), RegistryItem.BuildNumber));
                    }
                    else
                    {
                        // Walk through layout settings
                        foreach (var oLS in vLayoutSettings)
                        {
                            // The inner loop walks the children of every matched Mainframe
                            // element, not only oLS, so with several Mainframe elements each child
                            // is applied once per non-empty match.
                            if (oLS.HasElements)
                            {
                                // Enumerate Layout settings
                                foreach (var oStg in vLayoutSettings.Elements())
                                {
                                    // Set mainframestate
                                    if (oStg.Name == _cMainframeCommandBars)
                                    {
                                        if (_CommandBars != null)
                                        {
                                            sStgData = oStg.Value;
                                            // An empty CommandBars or DockPane element stops the
                                            // whole restore and returns false; settings later in
                                            // document order are not applied.
                                            if (string.IsNullOrEmpty(sStgData))
                                            {
                                                return bRet;
                                            }
                                            _CommandBars.LoadStateFromString(sStgData, true, true, true);
                                        }
                                    }
                                    else if (oStg.Name == _cMainframeDockPane)
                                    {
                                        if (_DockingPane != null)
                                        {
                                            sStgData = oStg.Value;
                                            if (string.IsNullOrEmpty(sStgData))
                                            {
                                                return bRet;
                                            }
                                            _DockingPane.LoadStateFromString(sStgData);
                                        }
                                    }
                                    else if (oStg.Name == _cMainframeWindow)
                                    {
                                        //Set last state of the main window
                                        if (_mainForm != null)
                                        {
                                            try
                                            {
                                                XAttribute xAttX = oStg.Attribute(_cMainframeWindowAttributX);
                                                XAttribute xAttY = oStg.Attribute(_cMainframeWindowAttributY);
                                                XAttribute xAttWindowState = oStg.Attribute(_cMainframeWindowAttributWindowState);
                                                XAttribute xAttwidth = oStg.Attribute(_cMainframeWindowAttributwidth);
                                                XAttribute xAttheight = oStg.Attribute(_cMainframeWindowAttributheight);

                                                // The window state is set before the bounds, because
                                                // the later steps test it to decide whether the
                                                // stored size may be applied. An unparsable value
                                                // leaves the current state unchanged, while a
                                                // missing attribute forces Normal.
                                                if (xAttWindowState != null)
                                                {
                                                    FormWindowState oWindowState;
                                                    if (Enum.TryParse(xAttWindowState.Value, out oWindowState))
                                                    {
                                                        _mainForm.WindowState = oWindowState;
                                                    }
                                                }
                                                else
                                                {
                                                    _mainForm.WindowState = FormWindowState.Normal;
                                                }

                                                    // Bounds are restored only when all four attributes
                                                    // exist. XmlConvert.ToInt32 throws FormatException
                                                    // or OverflowException on bad text, and those are
                                                    // not among the caught types, so they leave
                                                    // Deserialize.
                                                    if (xAttX != null && xAttY != null && xAttwidth != null && xAttheight != null)
                                                    {
                                                        int iLocX = XmlConvert.ToInt32(xAttX.Value);
                                                        int iLocY = XmlConvert.ToInt32(xAttY.Value);
                                                        int iWidth = XmlConvert.ToInt32(xAttwidth.Value);
                                                        int iHeight = XmlConvert.ToInt32(xAttheight.Value);

                                                        //center of the main window
                                                        int iCenterMpdocX = iLocX + iWidth / 2;
                                                        // Example: X=100, Y=50, width=800, height=600 gives
                                                        // a center of (500, 350), which is then tested
                                                        // against each screen.
                                                        int iCenterMpdocY = iLocY + iHeight / 2;

                                                        Screen[] allScreens = Screen.AllScreens;

                                                        bool foundScreen = false;

                                                        //iterate through monitors to see if the window center lies on one
                                                        foreach (Screen s in allScreens)
                                                        {
                                                            // The tests are strict, so a center lying exactly on
                                                            // a working area's left or top edge counts as
                                                            // off-screen, as does one on the far edge.
                                                            if(s.WorkingArea.X < iCenterMpdocX)
                                                                if(iCenterMpdocX < (s.WorkingArea.X + s.WorkingArea.Width))
                                                                    if(s.WorkingArea.Y < iCenterMpdocY)
                                                                        if(iCenterMpdocY < (s.WorkingArea.Y + s.WorkingArea.Height))
                                                                        {
                                                                            foundScreen = true;
                                                                            break;
                                                                        }
                                                        }
                                                
                                                        //use stored coordinates if the monitor is valid
                                                        //otherwise use primary monitor
                                                        if(foundScreen)
                                                        {
                                                            // On a matching screen the stored location is always
                                                            // used, but the stored size only for a Normal
                                                            // window, so a maximized window keeps the size the
                                                            // system gives it.
                                                            _mainForm.Location = new Point(iLocX, iLocY);
                                                            if (_mainForm.WindowState == FormWindowState.Normal)
                                                                _mainForm.Size = new System.Drawing.Size(iWidth, iHeight);
                                                        }
                                                        else
                                                        {
                                                            // When no screen contains the center, the window
                                                            // moves to the top-left corner of the primary
                                                            // working area and keeps the stored width and
                                                            // height.
                                                            iLocX = Screen.PrimaryScreen.WorkingArea.X;
                                                            iLocY = Screen.PrimaryScreen.WorkingArea.Y;
                                                            //proper ordering for a window that is not in normal state
                                                            if (_mainForm.WindowState == FormWindowState.Normal)
                                                            {
                                                                _mainForm.Location = new Point(iLocX, iLocY);
                                                                _mainForm.Size = new System.Drawing.Size(iWidth, iHeight);
                                                            }
                                                            else
                                                            {
                                                                // The window is made Normal first so the location
                                                                // and size become its restore bounds, then it is
                                                                // maximized. Any non-Normal saved state, Minimized
                                                                // included, ends up Maximized on this path.
                                                                _mainForm.WindowState = FormWindowState.Normal;
                                                                _mainForm.Location = new Point(iLocX, iLocY);
                                                                _mainForm.Size = new System.Drawing.Size(iWidth, iHeight);
                                                                _mainForm.WindowState = FormWindowState.Maximized;
                                                            }
                                                        }
                                                    }
                                               
                                            }
                                            catch(System.ComponentModel.InvalidEnumArgumentException oE)
                                            {
                                                // The numeric arguments to Logger.Error here and in
                                                // Serialize are passed through as given; only these
                                                // two exception types are handled, and either one
                                                // skips the rest of the window restore.
                                                Logger.Error(oE, 357, "Deserialize");
                                            }
                                            catch(ArgumentNullException oE)
                                            {
                                                Logger.Error(oE, 361, "Deserialize");
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        // Reached once the version matched, even if no CommandBars, DockPane or
                        // Window element was present or applied.
                        bRet = true;
                    }
                }
            }
            return bRet;
        }

        // Create options object to use
        private bool CreateStateOptions()
        {
            // Returns false when no command bar control is attached or it returns no options
            // object; on success _StateOptions holds the field flags.
            bool bRet = false;

            // Create the state for serialization
            if (_CommandBars != null)
            {
                _StateOptions = _CommandBars.CreateStateOptions();
                if (_StateOptions != null)
                {
                    // Each option is copied from the matching private field, so the defaults come
                    // from the field initializers: four serialize flags and SaveOriginalControls
                    // on, the rest off.
                    _StateOptions.LoadSilent = _bLoadSilent;
                    _StateOptions.SaveOnlyCustomized = _bSaveOnlyCustomized;
                    _StateOptions.SaveOriginalControls = _bSaveOriginalControls;
                    _StateOptions.SerializeDesignerControls = _bSerializeDesignerControls;

                    _StateOptions.SerializeControls = _bSerializeControls;
                    _StateOptions.SerializeImages = _bSerializeImages;
                    _StateOptions.SerializeLayout = _bSerializeLayout;
                    _StateOptions.SerializeOptions = _bSerializeOptions;
                    bRet = true;
                }
            }
            return bRet;
        }
    }

    /// <summary>
    /// COM-visible wrapper over one CNetStorages collection. The guards against a null
    /// _StgComponents make each call a no-op or an empty result, but the constructor always creates
    /// the collection.
    /// </summary>
    [Guid("15C4ED3D-241B-4c5e-92FB-4639EB5C9375")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CNetLayoutComponents : INetLayoutComponents
    {
        private CNetStorages _StgComponents = null;
        private XElement _ElementRoot = null;
        
        public CNetLayoutComponents()
        {
            // Create a class for our data access components
            _StgComponents = new CNetStorages();
            // The top element name is both what the storage writes on Serialize and the descendant
            // name that Deserialize searches for in ElementRoot.
            _StgComponents.TopElement = "Components";
        }
        ~CNetLayoutComponents()
        {
        }
        public XElement ElementRoot
        {
            get{return _ElementRoot;}
            set{_ElementRoot = value;}
        }

        // Serialize to XML
        public XElement Serialize()
        {
            XElement o = null;
            // Serialize
            if (_StgComponents != null)
            {
                o = _StgComponents.Serialize();
            }
            return o;
        }

        // Deserialize from XML
        public bool Deserialize()
        {
            // Returns false when ElementRoot is null or holds no "Components" descendant;
            // otherwise the result of the storage's own Deserialize.
            bool bRet = false;

            // Deserialize
            if (_StgComponents != null && _ElementRoot != null)
            {
                // Descendants searches the whole tree in document order, so a "Components" element
                // nested anywhere below ElementRoot is found.
                var vComponents = from iResults in _ElementRoot.Descendants(_StgComponents.TopElement)
                                  select iResults;
                if (vComponents != null)
                {
                    if (vComponents.Count() > 0)
                    {
                        // Only the first matching element is deserialized; the break ends the loop
                        // after one pass, and any further matches are ignored.
                        foreach (var oC in vComponents)
                        {
                            bRet = _StgComponents.Deserialize(oC);
                            break;
                        }
                    }
                }
            }
            return bRet;
        }

        // Add component
        public INetStorage Add()
        {
            INetStorage o = null;
            if (_StgComponents != null)
            {
                o = _StgComponents.Add();
            }
            return o;
        }

        // Clear all components
        public void Clear()
        {
            if (_StgComponents == null)
            {
                return;
            }
            _StgComponents.Clear();
        }

        // Count
        public int Count()
        {
            if (_StgComponents == null)
            {
                return 0;
            }
            return _StgComponents.Count();
        }

        // Item based on index
        public INetStorage Item(int Index)
        {
            if (_StgComponents == null)
            {
                return null;
            }
            // Out-of-range indexes return null instead of reaching the storage. For example, with
            // three items the indexes 0 to 2 are forwarded, while -1 or 3 return null.
            if (Index < 0 || Index >= Count())
            {
                return null;
            }
            return _StgComponents.Item(Index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // Returns null rather than an empty enumerator when no storage exists, so callers
            // iterating the result directly would need to check for null.
            if (_StgComponents == null)
            {
                return null;
            }
            return _StgComponents.GetEnumerator();
        }
    }
}
