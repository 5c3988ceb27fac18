using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using System.Collections.Generic;

namespace DradeZa.Feed.DataImport.Interfaces
{

	/// <summary>
	/// This class provides information about the document import process.
	/// </summary>
	public interface IDocumentImportResult : IBaseDocumentImportResult
	{

		#region public methods

		/// <summary>
		/// Returns a list of import results.
		/// </summary>
		List<IValidationResult> ImportResults { get; }

		#endregion

	}

}
