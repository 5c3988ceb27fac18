/*
 * Contract that turns error signs into names and texts, with separate synchronized skating
 * variants; only the general name lookup also takes the category type.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface IErrorNames
{
    string GetErrorName(string errorSign, Category.Types categoryType);
    string GetErrorNameSynchronizedSkating(string errorSign);
    string GetErrorText(string errorSigns);
    string GetErrorTextSynchronizedSkating(string errorSigns);
}
