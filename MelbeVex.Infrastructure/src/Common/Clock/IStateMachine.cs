/*
 * One parameterless Interrupt operation.
 */
namespace MelbeVex.Infrastructure.Common.Clock;
public interface IStateMachine
{
	void Interrupt();
}
