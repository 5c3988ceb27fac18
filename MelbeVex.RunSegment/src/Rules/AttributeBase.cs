using System;

namespace MelbeVex.RunSegment.Rules
{
    /// <summary>
    /// Marks a type with the category types and level it applies to.
    /// </summary>
    public class AttributeBase : Attribute
    {
        public CategoryLevel Levels { get; }
        public CategoryType Types { get; }

        /// <summary>
        /// Attribute for an actionable type
        /// </summary>
        /// <param name="types">CategoryType</param>
        /// <param name="level">CategoryLevel</param>
        public AttributeBase(CategoryType types, CategoryLevel level)
        {
            Types = types;
            Levels = level;
        }
    }
}
