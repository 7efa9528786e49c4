/*
 * Supplies a factory object for the TExceptionHandler component; the static constructor stores a
 * shared factory in __instance and runs TExceptionHandler's static constructor, and __Create
 * builds a new handler through the parameterless constructor.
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
namespace Invisibles.ExceptionHandler
{
	public partial class TExceptionHandler : Component
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class __DelphiFactory : __DelphiFactoryType
		{
			public __DelphiFactory() { FInstanceTypeHandle = typeof(TExceptionHandler).TypeHandle; }
			static __DelphiFactory()
			{
				__instance = new TExceptionHandler.__DelphiFactory();
				// RunClassConstructor runs TExceptionHandler's static constructor at most once, so
				// this call has no effect if it already ran.
				RuntimeHelpers.RunClassConstructor(typeof(TExceptionHandler).TypeHandle);
			}
            #region Instance constructors
			public virtual System.Object __Create() { return new TExceptionHandler();}
            #endregion Instance constructors
		}
	}
}
