/*
 * Serializable class holding two public string fields, NETName and DelphiName, with no behavior.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Borland.Delphi;

namespace Option {
	[System.Serializable()] 
	  public class KnownType {
		public System.String NETName;
		public System.String DelphiName;
	}
} // end namespace Option
