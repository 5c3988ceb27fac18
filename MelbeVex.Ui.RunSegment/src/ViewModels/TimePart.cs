/*
 * Selects the minutes or seconds part of a time value.
 */
using Castle.MicroKernel;
using Castle.Windsor;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public enum TimePart
    {
        Minutes,
        Seconds
    }
}
