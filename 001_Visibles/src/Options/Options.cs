using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Windows.Forms;
using Commons.Settings;

namespace Options
{
	/// <summary>
	/// One per-user rule for a single type name: a replacement name, or exclusion.
	/// </summary>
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
			TOptions _Load;
// The settings file is the executable path with its extension replaced by .xml.
_Load = (TOptions)(LoadFrom((MetaTSettingsObject)Borland.Delphi.System.Unit.GetMetaType(typeof(TOptions).TypeHandle), Path.ChangeExtension(Application.ExecutablePath, ".xml")));
			return _Load;
		}
		
		internal void Store() {
			StoreTo(Path.ChangeExtension(Application.ExecutablePath, ".xml"));
		}
		public void SetKnownType(string NETName, string DelphiName, bool Exclude) {
			int I, J;
			bool Found;
			TKnownType KnownType1;
			TKnownType O1;

			Found = false;
			I = 0;
			J = -1;
			while (!Found && I < KnownTypes.Count) {
				// The match ignores case, in line with the upper-cased keys in
				// GetHashedKnownTypes.
				if (string.Compare(((TKnownType)KnownTypes[I]).NETName, ((string)(NETName)), true)==0){
					{ J = I; I = KnownTypes.Count; Found = true;}
				}
				else {
					I++;
				}
			}
			KnownType1 = default(TKnownType);
			// An entry is kept only if it carries a name or an exclusion; an empty name with
			// Exclude false deletes any existing entry.
			if (!string.IsNullOrEmpty(DelphiName) || Exclude) {
				KnownType1 = new TKnownType();
				KnownType1.NETName = NETName;
				KnownType1.DelphiName = DelphiName;
				KnownType1.Exclude = Exclude;
			}
			if (Found) {
				if (!string.IsNullOrEmpty(DelphiName) || Exclude) {
					O1 = KnownType1;
					if (O1 == null) {KnownTypes[J] = null;} else {KnownTypes[J] = O1;}
				}
				else KnownTypes.RemoveAt(J);
			}
			else if (!string.IsNullOrEmpty(DelphiName) || Exclude) {
				KnownTypes.Add(KnownType1);
			}
		}
		public void SetKnownNamespace(string Name, string Prefix, bool Exclude) {
			int I, J;
			bool Found;
			TKnownNamespace KnownNamespace1;
			TKnownNamespace O2;

			Found = false;
			I = 0;
			J = -1;
			while (!Found && I < KnownNamespaces.Count) {
				// The lookup ignores case, matching the upper-cased keys in
				// GetHashedKnownNamespaces.
				if (string.Compare(((TKnownNamespace)KnownNamespaces[I]).Name, ((string)(Name)), true)==0){
					{ J = I; I = KnownNamespaces.Count; Found = true;}
				}
				else {
					I++;
				}
			}
			KnownNamespace1 = default(TKnownNamespace);
			if (!string.IsNullOrEmpty(Prefix) || Exclude) {
				KnownNamespace1 = new TKnownNamespace();
				KnownNamespace1.Name = Name;
				KnownNamespace1.Prefix = Prefix;
				KnownNamespace1.Exclude = Exclude;
			}
			if (Found) {
				if (!string.IsNullOrEmpty(Prefix) || Exclude) {
					O2 = KnownNamespace1;
					if (O2 == null) {KnownNamespaces[J] = null;} else {KnownNamespaces[J] = O2;}
				}
				else KnownNamespaces.RemoveAt(J);
			}
			else if (!string.IsNullOrEmpty(Prefix) || Exclude) {
				KnownNamespaces.Add(KnownNamespace1);
			}
		}
		public Hashtable GetHashedKnownTypes() {
			Hashtable _GetHashedKnownTypes;  int I, Limit9;
			_GetHashedKnownTypes = new Hashtable();
			Limit9 = KnownTypes.Count - 1;
			I = 0;
			if (Limit9 >= I) {
				Limit9++;
				do {
					// A null NETName throws here, and so do two names that differ only in case,
					// since Add rejects duplicate keys.
					_GetHashedKnownTypes.Add(((TKnownType)KnownTypes[I]).NETName.ToUpper(), KnownTypes[I]);
					I++;
				} while (I != Limit9);
			}
			return _GetHashedKnownTypes;
		}

		public Hashtable GetHashedKnownNamespaces() {
			Hashtable _GetHashedKnownNamespaces;  int I, Limit10;
			_GetHashedKnownNamespaces = new Hashtable();
			Limit10 = KnownNamespaces.Count - 1;
			I = 0;
			if (Limit10 >= I) {
				Limit10++;
				do {
					// Keys are upper-cased names, so callers must upper-case before looking up; a
					// null Name throws.
					_GetHashedKnownNamespaces.Add(((TKnownNamespace)KnownNamespaces[I]).Name.ToUpper(), KnownNamespaces[I]);
					I++;
				} while (I != Limit10);
			}
			return _GetHashedKnownNamespaces;
		}

		public TOptions() {
			KnownTypes = new ArrayList();
			KnownNamespaces = new ArrayList();
			// These defaults apply when no settings file is loaded; classes and enumerations share
			// the T prefix.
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
