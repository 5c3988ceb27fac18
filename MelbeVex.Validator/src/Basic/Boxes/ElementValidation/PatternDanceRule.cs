/*
 * Holds one pattern dance definition: id, name, type, accepted abbreviations, and whether key
 * points are needed. The abbreviation list is copied on construction.
 */
using System;
using System.Collections.Generic;
using ServiceContracts.Settings;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation;

public class PatternDanceRule : Identifier, IPatternDanceRule
{
    public IList<string> Abbreviations { get; set; }
    public TriState KeyPoints { get; set; }
    public string Name { get; set; }
    public string Type { get; set; }

    public PatternDanceRule(
        int id,
        string name,
        string type,
        IEnumerable<string> abbreviations,
        TriState keyPoints = TriState.Optional)
    {
        Id = id;
        Name = name;

        KeyPoints = keyPoints;
        Abbreviations = new List<string>(abbreviations);
        Type = type;
    }

    /// <summary>
    /// Exposes the Id inherited from Identifier through the interface.
    /// </summary>
    int IPatternDanceRule.Id => Id;
}
