/*
 * Class-level marker whose category type and level go unchanged to AttributeBase.
 */
using System;

namespace MelbeVex.RunSegment.Rules
{
    /// <summary>
    /// One class may carry this attribute more than once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PatternDanceAttribute : AttributeBase
    {
        public PatternDanceAttribute(CategoryType types, CategoryLevel level) : base(types, level)
        {
        }
    }
}
