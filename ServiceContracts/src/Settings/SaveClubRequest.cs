/*
 * Request to add or edit one club; validation rejects it when Club is null.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ServiceContracts.Settings
{
  public class SaveClubRequest : Request
  {
    #region Properties

    [DataMember]
    [Required(ErrorMessage = "You need to have a club which should be added/edited")]
    public ClubDto Club { get; set; }

    #endregion // Properties
  }
}
