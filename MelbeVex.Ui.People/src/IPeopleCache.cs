/*
 * Exposes a bindable list of person wrappers and an asynchronous call that fills it.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MelbeVex.Ui.People.ViewModels.People;

namespace MelbeVex.Ui.People
{
    public interface IPeopleCache
    {
        ObservableCollection<PersonWrapper> People { get; }

        Task GetAllItems();
    }
}
