/*
 * Loads every skating element from the database once at startup into five in-memory dictionaries
 * and serves lookups by abbreviation and element group. Start calls Init, which seeds named
 * entries in the process-wide MemoryCache, clears the ElementTypeExtension registries, fills the
 * dictionaries and the two version strings, then rolls the read-only transaction back. Each
 * dictionary is kept both in a field and in a MemoryCache entry: the public Get*Elements lists
 * read the fields, while the Find* lookups read the cache entries. Keys are a lowercased
 * abbreviation plus "_" plus the group, and lookups rebuild that key from caller input.
 */
#region Imports

using Castle.Core;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;

#endregion

namespace MelbeVex.Calculation.Calculator.Helpers
{
    public class ElementCache : IElementCache, IStartable
    {
        /// <summary>
        /// Cache entry names in MemoryCache.Default; the two version names are also the Keyword
        /// values FillVersions queries in ConfigurationInformation.
        /// </summary>
        private const string ELEMENT_ICE_DANCE = "ElementIceDance";
        private const string ELEMENT_SINGLES_AND_PAIRS = "ElementSinglePairs";
        private const string ELEMENT_SOLO_ICE_DANCE = "ElementSoloIceDance";
        private const string ELEMENT_SYNCHRONIZED_SKATING = "ElementSynchronizedSkating";
        private const string ELEMENT_SYNCHRONIZED_SKATING_DIFFICULTY_COMBINATIONS = "ElementSynchronizedSkatingDifficultyCombinations";
        private const string ELEMENT_VERSION = "ElementVersion";
        /// <summary>
        /// Detects an ice dance or solo ice dance abbreviation whose markers FindIceDanceElement
        /// and FindSoloIceDanceElement strip; the check is case-insensitive because the input is
        /// uppercased first.
        /// </summary>
        private const string KEY_POINT = "KP";
        private const string SYNCHRONIZED_ELEMENT_VERSION = "SynchronizedElementVersion";

        /// <summary>
        /// Process-wide default cache, so entries outlive this instance and are shared with any
        /// other code that uses the same names.
        /// </summary>
        private readonly MemoryCache _cache = MemoryCache.Default;

        private ConcurrentDictionary<string, Element> _elementListIceDance;

        private ConcurrentDictionary<string, Element> _elementListSinglePairs;

        private ConcurrentDictionary<string, Element> _elementListSoloIceDance;

        private ConcurrentDictionary<string, Element> _elementListSynchronizedSkating;

        /// <summary>
        /// Maps each difficulty combination name, not the element abbreviation, to its owning
        /// synchronized skating element; several keys can point to one element.
        /// </summary>
        private ConcurrentDictionary<string, Element> _elementListSynchronizedSkatingDifficultyCombinations;

        #region IElementChache Members

        public ILoggingWrapper LoggingWrapper { get; set; }

        public ISessionManager SessionManager { get; set; }

        /// <summary>
        ///   This method returns a element of the static cache.
        /// </summary>
        public Element FindElement(string abbreviation, Segment segment)
        {
            return FindElement(abbreviation, segment.GetElementGroup());
        }

        /// <summary>
        ///   This method returns a element of the static cache.
        /// </summary>
        public Element FindElement(string abbreviation, ElementGroup group)
        {
            // Empty or null abbreviations return null before any dictionary is touched, so no
            // warning is logged for them.
            if (string.IsNullOrEmpty(abbreviation))
            {
                return null;
            }

            Element element = null;
            // A family is searched only when its All* flag contains every bit of the requested
            // group; a group value of zero passes every HasFlag test and enters all four branches.
            // If the exact-group lookup misses, the method returns the family-wide retry at once,
            // even when that is also null. A hit does not return: a later branch whose flag also
            // covers the group replaces it.
            if (ElementGroup.AllSinglesPairs.HasFlag(group))
            {
                element = FindSinglePairsElement(abbreviation, group);
                if (element == null)
                {
                    return FindSinglePairsElement(abbreviation, ElementGroup.AllSinglesPairs);
                }
            }

            if (ElementGroup.AllIceDance.HasFlag(group))
            {
                element = FindIceDanceElement(abbreviation, group);
                if (element == null)
                {
                    return FindIceDanceElement(abbreviation, ElementGroup.AllIceDance);
                }
            }

            if (ElementGroup.AllSoloIceDance.HasFlag(group))
            {
                element = FindSoloIceDanceElement(abbreviation, group);
                if (element == null)
                {
                    return FindSoloIceDanceElement(abbreviation, ElementGroup.AllSoloIceDance);
                }
            }

            if (ElementGroup.AllSynchronizedSkating.HasFlag(group))
            {
                // Unlike FindElementName, synchronized skating is matched against
                // difficulty-combination names here.
                element = FindSynchronizedSkatingElementDifficultyCombinations(abbreviation, group);
                if (element == null)
                {
                    return FindSynchronizedSkatingElementDifficultyCombinations(abbreviation, ElementGroup.AllSynchronizedSkating);
                }
            }

            return element;
        }

        /// <summary>
        ///   This method returns a element of the static cache.
        /// </summary>
        public Element FindElementName(string abbreviation, ElementGroup group)
        {
            if (string.IsNullOrEmpty(abbreviation))
            {
                return null;
            }

            // Same family order and fallback as FindElement; the only difference is the
            // synchronized branch.
            Element element = null;
            if (ElementGroup.AllSinglesPairs.HasFlag(group))
            {
                element = FindSinglePairsElement(abbreviation, group);
                if (element == null)
                {
                    return FindSinglePairsElement(abbreviation, ElementGroup.AllSinglesPairs);
                }
            }

            if (ElementGroup.AllIceDance.HasFlag(group))
            {
                element = FindIceDanceElement(abbreviation, group);
                if (element == null)
                {
                    return FindIceDanceElement(abbreviation, ElementGroup.AllIceDance);
                }
            }

            if (ElementGroup.AllSoloIceDance.HasFlag(group))
            {
                element = FindSoloIceDanceElement(abbreviation, group);
                if (element == null)
                {
                    return FindSoloIceDanceElement(abbreviation, ElementGroup.AllSoloIceDance);
                }
            }

            if (ElementGroup.AllSynchronizedSkating.HasFlag(group))
            {
                // Looks in the synchronized dictionary keyed by element abbreviation rather than
                // by difficulty-combination name.
                element = FindSynchronizedSkatingElement(abbreviation, group);
                if (element == null)
                {
                    return FindSynchronizedSkatingElement(abbreviation, ElementGroup.AllSynchronizedSkating);
                }
            }

            return element;
        }

        /// <summary>
        ///   This method returns a element of the static cache.
        /// </summary>
        public Element FindElementName(string abbreviation, Segment segment)
        {
            return FindElementName(abbreviation, segment.GetElementGroup());
        }

        /// <summary>
        ///   This method returns a list of all elements in the static cache.
        /// </summary>
        public List<Element> GetAllElements()
        {
            // Concatenates the four element families and excludes the difficulty-combination map,
            // so each synchronized element appears once; the result is sorted by SortCode.
            var elementList = new List<Element>(GetSinglesPairsElements());
            elementList.AddRange(GetIceDanceElements());
            elementList.AddRange(GetSoloIceDanceElements());
            elementList.AddRange(GetSynchronizedSkatingElements());

            return elementList
                .OrderBy(element => element.SortCode)
                .ToList();
        }

        /// <summary>
        ///   This method returns the element version
        /// </summary>
        public string GetElementVersion()
        {
            // CreateCache seeds this entry with 0, so the result is "0" when the database has no
            // version, provided Init has run.
            return _cache[ELEMENT_VERSION].ToString();
        }

        /// <summary>
        ///   This method returns a list of all ice dance elements in the static cache.
        /// </summary>
        public List<ElementIceDance> GetIceDanceElements()
        {
            // The `as` casts never produce nulls here, because FillList adds only ElementIceDance
            // objects to this dictionary; the same holds for the other list methods. All of them
            // throw before Init, when the fields are still null.
            return _elementListIceDance.Values
                .Select(element => element as ElementIceDance)
                .ToList();
        }

        /// <summary>
        ///   This method returns a list of all singles/pairs elements in the static cache.
        /// </summary>
        public List<ElementSinglePair> GetSinglesPairsElements()
        {
            return _elementListSinglePairs.Values
                .Select(element => element as ElementSinglePair)
                .ToList();
        }

        /// <summary>
        ///   This method returns a list of all solo ice dance elements in the static cache.
        /// </summary>
        public List<ElementSoloIceDance> GetSoloIceDanceElements()
        {
            return _elementListSoloIceDance.Values
                .Select(element => element as ElementSoloIceDance)
                .ToList();
        }

        /// <summary>
        ///   This method returns the element version
        /// </summary>
        public string GetSynchronizedElementVersion()
        {
            return _cache[SYNCHRONIZED_ELEMENT_VERSION].ToString();
        }

        /// <summary>
        ///   This method returns a list of all synchronized skating elements in the static cache.
        /// </summary>
        public List<ElementSynchronizedSkating> GetSynchronizedSkatingElements()
        {
            return _elementListSynchronizedSkating.Values
                .Select(element => element as ElementSynchronizedSkating)
                .ToList();
        }

        public void Init()
        {
            // Fresh dictionaries on every Init, so a repeated Init does not merge with previous
            // results; the old dictionaries stay in the cache until FillList replaces the entries.
            _elementListSinglePairs = new ConcurrentDictionary<string, Element>();
            _elementListIceDance = new ConcurrentDictionary<string, Element>();
            _elementListSoloIceDance = new ConcurrentDictionary<string, Element>();
            _elementListSynchronizedSkatingDifficultyCombinations = new ConcurrentDictionary<string, Element>();
            _elementListSynchronizedSkating = new ConcurrentDictionary<string, Element>();

            // The transaction exists only to read; it is rolled back at the end, so nothing loaded
            // here is ever committed.
            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    // Seeds each entry with 0 only if it is absent, so after a restart of this
                    // component the previous process-wide values stay until FillList or
                    // FillVersions overwrite them.
                    CreateCache(ELEMENT_SINGLES_AND_PAIRS);
                    CreateCache(ELEMENT_ICE_DANCE);
                    CreateCache(ELEMENT_SOLO_ICE_DANCE);
                    CreateCache(ELEMENT_SYNCHRONIZED_SKATING_DIFFICULTY_COMBINATIONS);
                    CreateCache(ELEMENT_SYNCHRONIZED_SKATING);
                    CreateCache(ELEMENT_VERSION);
                    CreateCache(SYNCHRONIZED_ELEMENT_VERSION);

                    // The type registries are cleared before refilling, so repeated Init calls do
                    // not accumulate stale abbreviations.
                    ElementTypeExtension.ClearSkatingElements();
                    ElementTypeExtension.ClearSynchronizedElements();

                    FillList(session);
                    FillVersions(session);

                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Castle calls this on container startup; Init runs synchronously, so lookups are ready
        /// once Start returns.
        /// </summary>
        public void Start()
        {
            Init();
            LoggingWrapper.Info("Element Cache Start");
        }

        /// <summary>
        ///   Creates a new cache if not exist.
        /// </summary>
        private void CreateCache(string cacheName)
        {
            if (_cache[cacheName] != null)
            {
                return;
            }

            var cacheItemPolicy = new CacheItemPolicy();
            _cache.Set(cacheName, 0, cacheItemPolicy);
        }

        /// <summary>
        ///   Fills the elements in the memory cache.
        /// </summary>
        private void FillList(ISession session)
        {
            // Eager-fetching three collections can return the same root entity on several rows;
            // Distinct collapses them before each element is keyed. Each family's loop ends by
            // publishing its dictionary into the cache entry the lookups read.
            foreach (ElementIceDance iceDance in session.QueryOver<ElementIceDance>()
                .Fetch(dance => dance.GoeMinus).Eager
                .Fetch(dance => dance.GoePlus).Eager
                .Fetch(dance => dance.AdditionalNames).Eager
                .List().Distinct().ToList())
            {
                // Key example: abbreviation "AbC" in group G becomes "abc_G". On a duplicate key
                // the first element is kept and a warning is logged, but the type registration
                // below still runs for the duplicate.
                string abbreviation = iceDance.Abbreviation.ToLower() + "_" + iceDance.Group;

                if (!_elementListIceDance.TryAdd(abbreviation, iceDance))
                {
                    LogWaring(abbreviation);
                }

                ElementTypeExtension.AddSkatingElement(iceDance.Abbreviation, iceDance.Type);
            }

            _cache[ELEMENT_ICE_DANCE] = _elementListIceDance;

            foreach (ElementSoloIceDance soloIceDance in session.QueryOver<ElementSoloIceDance>()
                .Fetch(dance => dance.GoeMinus).Eager
                .Fetch(dance => dance.GoePlus).Eager
                .Fetch(dance => dance.AdditionalNames).Eager
                .List().Distinct().ToList())
            {
                string abbreviation = soloIceDance.Abbreviation.ToLower() + "_" + soloIceDance.Group;

                if (!_elementListSoloIceDance.TryAdd(abbreviation, soloIceDance))
                {
                    LogWaring(abbreviation);
                }

                ElementTypeExtension.AddSkatingElement(soloIceDance.Abbreviation, soloIceDance.Type);
            }

            _cache[ELEMENT_SOLO_ICE_DANCE] = _elementListSoloIceDance;

            foreach (ElementSinglePair singlePair in session.QueryOver<ElementSinglePair>()
                .Fetch(pair => pair.GoeMinus).Eager
                .Fetch(pair => pair.GoePlus).Eager
                .Fetch(pair => pair.AdditionalNames).Eager
                .List().Distinct().ToList())
            {
                string abbreviation = singlePair.Abbreviation.ToLower() + "_" + singlePair.Group;

                if (!_elementListSinglePairs.TryAdd(abbreviation, singlePair))
                {
                    LogWaring(abbreviation);
                }

                ElementTypeExtension.AddSkatingElement(singlePair.Abbreviation, singlePair.Type);
            }

            _cache[ELEMENT_SINGLES_AND_PAIRS] = _elementListSinglePairs;

            foreach (ElementSynchronizedSkating synchronizedSkating in session.QueryOver<ElementSynchronizedSkating>()
                .Fetch(skating => skating.GoeMinus).Eager
                .Fetch(skating => skating.GoePlus).Eager
                .Fetch(skating => skating.AdditionalNames).Eager
                .List().Distinct().ToList())
            {
                // Synchronized elements are registered with AddSynchronizedElement instead of
                // AddSkatingElement, which keeps them in the separate registry cleared by
                // ClearSynchronizedElements.
                string abbreviation = synchronizedSkating.Abbreviation.ToLower() + "_" + synchronizedSkating.Group;

                if (!_elementListSynchronizedSkating.TryAdd(abbreviation, synchronizedSkating))
                {
                    LogWaring(abbreviation);
                }

                ElementTypeExtension.AddSynchronizedElement(
                    synchronizedSkating.Abbreviation,
                    synchronizedSkating.Type);

                // Every combination is keyed by its own name with the parent's group, and the
                // value is the parent element. A null Name yields a key of just "_" plus the
                // group, because concatenating null adds nothing.
                foreach (DifficultyCombination combination in synchronizedSkating.DifficultyCombinations)
                {
                    abbreviation = combination.Name?.ToLower() + "_" + synchronizedSkating.Group;

                    if (!_elementListSynchronizedSkatingDifficultyCombinations.TryAdd(
                        abbreviation,
                        synchronizedSkating))
                    {
                        LogWaring(abbreviation);
                    }
                }
            }

            // Both synchronized entries are published only after the loop, so the difficulty map
            // is complete before any lookup can see it.
            _cache[ELEMENT_SYNCHRONIZED_SKATING_DIFFICULTY_COMBINATIONS] = _elementListSynchronizedSkatingDifficultyCombinations;
            _cache[ELEMENT_SYNCHRONIZED_SKATING]                         = _elementListSynchronizedSkating;
        }

        private void FillVersions(ISession session)
        {
            // SingleOrDefault expects at most one row per keyword; a missing row gives null
            // through the null-conditional, and the cached version is then left unchanged.
            string version = session.QueryOver<ConfigurationInformation>()
                .Where(key => key.Keyword == ELEMENT_VERSION)
                .SingleOrDefault()
                ?.Value;

            if (!string.IsNullOrEmpty(version))
            {
                _cache[ELEMENT_VERSION] = version;
            }

            string synchronizedVersion = session.QueryOver<ConfigurationInformation>()
                .Where(key => key.Keyword == SYNCHRONIZED_ELEMENT_VERSION)
                .SingleOrDefault()
                ?.Value;

            if (!string.IsNullOrEmpty(synchronizedVersion))
            {
                _cache[SYNCHRONIZED_ELEMENT_VERSION] = synchronizedVersion;
            }
        }

        /// <summary>
        /// Shared lookup behind every Find* helper. It lowercases the input and, for synchronized
        /// groups, removes the "+d1" to "+d4" suffixes; it then appends "_" plus the group and
        /// passes the result through RemoveInvalidSigns. Example: "XY+D2" becomes "xy+d2", then
        /// "xy", then "xy_" plus the group. A null dictionary or a miss logs a warning with the
        /// search key and returns null.
        /// </summary>
        private Element FindElement(
            string abbreviation,
            ElementGroup group,
            IReadOnlyDictionary<string, Element> elements)
        {
            string name = abbreviation.ToLower();
            // The suffixes are removed only after lowercasing, so uppercase "+D3" in the input is
            // stripped as well.
            if (ElementGroup.AllSynchronizedSkating.HasFlag(group))
            {
                name = name.Replace("+d1", string.Empty);
                name = name.Replace("+d2", string.Empty);
                name = name.Replace("+d3", string.Empty);
                name = name.Replace("+d4", string.Empty);
            }

            string searchName = (name + "_" + group).RemoveInvalidSigns();

            if (elements != null && elements.TryGetValue(searchName, out Element value))
            {
                return value;
            }

            LoggingWrapper.Warn("Can not find element abbreviation in element list: " + searchName);

            return null;
        }

        private Element FindIceDanceElement(string abbreviation, ElementGroup group)
        {
            // Only abbreviations containing KP lose their "<<", "<" and "!" markers; other ice
            // dance abbreviations are searched exactly as given. Example: "abKPc<<!" becomes
            // "abKPc" before the shared lookup lowercases it.
            if (!string.IsNullOrEmpty(abbreviation) && abbreviation.ToUpper().Contains(KEY_POINT))
            {
                abbreviation = abbreviation.Replace("<<", string.Empty);
                abbreviation = abbreviation.Replace('<'.ToString(), string.Empty);
                abbreviation = abbreviation.Replace('!'.ToString(), string.Empty);
            }

            // Reads the dictionary from the cache entry rather than the field; before Init the
            // entry may hold the placeholder 0 or nothing at all.
            ConcurrentDictionary<string, Element> list = GetAllIceDanceElements();

            return FindElement(abbreviation, group, list);
        }

        private Element FindSinglePairsElement(string abbreviation, ElementGroup group)
        {
            ConcurrentDictionary<string, Element> list = GetAllSinglesPairsElements();

            return FindElement(abbreviation, group, list);
        }

        private Element FindSoloIceDanceElement(string abbreviation, ElementGroup group)
        {
            if (!string.IsNullOrEmpty(abbreviation) && abbreviation.ToUpper().Contains(KEY_POINT))
            {
                abbreviation = abbreviation.Replace("<<", string.Empty);
                abbreviation = abbreviation.Replace('<'.ToString(), string.Empty);
                abbreviation = abbreviation.Replace('!'.ToString(), string.Empty);
            }

            ConcurrentDictionary<string, Element> list = GetAllSoloIceDanceElements();

            return FindElement(abbreviation, group, list);
        }

        private Element FindSynchronizedSkatingElement(string abbreviation, ElementGroup group)
        {
            ConcurrentDictionary<string, Element> list = GetAllSynchronizedSkatingElements();

            return FindElement(abbreviation, group, list);
        }

        private Element FindSynchronizedSkatingElementDifficultyCombinations(string abbreviation, ElementGroup group)
        {
            ConcurrentDictionary<string, Element> list = GetAllSynchronizedSkatingElementDifficultyCombinations();

            return FindElement(abbreviation, group, list);
        }

        /// <summary>
        ///   This method returns all elements of the static cache.
        /// </summary>
        private ConcurrentDictionary<string, Element> GetAllIceDanceElements()
        {
            // Direct cast of the cache entry: it throws if the entry still holds the integer
            // placeholder seeded by CreateCache, and gives null if the entry is absent. The other
            // cache getters below behave the same way.
            return (ConcurrentDictionary<string, Element>)_cache[ELEMENT_ICE_DANCE];
        }

        /// <summary>
        ///   This method returns all elements of the static cache.
        /// </summary>
        private ConcurrentDictionary<string, Element> GetAllSinglesPairsElements()
        {
            return (ConcurrentDictionary<string, Element>)_cache[ELEMENT_SINGLES_AND_PAIRS];
        }

        /// <summary>
        ///   This method returns all elements of the static cache.
        /// </summary>
        private ConcurrentDictionary<string, Element> GetAllSoloIceDanceElements()
        {
            return (ConcurrentDictionary<string, Element>)_cache[ELEMENT_SOLO_ICE_DANCE];
        }

        /// <summary>
        ///   This method returns all elements of the static cache.
        /// </summary>
        private ConcurrentDictionary<string, Element> GetAllSynchronizedSkatingElementDifficultyCombinations()
        {
            return (ConcurrentDictionary<string, Element>)_cache[ELEMENT_SYNCHRONIZED_SKATING_DIFFICULTY_COMBINATIONS];
        }

        /// <summary>
        ///   This method returns all elements of the static cache.
        /// </summary>
        private ConcurrentDictionary<string, Element> GetAllSynchronizedSkatingElements()
        {
            return (ConcurrentDictionary<string, Element>)_cache[ELEMENT_SYNCHRONIZED_SKATING];
        }

        /// <summary>
        /// Called only from FillList, when TryAdd rejects a key that is already present.
        /// </summary>
        private void LogWaring(string searchName)
        {
            LoggingWrapper.Warn("Can not add element abbreviation to element list: " + searchName);
        }

        /// <summary>
        /// Only logs; the dictionaries and cache entries stay in place after Stop.
        /// </summary>
        public void Stop()
        {
            LoggingWrapper.Info("Element Cache Stop");
        }

        #endregion
    }
}
