/*
 * Supplies a factory object for the TVersionInfo component; the static constructor stores a shared
 * factory in __instance and runs TVersionInfo's static constructor, and the __Create overloads
 * build instances with or without an owning container.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
namespace Invisibles.VersionInfo
{
	public partial class TVersionInfo : Component
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class __DelphiFactory : __DelphiFactoryType
		{
			public __DelphiFactory() { FInstanceTypeHandle = typeof(TVersionInfo).TypeHandle; }
			static __DelphiFactory()
			{
				__instance = new TVersionInfo.__DelphiFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TVersionInfo).TypeHandle);
			}
            #region Instance constructors
			public virtual System.Object __Create() { return new TVersionInfo();}
			/// <summary>
			/// Hands the IContainer to the TVersionInfo(IContainer) constructor unchanged; what is
			/// done with it depends on that constructor.
			/// </summary>
			public virtual System.Object __Create(IContainer Container) { return new TVersionInfo(Container);}
            #endregion Instance constructors
		}
	}
}
