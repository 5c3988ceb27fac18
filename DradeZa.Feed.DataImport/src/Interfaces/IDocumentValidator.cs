using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Interfaces
{
	/// <summary>
	/// This class validates the document.
	/// </summary>
	public interface IDocumentValidator
	{

		#region public methods

		/// <summary>
		/// Validates the document bound to this validator, which has no parameters of its own.
		/// </summary>
		IValidationResult Validate();

		#endregion

	}

	/// <summary>
	/// This is the factory for document validators.
	/// </summary>
	public interface IDocumentValidatorFactory
	{

		#region public methods

		/// <summary>
		/// Returns the validator that matches the given document.
		/// </summary>
		IDocumentValidator GetDocumentValidator(IBaseDocumentType document);

		#endregion

	}

}
