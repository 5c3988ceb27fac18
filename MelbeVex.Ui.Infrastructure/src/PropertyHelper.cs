/*
 * Resolves a property path written as dotted names with optional bracketed indexers, such as
 * Club.Members[2].Name, against an object by reflection at run time. GetPropertyValue walks the
 * path and returns the value at its end. GetPropertyInfo walks it the same way and returns the
 * PropertyInfo of the last segment, looked up on the runtime type of the object that owns it. Both
 * peel off one segment, read its value, then call themselves on the rest, and GetPropertyInfo uses
 * GetPropertyValue for dotted heads. A null object at any step ends the walk with null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace MelbeVex.Ui.Infrastructure
{
    public static class PropertyHelper
    {
        /// <summary>
        /// Returns null when the item is null, when the name is empty, or when the path ends in an
        /// indexer, because in that case the walk finishes on an empty remainder.
        /// </summary>
        public static PropertyInfo GetPropertyInfo(object item, string propertyName)
        {
            if (item == null)
            {
                return null;
            }

            // Unlike in GetPropertyValue, an empty name leaves no property to describe, so Rows[2]
            // yields null rather than information about the element.
            if (propertyName == string.Empty)
            {
                return null;
            }

            // Brackets anywhere in the whole path select this branch, even when the first segment
            // has none, as in Club.Members[0].
            if (propertyName.Contains("[") && propertyName.Contains("]"))
            {
                string[] path = propertyName.Split(new[] { '.' });
                var current = path[0];
                if (current.Contains("[") && current.Contains("]"))
                {
                    // For Rows[2][Name] this gives prop Rows and indexers [2][Name], which splits
                    // on ][ into [2 and Name] and is trimmed to 2 and Name.
                    string prop = current.Substring(0, current.IndexOf("[", StringComparison.Ordinal));
                    string indexers = current.Substring(current.IndexOf("[", StringComparison.Ordinal));
                    string[] indexers2 = indexers.Split(new []{ "][" }, StringSplitOptions.None);
                    for (int i = 0; i < indexers2.Length; i++)
                    {
                        indexers2[i] = indexers2[i].Trim('[', ']');
                    }
                    var p1 = item.GetType().GetProperty(prop).GetValue(item, null);

                    if (p1 == null)
                    {
                        return null;
                    }
                    
                    // Applies each indexer to the result of the previous one, so Grid[1][3] reads
                    // element 1, then element 3 of that.
                    for (int j = 0; j < indexers2.Length; j++)
                    {
                        // An array has no indexer property, so its element is read directly.
                        if (p1 is Array array)
                        {
                            try
                            {
                                // The text is parsed as an int index, so [2] reads element 2, and
                                // an index past the end yields null.
                                p1 = array.GetValue(Convert.ToInt32(indexers2[j]));
                            }
                            catch (IndexOutOfRangeException)
                            {
                                return null;
                            }

                            continue;
                        }

                        // Any other indexed object must carry DefaultMemberAttribute, which names
                        // the indexer (usually Item); otherwise [0] throws.
                        var defaultValue =
                            p1.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0];
                        
                        // For List<T> this is Item.
                        string defaultMemberName = ((DefaultMemberAttribute)defaultValue).MemberName;

                        // The index starts as the raw text and is converted once the indexer's
                        // parameter type is known.
                        object index = indexers2[j];

                        PropertyInfo p;

                        // More than one default member means overloaded indexers, for example one
                        // taking int and one taking string.
                        if (p1.GetType().GetDefaultMembers().Length > 1)
                        {
                            List<MethodInfo> methodInfos = new List<MethodInfo>(p1.GetType().GetMethods());
                            // Tries each get_Item getter and keeps the first one whose parameter
                            // type the text converts to. With int and string overloads, 3 becomes
                            // the int 3 if the int getter comes first, while Name fails for int
                            // and stays a string. Which overload wins therefore depends on the
                            // order in which GetMethods returns them.
                            foreach (var methodInfo in methodInfos.Where(m => m.Name.Equals("get_Item")))
                            {
                                
                                try
                                {
                                    var firstOrDefault = methodInfo.GetParameters().FirstOrDefault();
                                    if (firstOrDefault != null)
                                    {
                                        index = Convert.ChangeType(indexers2[j],
                                            firstOrDefault.ParameterType);
                                    }

                                    break;
                                }
                                catch (Exception)
                                {

                                }
                            }

                            // The type of the converted value picks the matching overload.
                            p = p1.GetType().GetProperty(defaultMemberName,
                                       new Type[] { index.GetType() });
                        }
                        else
                        {
                            p = p1.GetType().GetProperty(defaultMemberName);
                        }

                        // The text is converted to the indexer's first parameter type, so 2
                        // becomes an int for a list.
                        if (p.GetIndexParameters().Length > 0)
                        {
                            Type indexType = p.GetIndexParameters()[0].ParameterType;
                            index = Convert.ChangeType(indexers2[j], indexType);
                            try
                            {
                                // If the read throws, the path cannot be resolved and null is
                                // returned.
                                p1 = p.GetValue(p1, new object[] { index });
                            }
                            catch (Exception)
                            {
                                return null;
                            }

                        }
                        else
                        {
                            p1 = p.GetValue(p1, new object[] { index });
                        }

                    }

                    // Rejoins the segments after the first, so Rows[2].Name.Length continues with
                    // Name.Length, and Rows[2] continues with an empty remainder.
                    string itemPath = string.Empty;
                    if (path.Length > 1)
                    {
                        for (int i = 1; i < path.Length; i++)
                        {
                            itemPath += "." + path[i];
                        }
                        itemPath = itemPath.Trim('.');
                    }

                    return GetPropertyInfo(p1, itemPath);
                }

                else
                {
                    // The first segment has no indexer, so its value is read here and the
                    // bracketed part is handled by the recursive call.
                    var currentValue = item.GetType().GetProperty(current).GetValue(item, null);
                    
                    string itemPath = string.Empty;
                    if (path.Length > 1)
                    {
                        for (int i = 1; i < path.Length; i++)
                        {
                            itemPath += "." + path[i];
                        }
                        itemPath = itemPath.Trim('.');
                    }

                    return GetPropertyInfo(currentValue, itemPath);
                }
            }
            else
            {
                if (!propertyName.Contains("."))
                {
                    try
                    {
                        // GetProperty returns null for an unknown name; the catch also turns the
                        // AmbiguousMatchException it throws, when the type has several properties
                        // of that name, into null.
                        return item.GetType().GetProperty(propertyName);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                    
                }
                else
                {
                    // For A.B.C the head A is read with GetPropertyValue and the call repeats with
                    // B.C on its value, so only the last segment is looked up as a PropertyInfo.
                    return GetPropertyInfo(GetPropertyValue(item, propertyName.Substring(0, propertyName.IndexOf(".", StringComparison.Ordinal))), propertyName.Substring(propertyName.IndexOf(".", StringComparison.Ordinal) + 1));
                }
            }

        }

        /// <summary>
        /// Returns the value at the end of the path, or null when the item is null, a plain
        /// property is missing or throws on read, an array index is out of range, or an indexer
        /// read fails.
        /// </summary>
        public static object GetPropertyValue(object item, string propertyName)
        {
            if (item == null)
            {
                return null;
            }

            if (propertyName == string.Empty)
            {
                // An empty remainder is where the recursion stops, so a path ending in an indexer,
                // such as Rows[2], returns the element itself.
                return item;
            }
            if (propertyName.Contains("[") && propertyName.Contains("]"))
            {
                string[] path = propertyName.Split(new []{ '.' });
                var current = path[0];
                if (current.Contains("[") && current.Contains("]"))
                {
                    string prop = current.Substring(0, current.IndexOf("[", StringComparison.Ordinal));
                    string indexers = current.Substring(current.IndexOf("[", StringComparison.Ordinal));
                    string[] indexers2 = indexers.Split(new []{ "][" }, StringSplitOptions.None);
                    for (int i = 0; i < indexers2.Length; i++)
                    {
                        indexers2[i] = indexers2[i].Trim('[', ']');
                    }
                    var p1 = item.GetType().GetProperty(prop).GetValue(item, null);

                    if (p1 == null)
                    {
                        return null;
                    }

                    // p steps through the indexers exactly as p1 does in GetPropertyInfo.
                    var p = p1;
                    for (int j = 0; j < indexers2.Length; j++)
                    {
                        // An array has no indexer property, so its element is read directly.
                        if (p is Array array)
                        {
                            try
                            {
                                p = array.GetValue(Convert.ToInt32(indexers2[j]));
                            }
                            catch (IndexOutOfRangeException)
                            {
                                return null;
                            }

                            continue;
                        }

                        // As in GetPropertyInfo, a value that is not an array needs
                        // DefaultMemberAttribute to name its indexer.
                        var defaultValue =
                           p.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0];

                        string defaultMemberName = ((DefaultMemberAttribute)defaultValue).MemberName;

                        object index = indexers2[j];

                        PropertyInfo property;

                        // For overloaded indexers, the first get_Item whose parameter type accepts
                        // the text decides the index type, and then the overload with that
                        // parameter type is taken.
                        if (p.GetType().GetDefaultMembers().Length > 1)
                        {
                            List<MethodInfo> methodInfos = new List<MethodInfo>(p.GetType().GetMethods());
                            foreach (var methodInfo in methodInfos.Where(m => m.Name.Equals("get_Item")))
                            {
                               
                                try
                                {
                                    var firstOrDefault = methodInfo.GetParameters().FirstOrDefault();
                                    if (firstOrDefault != null)
                                    {
                                        index = Convert.ChangeType(indexers2[j],
                                            firstOrDefault.ParameterType);
                                    }

                                    break;
                                }
                                catch (Exception)
                                {
                                    
                                }
                            }

                            property = p.GetType().GetProperty(defaultMemberName,
                                       new[] { index.GetType() });
                        }
                        else
                        {
                            property = p.GetType().GetProperty(defaultMemberName);
                        }

                        if (property.GetIndexParameters().Length > 0)
                        {
                            Type indexType = property.GetIndexParameters()[0].ParameterType;
                            // Converts the index text to the indexer's parameter type, so 3
                            // reaches a List<T> as the int 3.
                            index = Convert.ChangeType(indexers2[j], indexType);
                            try
                            {
                                // If the read throws, the path cannot be resolved and null is
                                // returned.
                                p = property.GetValue(p, new[] { index });
                            }
                            catch (Exception)
                            {
                                return null;
                            }

                        }
                        else
                        {
                            p = property.GetValue(p, new[] { index });
                        }

                    }


                    string itemPath = string.Empty;
                    if (path.Length > 1)
                    {
                        for (int i = 1; i < path.Length; i++)
                        {
                            itemPath += "." + path[i];
                        }
                        itemPath = itemPath.Trim('.');
                    }

                    return GetPropertyValue(p, itemPath);

                }
                else
                {
                    // The first segment has no indexer: it is read here and the remaining,
                    // bracketed segments are resolved on its value.
                    var currentValue = item.GetType().GetProperty(current).GetValue(item, null);

                    string itemPath = string.Empty;
                    if (path.Length > 1)
                    {
                        for (int i = 1; i < path.Length; i++)
                        {
                            itemPath += "." + path[i];
                        }
                        itemPath = itemPath.Trim('.');
                    }

                    return GetPropertyValue(currentValue, itemPath);
                }
            }

            else
            {
                object obj;
                if (!propertyName.Contains("."))
                {
                    try
                    {
                        // GetProperty returns null for an unknown name, which gives a null value;
                        // the bare catch also maps an ambiguous name or a getter that throws to
                        // null.
                        var pinfo = item.GetType().GetProperty(propertyName);
                        obj = pinfo != null ? pinfo.GetValue(item, null) : null;
                    }
                    catch
                    {
                        obj = null;
                    }

                    return obj;
                }

                // For a dotted path without indexers the head's value is resolved first and then
                // the rest on it, so Club.Nation.Name reads Club, then Nation, then Name.
                return GetPropertyValue(GetPropertyValue(item, propertyName.Substring(0, propertyName.IndexOf(".", StringComparison.Ordinal))), propertyName.Substring(propertyName.IndexOf(".", StringComparison.Ordinal) + 1));
            }



        }

    }
}
