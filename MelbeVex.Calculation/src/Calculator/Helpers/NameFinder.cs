/*
 * Rewrites element codes, which may join several parts with '+', into display or comparison forms.
 * Each public method splits on '+', handles every part, and rejoins the parts, trimming the
 * trailing '+' the loop leaves. RemoveErrorMarks is the shared cleaner: it strips marker
 * characters and trailing flag letters. The other methods apply it to each part, then lower a
 * jump's revolution digit, drop a trailing level, or strip a leading digit.
 */
using MelbeVex.Infrastructure.Common;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Text;
using System.Text.RegularExpressions;

namespace MelbeVex.Calculation.Calculator.Helpers;

public class NameFinder : INameFinder
{
    public string DowngradeLevel(string executedElement)
    {
        if (string.IsNullOrEmpty(executedElement))
        {
            return string.Empty;
        }
        // Without "<<" there is nothing to downgrade, so the whole string is only cleaned and '+'
        // is left in place.
        if (!executedElement.Contains("<<"))
        {
            return RemoveErrorMarks(executedElement);
        }
        StringBuilder s = new StringBuilder();
        foreach (string t in executedElement.Split('+'))
        {
            string name = RemoveErrorMarks(t);
            // Only parts that carried "<<" lose one revolution; e.g. "3Lz<<+2T" becomes "2Lz+2T".
            s.Append(t.Contains("<<") ? DowngradeJump(name) : name);
            s.Append('+');
        }
        return s.ToString().TrimEnd('+');
    }

    public string GetNameWithoutErrorMarksAndLevel(string executedElement)
    {
        return GetNameWithoutLevel(executedElement, true, false, false);
    }

    public string GetNameWithoutLevel(string executedElement)
    {
        return GetNameWithoutLevel(executedElement, false, false, false);
    }

    public string GetNameWithoutLevelJudge(Types categoryType, string executedElement)
    {
        string s = GetNameWithoutLevel(executedElement, false, true, true);
        if (categoryType == Types.Pairs || categoryType == Types.IceDance)
        {
            // The name part already lost its '<' in RemoveErrorMarks, so this only affects '<'
            // carried over in the appended marks.
            return s.Replace('<'.ToString(), string.Empty);
        }
        return s;
    }

    public string GetNameWithoutLevelReferee(Types categoryType, string executedElement)
    {
        string s = GetNameWithoutLevel(executedElement, false, true, false);
        if (categoryType == Types.Pairs)
        {
            return s.Replace('<'.ToString(), string.Empty);
        }
        return s;
    }

    public string GetNameWithoutRevolution(string executedElement)
    {
        if (string.IsNullOrEmpty(executedElement))
        {
            return string.Empty;
        }
        StringBuilder s = new StringBuilder();
        foreach (string t in executedElement.Split('+'))
        {
            // Invalidity is read before RemoveInvalidSigns strips it and is then shown as a
            // trailing '*'; with no invalid signs, "3Lz+2T" becomes "Lz+T".
            bool isInvalid = ElementExtension.IsInvalid(t);
            string name = t.RemoveInvalidSigns();
            s.Append(Regex.IsMatch(name, "^[0-9]") ? name.Remove(0, 1) : name);
            if (isInvalid)
            {
                s.Append('*');
            }
            s.Append('+');
        }
        return s.ToString().TrimEnd('+');
    }

    public string RemoveErrorMarks(string executedElement)
    {
        string s = executedElement;
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        // A lone "s" is returned as is, since the final TrimEnd('s') would otherwise empty it.
        if (string.Equals(executedElement, "s"))
        {
            return executedElement;
        }
        s = s.Replace('!'.ToString(), string.Empty);
        s = s.Replace("b1", string.Empty);
        s = s.Replace("b2", string.Empty);
        s = s.Replace("b3", string.Empty);
        s = s.Replace('<'.ToString(), string.Empty);
        s = s.TrimEnd('V');
        // The element kind is tested on the unmodified input, not on the partly cleaned string.
        if (ElementExtension.IsJumpElement(executedElement) || ElementExtension.IsThrow(executedElement))
        {
            // Each TrimEnd strips only a trailing run of its own letter, so these letters come off
            // from the end in the order b, then q, then e.
            s = s.TrimEnd('b');
            s = s.TrimEnd('q');
            s = s.TrimEnd('e');
        }
        else if (ElementExtension.IsDeathSpiral(executedElement))
        {
            s = s.TrimEnd('b');
        }
        s = s.TrimEnd('s');
        return s;
    }

    private static string DowngradeJump(string executedElement)
    {
        // A part without a leading digit is returned unchanged.
        if (!int.TryParse(executedElement.Substring(0, 1), out var result))
        {
            return executedElement;
        }
        result -= 1;
        // A single revolution downgrades to no digit at all; e.g. "1A" becomes "A".
        if (result <= 0)
        {
            return executedElement.Substring(1);
        }
        return result + executedElement.Substring(1);
    }

    private string GetNameWithoutLevel(string executedElement, bool removeErrorMarks, bool referee, bool judge)
    {
        if (string.IsNullOrEmpty(executedElement))
        {
            return string.Empty;
        }
        StringBuilder s = new StringBuilder();
        string[] parts = executedElement.Split('+');
        foreach (string t in parts)
        {
            string name = RemoveErrorMarks(t.RemoveInvalidSigns());
            string upperName = name.ToUpper();
            // A part is skipped, not emitted, when referee is set and its name is D1 to D4 in any
            // case, or when judge is set and its name starts with KP.
            if (!((string.Equals(upperName, "D1") || string.Equals(upperName, "D2") || string.Equals(upperName, "D3") || string.Equals(upperName, "D4")) & referee) && !(upperName.StartsWith("KP") & judge))
            {
                // Whatever is left of the raw part once the cleaned name and any V are removed
                // counts as its marks.
                string marks = t.Replace(name, "").Replace("V", "");
                if (referee)
                {
                    marks = marks.Replace('b'.ToString(), string.Empty);
                }
                if (string.IsNullOrEmpty(name))
                {
                    // An empty cleaned part makes the whole result empty and discards any parts
                    // already appended.
                    return string.Empty;
                }
                string lastChar = name.Substring(name.Length - 1, 1);
                string baseName = name;
                // At most one trailing level character is dropped: a digit, or an upper-case B
                // unless the whole name is one of the listed codes; e.g. a part cleaned to StSq3
                // yields StSq.
                if (Regex.IsMatch(lastChar, "[0-9]$"))
                {
                    baseName = name.Remove(name.Length - 1, 1);
                }
                if (Regex.IsMatch(lastChar, "B$") && !name.ToUpper().Equals("1MB") && !name.ToUpper().Equals("MB") && !name.ToUpper().Equals("B") && !name.ToUpper().Equals("AB") && !name.ToUpper().Equals("PB"))
                {
                    baseName = name.Remove(name.Length - 1, 1);
                }
                baseName = (removeErrorMarks ? RemoveErrorMarks(baseName) : baseName);
                s.Append(baseName);
                // With removeErrorMarks, the marks are replaced by a single '*' for invalid parts;
                // otherwise the raw marks follow the base name.
                if (!removeErrorMarks)
                {
                    s.Append(marks);
                }
                else if (t.IsInvalid())
                {
                    s.Append('*');
                }
                s.Append('+');
            }
        }
        return s.ToString().TrimEnd('+');
    }
}
