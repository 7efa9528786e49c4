using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Borland.Delphi.System
{
	/// <summary>
	/// TObject's members for any .NET object, worked out from its metaclass (<see cref="a"/>).
	/// </summary>
	public sealed class TObjectHelper
	{
		internal const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;

		/// <summary>
		/// Tells VCLFreeNotify first, then disposes the object when it is disposable.
		/// </summary>
		public static void Free(object Self)
		{
			if (Self == null)
				return;
			if (Unit.VCLFreeNotify != null)
				Unit.VCLFreeNotify(Self);
			IDisposable disposable = Self as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		[return: TAliasType(typeof(TClass))]
		public static a ClassType(object Self)
		{
			return Unit.GetMetaOfObject(Self);
		}

		public static Type ClassInfo(a Self)
		{
			return Type.GetTypeFromHandle(Self.FInstanceTypeHandle);
		}

		/// <summary>
		/// The short name with TraditionalClassNames set, else the full .NET name; VCLGetClassName
		/// may replace either.
		/// </summary>
		public static string ClassName(a Self)
		{
			Type type = ClassInfo(Self);
			string name = Unit.TraditionalClassNames ? type.Name : type.FullName;
			if (Unit.VCLGetClassName != null)
				name = Unit.VCLGetClassName(type, name);
			return name;
		}

		public static bool ClassNameIs(a Self, string Name)
		{
			return string.Compare(ClassName(Self), Name, true) == 0;
		}

		[return: TAliasType(typeof(TClass))]
		public static a ClassParent(a Self)
		{
			Type parent = ClassInfo(Self).BaseType;
			return parent == null ? null : Unit.GetMetaType(parent.TypeHandle);
		}

		public static bool InheritsFrom(a Self, [TAliasType(typeof(TClass))] a AClass)
		{
			Type type = ClassInfo(Self);
			Type other = ClassInfo(AClass);
			return type == other || type.IsSubclassOf(other);
		}

		/// <summary>
		/// Asks ProxySystemSupport first; else the class's method of that name, or null.
		/// </summary>
		public static MemberInfo MethodAddress(a Self, string AName)
		{
			MemberInfo code;
			if (Unit.ProxySystemSupport != null && Unit.ProxySystemSupport.GetMethodAddress(Self, AName, out code))
				return code;
			MemberInfo[] methods = ClassInfo(Self).GetMember(AName, MemberTypes.Method, AllMembers);
			return methods.Length > 0 ? methods[0] : null;
		}

		public static string MethodName(a Self, MemberInfo ACode)
		{
			if (ACode == null || !ACode.DeclaringType.IsAssignableFrom(ClassInfo(Self)))
				return "";
			return ACode.Name;
		}

		/// <summary>
		/// The field of that name (a FieldInfo), or null.
		/// </summary>
		public static object FieldAddress(object Self, string AName)
		{
			return Self.GetType().GetField(AName, AllMembers);
		}

		/// <summary>
		/// Calls the message method whose [DispId] is the message's ID (its first public field),
		/// or the object's DefaultHandler when it has none. MethodMaps keeps each class's table.
		/// </summary>
		public static void Dispatch(object Self, ref object Message)
		{
			MethodInfo method = MessageMethods(Self.GetType())[Unit.GetMessageID(Message)] as MethodInfo;
			if (method == null)
				method = Self.GetType().GetMethod("DefaultHandler", AllMembers);
			if (method == null)
				return;
			object[] args = new object[] { Message };
			method.Invoke(Self, args);
			Message = args[0];
		}

		private static Hashtable MessageMethods(Type AType)
		{
			lock (typeof(TObjectHelper))
			{
				if (Unit.MethodMaps == null)
					Unit.MethodMaps = new Hashtable();
				Hashtable map = Unit.MethodMaps[AType] as Hashtable;
				if (map == null)
				{
					map = new Hashtable();
					for (Type type = AType; type != null; type = type.BaseType)
						foreach (MethodInfo method in type.GetMethods(AllMembers | BindingFlags.DeclaredOnly))
						{
							DispIdAttribute id = Attribute.GetCustomAttribute(method, typeof(DispIdAttribute)) as DispIdAttribute;
							if (id != null && method.GetParameters().Length == 1 && !map.ContainsKey(id.Value))
								map.Add(id.Value, method);
						}
					Unit.MethodMaps.Add(AType, map);
				}
				return map;
			}
		}
	}
}
