using Prism.Commands;
using ServiceContracts.Athletes;
using ServiceContracts.Settings;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure
{
    /// <summary>
    ///     <para>Globaly support save/cancel patterns (contract for editable events).</para>
    /// </summary>
    public interface ICompetitor
    {
        /// <summary>
        ///     Cancel currently edited data.
        /// </summary>
        CompositeCommand CommandGlobalCancel { get; set; }

        /// <summary>
        ///     Save currently edited data.
        /// </summary>
        CompositeCommand CommandGlobalSave { get; set; }

        /// <summary>
        ///     db identifier of competitor.
        /// </summary>
        Identifier CompetitorIdentifier { get; }

        /// <summary>
        ///     Display name of competitor object.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        ///     Type of competitor.
        /// </summary>
        CompetitorType Type { get; }

        /// <summary>
        ///     <para>Registers the save/cancel view commands.</para>
        ///     <para>
        ///         (Warning: You also need to unregister these commands when you deactive the view model
        ///         (<see cref="Prism.Regions.INavigationAware" />)!)
        ///     </para>
        /// </summary>
        /// <param name="save">Save command.</param>
        /// <param name="cancel">Cancel command.</param>
        void RegisterCommands(ICommand save, ICommand cancel);

        /// <summary>
        ///     <para>Unregisters the save/cancel view commands.</para>
        ///     <para>
        ///         (Ensure: You always unregister a command before you register it, to avoid having the same commands twice in the
        ///         global command lists!)
        ///     </para>
        /// </summary>
        /// <param name="save">Save command.</param>
        /// <param name="cancel">Cancel command.</param>
        void UnregisterCommands(ICommand save, ICommand cancel);
    }
}
