/*
 * Groups the names of one output type. For each generated name in the entry it creates an
 * AdditionalNameWrapper, filled with the stored name of the same output type when one exists. The
 * collection's dirty state is mirrored onto this view model through SetDirty.
 */
using System;
using System.Linq;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Names;

namespace MelbeVex.Ui.People.ViewModels
{
    public class OutputNameViewModel : DirtyIndicationViewModel
    {
        #region Private fields
        private readonly GetNameEntry _nameEntry;
        #endregion

        #region Public properties
        public DirtyObservableCollection<AdditionalNameWrapper> AdditionalNameWrappers { get; set; }

        /// <summary>
        /// NameType is run through SplitPascalCase, and any " Generator" text is removed from the
        /// result to make the label.
        /// </summary>
        public string Label => _nameEntry.OutputTypeName.SplitPascalCase().Replace(" Generator", string.Empty);

        public string NameType => _nameEntry.OutputTypeName;
        #endregion

        #region Constructor
        public OutputNameViewModel(GetNameEntry nameEntry)
        {
            AdditionalNameWrappers = new DirtyObservableCollection<AdditionalNameWrapper>();
            _nameEntry = nameEntry;
            GenerateAdditionalWrapper();
        }
        #endregion

        #region Helper methods
        private void AdditionalNameWrappersOnDirtyChanged(object sender, EventArgs args)
        {
            SetDirty(AdditionalNameWrappers.IsDirty);
        }

        private void GenerateAdditionalWrapper()
        {
            // The handler is detached while the list is rebuilt and reattached after ResetDirty,
            // so filling it reports no change. Stored names whose output type has no generated
            // entry get no wrapper, and among duplicates the first match wins.
            AdditionalNameWrappers.DirtyChanged -= AdditionalNameWrappersOnDirtyChanged;
            AdditionalNameWrappers.Clear();
            foreach (var outputNameGenerated in _nameEntry.GeneratedNames)
            {
                var additionalNameWrapper = new AdditionalNameWrapper
                {
                    TypeName = outputNameGenerated.OutputType, GeneratedName = outputNameGenerated.Content
                };
                var outputName =
                    _nameEntry.Names.FirstOrDefault(x => x.OutputType == outputNameGenerated.OutputType);
                if (outputName != null)
                {
                    additionalNameWrapper.Name = outputName.Content;
                }
                AdditionalNameWrappers.Add(additionalNameWrapper);
            }

            AdditionalNameWrappers.ResetDirty();
            AdditionalNameWrappers.DirtyChanged += AdditionalNameWrappersOnDirtyChanged;
        }
        #endregion
    }
}
