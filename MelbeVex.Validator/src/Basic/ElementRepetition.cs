/*
 * Records the elements already performed in a program and answers repetition questions about a new
 * element. Add either creates an ElementCount entry or counts up an existing one. The query
 * methods then compare the new name with the stored keys in one of three ways: exactly, by
 * revolution from the type finder, or by name with revolution and level removed. Queries only see
 * elements added before them, so earlier elements must be added before later ones are checked.
 */
namespace MelbeVex.Validator.Basic;

using System.Collections.Generic;
using Infrastructure.Common;

public class ElementRepetition : IElementRepetition
{
    /// <summary>
    /// Keyed by the name after RemoveErrorMarks, so marked and unmarked spellings of one element
    /// share an entry.
    /// </summary>
    private readonly Dictionary<string, ElementCount> _alreadyPerformedJumps;
    private readonly INameFinder _nameFinder;
    private readonly ITypeFinder _typeFinder;

    public ElementRepetition(INameFinder nameFinder, ITypeFinder typeFinder)
    {
        _nameFinder = nameFinder;
        _typeFinder = typeFinder;
        _alreadyPerformedJumps = [];
    }

    public void Add(string elementName, ElementIn elementIn)
    {
        SaveElementsAsAlreadyPerformed(elementName, elementIn);
    }

    public int GetGroup(string elementName)
    {
        return _typeFinder.GetRevolution(elementName);
    }

    public int GetGroupCount(string elementName, ElementIn elementIn)
    {
        var checkedElement = GetCheckName(elementName);
        var revolution = _typeFinder.GetRevolution(checkedElement);
        // Starts at 1 to count the element being checked; e.g. two earlier solo entries with the
        // same revolution give 3 for a Solo query.
        var count = 1;

        foreach (var (name, element) in _alreadyPerformedJumps)
            if (_typeFinder.GetRevolution(name) == revolution)
                count += element.GetCount(elementIn);
        return count;
    }

    public bool IsDifferentNature(string elementName, ElementIn elementIn = ElementIn.Solo | ElementIn.Combo)
    {
        var checkedElement = GetCheckName(elementName);
        var name = _nameFinder.GetNameWithoutRevolution(checkedElement);
        var nameWithoutLevel = _nameFinder.GetNameWithoutLevel(name);

        foreach (var (key, value) in _alreadyPerformedJumps)
        {
            var performed = _nameFinder.GetNameWithoutRevolution(key);
            // True when every flag recorded for the stored element is also in elementIn; with the
            // default Solo|Combo, any name match means the element is not of a different nature.
            if (_nameFinder.GetNameWithoutLevel(performed).Equals(nameWithoutLevel)
                && elementIn.HasFlag(value.JumpedIn))
                return false;
        }

        return true;
    }

    public bool IsRepetition(string elementName)
    {
        var checkedElement = GetCheckName(elementName);
        return _alreadyPerformedJumps.ContainsKey(checkedElement);
    }

    public bool IsRepetition(string elementName, ElementIn elementIn)
    {
        var checkedElement = GetCheckName(elementName);

        foreach (var (key, value) in _alreadyPerformedJumps)
            if (value.JumpedIn.HasFlag(elementIn)
                && key.Equals(checkedElement))
                return true;

        return false;
    }

    public bool IsRepetitionInCombination(string elementName)
    {
        var checkedElement = GetCheckName(elementName);

        if (_alreadyPerformedJumps.TryGetValue(checkedElement, out var result) == false)
            return false;

        // True only once the element has been used in combinations at least three times.
        return result.TimesCombination > 2 && result.JumpedIn.HasFlag(ElementIn.Combo);
    }

    private string GetCheckName(string elementName)
    {
        return _nameFinder.RemoveErrorMarks(elementName);
    }

    private void SaveElementsAsAlreadyPerformed(string elementName, ElementIn elementIn)
    {
        var checkedElement = GetCheckName(elementName);
        if (_alreadyPerformedJumps.TryGetValue(checkedElement, out var count))
        {
            count.CountUp(elementIn);
            return;
        }

        _alreadyPerformedJumps.Add(checkedElement, new ElementCount(elementIn));
    }
}
