/*
 * Kinds of image the draw view models handle: two logos, a background and a custom image.
 */
namespace MelbeVex.Ui.Draw.ViewModels
{
    public enum DrawImageType
    {
        LogoOne,
        LogoTwo,
        Background,
        Custom,
    }
}
