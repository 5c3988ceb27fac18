using System.Threading.Tasks;

namespace MelbeVex.Infrastructure.Extensions;

/// <summary>
///     Extensions for <see cref="Task{T}" /> and <see cref="Task" /> instances
/// </summary>
public static class TaskExtensions
{
    /// <summary>
    ///     Waits for the <see cref="Task" /> to complete and throws any exception captured.
    /// </summary>
    public static void WaitAndThrow(this Task task)
    {
        // GetResult rethrows the original exception rather than an AggregateException as Wait
        // would, and it blocks the calling thread.
        task.GetAwaiter().GetResult();
    }

    /// <summary>
    ///     Waits for the <see cref="Task" /> to complete and throws any exception captured.
    /// </summary>
    public static T WaitAndThrow<T>(this Task<T> task)
    {
        return task.GetAwaiter().GetResult();
    }
}
