using System;
using System.Threading.Tasks;

namespace MelbeVex.Ui.Hovtp.Wrappers
{
    /// <summary>
    /// Abstraction over the UI dispatcher so view models can update bound state from worker
    /// threads.
    /// </summary>
    public interface IApplicationWrapper
    {
        /// <summary>
        ///     Invoke a method on the main thread.
        /// </summary>
        /// <param name="method">The method to invoke.</param>
        /// <returns></returns>
        Task InvokeToMainThreadAsync(Action method);
    }
}
