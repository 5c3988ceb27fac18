/*
 * Class-level marker that passes its category type and level straight to AttributeBase and adds
 * nothing.
 */
using System;

namespace MelbeVex.RunSegment.Rules
{
    /// <summary>
    /// It can be repeated, so one class can list several type and level pairs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ShortProgramAttribute : AttributeBase
    {
        public ShortProgramAttribute(CategoryType types, CategoryLevel level) : base(types, level)
        {
        }
    }
}
