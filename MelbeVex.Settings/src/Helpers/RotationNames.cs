/*
 * Maps a single rotation digit from "1" to "5" to a word with a trailing space, so a jump name can
 * follow directly.
 */
namespace MelbeVex.Settings.Helpers
{
    public class RotationNames : IRotationNames
    {
        public string CreateRotationName(string rotations)
        {
            switch (rotations)
            {
                case "1":
                    return "Single ";
                case "2":
                    return "Double ";
                case "3":
                    return "Triple ";
                case "4":
                    return "Quad ";
                case "5":
                    return "Quint ";
            }

            // Any other text, including "0", an empty string or several digits, gives an empty
            // string.
            return string.Empty;
        }
    }
}
