/*
 * Receives event callbacks from a COM connection point and forwards each one to a .NET delegate:
 * every callback method invokes its own delegate field with the arguments unchanged, or returns
 * when that field is null. The provider creates one instance per subscription, sets one delegate
 * field and the cookie from Advise, and later finds the instance by delegate to unadvise it with
 * that cookie.
 */
using System.Runtime.InteropServices;

namespace ANIMLib
{
	/// <summary>
	/// With no class interface generated, COM reaches this object only through the interfaces it
	/// implements, such as the _DAnimEvents sink.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _DAnimEvents_SinkHelper : _DAnimEvents
	{
		/// <summary>
		/// The provider sets one of these fields per instance; which one decides the single event
		/// the instance passes on.
		/// </summary>
		public _DAnimEvents_PickEventHandler m_PickDelegate;
		public _DAnimEvents_DropEventHandler m_DropDelegate;
		public _DAnimEvents_PrintEventHandler m_PrintDelegate;
		public _DAnimEvents_FormatApplyToAllEventHandler m_FormatApplyToAllDelegate;
		public _DAnimEvents_FormatLoadEventHandler m_FormatLoadDelegate;
		public _DAnimEvents_FormatSaveEventHandler m_FormatSaveDelegate;
		public _DAnimEvents_FormatSaveAsDefaultEventHandler m_FormatSaveAsDefaultDelegate;
		public _DAnimEvents_FormatResetDefaultEventHandler m_FormatResetDefaultDelegate;
		public _DAnimEvents_FormatLoadDefaultEventHandler m_FormatLoadDefaultDelegate;
		public _DAnimEvents_StartDropEventHandler m_StartDropDelegate;
		public _DAnimEvents_EndDropEventHandler m_EndDropDelegate;
		public _DAnimEvents_TimeIndexChangedEventHandler m_TimeIndexChangedDelegate;
	
		/// <summary>
		/// Zero until the provider stores the real value right after advising.
		/// </summary>
		public int m_dwCookie=0;

		public void Pick(short a, short b, string c, string d, int e, int f)
		{
			if (m_PickDelegate!=null)
			{
				m_PickDelegate(a, b, c, d, e, f);
			}

		}

		public void Drop(string a, string b, int c)
		{
			if (m_DropDelegate!=null)
			{
				m_DropDelegate(a, b, c);
			}

		}

		public void Print()
		{
			if (m_PrintDelegate!=null)
			{
				m_PrintDelegate();
			}

		}

		public void FormatApplyToAll()
		{
			if (m_FormatApplyToAllDelegate!=null)
			{
				m_FormatApplyToAllDelegate();
			}

		}

		public void FormatLoad()
		{
			if (m_FormatLoadDelegate!=null)
			{
				m_FormatLoadDelegate();
			}

		}

		public void FormatSave()
		{
			if (m_FormatSaveDelegate!=null)
			{
				m_FormatSaveDelegate();
			}

		}

		public void FormatSaveAsDefault()
		{
			if (m_FormatSaveAsDefaultDelegate!=null)
			{
				m_FormatSaveAsDefaultDelegate();
			}

		}

		public void FormatResetDefault()
		{
			if (m_FormatResetDefaultDelegate!=null)
			{
				m_FormatResetDefaultDelegate();
			}

		}

		public void FormatLoadDefault()
		{
			if (m_FormatLoadDefaultDelegate!=null)
			{
				m_FormatLoadDefaultDelegate();
			}

		}

		public void StartDrop()
		{
			if (m_StartDropDelegate!=null)
			{
				m_StartDropDelegate();
			}

		}

		public void EndDrop()
		{
			if (m_EndDropDelegate!=null)
			{
				m_EndDropDelegate();
			}

		}

		public void TimeIndexChanged(int a)
		{
			if (m_TimeIndexChangedDelegate!=null)
			{
				m_TimeIndexChangedDelegate(a);
			}

		}

		/// <summary>
		/// Internal, so only this assembly creates helpers; each starts with every delegate null
		/// and forwards nothing until the provider assigns one.
		/// </summary>
		internal _DAnimEvents_SinkHelper()
		{
			m_dwCookie=0;
			m_PickDelegate=null;
			m_DropDelegate=null;
			m_PrintDelegate=null;
			m_FormatApplyToAllDelegate=null;
			m_FormatLoadDelegate=null;
			m_FormatSaveDelegate=null;
			m_FormatSaveAsDefaultDelegate=null;
			m_FormatResetDefaultDelegate=null;
			m_FormatLoadDefaultDelegate=null;
			m_StartDropDelegate=null;
			m_EndDropDelegate=null;
			m_TimeIndexChangedDelegate=null;
		}
	}
}
