/*
 * Holds one editable output name of an element: Label is the description of TypeName, and every
 * Name assignment raises a change notification and then writes the value into the GetNameEntry
 * passed to the constructor.
 */
using System.Linq;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Names;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
	public class ElementNameWrapper : DirtyIndicationViewModel
	{
		private readonly GetNameEntry _nameEntry;

		private string _name;

		public string GeneratedName { get; set; }

		public string Label => EnumHelper.Description(this.TypeName);

		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
				base.RaisePropertyChanged();
				this.StoreDirtyNames();
			}
		}

		public OutputNamesType TypeName { get; set; }

		public ElementNameWrapper(GetNameEntry nameEntry)
		{
			this._nameEntry = nameEntry;
		}

		public void StoreDirtyNames()
		{
			// Only the first entry whose OutputType equals TypeName is updated; with no match the
			// new name is kept only in this wrapper.
			var outputName = _nameEntry.Names.FirstOrDefault(n => n.OutputType == TypeName);
			if (outputName != null)
			{
				outputName.Content = Name;
			}
        }
	}
}
