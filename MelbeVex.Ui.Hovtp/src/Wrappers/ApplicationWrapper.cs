/*
 * Runs an action on the WPF application's dispatcher thread; the returned task completes after the
 * action has run.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace MelbeVex.Ui.Hovtp.Wrappers
{
	public class ApplicationWrapper : IApplicationWrapper
	{
		public async Task InvokeToMainThreadAsync(Action method)
		{
			await Application.Current.Dispatcher.InvokeAsync(method);
		}
	}
}
