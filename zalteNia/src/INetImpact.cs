/*
 * Dispatch contract for an impact object that adds typed copy, clone and equality, named property
 * lookup, an activation flag and workspace and database placement to the business-object base.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("698DF470-FCFA-436e-A76F-914628A1946B"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetImpact : INetBusinessObjectBase
	{
		/// <summary>
		/// The new modifier hides the base member, so this interface exposes it typed as INetDofs.
		/// </summary>
		new INetDofs Dofs { get; }

		bool Copy(INetImpact Input);
		INetImpact Clone();
		bool Equals(INetImpact other);

		string[] Properties { get; }

		INetProperty Property(object Index);
		bool Activated { get; set; }
		string WorkspaceName { get; set; }
		string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
    }
}
