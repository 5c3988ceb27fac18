/*
 * Shows an element's output names as a dirty-tracked list with one OutputNameViewModel per
 * GetNameEntry, and copies that list's dirty flag onto itself. SetElement rebuilds the list and
 * starts it clean, while SetElement(null) keeps the previous rows.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using ServiceContracts.Names;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
	public class ElementNamesViewModel : DirtyIndicationViewModel
	{
		private ElementDto _element;

		public IEventAggregator EventAggregator { get; set; }

		public DirtyObservableCollection<OutputNameViewModel> OutputNames { get; }

		public ElementNamesViewModel()
		{
			this.OutputNames = new DirtyObservableCollection<OutputNameViewModel>();
		}

		public void Clear()
		{
			this.OutputNames.Clear();
		}

		public void SetElement(ElementDto element)
		{
			this._element = element;
			if (this._element != null)
			{
				this.FillAdditionalNames(this._element.Names);
			}
		}

		private void DirtyChangedOutputNames(object sender, System.EventArgs args)
		{
			base.SetDirty(this.OutputNames.IsDirty);
		}

		private void FillAdditionalNames(IEnumerable<GetNameEntry> names)
		{
			// Detaching first keeps the clear and refill from reporting dirty changes, and keeps
			// repeated SetElement calls from attaching the handler twice.
			this.OutputNames.DirtyChanged -= new DirtyObservableCollection<OutputNameViewModel>.DirtyChangedHandler(this.DirtyChangedOutputNames);
			this.OutputNames.Clear();

            foreach (var name in from getNameEntry in names select new OutputNameViewModel(getNameEntry))
            {
                this.OutputNames.Add(name);
            }
			this.OutputNames.ResetDirty();
			base.SetDirty(false);
			// The handler is attached only after the reset, so only later edits of the rows mark
			// this view model dirty.
			this.OutputNames.DirtyChanged += new DirtyObservableCollection<OutputNameViewModel>.DirtyChangedHandler(this.DirtyChangedOutputNames);
		}
	}
}
