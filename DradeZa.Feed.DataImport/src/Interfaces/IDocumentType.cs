using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.Interfaces
{
	/// <summary>
	/// A parsed document that the importers of this edition take.
	/// </summary>
	public interface IDocumentType : IBaseDocumentType
	{
	}

	/// <summary>
	/// Decides from the file name and header whether a file is of this importer's document type.
	/// </summary>
	public interface IDocumentDetector : IBaseDocumentDetector
	{
	}

	/// <summary>
	/// Imports documents into feed records, with the configured publisher and validators.
	/// </summary>
	public interface IDocumentImport : IBaseDocumentImport
	{
	}
}
