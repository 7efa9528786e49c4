using System;
using System.Runtime.InteropServices;

namespace Borland.Delphi.System
{
	/// <summary>
	/// The metaclass: one instance stands for one class (Delphi's class reference, TClass), and
	/// FInstanceTypeHandle names the class it stands for.
	/// </summary>
	[CLSCompliant(false), ComVisible(false)]
	public class a
	{
		protected internal RuntimeTypeHandle FInstanceTypeHandle;

		public a()
		{
		}

		public a(RuntimeTypeHandle ATypeHandle)
		{
			FInstanceTypeHandle = ATypeHandle;
		}

		/// <summary>
		/// Lets a metaclass inherited from a base class stand for a derived class.
		/// </summary>
		public void SetInstanceType(RuntimeTypeHandle ATypeHandle)
		{
			FInstanceTypeHandle = ATypeHandle;
		}
	}

	/// <summary>
	/// The Delphi name of the class-reference type that <see cref="a"/> stands for.
	/// </summary>
	public abstract class TClass : a
	{
	}

	/// <summary>
	/// Marks a parameter or return value with the Delphi type it stands for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class TAliasTypeAttribute : Attribute
	{
		public readonly Type AliasType;

		public TAliasTypeAttribute(Type AAliasType)
		{
			AliasType = AAliasType;
		}
	}

	/// <summary>
	/// Base of the Delphi class factories: FInstanceTypeHandle names the class a factory creates.
	/// </summary>
	[CLSCompliant(false), ComVisible(false)]
	public class __DelphiFactoryType : a
	{
		public static __DelphiFactoryType __instance;
	}

	/// <summary>
	/// Created by Unit.Initialize: runs Unit.OnProcessExit when the process ends.
	/// </summary>
	public sealed class TFinalObject
	{
		public TFinalObject()
		{
			AppDomain.CurrentDomain.ProcessExit += new EventHandler(ProcessExit);
		}

		private void ProcessExit(object Sender, EventArgs e)
		{
			if (Unit.OnProcessExit != null)
				Unit.OnProcessExit();
		}
	}
}
