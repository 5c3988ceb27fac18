using System;
using System.Threading.Tasks;

namespace MelbeVex.Ui.Hovtp.Wrappers
{
    /// <summary>
    /// Abstraction over the server hub used by this plugin. Requests are sent by method name with
    /// positional arguments. A misspelt name such as "ConnectClient" is not caught at compile time,
    /// because the compiler never checks the string against the server. Responses are typed by the
    /// generic argument.
    /// </summary>
    public interface IHovtpHubWrapper
    {
        /// <summary>
        ///     Invoke a method on the server hub.
        /// </summary>
        /// <param name="method">The method to be invoked.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>Task representing asynchronous operation invocation.</returns>
        Task Invoke(string method, params object[] args);

        /// <summary>
        ///     Invoke a method on the server hub.
        /// </summary>
        /// <typeparam name="T">The return type.</typeparam>
        /// <param name="method">The method to be invoked.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>Task representing asynchronous operation invocation.</returns>
        Task<T> Invoke<T>(string method, params object[] args);

        /// <summary>
        ///     Invoke a method on the server hub.
        /// </summary>
        /// <typeparam name="T">The return type.</typeparam>
        /// <param name="method">The method to be invoked.</param>
        /// <param name="onProgress">The action performed on progress.</param>
        /// <param name="args">The arguments to pass to the method.</param>
        /// <returns>Task representing asynchronous operation invocation.</returns>
        Task Invoke<T>(string method, Action<T> onProgress, params object[] args);

        /// <summary>
        ///     Register a handler.
        /// </summary>
        /// <typeparam name="TConnectionStateDto">Type to register.</typeparam>
        /// <param name="method">The method to invoke when an object with type <typeparamref name="TConnectionStateDto"/> are received.</param>
        /// <returns>A <see cref="IDisposable"/> where it's <see cref="IDisposable.Dispose"/> unregisters the handler.</returns>
        IDisposable OnWrapped<TConnectionStateDto>(Action<TConnectionStateDto> method);
    }
}
