/*
 * Supplies a factory object for TDefaultErrorDialog; its static constructor stores one shared
 * factory in __instance and forces the dialog's own static initialization, and __Create(Exception)
 * builds a dialog for a given exception.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
namespace Invisibles.ExceptionHandler
{
	public partial class TDefaultErrorDialog : Form
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class __DelphiFactory : __DelphiFactoryType
		{
			/// <summary>
			/// Records the dialog class's type handle in the inherited FInstanceTypeHandle member.
			/// </summary>
			public __DelphiFactory() { FInstanceTypeHandle = typeof(TDefaultErrorDialog).TypeHandle; }
			static __DelphiFactory()
			{
				__instance = new TDefaultErrorDialog.__DelphiFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TDefaultErrorDialog).TypeHandle);
			}

            #region Instance constructors
			public virtual System.Object __Create(Exception e) { return new TDefaultErrorDialog(e);}
            #endregion Instance constructors
		}
	}
}
