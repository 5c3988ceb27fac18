/*
 * Prism composite command that is enabled when any registered command can execute, and on execute
 * runs only those currently able to.
 */
namespace MelbeVex.Ui.Infrastructure.Common {
    using System.Linq;
    using Prism.Commands;

    public class AnyCanExecuteCompositeCommand : CompositeCommand {
        public override bool CanExecute(object parameter) => RegisteredCommands.Any(c => c.CanExecute(parameter));

        public override void Execute(object parameter) => RegisteredCommands.Where(c => c.CanExecute(parameter)).ToList().ForEach(c => c.Execute(parameter));
    }
}
