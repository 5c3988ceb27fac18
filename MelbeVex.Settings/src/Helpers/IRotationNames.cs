/*
 * Contract that turns a rotations string into a rotation name string.
 */
namespace MelbeVex.Settings.Helpers
{
    public interface IRotationNames
    {
        string CreateRotationName(string rotations);
    }
}
