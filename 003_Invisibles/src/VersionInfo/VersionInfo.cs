/*
 * Reads the version resource of a file into read-only string properties and two numeric version
 * records, for use in the Windows Forms designer and at run time. Both constructors clear the
 * strings, then call GetVersionInfo on the running program's path taken from Delphi's ParamStr(0).
 * Only the parameterless constructor enables reading, so a component created through a container
 * stays empty until Enabled is set and FileName is assigned. Assigning FileName goes through
 * SetFileName, which clears the strings and then reads the new file. The Unit constants supply the
 * designer descriptions, which must be compile-time constants to appear in attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Invisibles.VersionInfo;

namespace Invisibles.VersionInfo
{
	/// <summary>
	/// Four 32-bit integers in declared order with 4-byte packing, 16 bytes in all, holding the
	/// major, minor, release and build numbers.
	/// </summary>
	[
		StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)
	]
	public struct TVersionNumberRecord
	{
		public int MajVer;
		public int MinVer;
		public int RelVer;
		public int BldVer;
	}

	public class Unit
	{
		public const string SEnabled = "Enabled this before setting FileName";
		public const string SFileName = "File name of file to find";
		public const string SCompanyName = "Company Name Company Name in version info of exe ";
		public const string SFileDescription = "File Description in version info of exe";
		public const string SFileVersion = "File Version in version info of exe";
		public const string SInternalName = "Internal Name in version info of exe";
		public const string SLanguage = "Language in version info of exe";
		public const string SLegalCopyright = "Legal Copyright in version info of exe";
		public const string SLegalTrademarks = "Legal Trademarks in version info of exe";
		public const string SOriginalFileName = "Original File Name in version info of exe";
		public const string SProductName = "Product Name in version info of exe";
		public const string SProductVersion = "Product Version in version info of exe";
		public const string SComments = "Comments in version info of exe";
		public const string SMajorVersion = "Major Version no of version info of exe";
		public const string SMinorVersion = "Minor Version no of version info of exe";
		public const string SRelease = "Release No of version info of exe";
		public const string SBuild = "Build No of version info of exe";
		public const string SProductVersionNum = "Product Version as Number record in version info of exe";
		public const string SFileVersionNum = "File Version as Number record in version info of exe";
	}

	[
		ToolboxBitmap(typeof(TVersionInfo), "TVersionInfo.bmp")
	]
	public partial class TVersionInfo : Component
	{
		/// <summary>
		/// Created by InitializeComponent and disposed in Dispose.
		/// </summary>
		private Container components;
		/// <summary>
		/// Checked by GetVersionInfo and SetFileName; while it is false, neither of them changes
		/// any field.
		/// </summary>
		internal bool FEnabled;
		/// <summary>
		/// After a read this holds only the file name part of the path, without the directory.
		/// </summary>
		internal string FFileName;
		internal string FCompanyName;
		internal string FFileDescription;
		internal string FFileVersion;
		internal string FInternalName;
		internal string FLanguage;
		internal string FLegalCopyright;
		internal string FLegalTrademarks;
		internal string FOriginalFileName;
		internal string FProductName;
		internal string FProductVersion;
		internal string FComments;
		internal string FMajorVersion;
		internal string FMinorVersion;
		internal string FRelease;
		internal string FBuild;
		/// <summary>
		/// ClearProperties leaves both records untouched, so they keep the last values read, or
		/// zeros if nothing has been read.
		/// </summary>
		internal TVersionNumberRecord FProductVersionNum;
		internal TVersionNumberRecord FFileVersionNum;

		#region EnhancedRecordSupport
		private void InitializeComponent()
		{
			this.components = new Container();
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		#endregion

		/// <summary>
		/// Has nothing to do with the version data; the path from Path.GetTempPath ends with a
		/// directory separator.
		/// </summary>
		internal string GetWinTempPath()
		{
			return System.IO.Path.GetTempPath();
		}

		internal void SetFileName(string sFileName)
		{
			// When disabled, the assignment is ignored entirely, including the stored name.
			if (this.FEnabled)
			{
				// Stored as given here, but GetVersionInfo then overwrites it with just the file
				// name part.
				this.FFileName = sFileName;
				// Clearing first keeps strings from the previous file from lingering.
				ClearProperties();
				this.GetVersionInfo(this.FFileName);
			}
		}

		#region Constructors etc.
		public TVersionInfo(): base()
		{
			//
			// Required by Win Form Designer
			//
			InitializeComponent();
			this.FEnabled = true;
			this.FFileName = "";
			this.ClearProperties();
			// Enabled is true here, so the running program's own version data is loaded at
			// construction.
			this.GetVersionInfo(Borland.Delphi.System.Unit.ParamStr(0));
		}

		public TVersionInfo(System.ComponentModel.IContainer Container): base()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			Container.Add(this);
			InitializeComponent();
			// Disabled, so the GetVersionInfo call below returns without reading and every string
			// stays empty.
			this.FEnabled = false;
			this.FFileName = "";
			this.ClearProperties();
			this.GetVersionInfo(Borland.Delphi.System.Unit.ParamStr(0));
		}
		#endregion
		
		#region Properties
		[
			Category("Behaviour"), Browsable(true), DefaultValue((short)0),
			Description(Unit.SEnabled)
		]
		public bool Enabled { get { return this.FEnabled; } set { this.FEnabled = value; } }

		/// <summary>
		/// Reading returns the stored name. Writing reloads the version data only when Enabled is
		/// true.
		/// </summary>
		[
			Category("Misc"), Browsable(true),
			Description(Unit.SFileName)
		]
		public string FileName { get { return this.FFileName; } set { this.SetFileName(value); } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SCompanyName)
		]
		public string CompanyName { get { return this.FCompanyName; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SFileDescription)
		]
		public string FileDescription { get { return this.FFileDescription; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SFileVersion)
		]
		public string FileVersion { get { return this.FFileVersion; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SInternalName)
		]
		public string InternalName { get { return this.FInternalName; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SLanguage)
		]
		public string Language { get { return this.FLanguage; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SLegalCopyright)
		]
		public string LegalCopyright { get { return this.FLegalCopyright; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SLegalTrademarks)
		]
		public string LegalTrademarks { get { return this.FLegalTrademarks; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SOriginalFileName)
		]
		public string OriginalFileName { get { return this.FOriginalFileName; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SProductName)
		]
		public string ProductName { get { return this.FProductName; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SProductVersion)
		]
		public string ProductVersion { get { return this.FProductVersion; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SComments)
		]
		public string Comments { get { return this.FComments; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SMajorVersion)
		]
		public string MajorVersion { get { return this.FMajorVersion; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SMinorVersion)
		]
		public string MinorVersion { get { return this.FMinorVersion; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SRelease)
		]
		public string Release { get { return this.FRelease; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SBuild)
		]
		public string Build { get { return this.FBuild; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SProductVersionNum)
		]
		public TVersionNumberRecord ProductVersionNum { get { return this.FProductVersionNum; } }

		[
			Category("Info - ReadOnly"), Browsable(true),
			Description(Unit.SFileVersionNum)
		]
		public TVersionNumberRecord FileVersionNum { get { return this.FFileVersionNum; } }

		/// <summary>
		/// Recomputed on every read.
		/// </summary>
		[
			Browsable(true)
		]
		public string WinTempPath { get { return this.GetWinTempPath(); } }
		#endregion

		#region Methods
		public void GetVersionInfo(string strFileName)
		{
			// Uses the Enabled property, so nothing is read or changed while it is false.
			if (this.Enabled)
			{
				this.FFileName = System.IO.Path.GetFileName(strFileName);
				// GetFullPath resolves a relative name against the current directory.
				// FileVersionInfo.GetVersionInfo throws FileNotFoundException for a missing file,
				// and that exception reaches the caller.
				System.Diagnostics.FileVersionInfo FVIVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.IO.Path.GetFullPath(strFileName));
				
				this.FProductName = FVIVersionInfo.ProductName;
				this.FFileDescription = FVIVersionInfo.FileDescription;
				this.FFileVersion = FVIVersionInfo.FileVersion;
				this.FComments = FVIVersionInfo.Comments;
				this.FCompanyName = FVIVersionInfo.CompanyName;
				this.FLegalCopyright = FVIVersionInfo.LegalCopyright;
				this.FLegalTrademarks = FVIVersionInfo.LegalTrademarks;
				this.FInternalName = FVIVersionInfo.InternalName;
				this.FLanguage = FVIVersionInfo.Language;
				this.FOriginalFileName = FVIVersionInfo.OriginalFilename;
				this.FProductVersion = FVIVersionInfo.ProductVersion;
				// These strings come from the file version parts. The product version is only kept
				// as the ProductVersion string and ProductVersionNum.
				this.FMajorVersion = FVIVersionInfo.FileMajorPart.ToString();
				this.FMinorVersion = FVIVersionInfo.FileMinorPart.ToString();
				// The third part is the release and the fourth the build.
				this.FRelease = FVIVersionInfo.FileBuildPart.ToString();
				this.FBuild = FVIVersionInfo.FilePrivatePart.ToString();
				// Reused for both records: assigning a struct copies it, so refilling its fields
				// below leaves FProductVersionNum unchanged.
				TVersionNumberRecord VersionNum;
				VersionNum.MajVer = FVIVersionInfo.ProductMajorPart;
				VersionNum.MinVer = FVIVersionInfo.ProductMinorPart;
				VersionNum.RelVer = FVIVersionInfo.ProductBuildPart;
				VersionNum.BldVer = FVIVersionInfo.ProductPrivatePart;
				this.FProductVersionNum = VersionNum;
				VersionNum.MajVer = FVIVersionInfo.FileMajorPart;
				VersionNum.MinVer = FVIVersionInfo.FileMinorPart;
				VersionNum.RelVer = FVIVersionInfo.FileBuildPart;
				VersionNum.BldVer = FVIVersionInfo.FilePrivatePart;
				this.FFileVersionNum = VersionNum;
			}
		}

		/// <summary>
		/// Resets only the strings; FFileName and the two number records keep their values.
		/// </summary>
		public void ClearProperties()
		{
			this.FProductName = "";
			this.FFileDescription = "";
			this.FFileVersion = "";
			this.FComments = "";
			this.FCompanyName = "";
			this.FLegalCopyright = "";
			this.FLegalTrademarks = "";
			this.FInternalName = "";
			this.FLanguage = "";
			this.FOriginalFileName = "";
			this.FProductVersion = "";
			this.FMajorVersion = "";
			this.FMinorVersion = "";
			this.FRelease = "";
			this.FBuild = "";
		}
		#endregion
	}
}
