/*
 * Holds the ExceptionHandler unit's startup hook, run the first time this Unit class is used.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.System;
namespace Invisibles.ExceptionHandler
{
	public class Unit
	{
		static Unit()
		{
			// Initializes the Borland.Delphi.System unit first, so it is ready before this unit's
			// own initialization call below.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			ExceptionHandler_initialization();
		}

		///<summary>Include the code in the unit initialization.</summary>
		public static void ExceptionHandler_initialization()
		{
		}
	}
}
