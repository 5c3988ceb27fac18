/*
 * Mirrors a Prism region's view collection into a TreeViewItem's Items, so the item shows the
 * region's views as its children.
 */
using System.Collections.Specialized;
using System.Windows.Controls;
using Prism.Regions;

namespace MelbeVex.Ui.Shell
{
    /// <summary>
    /// Lets a TreeViewItem host a region: the region's views become the item's children, in the
    /// order they are added, and all of them stay active.
    /// </summary>
    public class TreeViewItemRegionAdapter : RegionAdapterBase<TreeViewItem>
    {
        public TreeViewItemRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        /// <summary>
        /// Only changes made after this subscription are mirrored; views already in the region at
        /// this point are not copied into Items.
        /// </summary>
        protected override void Adapt(IRegion region, TreeViewItem regionTarget)
        {
            region.Views.CollectionChanged += (sender, e) =>
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (var view in e.NewItems)
                        {
                            regionTarget.Items.Add(view);
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (var view in e.OldItems)
                        {
                            regionTarget.Items.Remove(view);
                        }
                        break;
                    // Reset carries no item lists, so the whole child collection is emptied.
                    case NotifyCollectionChangedAction.Reset:
                        regionTarget.Items.Clear();
                        break;
                }
            };
        }

        /// <summary>
        /// Prism calls this to create the region that Adapt then receives.
        /// </summary>
        protected override IRegion CreateRegion() => new AllActiveRegion();
    }
}
