/*
 * Tracks whether a view model has unsaved edits. Any property change other than IsDirty or
 * "IsOverallDirty" marks it dirty, and Reset clears the flag. SetDirty raises PropertyChanged for
 * IsDirty and then DirtyChanged. While EnableDirtyNotification is false it does nothing, so Reset
 * cannot clear the flag either.
 */
using System;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class DirtyIndicationViewModel : DevExpress.Mvvm.ViewModelBase
    {
        public delegate void DirtyChangedHandler(object sender, EventArgs args);

        public bool EnableDirtyNotification { get; set; } = true;
        public bool IsDirty { get; private set; }

        public DirtyIndicationViewModel()
        {
            PropertyChanged += (sender, args) =>
            {
                // IsDirty must be skipped because SetDirty raises PropertyChanged for it, which
                // would otherwise re-enter this handler without end.
                if (args.PropertyName.Equals(nameof(IsDirty)) || args.PropertyName.Equals("IsOverallDirty"))
                    return;
                SetDirty(true);
            };
        }

        public event DirtyChangedHandler DirtyChanged;

        public virtual void Reset()
        {
            SetDirty(false);
        }

        public void SetDirty(bool value)
        {
            if (!EnableDirtyNotification) return;
            IsDirty = value;
            RaisePropertyChanged(nameof(IsDirty));
            DirtyChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
