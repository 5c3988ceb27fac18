using System.Collections.Generic;

namespace ServiceContracts.Validator
{
  /// <summary>
  /// Lists the stored custom validations.
  /// </summary>
  public class GetValidationsResponse : Response
  {
    public IList<ValidationDto> CustomValidations { get; set; }
  }
}
