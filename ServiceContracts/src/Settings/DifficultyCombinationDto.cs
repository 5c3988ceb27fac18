/*
 * Difficulty combination with a single Name that data annotation validation requires.
 */
using System.ComponentModel.DataAnnotations;

namespace ServiceContracts.Settings
{
  public class DifficultyCombinationDto
  {
    #region Properties

    [Required(ErrorMessage = "A Name for a Difficulty Combination is Required.")]
    public string Name { get; set; }
    #endregion // Properties
  }
}
