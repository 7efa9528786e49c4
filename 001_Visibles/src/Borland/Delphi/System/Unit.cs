/*
 * Holds process-wide runtime state and helpers: month lengths, seed fields, the main thread, the
 * default encoding and a synchronized cache from type handles to meta objects. GetMetaType fills
 * that cache on demand. It prefers the static Instance of a nested class named Meta plus the type
 * name, and otherwise derives a meta from the base type's meta. The static constructor sets
 * defaults and then calls Initialize, so these fields are set before any other member is reached.
 */
using System;
using System.Resources;
using System.Windows;
using System.Text;
using System.IO.Compression;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;
using System.Runtime.Versioning;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace Borland.Delphi.System
{
	public class Unit
	{
		public static Encoding AnsiEncoding;
		public static readonly ushort[][] MonthDays;
		public static int RandSeed;
		public static object FinalObject;
		[ThreadStatic]
		public static object ThreadObject;
		public static TVCLFreeNotify VCLFreeNotify;
		public static TVCLGetClassName VCLGetClassName;
		public static bool TraditionalClassNames;
		public static IProxySystemSupport ProxySystemSupport;
		internal static Thread LMainThread;
		internal static int LastRandSeed;
		internal static Hashtable MetaTypeMap;
		internal static Hashtable MethodMaps;
		internal static _FinalizeHandler OnProcessExit;

		static Unit()
		{
			// Row 0 is for common years and row 1 for leap years; only February differs, 28
			// against 29.
			MonthDays = new ushort[][]
			{
				new ushort[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 },
				new ushort[] { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 }
			};
			RandSeed = 0;
			TraditionalClassNames = false;
			ProxySystemSupport = null;
			LastRandSeed = -1;
			Initialize();
		}

		internal static void InitMetaTypeMap()
		{
			if (MetaTypeMap == null)
			{
				MetaTypeMap = Hashtable.Synchronized(new Hashtable());
			}
		}

		public static a GetMetaType(RuntimeTypeHandle ATypeHandle)
		{
			InitMetaTypeMap();
			a meta = MetaTypeMap[ATypeHandle] as a;
			if (meta == null)
			{
				Type instanceType = Type.GetTypeFromHandle(ATypeHandle);
				Type metaType = instanceType;
				if (!metaType.IsSubclassOf(typeof(a)))
				{
					// For a type that is not a subclass of a, look for a nested type named Meta
					// plus its own name, public or not; for TSettingsObject this finds
					// MetaTSettingsObject.
					metaType = metaType.GetNestedType("Meta" + metaType.Name, BindingFlags.Public | BindingFlags.NonPublic);
				}
				if (metaType != null)
				{
					meta = metaType.GetField("Instance").GetValue(null) as a;
				}
				else
				{
					// No nested meta class: the recursion resolves the base type's meta first,
					// then a new object of that meta's class is made and set to this type handle.
					metaType = instanceType.BaseType;
					if (metaType != null)
					{
						a parentMeta = GetMetaType(metaType.TypeHandle);
						metaType = parentMeta.GetType();
						if (metaType.IsSubclassOf(typeof(a)))
						{
							ConstructorInfo constructor = metaType.GetConstructor(Type.EmptyTypes);
							if (constructor != null)
							{
								meta = constructor.Invoke(null) as a;
								meta.SetInstanceType(ATypeHandle);
							}
						}
					}
					if (meta == null)
					{
						// Used when there is no base type or the parent meta class has no
						// parameterless constructor.
						meta = new a(ATypeHandle);
					}
				}
				MetaTypeMap[ATypeHandle] = meta;
			}
			return meta;
		}

		public static a GetMetaOfObject(object Obj)
		{
			if (Obj == null)
			{
				return null;
			}
			if (Obj is a)
			{
				return Obj as a;
			}
			return GetMetaType(Type.GetTypeHandle(Obj));
		}

		internal static int GetMessageID(object Obj)
		{
			// Takes the first public field that GetFields returns for the object's runtime type
			// and unboxes it as an int.
			FieldInfo field = Obj.GetType().GetFields()[0];
			return (int) field.GetValue(Obj);
		}

		public static int StringLength([In] string Dest)
		{
			int length = 0;
			if (Dest != null)
			{
				length = Dest.Length;
			}
			return length;
		}

		public static int CompareStrings([In] string L, [In] string R)
		{
			int leftLength = StringLength(L);
			int rightLength = StringLength(R);
			// Compares by char code, counting from index 1; for "ab" against "abc" both chars
			// match, index reaches 3, and 3 <= 3 on the right gives -1.
			int index = 1;
			while (index <= leftLength && index <= rightLength)
			{
				char left = L[index - 1];
				char right = R[index - 1];
				if (left != right)
				{
					return left < right ? -1 : 1;
				}
				index++;
			}
			// With a shared prefix the longer string is greater, and null counts as empty, so null
			// against "" gives 0.
			if (index <= leftLength)
			{
				return 1;
			}
			if (index <= rightLength)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// The command line's parameter at Index; 0 is the running program's path, and an index
		/// past the last gives "".
		/// </summary>
		public static string ParamStr(int Index)
		{
			string[] args = Environment.GetCommandLineArgs();
			if (Index == 0)
				return Assembly.GetEntryAssembly() != null ? Assembly.GetEntryAssembly().Location : args[0];
			return Index > 0 && Index < args.Length ? args[Index] : "";
		}

		public static string CharToString(char Val)
		{
			return new string(Val, 1);
		}

		public static void Initialize()
		{
			// The static constructor calls this, so the thread that first touches this class
			// becomes LMainThread.
			FinalObject = new TFinalObject();
			AnsiEncoding = Encoding.Default;
			LMainThread = Thread.CurrentThread;
		}
	}

	public interface IProxySystemSupport
	{
		bool GetMethodAddress([TAliasType(typeof(TClass))] a AClass, [In] string AName, out MemberInfo ACode);
	}

	public delegate void TVCLFreeNotify(Object AInstance);
	public delegate string TVCLGetClassName(Type AType, string ASuggestedName);

	public delegate void _FinalizeHandler();
}
