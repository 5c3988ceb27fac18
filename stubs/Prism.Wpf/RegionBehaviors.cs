// Stand-in for Prism's Prism.Regions.Behaviors: the region behaviours the bootstrapper registers.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Prism.Regions.Behaviors
{
    /// <summary>Creates the region of an element with a RegionName once the element is loaded or UpdateRegions runs.</summary>
    public class DelayedRegionCreationBehavior
    {
        private readonly RegionAdapterMappings regionAdapterMappings;
        private bool created;

        public DelayedRegionCreationBehavior(RegionAdapterMappings regionAdapterMappings)
        {
            this.regionAdapterMappings = regionAdapterMappings;
        }

        public DependencyObject TargetElement { get; set; }

        public void Attach()
        {
            RegionManager.UpdatingRegions += OnUpdatingRegions;
            if (TargetElement is FrameworkElement element)
                element.Loaded += (s, e) => RegionManager.UpdateRegions();
        }

        public void Detach() => RegionManager.UpdatingRegions -= OnUpdatingRegions;

        private void OnUpdatingRegions(object sender, EventArgs e) => TryCreateRegion();

        private void TryCreateRegion()
        {
            if (created || TargetElement == null)
                return;
            var regionManager = FindRegionManager(TargetElement);
            if (regionManager == null)
                return;
            var regionName = RegionManager.GetRegionName(TargetElement);
            var region = regionAdapterMappings.GetMapping(TargetElement.GetType()).Initialize(TargetElement, regionName);
            // An element whose region name is already in the manager gets a region that is quietly
            // left unregistered. In Prism the region is added to the manager, and its region
            // collection throws an ArgumentException for the repeated name.
            if (!regionManager.Regions.ContainsRegionWithName(regionName))
                regionManager.Regions.Add(region);
            created = true;
            Detach();
        }

        internal static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (var current = element; current != null; current = LogicalTreeHelper.GetParent(current) ?? (current is Visual ? VisualTreeHelper.GetParent(current) : null))
            {
                var regionManager = RegionManager.GetRegionManager(current);
                if (regionManager != null)
                    return regionManager;
            }
            return null;
        }
    }

    /// <summary>Adds the views registered in the view registry for the region's name.</summary>
    public class AutoPopulateRegionBehavior : RegionBehavior
    {
        public const string BehaviorKey = "AutoPopulate";

        private readonly IRegionViewRegistry regionViewRegistry;

        public AutoPopulateRegionBehavior(IRegionViewRegistry regionViewRegistry)
        {
            this.regionViewRegistry = regionViewRegistry;
        }

        protected override void OnAttach()
        {
            foreach (var view in regionViewRegistry.GetContents(Region.Name))
                Region.Add(view);
            regionViewRegistry.ContentRegistered += (s, e) =>
            {
                if (e.RegionName == Region.Name)
                    Region.Add(e.GetView());
            };
        }
    }

    /// <summary>Keeps IActiveAware views and their data contexts told whether they are active.</summary>
    public class RegionActiveAwareBehavior : RegionBehavior
    {
        public const string BehaviorKey = "ActiveAware";

        protected override void OnAttach()
        {
            Region.ActiveViews.CollectionChanged += (s, e) =>
            {
                Set(e.NewItems, true);
                Set(e.OldItems, false);
            };
        }

        private static void Set(System.Collections.IList items, bool active)
        {
            if (items == null)
                return;
            foreach (var item in items)
            {
                if (item is IActiveAware aware)
                    aware.IsActive = active;
                if (item is FrameworkElement element && element.DataContext is IActiveAware dataContextAware)
                    dataContextAware.IsActive = active;
            }
        }
    }

    /// <summary>Removes a deactivated view unless it or its data context asks to be kept alive.</summary>
    public class RegionMemberLifetimeBehavior : RegionBehavior
    {
        public const string BehaviorKey = "RegionMemberLifetimeBehavior";

        protected override void OnAttach()
        {
            Region.ActiveViews.CollectionChanged += (s, e) =>
            {
                if (e.Action != NotifyCollectionChangedAction.Remove)
                    return;
                foreach (var view in e.OldItems.Cast<object>().ToList())
                {
                    if (!KeepAlive(view) && Region.Views.Contains(view))
                        Region.Remove(view);
                }
            };
        }

        private static bool KeepAlive(object view)
        {
            if (view is IRegionMemberLifetime lifetime)
                return lifetime.KeepAlive;
            if (view is FrameworkElement element && element.DataContext is IRegionMemberLifetime dataContextLifetime)
                return dataContextLifetime.KeepAlive;
            // Only the view's own type is checked for the attribute. Prism also reads it from the
            // type of the view's data context.
            var attribute = (RegionMemberLifetimeAttribute)Attribute.GetCustomAttribute(view.GetType(), typeof(RegionMemberLifetimeAttribute));
            return attribute?.KeepAlive ?? true;
        }
    }

    /// <summary>Copies the host's RegionContext to the region.</summary>
    public class SyncRegionContextWithHostBehavior : RegionBehavior, IHostAwareRegionBehavior
    {
        public const string BehaviorKey = "SyncRegionContextWithHost";

        public DependencyObject HostControl { get; set; }

        protected override void OnAttach()
        {
            // The host's context is copied once, when the behaviour attaches. Prism keeps region
            // and host in step whenever either one later changes.
            if (HostControl != null)
                Region.Context = RegionManager.GetRegionContext(HostControl);
        }
    }
}
