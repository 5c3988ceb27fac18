namespace MelbeVex.Validator.Basic;

/// <summary>
/// Tracks performed elements, their groups and where they appeared, to detect repetitions.
/// </summary>
public interface IElementRepetition
{
    void Add(string elementName, ElementIn elementIn);

    int GetGroup(string elementName);

    int GetGroupCount(string elementName, ElementIn elementIn);

    /// <summary>
    ///     Check if an element is twice or example 2 different Spirals
    /// </summary>
    /// <param name="elementName">The element name to check</param>
    /// <param name="elementIn">The Element is in Solo or in Combo</param>
    /// <returns>True if the Element is in Solo and Twice</returns>
    bool IsDifferentNature(string elementName, ElementIn elementIn = Basic.ElementIn.Solo | Basic.ElementIn.Combo);

    bool IsRepetition(string elementName);

    bool IsRepetition(string elementName, ElementIn elementIn);

    bool IsRepetitionInCombination(string elementName);
}
