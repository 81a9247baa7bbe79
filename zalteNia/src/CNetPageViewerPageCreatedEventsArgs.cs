/*
 * Event data for a page created in a page viewer: a list, the created component, its ProgId string
 * and a control type. The constructor sets all four, and each can be changed afterwards. The class
 * is exposed to COM as a dual interface.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[Guid("039D2BA2-377E-4a58-9B49-DA0C492BDB59")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class CNetPageViewerPageCreatedEventsArgs : System.EventArgs, INetPageViewerPageCreatedEventsArgs
	{		
		/// <summary>
		/// May hold null, because the constructor stores whatever list reference it is given.
		/// </summary>
		private ArrayList _aList = null;
		private IComponentInterface _component = null;
		private string _strComponentProgId = string.Empty;

        public ELSAVIO.Common.Enums.eControlType ControlType { get; set; }

        public CNetPageViewerPageCreatedEventsArgs(ArrayList aList, IComponentInterface component, string strComponentProgId, ELSAVIO.Common.Enums.eControlType ctrType )
		{
			this._aList = aList;
			this._component = component;
			this._strComponentProgId = strComponentProgId;
            this.ControlType = ctrType;
        }

		public System.Collections.ArrayList List
		{
			get { return _aList; }
			set { _aList = value;}
		}

		public IComponentInterface Component
		{
			get { return _component; }
			set { _component = value; }
		}

		public string ComponentProgId
		{
			get { return _strComponentProgId; }
			set { _strComponentProgId = value; }
		}
	}
}
