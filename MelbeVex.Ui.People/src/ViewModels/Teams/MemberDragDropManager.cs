/*
 * Drag-drop manager for a team slot grid that accepts people or couples for one CategoryType.
 * OnDragOver allows the drop only when every dragged row passes IsAllowed. OnDrop wraps each
 * allowed row in a new TeamMemberDto for that category, adds a TeamMemberWrapper to the grid's
 * items and removes the competitor from the source grid's list.
 */
namespace MelbeVex.Ui.People.ViewModels.Teams
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Windows;
    using DevExpress.Xpf.Grid;
    using MelbeVex.Ui.People.ViewModels.Couples;
    using MelbeVex.Ui.People.ViewModels.People;
    using ServiceContracts.Athletes;
    using ServiceContracts.Athletes.Teams;
    using ServiceContracts.Events.Categories;

    #endregion

    public class MemberDragDropManager : GridDragDropManager
    {
        #region Static Fields

        /// <summary>
        /// Registered as a dependency property so the category can be bound in XAML; it defaults to
        /// the enum's default value.
        /// </summary>
        public static readonly DependencyProperty CategoryTypeProperty = DependencyProperty.Register(nameof(CategoryType), typeof(CategoryTypeDto), typeof(MemberDragDropManager), new PropertyMetadata(default(CategoryTypeDto)));

        #endregion

        #region Public Properties

        public CategoryTypeDto CategoryType
        {
            get { return (CategoryTypeDto)GetValue(CategoryTypeProperty); }
            set { SetValue(CategoryTypeProperty, value); }
        }

        public ITeamMemberWrapperFactory TeamMemberFactory { get; set; }

        #endregion

        #region Public Methods and Operators

        public override void OnDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            // AllowDrop is updated only when the dragged rows are a List<object>; otherwise the
            // previous value stays. A single rejected row blocks the whole drop.
            var selectedCompetitors = sourceManager.DraggingRows as List<object>;
            if (selectedCompetitors != null)
                AllowDrop = selectedCompetitors.TrueForAll(IsAllowed);

            base.OnDragOver(sourceManager, source, pt);
        }

        #endregion

        #region Methods

        protected override void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
            var sourceGrid = source as GridControl;
            // The source list shrinks only when it is an ObservableCollection<ICompetitor>; for
            // any other source the competitor stays listed.
            var competitors = sourceGrid?.ItemsSource as System.Collections.ObjectModel.ObservableCollection<MelbeVex.Ui.Infrastructure.ICompetitor>;

            foreach (var obj in sourceManager.DraggingRows)
            {
                // Rows are checked again on drop, so a disallowed row is skipped while the others
                // are still added.
                if (!IsAllowed(obj))
                    continue;

                TeamMemberDto member;
                if (obj is PersonWrapper)
                {
                    var wrapper = obj as PersonWrapper;

                    // The dragged wrapper itself becomes the Competitor and takes this grid's
                    // category. DisplayName is set explicitly, so the new wrapper need not resolve
                    // it from the caches.
                    member = new TeamMemberDto
                     {
                         Competitor = wrapper,
                         Type = CategoryType,
                         NocCode = wrapper.NocCode
                     };
                    ItemsSource.Add(new TeamMemberWrapper(member) { DisplayName = wrapper.DisplayName });
                    competitors?.Remove(wrapper);
                }

                if (obj is CoupleWrapper)
                {
                    var wrapper = obj as CoupleWrapper;
                    member = new TeamMemberDto
                     {
                         Competitor = wrapper,
                         Type = CategoryType,
                         NocCode = wrapper.NocCode
                     };
                    ItemsSource.Add(new TeamMemberWrapper(member) { DisplayName = wrapper.DisplayName });
                    competitors?.Remove(wrapper);
                }
            }
        }

        /// <summary>
        /// A person is accepted for Men only when male, for Ladies only when female, never for
        /// Pairs or IceDance, and for any other category. A couple is accepted for every category
        /// except Men and Ladies. Anything else is rejected. Example: a female person dropped on
        /// Men fails the second check, while on SynchronizedSkating she passes.
        /// </summary>
        private bool IsAllowed(object item)
        {
            var person = item as PersonWrapper;
            if (person != null)
            {
                if (CategoryType == CategoryTypeDto.IceDance || CategoryType == CategoryTypeDto.Pairs)
                    return false;
                if (CategoryType == CategoryTypeDto.Men && person.Gender != PersonGender.Male)
                    return false;
                return CategoryType != CategoryTypeDto.Ladies || person.Gender == PersonGender.Female;
            }

            var couple = item as CoupleWrapper;
            if (couple != null)
            {
                if (CategoryType == CategoryTypeDto.Men || CategoryType == CategoryTypeDto.Ladies)
                    return false;
            }

            return couple != null;
        }

        #endregion
    }
}
