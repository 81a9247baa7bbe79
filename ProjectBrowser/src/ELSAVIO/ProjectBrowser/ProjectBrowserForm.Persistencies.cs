#region ' Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using ELSAVIO.Common;

using zalteNia;
using syraRio;

#endregion



namespace ELSAVIO.ProjectBrowser
{
	public partial class ProjectBrowserForm : Form
	{
		/// <summary>
		/// Kind of item an action of the browser is aimed at.
		/// </summary>
		private enum XTarget
		{
			/// <summary>
			/// Being the first member, None has the value 0 and is the default of an unassigned
			/// XTarget.
			/// </summary>
			None,
			WorkspacesRootOfProjects,
			WorkspacesProject,
			WorkspacesProjectReadOnly,
			WorkspacesWorkspace,
			WorkspacesGroup,
			WorkspacesMeasurement,
			WorkspacesMode,
			WorkspacesRecorderGroup,
			WorkspacesRecorder,
			WorkspacesRecorderChannel,
			WorkspacesGPSTracks,
			/// <summary>
			/// Each tree has its own None member, so a target with no item still tells which tree
			/// it came from.
			/// </summary>
			WorkspacesNone,
			GeometriesRootOfProjects,
			GeometriesProject,
			GeometriesGeometry,
			GeometriesGeometryReadOnly,
			GeometriesNone,
			SetupsRootOfProjects,
			SetupsProject,
			SetupsSetup,
			SetupsSetupActive,
			SetupsSetupReadOnly,
			SetupsNone,
			LayoutsRootOfProjects,
			LayoutsProject,
			LayoutsGroup,
			LayoutsLayout,
			LayoutsLayoutReadOnly,
			LayoutsNone,
			RecycleBinRootOfProjects,
			RecycleBinProject,
			RecycleBinWorkspace,
			RecycleBinGroup,
			RecycleBinMeasurement,
			RecycleBinMode,
			RecycleBinGeometry,
			RecycleBinLayout,
			RecycleBinSetup,
			RecycleBinRecorderGroup,
			RecycleBinRecorder,
			RecycleBinGPSTracks,
			RecycleBinNone,
			ListViewMeasurements,
			ListViewMeasurementsViewer,
			ListViewMeasurementsTimeRecording,
			ListViewModes,
			ListViewGeometries,
			ListViewSetups,
			ListViewLayouts,
			ListViewRecorders,
			ListViewRecorderChannels,
			ListViewGpsTracks,
			/// <summary>
			/// These two members differ only in whether removed items go through the recycle bin.
			/// </summary>
			ListViewRemoveItemsNotUsedWithRecycleBin,
			ListViewRemoveItemsUsedWithRecycleBin,
			NotImplementedItemsInvisible,
			NotAllowdInReadOnlyContext
		}
	}



	/// <summary>
	/// Class CNetPersistencies.
	/// </summary>
	/// <seealso cref="syraRio.ISaveLayout" />
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("8FF29AEB-3D70-4CA7-982B-AA324274F50E")]
	[ComVisible(true)]
	public class CNetPersistencies : ISaveLayout
	{
		/// <summary>
		/// The name
		/// </summary>
		string _Name = string.Empty;
		/// <summary>
		/// The version
		/// </summary>
		string _Version = string.Empty;
		/// <summary>
		/// The information
		/// </summary>
		string _Info = string.Empty;

		/// <summary>
		/// The traces
		/// </summary>
		private List<CNetTrace> _cTraces = new List<CNetTrace>();

		/// <summary>
		/// Initializes a new instance of the <see cref="CNetPersistencies"/> class.
		/// </summary>
		public CNetPersistencies()
		{
		}


		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>The version.</value>
		public string Version
		{
			get { return _Version; }
			set { _Version = value; }
		}

		/// <summary>
		/// Gets or sets the information.
		/// </summary>
		/// <value>The information.</value>
		public string Information
		{
			get { return _Info; }
			set { _Info = value; }
		}




		/// <summary>
		/// Gets the traces.
		/// </summary>
		/// <value>The traces.</value>
		public List<CNetTrace> Traces
		{
			// There is no setter; callers change the returned list in place, and it is never null.
			get { return _cTraces; }
		}

		/// <summary>
		/// Read from xml.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public void ReadXml(IOleXmlReader reader)
		{
			// Attributes are taken while the reader is still on this element, before
			// ReadStartElement moves it on to the children.
			Version = reader.GetAttribute("Version");
			Name = reader.GetAttribute("Name");
			Information = reader.GetAttribute("Info");

			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement();

				// Traces
				if (reader.IsEmptyElement)
					if (reader.Name == "Trace")
					{
						CNetTrace cTrace = new CNetTrace();
						cTrace.ReadXml(reader);
						// Traces are appended without clearing, so reading into the same instance
						// twice keeps the earlier traces as well.
						Traces.Add(cTrace);
					}

			}
		}

		/// <summary>
		/// Write to xml.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="nGraphIndex">Index of the n graph.</param>
		public void WriteXml(IOleXmlWriter writer, int nGraphIndex = -1)
		{
		}
	}





	/// <summary>
	/// Class CNetTrace.
	/// </summary>
	/// <seealso cref="syraRio.ISaveLayout" />
	public class CNetTrace : ISaveLayout
	{
		/// <summary>
		/// The color
		/// </summary>
		private Color _Color = mpColors.mpCyan;

		/// <summary>
		/// Initializes a new instance of the <see cref="CNetTrace"/> class.
		/// </summary>
		public CNetTrace()
		{
		}

		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		[System.Xml.Serialization.XmlAttribute]
		public Color Color
		{
			get { return _Color; }
			set { _Color = value; }
		}

		/// <summary>
		/// Read from xml.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public void ReadXml(IOleXmlReader reader)
		{
			// The colour is stored as one signed ARGB integer with alpha in the top byte, so
			// opaque red (0xFFFF0000) is read back from "-65536". A missing or non-numeric
			// attribute makes int.Parse throw, and no trace is added.
			Color = Color.FromArgb(int.Parse(reader.GetAttribute("Color")));
		}

		/// <summary>
		/// Write to xml.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="nGraphIndex">Index of the n graph.</param>
		public void WriteXml(IOleXmlWriter writer, int nGraphIndex = -1)
		{
			// ToArgb keeps the alpha byte, so transparency survives a round trip through ReadXml;
			// opaque red is written as "-65536".
			writer.WriteAttributeString("Color", Color.ToArgb().ToString());
		}
	}
}
