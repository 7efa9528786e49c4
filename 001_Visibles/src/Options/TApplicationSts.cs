using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Commons.Settings;

namespace Options
{
	/// <summary>
	/// The main window's stored layout: its size and the heights of the assemblies and namespaces
	/// panels, in a file of its own beside the executable.
	/// </summary>
	public class TApplicationSts : TSettingsObject {
		public Size MainFormSize;
		public TPanelHeights PanelHeights;

		public class TPanelHeights {
			public int Assemblies;
			public int Namespaces;
		}

		public TApplicationSts() {
			// The designer's sizes, used until a layout is stored.
			MainFormSize = new Size(656, 564);
			PanelHeights = new TPanelHeights();
			PanelHeights.Assemblies = 56;
			PanelHeights.Namespaces = 124;
		}

		internal static string FileName() {
			return Path.ChangeExtension(Application.ExecutablePath, ".sts");
		}

		/// <summary>
		/// The stored layout, or the designer's sizes when there is no file or it can't be read.
		/// </summary>
		internal static TApplicationSts Load(z Self) {
			try {
				return (TApplicationSts)(LoadFrom(Self, FileName()));
			}
			catch (Exception) {
				return new TApplicationSts();
			}
		}

		internal void Store() {
			StoreTo(FileName());
		}

		/// <summary>
		/// The metaclass of TApplicationSts; bk is its instance.
		/// </summary>
		public class z : TSettingsObject.MetaTSettingsObject {
			public static z bk;

			public z() {
				FInstanceTypeHandle = typeof(TApplicationSts).TypeHandle;
			}
			static z() {
				bk = new z();
				RuntimeHelpers.RunClassConstructor(typeof(TApplicationSts).TypeHandle);
			}
			public override object CreateInstance() {
				return new TApplicationSts();
			}
		}
	}
}
