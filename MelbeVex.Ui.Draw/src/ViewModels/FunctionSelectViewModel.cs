using MelbeVex.Ui.Infrastructure.Converters;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Events.Officials;
using System.Globalization;

namespace MelbeVex.Ui.Draw.ViewModels;

/// <summary>
/// Function select view model
/// </summary>
public class FunctionSelectViewModel : DirtyIndicationViewModel
{
    #region Constructor

    /// <summary>
    /// Function select view model
    /// </summary>
    /// <param name="function">Official function</param>
    public FunctionSelectViewModel(OfficialFunctionDto function)
    {
        Function = function;
        // The description converter turns the enum value into its display name; invariant culture
        // is passed, so the result does not depend on the thread's culture.
        EnumValueToDescriptionConverter converter = new()
        {
            EnumType = typeof(OfficialFunctionDto)
        };
        // If the converter returns null, FunctionName stays null instead of throwing.
        FunctionName = converter.Convert(function, null, null, CultureInfo.InvariantCulture)?.ToString();
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Function
    /// </summary>
    public OfficialFunctionDto Function { get; set; }

    /// <summary>
    /// Function name
    /// </summary>
    public string FunctionName { get; set; }

    /// <summary>
    /// Is selected
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            RaisePropertyChanged();
        }
    }

    #endregion

    #region Private fields

    private bool _isSelected;

    #endregion
}
