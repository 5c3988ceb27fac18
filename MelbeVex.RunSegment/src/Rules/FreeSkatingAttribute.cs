/*
 * Attribute that tags a class with category types and a level, which are passed to AttributeBase.
 */
using System;

namespace MelbeVex.RunSegment.Rules
{
    /// <summary>
    /// AllowMultiple lets one class carry this attribute more than once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class FreeSkatingAttribute : AttributeBase
    {
        public FreeSkatingAttribute(CategoryType types, CategoryLevel level) : base(types, level)
        {
        }
    }
}
