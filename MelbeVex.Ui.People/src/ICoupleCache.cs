/*
 * Exposes a bindable list of couple wrappers and an asynchronous call that fills it.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MelbeVex.Ui.People.ViewModels.Couples;

namespace MelbeVex.Ui.People
{
    public interface ICoupleCache
    {
        ObservableCollection<CoupleWrapper> Couples { get; }

        Task GetAllItems();
    }
}
