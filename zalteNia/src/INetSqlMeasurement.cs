using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
	/// <summary>
	/// Workspace members of a measurement stored in a project database. The other members of
	/// CNetMeasurement's "Implementation of INetSqlMeasurement" region (Size, Order, RPM, ...) are
	/// declared by INetMeasurementStaticHeader, which INetMeasurement inherits beside this one.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetSqlMeasurement
	{
		string WorkspaceName { get; set; }
		/// <summary>
		/// The Id of the parent workspace; assigned values are ignored.
		/// </summary>
		string WorkspaceId { get; set; }
	}
}
