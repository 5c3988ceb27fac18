/*
 * Wraps a ClubDto for editing. Each setter writes straight into the wrapped DTO before raising the
 * change, so Item always holds the current edits and can be sent to the server as it is.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Club
{
    public class ClubWrapper : DirtyIndicationViewModel
    {
        public ClubWrapper(ClubDto dto)
        {
            Item = dto;
        }

        /// <summary>
        /// The DTO passed in is the one that is edited. It is not copied, so the caller's ClubDto
        /// changes along with the wrapper.
        /// </summary>
        public ClubDto Item { get; }

        public string Name
        {
            get => Item.Name;
            set
            {
                Item.Name = value;
                RaisePropertyChanged();
            }
        }

        public string Name2
        {
            get => Item.Name2;
            set
            {
                Item.Name2 = value;
                RaisePropertyChanged();
            }
        }

        public string ShortName
        {
            get => Item.ShortName;
            set
            {
                Item.ShortName = value;
                RaisePropertyChanged();
            }
        }
    }
}
