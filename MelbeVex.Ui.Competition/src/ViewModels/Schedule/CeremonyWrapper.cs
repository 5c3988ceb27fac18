/*
 * Wraps a CeremonyDto for editing: Name, StartDateTime and EndDateTime read and write straight
 * through to the wrapped object and call RaisePropertyChanged, while DeleteFlag is kept only on
 * the wrapper. Item returns the same object the constructor received, so edits are visible to
 * whoever holds it.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Events.Ceremony;
using System;

namespace MelbeVex.Ui.Competition.ViewModels.Schedule
{
    public class CeremonyWrapper : DirtyIndicationViewModel
    {
        private readonly CeremonyDto _item;
        private bool _deleteFlag;

        public DateTime EndDateTime
        {
            get { return _item.EndDateTime; }
            set
            {
                _item.EndDateTime = value;
                RaisePropertyChanged();
            }
        }

        public bool DeleteFlag
        {
            get { return _deleteFlag; }
            set
            {
                // The flag is never written into the dto, so anything acting on it must read it
                // from the wrapper.
                _deleteFlag = value;
                RaisePropertyChanged();
            }
        }

        public string Name
        {
            get { return _item.Name; }
            set
            {
                _item.Name = value;
                RaisePropertyChanged();
            }
        }

        public DateTime StartDateTime
        {
            get { return _item.StartDateTime; }
            set
            {
                _item.StartDateTime = value;
                RaisePropertyChanged();
            }
        }

        public CeremonyDto Item
        {
            get { return _item; }
        }

        /// <summary>
        /// No null check here; a null item makes every dto-backed property throw when used.
        /// </summary>
        public CeremonyWrapper(CeremonyDto item)
        {
            _item = item;
        }
    }
}
