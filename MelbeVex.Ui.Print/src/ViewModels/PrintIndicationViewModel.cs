/*
 * Base for print view models that shows a busy indicator while a PDF is being generated. It hides
 * the indicator when a PdfGenerationDoneEvent reports a table whose category matches the
 * subclass's ReportCategory or resolves to Part, or reports a null table. A table's category is
 * read by reflection from the ReportCategoryAttribute on its enum field.
 */
using System.Linq;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Print.Events;
using Prism.Events;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.ViewModels
{
    public abstract class PrintIndicationViewModel : ExtendedBaseViewModel
    {
        #region Public Properties
        public bool ShowIndicator
        {
            get => _showIndicator;
            set
            {
                _showIndicator = value;
                RaisePropertyChanged(nameof(ShowIndicator));
            }
        }
        #endregion

        protected ReportCategory ReportCategory;
        private bool _showIndicator;

        #region Constructors

        protected PrintIndicationViewModel(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<PdfGenerationDoneEvent>().Subscribe(OnShowPreviewEvent);
        }
        #endregion

        #region Protected Methods

        protected bool IsCategory(PrintTable? table, ReportCategory category)
        {
            var resolvedValue = GetCategory(table);
            // Part matches any category, so such tables clear the indicator on every print page.
            return category == resolvedValue || resolvedValue == ReportCategory.Part;
        }

        protected virtual void OnShowPreviewEvent(PrintTable? table)
        {
            if (ShowIndicator && (IsCategory(table, ReportCategory) || table == null))
            {
                ShowIndicator = false;
            }
        }
        #endregion

        #region Private Methods

        private static ReportCategory GetCategory(PrintTable? value)
        {
            // Yields null when the table is null or its enum field has no ReportCategoryAttribute,
            // and that leads to None below.
            var attributes = value?.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(ReportCategoryAttribute), false);
            var item = attributes?.FirstOrDefault() as ReportCategoryAttribute;

            // ImageData marked Start is remapped to Part, so its completion ends the busy state on
            // all pages.
            if (value == PrintTable.ImageData && item?.Category == ReportCategory.Start)
            {
                return ReportCategory.Part;
            }

            return item?.Category ?? ReportCategory.None;
        }
        #endregion
    }
}
