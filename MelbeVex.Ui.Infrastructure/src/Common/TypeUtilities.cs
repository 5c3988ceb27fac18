/*
 * Reflection helpers that find the most derived class shared by a set of objects and build a
 * generic List of that class holding those objects in source order.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace MelbeVex.Ui.Infrastructure.Common
{
    public class TypeUtilities
    {
        public static IEnumerable CreateDynamicallyTypedList(IEnumerable source)
        {
            // Reuses the array when the source already is an object array, so it is not enumerated
            // a second time.
            var typedSource = source as object[] ?? source.Cast<object>().ToArray();

            var commonBaseClass = GetCommonBaseClass(typedSource);
            var listType = typeof(System.Collections.Generic.List<>).MakeGenericType(commonBaseClass);
            var add = listType.GetMethod("Add");
            var list = listType.GetConstructor(Type.EmptyTypes)?.Invoke(null);
            foreach (var o in typedSource)
            {
                add.Invoke(list, new[] { o });
            }

            return (IEnumerable)list;
        }

        public static Type GetCommonBaseClass(IEnumerable e)
        {
            return GetCommonBaseClass(e.Cast<object>().Select(o => o.GetType()).ToArray());
        }

        /// <summary>
        /// Starts from the first type. For each further type, it takes that type when it is a base
        /// of the current result, or else climbs the current result's BaseType chain until it
        /// covers it; e.g. Button, CheckBox, TextBox gives ButtonBase, then Control. Only classes
        /// are considered, never interfaces.
        /// </summary>
        public static Type GetCommonBaseClass(Type[] types)
        {
            // An empty input yields object.
            if (types.Length == 0)
            {
                return typeof(object);
            }

            var ret = types[0];
            for (var i = 1; i < types.Length; ++i)
            {
                if (types[i].IsAssignableFrom(ret))
                {
                    ret = types[i];
                }
                else
                {
                    while (ret != null && !ret.IsAssignableFrom(types[i]))
                    {
                        ret = ret.BaseType;
                    }
                }
            }

            return ret;
        }
    }
}
