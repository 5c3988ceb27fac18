/*
 * Declares what a flexible segment data view model exposes to its view: three commands and a
 * ParameterWrapper that callers can both read and replace.
 */
namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using Prism.Events;
    using ServiceContracts.Events;
    using ServiceContracts.Events.Segments;
    using ServiceContracts.Events.Segments.Parameter;

    /// <summary>   Control for the flexible segment data. </summary>
    public interface IFlexibleSegmentDataViewModel
    {
        ICommand CommandCustom { get; }
        ICommand CommandExport { get; }
        ICommand CommandIsu { get; }
        /// <summary>
        /// The setter lets callers swap in a different wrapper after the view model is created.
        /// </summary>
        ParameterWrapper ParameterWrapper { get; set; }
    }
}
