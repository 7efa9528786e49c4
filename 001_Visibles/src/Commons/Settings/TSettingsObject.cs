/*
 * Base class for settings objects that are saved and loaded as XML through XmlSerializer, using
 * the Type that ClassInfo gives for the meta class. Each LoadFrom builds a serializer and keeps it
 * on the result, and StoreTo creates one on its first call, so an object reuses its serializer for
 * later stores and for Clone. Clone copies the object by writing it to an in-memory XML stream and
 * reading it back. The remaining members pass straight to TObjectHelper, with the meta class as
 * Self for the static ones.
 */
namespace Commons.Settings
{
    using Borland.Delphi.System;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public abstract class TSettingsObject : ICloneable
    {
        /// <summary>
        /// Null until the first StoreTo, or set by LoadFrom.
        /// </summary>
        internal XmlSerializer Serializer;

        public void StoreTo(System.IO.Stream Stream)
        {
            if (this.Serializer == null)
            {
                this.Serializer = new XmlSerializer(ClassInfo(Borland.Delphi.System.Unit.GetMetaOfObject(this) as MetaTSettingsObject));
            }
            this.Serializer.Serialize(Stream, this);
        }

        public void StoreTo([In] string FileName)
        {
            // FileMode.Create replaces any existing file with the same name.
            System.IO.Stream stream = new System.IO.FileStream(FileName, System.IO.FileMode.Create);
            try
            {
                this.StoreTo(stream);
            }
            finally
            {
                // Runs even if serialization throws, so the file handle is released.
                stream.Close();
                TObjectHelper.Free(stream);
            }
        }

        public static object LoadFrom(MetaTSettingsObject Self, System.IO.Stream Stream)
        {
            XmlSerializer serializer = new XmlSerializer(ClassInfo(Self));
            object Result = serializer.Deserialize(Stream);
            ((TSettingsObject) Result).Serializer = serializer;
            return Result;
        }

        public static object LoadFrom(MetaTSettingsObject Self, [In] string FileName)
        {
            // FileMode.Open throws if the file does not exist.
            System.IO.Stream stream = new System.IO.FileStream(FileName, System.IO.FileMode.Open);
            try
            {
                return LoadFrom(Self, stream);
            }
            finally
            {
                stream.Close();
                TObjectHelper.Free(stream);
            }
        }

        public static object LoadFrom(MetaTSettingsObject Self, System.Xml.XmlNode Node)
        {
            XmlSerializer serializer = new XmlSerializer(ClassInfo(Self));
            // XmlNodeReader lets a subtree of an existing XML document be deserialized without
            // writing it out first.
            object Result = serializer.Deserialize(new System.Xml.XmlNodeReader(Node));
            ((TSettingsObject) Result).Serializer = serializer;
            return Result;
        }

        public object Clone()
        {
            System.IO.MemoryStream Stream = new System.IO.MemoryStream();
            this.StoreTo(Stream);
            // Rewind after writing, otherwise Deserialize would start reading at the end of the
            // stream.
            Stream.Position = 0L;
            // StoreTo above ensures Serializer is set. The copy is a new object, and its internal
            // Serializer field is not part of the XML, so it stays null until the copy stores
            // itself.
            object Result = this.Serializer.Deserialize(Stream);
            TObjectHelper.Free(Stream);
            return Result;
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public a ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(MetaTSettingsObject Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(MetaTSettingsObject Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static a ClassParent(MetaTSettingsObject Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaTSettingsObject Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(MetaTSettingsObject Self, a AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static MemberInfo MethodAddress(MetaTSettingsObject Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(MetaTSettingsObject Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        static TSettingsObject()
        {
            // Unit here is this namespace's settings unit, whose static constructor in turn runs
            // the system unit's.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TSettingsObject()
        {
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTSettingsObject : a
        {
            public static TSettingsObject.MetaTSettingsObject Instance;

            public MetaTSettingsObject()
            {
                base.FInstanceTypeHandle = typeof(TSettingsObject).TypeHandle;
            }
            static MetaTSettingsObject()
            {
                // Instance is set before TSettingsObject's static constructor is forced;
                // GetMetaType reads this field.
                TSettingsObject.MetaTSettingsObject.Instance = new TSettingsObject.MetaTSettingsObject();
                RuntimeHelpers.RunClassConstructor(typeof(TSettingsObject).TypeHandle);
            }
            public virtual object CreateInstance()
            {
                return Activator.CreateInstance(typeof(TSettingsObject));
            }
        }

    }
}
