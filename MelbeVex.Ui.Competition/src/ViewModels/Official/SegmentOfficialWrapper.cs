/*
 * One placeholder slot for a segment official, holding the slot's type, its index and the assigned
 * official's DTO. IsAssigned is derived from Official. Setting Official raises change
 * notifications for Official, NationIsIsu and IsAssigned, so bindings on all three refresh
 * together. NationIsIsu writes through to the DTO and publishes NationIsIsuSetEvent, which
 * SegmentOfficialViewModel uses to mark itself dirty.
 */
using System;
using MelbeVex.Ui.Competition.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Events.Officials;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    /// <summary>
    ///     SegmentOfficialWrapper zur Darstellung im Platzhalter.
    /// </summary>
    public class SegmentOfficialWrapper : BindableBase
    {
        private SegmentOfficialDto _official;

        /// <summary>
        ///     Event zum nachrichte schicken.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        ///     Signalisiert, ob der Platzhalter einem Offiziellen zugewiesen wurde.
        /// </summary>
        public bool IsAssigned => Official != null;

        /// <summary>
        ///     Index zum unterscheiden des Offizeillen im gleichen Platzhalter.
        /// </summary>
        public int? OfficialIndex { get; set; }

        /// <summary>
        /// The four single-role types show a fixed letter; all other types show their index as
        /// text, or null when the index is missing. Example: a slot with index 3 and none of those
        /// types shows "3".
        /// </summary>
        public string OfficialIndexDisplay
        {
            get
            {
                switch (Type)
                {
                    case SegmentOfficialType.TechnicalController:
                        return "R";
                    case SegmentOfficialType.ChiefOfCompetition:
                        return "C";
                    case SegmentOfficialType.Accountant:
                        return "D";
                    case SegmentOfficialType.VideoJudge:
                        return "V";
                    default:
                        return OfficialIndex?.ToString();
                }
            }
        }

        public bool NationIsIsu
        {
            get => Official?.NationIsIsu ?? false;
            set
            {
                // Without an official the value is dropped, but the change is still raised so the
                // binding falls back to false. When an official is present, EventAggregator must
                // already be set, because it is dereferenced here.
                if (Official != null)
                {
                    Official.NationIsIsu = value;
                    EventAggregator.GetEvent<NationIsIsuSetEvent>().Publish(true);
                }

                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     Offizieller.
        /// </summary>
        public SegmentOfficialDto Official
        {
            get => _official;
            set
            {
                _official = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(NationIsIsu));
                RaisePropertyChanged(nameof(IsAssigned));
            }
        }

        /// <summary>
        ///     Segment-OfficialType.
        /// </summary>
        public SegmentOfficialType Type { get; set; }
    }
}
