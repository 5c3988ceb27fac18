// Stand-in for Prism's Prism.Regions: region manager, regions, view registry, navigation and region adapters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Practices.ServiceLocation;
using Prism.Regions.Behaviors;

[assembly: System.Windows.Markup.XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]
[assembly: System.Windows.Markup.XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]

namespace Prism.Regions
{
    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);

        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegionMemberLifetimeAttribute : Attribute
    {
        public bool KeepAlive { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ViewSortHintAttribute : Attribute
    {
        public ViewSortHintAttribute(string hint)
        {
            Hint = hint;
        }

        public string Hint { get; }
    }

    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters()
        {
        }

        public NavigationParameters(string query)
        {
            foreach (var pair in (query ?? string.Empty).TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=');
                entries.Add(new KeyValuePair<string, object>(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : null));
            }
        }

        public object this[string key]
        {
            get => entries.FirstOrDefault(e => e.Key == key).Value;
            set
            {
                entries.RemoveAll(e => e.Key == key);
                entries.Add(new KeyValuePair<string, object>(key, value));
            }
        }

        public int Count => entries.Count;

        public IEnumerable<string> Keys => entries.Select(e => e.Key);

        public void Add(string key, object value) => entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => entries.Any(e => e.Key == key);

        public T GetValue<T>(string key) => (T)this[key];

        public bool TryGetValue<T>(string key, out T value)
        {
            if (ContainsKey(key) && this[key] is T found)
            {
                value = found;
                return true;
            }
            value = default(T);
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString()
        {
            return entries.Count == 0 ? string.Empty
                : "?" + string.Join("&", entries.Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value?.ToString() ?? string.Empty)));
        }
    }

    public class NavigationContext
    {
        public NavigationContext(IRegionNavigationService navigationService, Uri uri) : this(navigationService, uri, null)
        {
        }

        public NavigationContext(IRegionNavigationService navigationService, Uri uri, NavigationParameters navigationParameters)
        {
            NavigationService = navigationService;
            Uri = uri;
            var text = uri?.OriginalString ?? string.Empty;
            var queryStart = text.IndexOf('?');
            Parameters = queryStart >= 0 ? new NavigationParameters(text.Substring(queryStart)) : new NavigationParameters();
            if (navigationParameters != null)
            {
                foreach (var parameter in navigationParameters)
                    Parameters.Add(parameter.Key, parameter.Value);
            }
        }

        public IRegionNavigationService NavigationService { get; }

        public Uri Uri { get; }

        public NavigationParameters Parameters { get; }

        /// <summary>The view name: the Uri without its query.</summary>
        public string ViewName
        {
            get
            {
                var text = Uri?.OriginalString ?? string.Empty;
                var queryStart = text.IndexOf('?');
                return queryStart >= 0 ? text.Substring(0, queryStart) : text;
            }
        }
    }

    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            Context = context;
            Result = result;
        }

        public NavigationResult(NavigationContext context, Exception error)
        {
            Context = context;
            Error = error;
            Result = false;
        }

        public NavigationContext Context { get; }

        public bool? Result { get; }

        public Exception Error { get; }
    }

    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    internal class ViewsCollection : ReadOnlyObservableCollection<object>, IViewsCollection
    {
        public ViewsCollection(ObservableCollection<object> list) : base(list)
        {
        }
    }

    public interface IRegionBehavior
    {
        IRegion Region { get; set; }

        void Attach();
    }

    public abstract class RegionBehavior : IRegionBehavior
    {
        public IRegion Region { get; set; }

        public bool IsAttached { get; private set; }

        public void Attach()
        {
            IsAttached = true;
            OnAttach();
        }

        protected abstract void OnAttach();
    }

    public interface IRegionBehaviorCollection : IEnumerable<KeyValuePair<string, IRegionBehavior>>
    {
        void Add(string key, IRegionBehavior regionBehavior);

        bool ContainsKey(string key);

        IRegionBehavior this[string key] { get; }
    }

    public class RegionBehaviorCollection : IRegionBehaviorCollection
    {
        private readonly IRegion region;
        private readonly Dictionary<string, IRegionBehavior> behaviors = new Dictionary<string, IRegionBehavior>();

        public RegionBehaviorCollection(IRegion region)
        {
            this.region = region;
        }

        public IRegionBehavior this[string key] => behaviors[key];

        public void Add(string key, IRegionBehavior regionBehavior)
        {
            behaviors.Add(key, regionBehavior);
            regionBehavior.Region = region;
            regionBehavior.Attach();
        }

        public bool ContainsKey(string key) => behaviors.ContainsKey(key);

        public IEnumerator<KeyValuePair<string, IRegionBehavior>> GetEnumerator() => behaviors.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IRegionBehaviorFactory : IEnumerable<string>
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);

        bool ContainsKey(string behaviorKey);

        IRegionBehavior CreateFromKey(string key);
    }

    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly IServiceLocator serviceLocator;
        private readonly Dictionary<string, Type> registeredBehaviors = new Dictionary<string, Type>();

        public RegionBehaviorFactory(IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (!registeredBehaviors.ContainsKey(behaviorKey))
                registeredBehaviors.Add(behaviorKey, behaviorType);
        }

        public bool ContainsKey(string behaviorKey) => registeredBehaviors.ContainsKey(behaviorKey);

        /// <summary>
        /// A key that was never registered throws the dictionary's KeyNotFoundException here, while
        /// Prism throws an ArgumentException.
        /// </summary>
        public IRegionBehavior CreateFromKey(string key) => (IRegionBehavior)serviceLocator.GetInstance(registeredBehaviors[key]);

        public IEnumerator<string> GetEnumerator() => registeredBehaviors.Keys.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        object Context { get; set; }

        IRegionManager RegionManager { get; set; }

        IRegionBehaviorCollection Behaviors { get; }

        IRegionNavigationService NavigationService { get; set; }

        IRegionManager Add(object view);

        IRegionManager Add(object view, string viewName);

        void Remove(object view);

        void RemoveAll();

        void Activate(object view);

        void Deactivate(object view);

        object GetView(string viewName);

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public class Region : IRegion
    {
        private readonly ObservableCollection<object> views = new ObservableCollection<object>();
        private readonly ObservableCollection<object> activeViews = new ObservableCollection<object>();
        private readonly Dictionary<object, string> viewNames = new Dictionary<object, string>();
        private IRegionNavigationService navigationService;

        public Region()
        {
            Views = new ViewsCollection(views);
            ActiveViews = new ViewsCollection(activeViews);
            Behaviors = new RegionBehaviorCollection(this);
        }

        public string Name { get; set; }

        public IViewsCollection Views { get; }

        public IViewsCollection ActiveViews { get; }

        public object Context { get; set; }

        public IRegionManager RegionManager { get; set; }

        public IRegionBehaviorCollection Behaviors { get; }

        public IRegionNavigationService NavigationService
        {
            get
            {
                if (navigationService == null)
                {
                    navigationService = ServiceLocator.Current.GetInstance<IRegionNavigationService>();
                    navigationService.Region = this;
                }
                return navigationService;
            }
            set => navigationService = value;
        }

        public IRegionManager Add(object view) => Add(view, null);

        public IRegionManager Add(object view, string viewName)
        {
            // Views are kept in the order they were added, and the same view or name may be added
            // twice. Prism orders views by ViewSortHintAttribute and throws an
            // InvalidOperationException for a view or a name the region already holds.
            views.Add(view);
            if (viewName != null)
                viewNames[view] = viewName;
            return RegionManager;
        }

        public void Remove(object view)
        {
            // A view that is not in the region is ignored here, while Prism throws an
            // ArgumentException.
            activeViews.Remove(view);
            views.Remove(view);
            viewNames.Remove(view);
        }

        public void RemoveAll()
        {
            foreach (var view in views.ToList())
                Remove(view);
        }

        public virtual void Activate(object view)
        {
            // Any object is activated here, even one that is not in Views, and Deactivate likewise
            // accepts any object. Prism throws an ArgumentException for a view the region does not
            // contain.
            if (!activeViews.Contains(view))
                activeViews.Add(view);
        }

        public virtual void Deactivate(object view) => activeViews.Remove(view);

        public object GetView(string viewName) => viewNames.FirstOrDefault(v => v.Value == viewName).Key;

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            NavigationService.RequestNavigate(target, navigationCallback, navigationParameters);
        }
    }

    /// <summary>
    /// ActiveViews here holds only views passed to Activate, so an added view is inactive until it
    /// is activated. In Prism an AllActiveRegion reports all of its views as active.
    /// </summary>
    public class AllActiveRegion : Region
    {
        public override void Deactivate(object view)
        {
            throw new InvalidOperationException("Deactivation is not possible in this type of region.");
        }
    }

    public class SingleActiveRegion : Region
    {
        /// <summary>
        /// Every active view is deactivated first, even the one being activated. So activating the
        /// view that is already active raises a Remove and then an Add on ActiveViews, and
        /// RegionMemberLifetimeBehavior then drops that view from Views unless it is kept alive.
        /// Prism deactivates only a different current view.
        /// </summary>
        public override void Activate(object view)
        {
            foreach (var active in ActiveViews.ToList())
                base.Deactivate(active);
            base.Activate(view);
        }
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    public class RegionCollection : IRegionCollection
    {
        private readonly IRegionManager regionManager;
        private readonly List<IRegion> regions = new List<IRegion>();

        public RegionCollection(IRegionManager regionManager)
        {
            this.regionManager = regionManager;
        }

        /// <summary>Like Prism, looks up after creating the waiting regions (those of a view just navigated to).</summary>
        public IRegion this[string regionName]
        {
            get
            {
                RegionManager.UpdateRegions();
                return regions.FirstOrDefault(r => r.Name == regionName)
                    ?? throw new KeyNotFoundException($"The region manager does not contain the {regionName} region.");
            }
        }

        public void Add(IRegion region)
        {
            if (regions.Any(r => r.Name == region.Name))
                throw new ArgumentException($"Region with the given name is already registered: {region.Name}");
            regions.Add(region);
            region.RegionManager = regionManager;
        }

        public bool Remove(string regionName)
        {
            var region = regions.FirstOrDefault(r => r.Name == regionName);
            if (region == null)
                return false;
            regions.Remove(region);
            region.RegionManager = null;
            return true;
        }

        public bool ContainsRegionWithName(string regionName)
        {
            RegionManager.UpdateRegions();
            return regions.Any(r => r.Name == regionName);
        }

        public IEnumerator<IRegion> GetEnumerator() => regions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager CreateRegionManager();

        IRegionManager AddToRegion(string regionName, object view);

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);

        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, Uri source);

        void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback);

        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback);

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, Uri source, NavigationParameters navigationParameters);

        void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), null);

        public static readonly DependencyProperty RegionContextProperty =
            DependencyProperty.RegisterAttached("RegionContext", typeof(object), typeof(RegionManager), null);

        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        /// <summary>Raised by UpdateRegions so that regions waiting for creation are created.</summary>
        public static event EventHandler UpdatingRegions;

        public IRegionCollection Regions { get; }

        public static void SetRegionName(DependencyObject regionTarget, string regionName) => regionTarget.SetValue(RegionNameProperty, regionName);

        public static string GetRegionName(DependencyObject regionTarget) => (string)regionTarget.GetValue(RegionNameProperty);

        public static void SetRegionManager(DependencyObject target, IRegionManager value) => target.SetValue(RegionManagerProperty, value);

        public static IRegionManager GetRegionManager(DependencyObject target) => (IRegionManager)target.GetValue(RegionManagerProperty);

        public static void SetRegionContext(DependencyObject target, object value) => target.SetValue(RegionContextProperty, value);

        public static object GetRegionContext(DependencyObject target) => target.GetValue(RegionContextProperty);

        private static bool updatingRegions;

        public static void UpdateRegions()
        {
            // A region created during the update looks itself up, which must not start another update.
            if (updatingRegions)
                return;
            updatingRegions = true;
            try
            {
                UpdatingRegions?.Invoke(null, EventArgs.Empty);
            }
            finally
            {
                updatingRegions = false;
            }
        }

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(element))
                return;
            var behavior = ServiceLocator.Current.GetInstance<DelayedRegionCreationBehavior>();
            behavior.TargetElement = element;
            behavior.Attach();
        }

        public IRegionManager CreateRegionManager() => new RegionManager();

        public IRegionManager AddToRegion(string regionName, object view)
        {
            Regions[regionName].Add(view);
            return this;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, viewType);
            return this;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, getContentDelegate);
            return this;
        }

        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            navigationCallback = navigationCallback ?? (_ => { });
            if (!Regions.ContainsRegionWithName(regionName))
            {
                navigationCallback(new NavigationResult(new NavigationContext(null, source, navigationParameters), false));
                return;
            }
            Regions[regionName].RequestNavigate(source, navigationCallback, navigationParameters);
        }

        public void RequestNavigate(string regionName, string source) => RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), null, null);

        public void RequestNavigate(string regionName, Uri source) => RequestNavigate(regionName, source, null, null);

        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback) => RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), navigationCallback, null);

        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback) => RequestNavigate(regionName, source, navigationCallback, null);

        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters) => RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), null, navigationParameters);

        public void RequestNavigate(string regionName, Uri source, NavigationParameters navigationParameters) => RequestNavigate(regionName, source, null, navigationParameters);

        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters) => RequestNavigate(regionName, new Uri(source, UriKind.RelativeOrAbsolute), navigationCallback, navigationParameters);
    }

    public class ViewRegisteredEventArgs : EventArgs
    {
        public ViewRegisteredEventArgs(string regionName, Func<object> getViewDelegate)
        {
            RegionName = regionName;
            GetView = getViewDelegate;
        }

        public string RegionName { get; }

        public Func<object> GetView { get; }
    }

    public interface IRegionViewRegistry
    {
        event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        IEnumerable<object> GetContents(string regionName);

        void RegisterViewWithRegion(string regionName, Type viewType);

        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    public class RegionViewRegistry : IRegionViewRegistry
    {
        private readonly IServiceLocator locator;
        private readonly List<KeyValuePair<string, Func<object>>> registeredContent = new List<KeyValuePair<string, Func<object>>>();

        public RegionViewRegistry(IServiceLocator locator)
        {
            this.locator = locator;
        }

        public event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        public IEnumerable<object> GetContents(string regionName)
        {
            return registeredContent.Where(c => c.Key == regionName).Select(c => c.Value()).ToList();
        }

        public void RegisterViewWithRegion(string regionName, Type viewType) => RegisterViewWithRegion(regionName, () => locator.GetInstance(viewType));

        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            registeredContent.Add(new KeyValuePair<string, Func<object>>(regionName, getContentDelegate));
            ContentRegistered?.Invoke(this, new ViewRegisteredEventArgs(regionName, getContentDelegate));
        }
    }

    public interface IRegionNavigationJournalEntry
    {
        Uri Uri { get; set; }

        NavigationParameters Parameters { get; set; }
    }

    public class RegionNavigationJournalEntry : IRegionNavigationJournalEntry
    {
        public Uri Uri { get; set; }

        public NavigationParameters Parameters { get; set; }
    }

    public interface IRegionNavigationJournal
    {
        bool CanGoBack { get; }

        bool CanGoForward { get; }

        IRegionNavigationJournalEntry CurrentEntry { get; }

        INavigateAsync NavigationTarget { get; set; }

        void GoBack();

        void GoForward();

        void RecordNavigation(IRegionNavigationJournalEntry entry);

        void Clear();
    }

    public interface INavigateAsync
    {
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public class RegionNavigationJournal : IRegionNavigationJournal
    {
        private readonly Stack<IRegionNavigationJournalEntry> backStack = new Stack<IRegionNavigationJournalEntry>();
        private readonly Stack<IRegionNavigationJournalEntry> forwardStack = new Stack<IRegionNavigationJournalEntry>();
        private bool isNavigatingInternal;

        public bool CanGoBack => backStack.Count > 0;

        public bool CanGoForward => forwardStack.Count > 0;

        public IRegionNavigationJournalEntry CurrentEntry { get; private set; }

        public INavigateAsync NavigationTarget { get; set; }

        public void GoBack()
        {
            if (!CanGoBack)
                return;
            var entry = backStack.Peek();
            InternalNavigate(entry, result =>
            {
                if (result != true)
                    return;
                if (CurrentEntry != null)
                    forwardStack.Push(CurrentEntry);
                backStack.Pop();
                CurrentEntry = entry;
            });
        }

        public void GoForward()
        {
            if (!CanGoForward)
                return;
            var entry = forwardStack.Peek();
            InternalNavigate(entry, result =>
            {
                if (result != true)
                    return;
                if (CurrentEntry != null)
                    backStack.Push(CurrentEntry);
                forwardStack.Pop();
                CurrentEntry = entry;
            });
        }

        public void RecordNavigation(IRegionNavigationJournalEntry entry)
        {
            if (isNavigatingInternal)
                return;
            if (CurrentEntry != null)
                backStack.Push(CurrentEntry);
            forwardStack.Clear();
            CurrentEntry = entry;
        }

        public void Clear()
        {
            CurrentEntry = null;
            backStack.Clear();
            forwardStack.Clear();
        }

        private void InternalNavigate(IRegionNavigationJournalEntry entry, Action<bool?> callback)
        {
            isNavigatingInternal = true;
            NavigationTarget.RequestNavigate(entry.Uri, result =>
            {
                isNavigatingInternal = false;
                callback(result.Result);
            }, entry.Parameters);
        }
    }

    public interface IRegionNavigationContentLoader
    {
        object LoadContent(IRegion region, NavigationContext navigationContext);
    }

    /// <summary>Reuses a view of the region that accepts the navigation, else resolves the view by its name.</summary>
    public class RegionNavigationContentLoader : IRegionNavigationContentLoader
    {
        private readonly IServiceLocator serviceLocator;

        public RegionNavigationContentLoader(IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        public object LoadContent(IRegion region, NavigationContext navigationContext)
        {
            var viewName = navigationContext.ViewName;
            var candidate = region.Views.FirstOrDefault(view =>
                (view.GetType().Name == viewName || view.GetType().FullName == viewName)
                && RegionNavigationService.Navigable(view).All(n => n.IsNavigationTarget(navigationContext)));
            if (candidate != null)
                return candidate;
            // The name is used as it stands, so a Uri of "/Name" matches no view of type Name and
            // is resolved under "/Name". Prism trims the leading slash and wraps a failed
            // resolution in an InvalidOperationException.
            var created = serviceLocator.GetInstance<object>(viewName);
            region.Add(created);
            return created;
        }
    }

    public class RegionNavigationEventArgs : EventArgs
    {
        public RegionNavigationEventArgs(NavigationContext navigationContext)
        {
            NavigationContext = navigationContext;
        }

        public NavigationContext NavigationContext { get; }
    }

    public interface IRegionNavigationService : INavigateAsync
    {
        IRegion Region { get; set; }

        IRegionNavigationJournal Journal { get; }

        event EventHandler<RegionNavigationEventArgs> Navigated;
    }

    public class RegionNavigationService : IRegionNavigationService
    {
        private readonly IRegionNavigationContentLoader regionNavigationContentLoader;

        public RegionNavigationService(IServiceLocator serviceLocator, IRegionNavigationContentLoader regionNavigationContentLoader, IRegionNavigationJournal journal)
        {
            this.regionNavigationContentLoader = regionNavigationContentLoader;
            Journal = journal;
            Journal.NavigationTarget = this;
        }

        public IRegion Region { get; set; }

        public IRegionNavigationJournal Journal { get; }

        public event EventHandler<RegionNavigationEventArgs> Navigated;

        internal static IEnumerable<INavigationAware> Navigable(object view)
        {
            if (view is INavigationAware aware)
                yield return aware;
            if (view is FrameworkElement element && element.DataContext is INavigationAware dataContextAware && !ReferenceEquals(dataContextAware, view))
                yield return dataContextAware;
        }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            // A null callback becomes a no-op here, while Prism throws an ArgumentNullException.
            navigationCallback = navigationCallback ?? (_ => { });
            var context = new NavigationContext(this, target, navigationParameters);
            try
            {
                var confirming = Region.ActiveViews.SelectMany(Navigable).OfType<IConfirmNavigationRequest>().ToList();
                ConfirmThenNavigate(confirming, 0, context, navigationCallback);
            }
            catch (Exception e)
            {
                navigationCallback(new NavigationResult(context, e));
            }
        }

        private void ConfirmThenNavigate(IList<IConfirmNavigationRequest> confirming, int index, NavigationContext context, Action<NavigationResult> navigationCallback)
        {
            if (index < confirming.Count)
            {
                confirming[index].ConfirmNavigationRequest(context, canNavigate =>
                {
                    if (canNavigate)
                        ConfirmThenNavigate(confirming, index + 1, context, navigationCallback);
                    else
                        navigationCallback(new NavigationResult(context, false));
                });
                return;
            }

            foreach (var active in Region.ActiveViews.ToList())
            {
                foreach (var aware in Navigable(active))
                    aware.OnNavigatedFrom(context);
            }

            var view = regionNavigationContentLoader.LoadContent(Region, context);
            Region.Activate(view);
            Journal.RecordNavigation(new RegionNavigationJournalEntry { Uri = context.Uri, Parameters = context.Parameters });
            foreach (var aware in Navigable(view))
                aware.OnNavigatedTo(context);
            navigationCallback(new NavigationResult(context, true));
            Navigated?.Invoke(this, new RegionNavigationEventArgs(context));
        }
    }

    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegionBehaviorFactory = regionBehaviorFactory;
        }

        protected IRegionBehaviorFactory RegionBehaviorFactory { get; }

        public IRegion Initialize(T regionTarget, string regionName)
        {
            var region = CreateRegion();
            region.Name = regionName;
            Adapt(region, regionTarget);
            AttachBehaviors(region, regionTarget);
            AttachDefaultBehaviors(region, regionTarget);
            return region;
        }

        IRegion IRegionAdapter.Initialize(object regionTarget, string regionName) => Initialize((T)regionTarget, regionName);

        protected virtual void AttachDefaultBehaviors(IRegion region, T regionTarget)
        {
            foreach (var key in RegionBehaviorFactory)
            {
                if (!region.Behaviors.ContainsKey(key))
                {
                    var behavior = RegionBehaviorFactory.CreateFromKey(key);
                    if (behavior is IHostAwareRegionBehavior hostAware)
                        hostAware.HostControl = regionTarget as DependencyObject;
                    region.Behaviors.Add(key, behavior);
                }
            }
        }

        protected virtual void AttachBehaviors(IRegion region, T regionTarget)
        {
        }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }

    public interface IHostAwareRegionBehavior : IRegionBehavior
    {
        DependencyObject HostControl { get; set; }
    }

    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> mappings = new Dictionary<Type, IRegionAdapter>();

        /// <summary>
        /// A control type registered twice throws the ArgumentException of Dictionary.Add, while
        /// Prism throws an InvalidOperationException.
        /// </summary>
        public void RegisterMapping(Type controlType, IRegionAdapter adapter) => mappings.Add(controlType, adapter);

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var type = controlType; type != null; type = type.BaseType)
            {
                if (mappings.TryGetValue(type, out var adapter))
                    return adapter;
            }
            throw new KeyNotFoundException($"No region adapter is registered for {controlType}.");
        }
    }

    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        /// <summary>
        /// A ContentControl that already has content, or a binding on Content, is taken over here
        /// and its content is replaced by the active view. Prism's adapter throws an
        /// InvalidOperationException for such a control.
        /// </summary>
        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                    region.Activate(e.NewItems[0]);
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }

    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        public ItemsControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            // A preset ItemsSource is overwritten here, and items declared in the control make WPF
            // throw when ItemsSource is set. Prism throws for a preset ItemsSource and moves
            // declared items into the region before clearing them.
            regionTarget.ItemsSource = region.Views;
        }

        protected override IRegion CreateRegion() => new AllActiveRegion();
    }

    public class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, Selector regionTarget)
        {
            regionTarget.ItemsSource = region.Views;
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.SelectedItem = region.ActiveViews.FirstOrDefault();
            // Clearing the selection deactivates nothing here, and a reselected view is activated
            // again even when it is already active. Prism's selector synchronisation deactivates
            // items that lose their selection and skips views that are already active.
            regionTarget.SelectionChanged += (s, e) =>
            {
                if (regionTarget.SelectedItem != null && region.Views.Contains(regionTarget.SelectedItem))
                    region.Activate(regionTarget.SelectedItem);
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }
}
