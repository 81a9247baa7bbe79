/*
 * Holds three layout sections (components, docking panes and main frame) and saves or loads them
 * together as one XML file. Initialize hands the host's pages manager, command bars, docking pane
 * and form to the sections. Save asks each section chosen by the flags to Serialize into a
 * Roots/Root tree, formats the tree with Beautify and writes it to the file. Open loads a file and
 * gives its root element to all three sections, which read their own part from it later. Load and
 * save errors are logged and reported as false rather than thrown.
 */
#region ************************************************************
#region CNetLayout Class
using System;
using System.Text;

using System.Runtime.InteropServices;

using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;

using System.IO;


using System.Windows.Forms;

using XtremeCommandBars;
using AxXtremeCommandBars;
using AxXtremeDockingPane;

using ELSAVIO.Common.Logging;

namespace syraRio
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("CF4A8B3A-E2E5-4ea2-8FD3-D59BAF10087F")]
	[ComVisible(true)]
    public class CNetLayout : zalteNia.INetLayout
	{
		#region ************************************************************
		/// <summary>
		/// Created once in the constructor and never replaced, so the three properties hand out the
		/// same section objects for the whole lifetime of this layout.
		/// </summary>
		private CNetLayoutComponents _StgComponents;
		private CNetLayoutDockingPanes _StgDockingPanes;
        private CNetLayoutMainFrame _StgMainFrame;
        
        public CNetLayout()
        {
			_StgComponents = new CNetLayoutComponents();
			_StgDockingPanes = new CNetLayoutDockingPanes();
            _StgMainFrame = new CNetLayoutMainFrame();
        }

        /// <summary>
        /// The finalizer only drops the loaded document reference through Close.
        /// </summary>
        ~CNetLayout()
        {
            Close();
        }

        /// <summary>
        /// Each argument is cast with "as", so an object of the wrong type becomes null in its
        /// section instead of throwing; the method returns true in every case.
        /// </summary>
        public bool Initialize(object MainframeDockingPanes, object MainframeCommandBars, zalteNia.INetMainframePagesManager ViewersDockingPanesManager, object mainForm)
        {
            // The DockingPanes setter casts again to the pages manager interface, so anything else
            // leaves that section without a manager and makes it serialize nothing.
            DockingPanes.DockingPanesManager = ViewersDockingPanesManager;
            MainFrame.CommandBars = MainframeCommandBars as AxCommandBars;
            MainFrame.DockingPane = MainframeDockingPanes as AxDockingPane;
            MainFrame.MainForm = mainForm as Form;
            return true;
        }
        public zalteNia.INetLayoutComponents Components {get {return _StgComponents;}}
        public zalteNia.INetLayoutMainFrame MainFrame { get { return _StgMainFrame; } }
		public zalteNia.INetLayoutDockingPanes DockingPanes { get { return _StgDockingPanes; } }
        #endregion ************************************************************
		
		
        #region ************************************************************
        /// <summary>
        /// Returns true only when Filename is non-empty and building and writing the tree both
        /// finish; any exception on the way is logged and leaves the result false.
        /// </summary>
        public bool Save(string Filename, ELSAVIO.Common.Enums.eLayoutFlags Flags = ELSAVIO.Common.Enums.eLayoutFlags.Default)
        {
            bool bLayoutSaved = false;
            XElement xRoot = null;
            XElement xRoots = null;

            if (!string.IsNullOrEmpty(Filename))
            {
                try
                {
                    xRoots = new XElement("Roots");
                    xRoot = new XElement("Root");
                    // Sections go under Root, not directly under Roots. Default selects all three,
                    // and a section whose Serialize returns null leaves no element at all.
                    xRoots.Add(xRoot);

                    //compnents
                    if(Flags.HasFlag(ELSAVIO.Common.Enums.eLayoutFlags.Components) || 
                       Flags.HasFlag(ELSAVIO.Common.Enums.eLayoutFlags.Default))
                    {
                        XElement xComponents = Components.Serialize();
                        if (xComponents != null) xRoot.Add(xComponents);
                    }

                    //docking panes
                    if(Flags.HasFlag(ELSAVIO.Common.Enums.eLayoutFlags.Panes) || 
                       Flags.HasFlag(ELSAVIO.Common.Enums.eLayoutFlags.Default))
                    {
                        XElement xDockingPanes = DockingPanes.Serialize();
                        if (xDockingPanes != null) xRoot.Add(xDockingPanes);
                    }

                    //mainframe
                    if(Flags.HasFlag(ELSAVIO.Common.Enums.eLayoutFlags.MainFrame) || 
                       Flags.HasFlag(ELSAVIO.Common.Enums.eLayoutFlags.Default))
                    {
                        XElement xMainFrame = MainFrame.Serialize();
                        if (xMainFrame != null) xRoot.Add(xMainFrame);
                    }

                    XDocument xDoc = new XDocument();
                    xDoc.Add(xRoots);
                    // Beautify returns a string whose XML declaration names utf-8, matching the
                    // StreamWriter below, which writes UTF-8 by default.
                    string bOut = CNetLayout.Beautify(xDoc);

                    // Creates the file or overwrites an existing one.
                    using (StreamWriter bStreamWriter = new StreamWriter(Filename))
                    {
                        bStreamWriter.Write(bOut);
                    }
                    bLayoutSaved = true;
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            return bLayoutSaved;            
        }
        /// <summary>
        /// Writes the document into a StringBuilder with two-space indents and CRLF line breaks.
        /// </summary>
        public static string Beautify(XDocument doc)
        {
            StringBuilder sb = new StringBuilder();

            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                Encoding = Encoding.UTF8,
                NewLineHandling = NewLineHandling.Replace
            };

            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                doc.Save(writer);
            }

            // An XmlWriter that writes into a StringBuilder declares encoding "utf-16" whatever
            // Settings.Encoding holds. This replaces that name with "utf-8", searching only the
            // first 56 characters, where the declaration sits.
            sb.Replace(Encoding.Unicode.WebName, Encoding.UTF8.WebName, 0, 56);
            
            return sb.ToString();
        }
        #endregion ************************************************************


        #region ************************************************************
        private XDocument _xmlDoc;
        /// <summary>
        /// Returns true only when the file exists and parses. A failed parse is logged and leaves
        /// _xmlDoc null, because Close ran first.
        /// </summary>
        public bool Open(string Filename)
        {
            bool bOpened = false;

            if (File.Exists(Filename))
            {
                Close();
                try
                {
                    _xmlDoc = XDocument.Load(Filename);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
                // Every section gets the whole document root, not its own subtree, and searches it
                // itself when it deserializes.
                if (_xmlDoc != null)
                {
					_StgComponents.ElementRoot = _xmlDoc.Root;
					_StgDockingPanes.ElementRoot = _xmlDoc.Root;
                    _StgMainFrame.ElementRoot = _xmlDoc.Root;
                    bOpened = true;
                }
            }
            return bOpened;
        }
        /// <summary>
        /// Clears only the document reference; the sections keep the root element they were given
        /// until the next Open.
        /// </summary>
        public bool Close()
        {
            if (_xmlDoc != null) _xmlDoc = null;
            return true;
        }
        #endregion ************************************************************
	}
}
#endregion CNetLayout Class
#endregion ************************************************************
