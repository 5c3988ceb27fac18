/*
 * Wraps a nation DTO for editing. Long name, NOC code and sort code pass straight through to the
 * DTO with change notification, and Flag is derived by looking the NOC code up in the flags
 * provider. RefreshImage re-raises Flag after a flag file has changed and then calls Reset.
 */
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Settings;
using DradeZa.Flags;

namespace MelbeVex.Ui.Settings.ViewModels.Nation
{
    public class NationWrapper : DirtyIndicationViewModel
    {
        private NationDto _item;

        [DependsOn("Item")]
        public BitmapImage Flag
        {
            get
            {
                // A null or empty NOC code yields no image without consulting Flags, so a freshly
                // created nation with no code shows a blank flag.
                return string.IsNullOrEmpty(NocCode) ? null : Flags[NocCode];
            }
        }

        public IFlagsProvider Flags { get; set; }

        public NationDto Item
        {
            get => _item;
            private set
            {
                _item = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn("Item")]
        public string LongName
        {
            get => Item.LongName;

            set
            {
                Item.LongName = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn("Item")]
        public string NocCode
        {
            get => Item.NocCode;
            set
            {
                Item.NocCode = value;
                RaisePropertyChanged();
            }
        }

        [DependsOn("Item")]
        public string SortCode
        {
            get => Item.SortCode;
            set
            {
                Item.SortCode = value;
                RaisePropertyChanged();
            }
        }

        public NationWrapper(NationDto nationDto)
        {
            Item = nationDto;
        }

        public void RefreshImage()
        {
            RaisePropertyChanged("Flag");
            // Reset follows the notification, so a flag file change alone does not leave this
            // wrapper counted as edited.
            Reset();
        }
    }
}
