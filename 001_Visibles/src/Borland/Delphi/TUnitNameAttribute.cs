using System;

namespace Borland.Delphi
{
	/// <summary>
	/// Names the Delphi unit a class belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public sealed class TUnitNameAttribute : Attribute
	{
		public readonly string UnitName;

		public TUnitNameAttribute(string AUnitName)
		{
			UnitName = AUnitName;
		}
	}
}
