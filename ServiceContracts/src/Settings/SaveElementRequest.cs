/*
 * Request to add or edit one element; validation rejects it when Element is null.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ServiceContracts.Settings
{
  public class SaveElementRequest : Request
  {
    #region Properties

    [DataMember]
    [Required(ErrorMessage = "You need to have an Element which should be added/edited")]
    public ElementDto Element { get; set; }

    #endregion // Properties
  }
}
