/*
 * Builds the editable name rows for one GetNameEntry. There is one ElementNameWrapper per
 * generated name, holding its output type and generated content, plus the user-entered name of the
 * same output type when one exists. The collection's dirty flag is reset after filling, and only
 * then is the handler attached, so building the rows does not mark this view model dirty. After
 * that, the collection's IsDirty is copied into this view model on each change.
 */
using System;
using System.Linq;

using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;

using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

using ServiceContracts.Names;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
    public class OutputNameViewModel : DirtyIndicationViewModel
    {
        private readonly GetNameEntry _nameEntry;

        public OutputNameViewModel(GetNameEntry nameEntry)
        {
            AdditionalNameWrappers = new DirtyObservableCollection<ElementNameWrapper>();

            _nameEntry = nameEntry;
            GenerateAdditionalWrapper();
        }

        public DirtyObservableCollection<ElementNameWrapper> AdditionalNameWrappers { get; set; }

        public string Label => _nameEntry.OutputTypeName.SplitPascalCase().Replace(" Generator", string.Empty);

        public string NameType => _nameEntry.OutputTypeName;

        private void AdditionalNameWrappersOnDirtyChanged(object sender, EventArgs args)
        {
            SetDirty(AdditionalNameWrappers.IsDirty);
        }

        private void GenerateAdditionalWrapper()
        {
            // Detaching first keeps the Clear and the refill from reaching this view model, so the
            // method can run again without leaving it dirty.
            AdditionalNameWrappers.DirtyChanged -= AdditionalNameWrappersOnDirtyChanged;
            AdditionalNameWrappers.Clear();

            foreach (var outputNameGenerated in _nameEntry.GeneratedNames)
            {
                var wrapper = new ElementNameWrapper(_nameEntry)
                              {
                                  TypeName = outputNameGenerated.OutputType,
                                  GeneratedName = outputNameGenerated.Content
                              };

                // Entered names whose output type has no generated name get no row. If several
                // names share an output type, the first one wins.
                var name = _nameEntry.Names.FirstOrDefault(x => x.OutputType == outputNameGenerated.OutputType);
                if (name != null)
                {
                    wrapper.Name = name.Content;
                }

                AdditionalNameWrappers.Add(wrapper);
            }

            AdditionalNameWrappers.ResetDirty();
            AdditionalNameWrappers.DirtyChanged += AdditionalNameWrappersOnDirtyChanged;
        }
    }
}
