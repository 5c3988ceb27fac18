/*
 * Exposes a Prism CompositeCommand, which runs each command registered with it, as the save
 * action.
 */
using Prism.Commands;

namespace MelbeVex.Ui.Infrastructure.Interfaces
{
    public interface ISaveable
    {
        CompositeCommand Save { get; }
    }
}
