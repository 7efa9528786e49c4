/*
 * Supplies a factory object for the TSplash component; its static constructor stores a shared
 * factory in __instance and triggers TSplash's static initialization, and the two __Create
 * overloads build a splash with or without a form.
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
namespace Invisibles.Splash
{
	public partial class TSplash : Component, IDisposable
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class __DelphiFactory : __DelphiFactoryType
		{
			public __DelphiFactory() { FInstanceTypeHandle = typeof(TSplash).TypeHandle; }
			static __DelphiFactory()
			{
				__instance = new TSplash.__DelphiFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TSplash).TypeHandle);
			}
            #region Instance constructors
			public virtual System.Object __Create() { return new TSplash();}
			/// <summary>
			/// Passes the given form straight to the TSplash(Form) constructor; no null check is
			/// made here.
			/// </summary>
			public virtual System.Object __Create(Form SplashForm) { return new TSplash(SplashForm);}
            #endregion Instance constructors
		}
	}
}
