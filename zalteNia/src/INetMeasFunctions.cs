/*
 * Dispatch collection contract for measurement functions, shaped like a COM collection. It offers
 * ref-object Add, Item and Remove, a default indexer, enumeration, containment checks, copy-out
 * and clearing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("24896A7E-161E-4638-A355-2B69220081D4"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetMeasFunctions
	{
		void Add(ref Object BusinessObject, [Optional]ref Object Key, [Optional]ref Object Before, [Optional]ref Object After);

		/// <summary>
		/// This single-argument Add is hidden from COM and gives managed callers an overload
		/// without ref parameters; COM clients see only the four-parameter form.
		/// </summary>
		[ComVisible(false)]
		void Add(Object BusinessObject);

		int Count();
		IEnumerator GetEnumerator();
		INetMeasFunction Item(ref Object Index);

		/// <summary>
		/// The _Default name lets late-bound clients use the indexer as the default member.
		/// </summary>
		[IndexerName("_Default")]
		INetMeasFunction this[Object Index] { get; set; }

		void Remove(ref Object Index);
		bool IsReadOnly { get; }
		bool Contains(INetMeasFunction BusinessObject);
		void CopyTo(INetMeasFunction[] BusinessObject, int index);
		void Clear();
	}
}
