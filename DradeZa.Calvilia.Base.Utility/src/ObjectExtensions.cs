using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility
{
    /// <summary>
    /// Object Extensions
    /// </summary>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    static class ObjectExtensions
    {
        /// <summary>
        /// Deep Copy of an object
        /// </summary>
        /// <remarks>
        /// Just any class or structure must be fulfil the serialization condition
        /// (e.g. have an empty constructor).
        /// </remarks>
        /// <typeparam name="T">The type of the return value of the method that this delegate encapsulates.</typeparam>
        /// <param name="obj">object to copy</param>
        /// <returns></returns>
        public static T DeepCopy<T>(this T obj)
        {
            return Clone.DeepCopy<T>(obj);
        }


        public static string PrettyPrint(this object obj, Type objType = null)
        {
            if (objType == null) objType = obj.GetType();
            // value types are printed directly
            if (objType.IsValueType)
                return obj.ToString();
            // arrays are printed element by element
            else if (objType.IsArray)
            {
                var result = new System.Text.StringBuilder();
                var n = 0;
                foreach (var element in (System.Array)obj)
                    result.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, "[{0}]: {1}{2}", n++, element != null ? element.PrettyPrint() : "null", Environment.NewLine);
                return result.ToString();
            }
            else
                return PrettyPrintClass(obj, objType);
        }

        private static string PrettyPrintClass(this object obj, Type objType)
        {
            Guard.ArgumentNotNull(objType, "objType");

            var flags = System.Reflection.BindingFlags.FlattenHierarchy |  //get members via inherited types without redefining theirs
                        System.Reflection.BindingFlags.Instance |  //only instances
                        System.Reflection.BindingFlags.Public;  //only public members
            var properties = objType.GetProperties(flags);

            var result = new System.Text.StringBuilder();
            var className = objType.Name;
            result.AppendLine(className);
            foreach (var p in properties)
            {
                if (p.GetIndexParameters().Length > 0) continue;
                var v = p.GetValue(obj, null);
                result.AppendFormat(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}{2}", p.Name, v != null ? v : "null", Environment.NewLine);
            }
            return result.ToString();
        }
    }

}
