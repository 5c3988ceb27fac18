/*
 * Keeps an observable club list filled from the club hub: the constructor starts LoadClubs, which
 * clears the list, adds a blank ClubDto first and then appends each club from the GetClubs call.
 * Loads run one at a time across all instances.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using DevExpress.Mvvm.Native;
using ServiceContracts;
using ServiceContracts.SignalR;
using ServiceContracts.Settings;
using Application = System.Windows.Application;

namespace MelbeVex.Ui.Infrastructure
{
    public class ClubProvider : IClubProvider
    {
        private readonly IHubProxy _clubHub;

        /// <summary>
        /// Static, so loads from any instance are serialized; it is released in finally so a failed
        /// call does not block later loads.
        /// </summary>
        private static readonly SemaphoreSlim SemaphoreSlim = new SemaphoreSlim(1, 1);

        public ClubProvider(IServiceFactory factory)
        {
            _clubHub = factory.GetClubHub();

            Clubs = new ObservableCollection<ClubDto>();

            LoadClubs();
        }

       
        public ObservableCollection<ClubDto> Clubs { get; }

        public async void LoadClubs()
        {
            await SemaphoreSlim.WaitAsync();
            try
            {
                Clubs.Clear();

                Clubs.Add(new ClubDto());

                var request = new Request();
                var response = await _clubHub.Invoke<GetClubsResponse>("GetClubs", request);
                response.Clubs.ForEach(AddItem);
            }
            catch (Exception)
            {
                // A failed server call leaves only the empty club; a later LoadClubs call can retry.
            }
            finally
            {
                SemaphoreSlim.Release();
            }
        }

        private void AddItem(ClubDto club)
        {
            // Each add is marshalled onto the application's UI thread, whichever thread resumed
            // after the await.
            Application.Current.Dispatcher.Invoke(() => Clubs.Add(club));
        }

        public IServiceFactory Factory { get; set; }
    }
}
