using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Interfaces
{
	/// <summary>
	/// This class imports a given document.
	/// </summary>
	public interface IDocumentImporter<TDocumentType> : IBaseDocumentImporter<TDocumentType> where TDocumentType : IDocumentType
	{

		#region public methods

		/// <summary>
		/// Imports the given document and returns the outcome together with a list of validation
		/// results.
		/// </summary>
		IDocumentImportResult ImportDocument(TDocumentType document);

		#endregion

	}

}
