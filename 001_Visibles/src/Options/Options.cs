/*
 * Holds a set of prefix strings and flags plus two lists of TKnownType and TKnownNamespace
 * entries, which are read from and written to an XML file beside the executable with the same base
 * name. SetKnownType and SetKnownNamespace update, append or drop the entry whose name matches
 * without regard to case. GetHashedKnownTypes and GetHashedKnownNamespaces turn the lists into
 * lookup tables keyed by the uppercased name.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;
using Commons.Settings;

namespace Options
{
	[Serializable]
	public class TKnownType {

		public string NETName;
		public string DelphiName;
		public bool Exclude;
	}

	[Serializable]
	[XmlInclude(typeof(TKnownType))]
	public class TKnownNamespace {

		public string Name;
		public string Prefix;
		public bool Exclude;
	}

	[XmlInclude(typeof(TKnownNamespace))]
	public class TOptions : TSettingsObject {
		public string ClassPrefix;
		public string RecordPrefix;
		public string EnumeratedPrefix;
		public string ExceptionPrefix;
		public bool RemoveExceptionPostfix;
		public bool RemoveClassPostfix;
		public bool FullOptionsInUnits;
		public ArrayList KnownTypes;
		public ArrayList KnownNamespaces;

		internal static TOptions Load() {
			// The path is the executable path with its extension changed to .xml, which is the
			// same file that Store writes.
			return (TOptions)LoadFrom((MetaTSettingsObject)Borland.Delphi.System.Unit.GetMetaType(typeof(TOptions).TypeHandle), Path.ChangeExtension(Application.ExecutablePath, ".xml"));
		}
		
		internal void Store() {
			StoreTo(Path.ChangeExtension(Application.ExecutablePath, ".xml"));
		}
		public void SetKnownType(string NETName, string DelphiName, bool Exclude) {
			int I, J;
			bool Found;
			TKnownType LKnownType;

			Found = false;
			I = 0;
			J = -1;
			while (!Found && I < KnownTypes.Count) {
				if (string.Compare(((TKnownType)KnownTypes[I]).NETName, NETName, true)==0){
					{ J = I; I = KnownTypes.Count; Found = true;}
				}
				else {
					I++;
				}
			}
			LKnownType = null;
			// An entry is kept only if it has a non-empty DelphiName or is excluded; otherwise the
			// call just removes any existing entry, so SetKnownType(n, "", false) deletes n's
			// entry and adds nothing.
			if (!string.IsNullOrEmpty(DelphiName) || Exclude) {
				LKnownType = new TKnownType();
				LKnownType.NETName = NETName;
				LKnownType.DelphiName = DelphiName;
				LKnownType.Exclude = Exclude;
			}
			if (Found) {
				if (!string.IsNullOrEmpty(DelphiName) || Exclude) {
					KnownTypes[J] = LKnownType;
				}
				else KnownTypes.RemoveAt(J);
			}
			else if (!string.IsNullOrEmpty(DelphiName) || Exclude) {
				KnownTypes.Add(LKnownType);
			}
		}
		/// <summary>
		/// Follows the same rule as SetKnownType, keyed on Name, and keeps an entry only if it has
		/// a non-empty Prefix or Exclude is set.
		/// </summary>
		public void SetKnownNamespace(string Name, string Prefix, bool Exclude) {
			int I, J;
			bool Found;
			TKnownNamespace LKnownNamespace;

			Found = false;
			I = 0;
			J = -1;
			while (!Found && I < KnownNamespaces.Count) {
				if (string.Compare(((TKnownNamespace)KnownNamespaces[I]).Name, Name, true)==0){
					{ J = I; I = KnownNamespaces.Count; Found = true;}
				}
				else {
					I++;
				}
			}
			LKnownNamespace = null;
			if (!string.IsNullOrEmpty(Prefix) || Exclude) {
				LKnownNamespace = new TKnownNamespace();
				LKnownNamespace.Name = Name;
				LKnownNamespace.Prefix = Prefix;
				LKnownNamespace.Exclude = Exclude;
			}
			if (Found) {
				if (!string.IsNullOrEmpty(Prefix) || Exclude) {
					KnownNamespaces[J] = LKnownNamespace;
				}
				else KnownNamespaces.RemoveAt(J);
			}
			else if (!string.IsNullOrEmpty(Prefix) || Exclude) {
				KnownNamespaces.Add(LKnownNamespace);
			}
		}
		public Hashtable GetHashedKnownTypes() {
			Hashtable Result;  int I, Limit;
			Result = new Hashtable();
			// Limit starts at Count-1, so an empty list skips the loop; otherwise Limit becomes
			// Count and the do-while visits indexes 0 to Count-1, for example 0, 1 and 2 for three
			// entries.
			Limit = KnownTypes.Count - 1;
			I = 0;
			if (Limit >= I) {
				Limit++;
				do {
					// Hashtable.Add throws on a repeated key, so two entries whose names are equal
					// once uppercased make this call fail.
					Result.Add(((TKnownType)KnownTypes[I]).NETName.ToUpper(), KnownTypes[I]);
					I++;
				} while (I != Limit);
			}
			return Result;
		}

		public Hashtable GetHashedKnownNamespaces() {
			Hashtable Result;  int I, Limit;
			Result = new Hashtable();
			Limit = KnownNamespaces.Count - 1;
			I = 0;
			if (Limit >= I) {
				Limit++;
				do {
					Result.Add(((TKnownNamespace)KnownNamespaces[I]).Name.ToUpper(), KnownNamespaces[I]);
					I++;
				} while (I != Limit);
			}
			return Result;
		}

		/// <summary>
		/// Defaults for a new instance are T for classes and enumerations, R for records and E for
		/// exceptions, with both postfix removals on.
		/// </summary>
		public TOptions() {
			KnownTypes = new ArrayList();
			KnownNamespaces = new ArrayList();
			ClassPrefix = "T";
			RecordPrefix = "R";
			EnumeratedPrefix = "T";
			ExceptionPrefix = "E";
			RemoveExceptionPostfix = true;
			RemoveClassPostfix = true;
			FullOptionsInUnits = false;
		}
	}
}
