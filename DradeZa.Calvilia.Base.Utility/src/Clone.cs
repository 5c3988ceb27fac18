using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility
{
    [GeneratedCode("Utility", "1.0")]
    [ExcludeFromCodeCoverage]
    internal static class Clone
    {
        public static T DeepCopy<T>(T source)
        {
            // Checking in runtime if the obejct that is cloned 
            // is serializable, Clone as appropriate.
            return !typeof(T).IsSerializable
                       ? DeepCopyByReflection(source)
                       : DeepCopyBySerialization(source);
        }

        public static T DeepCopyBySerialization<T>(T obj)
        {
            if (!typeof (T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "obj");
            }

            // Null Reference if the obj is null.
            if (ReferenceEquals(obj, null))
            {
                return default(T);
            }

            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof (T));

                serializer.Serialize(stream, obj);
                stream.Position = 0;

                using (var reader = XmlReader.Create(stream))
                {
                    return (T) serializer.Deserialize(reader);
                }
             }
        }

        public static T DeepCopyByReflection<T>(T source)
        {
            var clone = Activator.CreateInstance(source.GetType());
            var cloneFields = clone.GetType().GetFields();
            FieldInfo[] originalFields = source.GetType().GetFields();
            int i = 0;

            foreach (FieldInfo fieldInfo in originalFields)
            {
                if (fieldInfo.FieldType.GetInterface(typeof(ICloneable).Name, true) != null)
                {
                    var cloneable = (ICloneable)fieldInfo.GetValue(source);
                    cloneFields[i].SetValue(clone, cloneable != null ? cloneable.Clone() : null);
                }
                else
                {
                    cloneFields[i].SetValue(clone, fieldInfo.GetValue(source));
                }
                if (fieldInfo.FieldType.GetInterface(typeof(System.Collections.IEnumerable).Name, true) != null)
                {
                    var enumerable = (System.Collections.IEnumerable)fieldInfo.GetValue(source);
                    var isList = cloneFields[i].FieldType.GetInterface(typeof(System.Collections.IList).Name, true);
                    var isDictionary = cloneFields[i].FieldType.GetInterface(typeof(System.Collections.IDictionary).Name, true);
                    int subIndex = 0;

                    if (isList != null && enumerable != null)
                    {
                        var cloneList = (System.Collections.IList)cloneFields[i].GetValue(clone);
                        if (ReferenceEquals(cloneList, enumerable))
                        {
                            cloneList = (System.Collections.IList)Activator.CreateInstance(enumerable.GetType());
                            foreach (var entry in enumerable)
                            {
                                cloneList.Add(entry);
                            }
                            cloneFields[i].SetValue(clone, cloneList);
                        }

                        foreach (var item in enumerable)
                        {
                            if (item != null && item.GetType().GetInterface(typeof(ICloneable).Name, true) != null)
                            {
                                var cloneable = (ICloneable)item;
                                cloneList[subIndex] = cloneable.Clone();
                            }
                            subIndex++;
                        }
                    }
                    else if (isDictionary != null && enumerable != null)
                    {
                        var cloneDictionary = (System.Collections.IDictionary)cloneFields[i].GetValue(clone);
                        if (ReferenceEquals(cloneDictionary, enumerable))
                        {
                            cloneDictionary = (System.Collections.IDictionary)Activator.CreateInstance(enumerable.GetType());
                            foreach (System.Collections.DictionaryEntry entry in (System.Collections.IDictionary)enumerable)
                            {
                                cloneDictionary.Add(entry.Key, entry.Value);
                            }
                            cloneFields[i].SetValue(clone, cloneDictionary);
                        }
                        subIndex = 0;

                        foreach (System.Collections.DictionaryEntry item in enumerable)
                        {
                            if (item.Value != null && item.Value.GetType().GetInterface(typeof(ICloneable).Name, true) != null)
                            {
                                var cloneable = (ICloneable)item.Value;
                                cloneDictionary[item.Key] = cloneable.Clone();
                            }
                            subIndex++;
                        }
                    }
                }

                i++;
            }

            return (T)clone;
        }
    }
}
