using System;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace mpNetDispatch
{
	/// <summary>
	/// One event parameter handed between the manager and its components: a type tag and a value.
	/// COM clients read both by name (see zalteNia.Events.GetCOMEventParameter).
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IEventParameter
	{
		netEventParameterType Type { get; set; }
		object Value { get; set; }
		/// <summary>
		/// Takes type and value of source; a null source leaves this parameter as it is.
		/// </summary>
		void Copy(IEventParameter source);
	}

	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CEventParameter : IEventParameter
	{
		public netEventParameterType Type { get; set; } = netEventParameterType.EVENT_EMPTY;
		public object Value { get; set; }

		public void Copy(IEventParameter source)
		{
			if (source == null) return;
			Type = source.Type;
			Value = source.Value;
		}
	}
}
