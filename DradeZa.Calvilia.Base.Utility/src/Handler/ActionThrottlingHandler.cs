using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Handler {
	/// <summary>
	/// A class that is able to execute a provided action with a specified maximum execution frequency.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal class ActionThrottlingHandler : ActionThrottlingHandler<bool> {
		/// <summary>
		/// Initializes a new instance of <see cref="ActionThrottlingHandler"/>.
		/// </summary>
		/// <param name="action">The action to execute when a request is allowed.</param>
		/// <param name="minimumExecutionInterval">The time that must at least pass between two consecutive executions of the provided action.</param>
		public ActionThrottlingHandler(Action action, TimeSpan minimumExecutionInterval) : base(param => action(), minimumExecutionInterval) {}
	}
}
