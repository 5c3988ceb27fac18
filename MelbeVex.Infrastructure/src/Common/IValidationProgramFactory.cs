/*
 * Factory contract: Create builds an IValidationProgram for a Segment, and Dispose takes it back.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;

public interface IValidationProgramFactory
{
	IValidationProgram Create(Segment segment);
	void Dispose(IValidationProgram program);
}
