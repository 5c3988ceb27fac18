/*
 * Contract for a factory that builds the navigation view models for people, couples, teams and
 * synchronized teams. It also offers a Dispose method that takes back a menu item given as a
 * NavigationViewModel, so callers do not need its concrete type.
 */
using System.Diagnostics.CodeAnalysis;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.People.ViewModels.Couples;
using MelbeVex.Ui.People.ViewModels.Navigation;
using MelbeVex.Ui.People.ViewModels.People;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.Navigation
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public interface IPeopleNavigationViewModelFactory
    {
        PeopleNavigationViewModel CreatePeople();

        CoupleNavigationViewModel CreateCouples();

        TeamNavigationViewModel CreateTeam();

        SynchronizedTeamNavigationViewModel CreateSynchronizedTeam();

        void Dispose(NavigationViewModel topMenuItem);
    }
}
