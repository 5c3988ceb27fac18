/*
 * Contracts for computing an executed program's value. The factory builds a calculator for one
 * executed program and takes it back through Dispose. GetExecutedProgramValue has four overloads:
 * each can optionally be limited by a JudgeOnly argument and optionally carry a reason.
 */
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public interface IExecutedProgramCalcFactory
    {
        IExecutedProgramCalcBase Create(ExecutedProgram executedProgram);
        void Dispose(IExecutedProgramCalcBase calc);
    }

    public interface IExecutedProgramCalcBase
    {
        ExecutedProgramValue GetExecutedProgramValue(string reason);
        ExecutedProgramValue GetExecutedProgramValue();
        ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly, string reason);
        ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly);
    }
}
