/*
 * Turns a jump abbreviation into a long name such as "Throw Triple Salchow" and a short scoring
 * name such as "Salchow". Both public methods remove '!' and run the same anchored regular
 * expression, then look the jump code up in the local table. A failed match or an unknown code
 * gives an empty string. The rotation digit and the error signs become text through the injected
 * IRotationNames and IErrorNames.
 */
using System.Text;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.Settings.Helpers
{
    public class JumpNameCreator : ILongSinglesPairsIceDanceNameCreator
    {
        private readonly IErrorNames _errorNames;
        private readonly IRotationNames _rotationNames;

        public JumpNameCreator(IErrorNames errorNames, IRotationNames rotationNames)
        {
            _errorNames = errorNames;
            _rotationNames = rotationNames;
        }

        /// <summary>
        /// Group indexes into _jumpFinder: 1 is the rotation digit, 2 the jump code, 3 "Th", and 4
        /// the run of 'e' and '&lt;' signs.
        /// </summary>
        private const int ERROR_SIGNS = 4;
        private const int JUMP_NAME = 2;
        private const int ROTATIONS = 1;
        private const int THROW = 3;
        private const string THROW_NAME = "Throw ";

        private readonly Dictionary<string, string> _names = new ()
        {
            {"Lz", "Lutz"},
            {"Lo", "Loop"},
            {"T", "Toeloop"},
            {"S", "Salchow"},
            {"F", "Flip"},
            {"A", "Axel"},
            {"Eu", "Euler"}
        };

        /// <summary>
        /// Anchored, so the whole text must fit: an optional digit, one jump code, an optional
        /// "Th", error signs, then only characters outside the final class, such as 'q', 'b',
        /// '1'-'3' or '*'. So "3Lz*" matches and "3LzX" does not.
        /// </summary>
        private readonly Regex _jumpFinder = new Regex(@"^(\d)?(Lz|Lo|T|S|F|A|Eu){1,1}(Th)?([e<]+)*[^A-Zac-pr-z04-9]*$");

        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            var sb = new StringBuilder();
            var match = _jumpFinder.Match(abbreviation.Replace("!", string.Empty));
            // The lookup runs before the success check. On a failed match group 2 is empty, so the
            // lookup also gives empty and both cases reach the same return.
            var jumpName = CreateJumpTypeName(match.Groups[JUMP_NAME].Value);
            if (!match.Success || jumpName.Length <= 0)
            {
                return string.Empty;
            }

            // Parts are appended in a fixed order: throw, rotations, jump. With the RotationNames
            // shown, "3STh" gives "Throw Triple Salchow".
            if (match.Groups[THROW].Success)
            {
                sb.Append(THROW_NAME);
            }

            if (match.Groups[ROTATIONS].Success)
            {
                sb.Append(_rotationNames.CreateRotationName(match.Groups[ROTATIONS].Value));
            }

            if (match.Groups[JUMP_NAME].Success)
            {
                sb.Append(jumpName);
            }

            var errorSignsGroup = match.Groups[ERROR_SIGNS];
            if (!errorSignsGroup.Success)
            {
                return sb.ToString();
            }

            // The error text is added after a space only when the injected IErrorNames returns
            // something. An empty text leaves the name unchanged.
            var errorText = _errorNames.GetErrorText(errorSignsGroup.Value);
            if (errorText.Length > 0)
            {
                sb.Append($" {errorText}");
            }

            return sb.ToString();
        }

        public string CreateScoringName(string abbreviation, ElementGroup elementGroup = ElementGroup.None, bool withoutName = false)
        {
            // Ice dance and synchronized skating groups get no jump scoring name at all.
            if (elementGroup.HasFlag(ElementGroup.AllIceDance) || elementGroup.HasFlag(ElementGroup.AllSynchronizedSkating))
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            var match = _jumpFinder.Match(abbreviation.Replace("!", string.Empty));
            var jumpName = CreateJumpTypeName(match.Groups[JUMP_NAME].Value);
            if (!match.Success || jumpName.Length <= 0)
            {
                return string.Empty;
            }

            // The scoring name drops throw, rotations and error signs, so "3LzTh" gives just
            // "Lutz".
            if (match.Groups[JUMP_NAME].Success)
            {
                sb.Append(jumpName);
            }

            return sb.ToString();
        }

        private string CreateJumpTypeName(string jumpName)
        {
            if (!_names.TryGetValue(jumpName, out var name))
            {
                return string.Empty;
            }

            return name ?? "";
        }
    }
}
