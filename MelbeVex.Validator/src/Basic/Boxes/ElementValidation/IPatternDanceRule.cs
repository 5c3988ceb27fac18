using System;
using System.Collections.Generic;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation
{
    /// <summary>
    /// Describes Pattern Dance element validation.
    /// </summary>
    public interface IPatternDanceRule
    {
        /// <summary>
        /// Pattern Dance ID from box database.
        /// </summary>
        int Id { get; }
        /// <summary>
        /// Pattern Dance name.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Optional abbreviations of this element.
        /// </summary>
        IList<string> Abbreviations { get; set; }
        /// <summary>
        /// Pattern Dance type in XML.
        /// </summary>
        string Type { get; set; }
        /// <summary>
        /// If any required key points should be checked (it describes entering edges).
        /// </summary>
        TriState KeyPoints { get; set; }
    }
}
