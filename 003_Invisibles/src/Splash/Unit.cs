/*
 * Runs the Splash unit's initialization when its Unit class is first used:
 * Borland.Delphi.System.Unit is initialized first, then the empty Splash_initialization is called.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
namespace Invisibles.Splash
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			Splash_initialization();
		}

		///<summary>Include the code in the unit initialization.</summary>
		public static void Splash_initialization()
		{
		}
	}
}
