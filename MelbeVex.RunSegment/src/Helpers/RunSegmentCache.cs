/*
 * Keeps the live state of a running segment in the process-wide MemoryCache. That state covers the
 * segment, start list order and competitor result ids, the competition state, the second-half
 * flag, element review statuses, judge confirmation and help flags, ODF version numbers, per-index
 * unit infos and two points-to-beat snapshots. Most entries are created lazily by a private Create
 * helper that seeds a zero or empty value before the first read, so getters can cast scalar
 * entries directly. Collections are cached by reference and changed in place, so edits need no
 * write-back. Changing the competitor result id clears judge and technical panel state, changing
 * the segment id resets the element cache and ODF versions, and Init sets both ids to zero before
 * resetting the rest.
 */
namespace MelbeVex.RunSegment.Helpers
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Caching;
    using MelbeVex.Infrastructure.BasicComponents;
    using MelbeVex.Infrastructure.Common;
    using MelbeVex.Infrastructure.Common.Calculation;
    using MelbeVex.Infrastructure.Workflow;
    using ServiceContracts.Publisher.LiveScores;

    public class RunSegmentCache : IRunSegmentCache
    {
        /// <summary>
        /// MemoryCache.Default is a single instance per process, so every RunSegmentCache object
        /// reads and writes the same entries under the key strings below.
        /// </summary>
        private readonly MemoryCache _cache = MemoryCache.Default;
        /// <summary>
        /// Key strings for the cache entries; readers unbox each entry to exactly the type its
        /// writers store, since unboxing to any other type throws.
        /// </summary>
        private const string SEGMENT_ID = "SegmentId";

        private const string SELECTED_START_LIST_ORDER_ID = "SelectedStartListOrderId";

        private const string COMPETITION_STATE = "CompetitionState";

        private const string COMPETITOR_RESULT_ID = "CurrentCompetitorResultId";

        private const string ELEMENT_REVIEW = "ElementReview";

        /// <summary>
        /// The _Current and _Next keys hold two separate points-to-beat snapshots with the same
        /// five fields, each read and written as a whole by its matching Get and Set pair.
        /// </summary>
        private const string POINTS_TO_BEAT_FIRST_CURRENT = "First_Current";

        private const string POINTS_TO_BEAT_SECOND_CURRENT = "Second_Current";

        private const string POINTS_TO_BEAT_THIRD_CURRENT = "Third_Current";

        private const string LAST_QUALIFICATION_POINTS_CURRENT = "LastQualificationPoints_Current";

        private const string LAST_QUALIFICATION_RANK_CURRENT = "LastQualificationRank_Current";

        private const string POINTS_TO_BEAT_FIRST_NEXT = "First_Next";

        private const string POINTS_TO_BEAT_SECOND_NEXT = "Second_Next";

        private const string POINTS_TO_BEAT_THIRD_NEXT = "Third_Next";

        private const string LAST_QUALIFICATION_POINTS_NEXT = "LastQualificationPoints_Next";

        private const string LAST_QUALIFICATION_RANK_NEXT = "LastQualificationRank_Next";

        private const string INPUT_UNIT_INFOS = "InputUnitInfos";

        private const string JUDGE_DID_SEND_MARKS = "JudgesConfirmed";

        private const string JUDGE_REQUIRES_HELP = "JudgeRequiresHelp";

        private const string ODF_VERSION_NUMBERS = "OdfVersionNumbers";

        private const string SECOND_HALF = "SecondHalf";

        private const string ELEMENTS_AUTHORIZED = "ElementListConfirmed";

        public IElementCache ElementCache { get; set; }

        /// <summary>
        /// An absent entry reads as false. The setter seeds the key through CreateIntegerCache,
        /// then overwrites it with a bool, which is the type the getter unboxes.
        /// </summary>
        public bool IsSecondHalf
        {
            get =>
                this._cache[SECOND_HALF] != null && (bool)this._cache[SECOND_HALF];
            set
            {
                this.CreateIntegerCache(SECOND_HALF);
                this._cache[SECOND_HALF] = value;
            }
        }

        /// <summary>
        /// Returns States.Unknow and logs a warning when no state has been stored; the enum is
        /// stored boxed and unboxed on read.
        /// </summary>
        public States LastState
        {
            get
            {
                if (this._cache[COMPETITION_STATE] != null)
                {
                    return (States)this._cache[COMPETITION_STATE];
                }

                this.Logger.Warn("Run Segment Cache: Competition state is null");
                return States.Unknow;
            }

            set
            {
                this.Logger.Info($"Run Segment Cache: Set State \"{value}\" ");
                this.CreateIntegerCache(COMPETITION_STATE);
                this._cache[COMPETITION_STATE] = value;
            }
        }

        public ILoggingWrapper Logger { get; set; }

        public bool SkipNextWarmupGroup { get; set; }

        public bool AreElementsAuthorized()
        {
            this.CreateIntegerCache(ELEMENTS_AUTHORIZED);
            return (bool)this._cache[ELEMENTS_AUTHORIZED];
        }

        /// <summary>
        /// Compares whole seconds only, because both values are truncated by an int cast before the
        /// strict comparison, and a null, zero or negative secondHalf gives false. Example: with
        /// secondHalf 90.2 s, timeStamp 90.9 s truncates to 90 and 90 &gt; 90 is false, while
        /// timeStamp 91.0 s gives 91 &gt; 90, true.
        /// </summary>
        public bool CheckIsInSecondHalf(TimeSpan timeStamp, TimeSpan? secondHalf) =>
            secondHalf.HasValue && secondHalf.Value > TimeSpan.Zero && (int)timeStamp.TotalSeconds > (int)secondHalf.Value.TotalSeconds;

        /// <summary>
        /// Creates the empty help set if absent; removing an index that is not in the set has no
        /// effect.
        /// </summary>
        public void ClearJudgeRequiresHelp(int judgeIndex)
        {
            var requiresHelp = this.CreateHashsetCache(JUDGE_REQUIRES_HELP);

            if (requiresHelp == null)
            {
                return;
            }

            if (requiresHelp.Contains(judgeIndex))
            {
                requiresHelp.RemoveWhere(i => i == judgeIndex);
            }
        }

        /// <summary>
        /// Uses an as cast instead of a Create helper, so nothing is created when the entry is
        /// absent, and an existing dictionary is emptied in place rather than replaced.
        /// </summary>
        public void ClearOdfVersionNumbers()
        {
            (this._cache[ODF_VERSION_NUMBERS] as Dictionary<string, int>)?.Clear();
        }

        /// <summary>
        /// Writes the values of a newly constructed PointsToBeat into both the _Current and _Next
        /// keys, overwriting all ten entries.
        /// </summary>
        public void ClearPointToBeat()
        {
            PointsToBeat pointsToBeat = new PointsToBeat();
            this.SetPointsToBeatCurrent(pointsToBeat);
            pointsToBeat = new PointsToBeat();
            this.SetPointsToBeatNext(pointsToBeat);
        }

        /// <summary>
        /// Makes sure the sorted dictionary exists, then empties it in place, so the same
        /// dictionary object stays cached.
        /// </summary>
        public void ClearUnitInfos()
        {
            if (this._cache[INPUT_UNIT_INFOS] == null)
            {
                CacheItemPolicy policy = new CacheItemPolicy();
                this._cache.Set(INPUT_UNIT_INFOS, new SortedDictionary<int, UnitInfoDto>(), policy);
            }

            (this._cache[INPUT_UNIT_INFOS] as SortedDictionary<int, UnitInfoDto>)?.Clear();
        }

        /// <summary>
        /// Reading creates the empty help set if it is absent, so this returns false rather than
        /// failing.
        /// </summary>
        public bool DoesJudgeRequiresHelp(int judgeIndex)
        {
            var requiresHelp = this.CreateHashsetCache(JUDGE_REQUIRES_HELP);

            return requiresHelp != null && requiresHelp.Contains(judgeIndex);
        }

        /// <summary>
        /// Returns 0 when no id has been stored, because CreateIntegerCache seeds that value first.
        /// </summary>
        public int GetCurrentCompetitorResultId()
        {
            this.CreateIntegerCache(COMPETITOR_RESULT_ID);
            return (int)this._cache[COMPETITOR_RESULT_ID];
        }

        /// <summary>
        /// An element with no tracked review reports ReviewStatus.None; the lookup creates the
        /// empty review dictionary if needed.
        /// </summary>
        public ReviewStatus GetElementReviewStatus(int elementIndex)
        {
            var elementReviews = this.CreateDictionaryCache(ELEMENT_REVIEW);

            if (elementReviews != null && elementReviews.TryGetValue(elementIndex, out var element))
            {
                return element;
            }

            return ReviewStatus.None;
        }

        /// <summary>
        /// Returns -1 when no version is recorded for the message type, which is also the case for
        /// every type right after SetSegmentId clears the dictionary.
        /// </summary>
        public int GetOdfVersionNumber(string odfMessageType)
        {
            var odfsReceived = this.CreateOdfDictionaryCache(ODF_VERSION_NUMBERS);

            if (odfsReceived != null && odfsReceived.TryGetValue(odfMessageType, out var versionNumber))
            {
                return versionNumber;
            }

            return -1;
        }

        /// <summary>
        /// Seeds all five entries before reading so every cast finds a value; on an empty cache
        /// every field of the result is zero.
        /// </summary>
        public PointsToBeat GetPointToBeatCurrent()
        {
            this.CreateDecimalCache(POINTS_TO_BEAT_FIRST_CURRENT);
            this.CreateDecimalCache(POINTS_TO_BEAT_SECOND_CURRENT);
            this.CreateDecimalCache(POINTS_TO_BEAT_THIRD_CURRENT);
            this.CreateDecimalCache(LAST_QUALIFICATION_POINTS_CURRENT);
            this.CreateIntegerCache(LAST_QUALIFICATION_RANK_CURRENT);

            return new PointsToBeat
            {
                First = (decimal)this._cache[POINTS_TO_BEAT_FIRST_CURRENT],
                Second = (decimal)this._cache[POINTS_TO_BEAT_SECOND_CURRENT],
                Third = (decimal)this._cache[POINTS_TO_BEAT_THIRD_CURRENT],
                LastQualificationPoints = (decimal)this._cache[LAST_QUALIFICATION_POINTS_CURRENT],
                LastQualificationRank = (int)this._cache[LAST_QUALIFICATION_RANK_CURRENT]
            };
        }

        /// <summary>
        /// Same as GetPointToBeatCurrent, but over the _Next keys.
        /// </summary>
        public PointsToBeat GetPointToBeatNext()
        {
            this.CreateDecimalCache(POINTS_TO_BEAT_FIRST_NEXT);
            this.CreateDecimalCache(POINTS_TO_BEAT_SECOND_NEXT);
            this.CreateDecimalCache(POINTS_TO_BEAT_THIRD_NEXT);
            this.CreateDecimalCache(LAST_QUALIFICATION_POINTS_NEXT);
            this.CreateIntegerCache(LAST_QUALIFICATION_RANK_NEXT);

            return new PointsToBeat
            {
                First = (decimal)this._cache[POINTS_TO_BEAT_FIRST_NEXT],
                Second = (decimal)this._cache[POINTS_TO_BEAT_SECOND_NEXT],
                Third = (decimal)this._cache[POINTS_TO_BEAT_THIRD_NEXT],
                LastQualificationPoints = (decimal)this._cache[LAST_QUALIFICATION_POINTS_NEXT],
                LastQualificationRank = (int)this._cache[LAST_QUALIFICATION_RANK_NEXT]
            };
        }

        public int GetSegmentId()
        {
            this.CreateIntegerCache(SEGMENT_ID);
            return (int)this._cache[SEGMENT_ID];
        }

        public int GetSelectedStartListOrderId()
        {
            this.CreateIntegerCache(SELECTED_START_LIST_ORDER_ID);
            return (int)this._cache[SELECTED_START_LIST_ORDER_ID];
        }

        /// <summary>
        /// Returns a new empty UnitInfoDto rather than null for an index with no entry, and that
        /// object is not stored.
        /// </summary>
        public UnitInfoDto GetUnitInfo(int elementIndex)
        {
            var unitInfos = this.CreateSortedDictionaryCache(INPUT_UNIT_INFOS);

            if (unitInfos != null && unitInfos.TryGetValue(elementIndex, out var unitInfo))
            {
                return unitInfo;
            }

            return new UnitInfoDto();
        }

        /// <summary>
        /// Builds a dense list from possibly sparse keys by probing 0, 1, 2 and so on, adding a new
        /// empty UnitInfoDto for each missing key until all stored entries are found. Example: keys
        /// {0, 2, 3} give [dto0, empty, dto2, dto3], so each stored entry's key equals its list
        /// position.
        /// </summary>
        public IList<UnitInfoDto> GetUnitInfos()
        {
            var unitInfos = this.CreateSortedDictionaryCache(INPUT_UNIT_INFOS);
            if (unitInfos == null)
            {
                return new List<UnitInfoDto>();
            }

            var result = new List<UnitInfoDto>();
            var index = 0;
            var i = 0;
            // index counts the stored entries found so far, and i is the key being probed, which
            // is also the next list position.
            while (index < unitInfos.Count)
            {
                if (unitInfos.TryGetValue(i, out var unitInfoDto))
                {
                    result.Add(unitInfoDto);
                    index++;
                }
                else
                {
                    result.Add(new UnitInfoDto());
                }

                i++;
            }

            return result;
        }

        public bool HasJudgeConfirmed(int judgeIndex)
        {
            var didSendMarks = this.CreateHashsetCache(JUDGE_DID_SEND_MARKS);

            return didSendMarks != null && didSendMarks.Contains(judgeIndex);
        }

        /// <summary>
        /// ElementCache and Logger must be assigned before this runs, because SetSegmentId calls
        /// ElementCache.Init and the last step logs. The judge help and confirmation sets are
        /// cleared here only when the previous competitor result id was not 0, since
        /// SetCurrentCompetitorResultId returns early on an unchanged id.
        /// </summary>
        public void Init()
        {
            this.SetSelectedStartListOrderId(0);
            this.SetCurrentCompetitorResultId(0);
            this.SetSegmentId(0);
            this.LastState = States.Unknow;

            // Element reviews are cleared directly as well, because the call above skips
            // ClearTechnicalPanelCache when the id was already 0.
            this.CreateDictionaryCache(ELEMENT_REVIEW).Clear();
            this.SetElementListConfirmation(false);
            this.IsSecondHalf = false;
            this.ClearUnitInfos();
            this.ClearPointToBeat();
            this.Logger.Info("Run Segment Cache init");
        }

        /// <summary>
        /// Removing leaves a gap in the keys; GetUnitInfos fills that gap with an empty dto and
        /// ReOrderUnitInfos closes it.
        /// </summary>
        public void RemoveUnitInfo(int index)
        {
            this.CreateSortedDictionaryCache(INPUT_UNIT_INFOS)?.Remove(index);
        }

        /// <summary>
        /// Renumbers entries to consecutive keys from 0, keeping their key order, in the same
        /// dictionary. Example: keys {1, 4, 7} holding a, b, c become {0: a, 1: b, 2: c}.
        /// </summary>
        public void ReOrderUnitInfos()
        {
            var unitInfoCache = this.CreateSortedDictionaryCache(INPUT_UNIT_INFOS);
            if (unitInfoCache == null)
            {
                return;
            }

            // Values come out of the SortedDictionary in ascending key order and are copied to a
            // list first, because the dictionary is emptied before it is refilled.
            var list = new List<UnitInfoDto>(unitInfoCache.Values);
            unitInfoCache.Clear();

            for (var i = 0; i < list.Count; i++)
            {
                unitInfoCache.Add(i, list[i]);
            }
        }

        /// <summary>
        /// Adds the judge index when confirmed is true and removes it otherwise; adding an index
        /// already in the set leaves it unchanged.
        /// </summary>
        public void SetConfirmation(int judgeIndex, bool confirmed)
        {
            var didSendMarks = this.CreateHashsetCache(JUDGE_DID_SEND_MARKS);

            if (didSendMarks == null)
            {
                return;
            }

            if (confirmed)
            {
                didSendMarks.Add(judgeIndex);
            }
            else
            {
                if (didSendMarks.Contains(judgeIndex))
                {
                    didSendMarks.RemoveWhere(i => i == judgeIndex);
                }
            }
        }

        /// <summary>
        /// Only a change of id has side effects. The help and confirmation sets, element reviews
        /// and element list confirmation are cleared, and IsSecondHalf is reset, before the new id
        /// is stored. Example: with 12 stored, setting 12 returns at once, while setting 13 clears
        /// all of that and then stores 13.
        /// </summary>
        public void SetCurrentCompetitorResultId(int id)
        {
            this.CreateIntegerCache(COMPETITOR_RESULT_ID);
            if ((int)this._cache[COMPETITOR_RESULT_ID] == id)
            {
                return;
            }

            this.ClearJudgesPanelCache();
            this.ClearTechnicalPanelCache();
            this.IsSecondHalf = false;
            this._cache[COMPETITOR_RESULT_ID] = id;
        }

        public void SetElementListConfirmation(bool confirmed)
        {
            this.CreateIntegerCache(ELEMENTS_AUTHORIZED);
            this._cache[ELEMENTS_AUTHORIZED] = confirmed;
        }

        /// <summary>
        /// Review statuses are tracked per element index, and once an element is tracked, any
        /// status, None included, is stored for it.
        /// </summary>
        public void SetElementReviewStatus(int elementIndex, ReviewStatus reviewStatus)
        {
            var elementReviews = this.CreateDictionaryCache(ELEMENT_REVIEW);

            if (elementReviews != null && elementReviews.ContainsKey(elementIndex))
            {
                var reviewToCompare = reviewStatus;

                // Finishing (withdrawing) a review that has not yet reached UnderReview resets it to
                // None instead of recording Finished. This comparison depends on the declared order
                // of ReviewStatus.
                if (elementReviews[elementIndex] < ReviewStatus.UnderReview && reviewToCompare == ReviewStatus.Finished)
                {
                    reviewToCompare = ReviewStatus.None;
                }

                elementReviews[elementIndex] = reviewToCompare;
            }
            else
            {
                // Only Requested or UnderReview may start tracking an element. Any other status for
                // an untracked element is ignored.
                if ((reviewStatus == ReviewStatus.Requested || reviewStatus == ReviewStatus.UnderReview) &&
                    elementReviews != null)
                {
                    elementReviews.Add(elementIndex, reviewStatus);
                }
            }
        }

        public void SetJudgeRequiresHelp(int judgeIndex)
        {
            var requiresHelp = this.CreateHashsetCache(JUDGE_REQUIRES_HELP);

            requiresHelp?.Add(judgeIndex);
        }

        /// <summary>
        /// Inserts the version for a new message type or overwrites the stored one.
        /// </summary>
        public void SetOdfVersionNumber(string odfMessageType, int versionNumber)
        {
            var odfsReceived = this.CreateOdfDictionaryCache(ODF_VERSION_NUMBERS);

            if (odfsReceived != null && odfsReceived.ContainsKey(odfMessageType))
            {
                odfsReceived[odfMessageType] = versionNumber;
            }
            else
            {
                odfsReceived?.Add(odfMessageType, versionNumber);
            }
        }

        public void SetPointsToBeatCurrent(PointsToBeat pointsToBeat)
        {
            this.CreateDecimalCache(POINTS_TO_BEAT_FIRST_CURRENT);
            this.CreateDecimalCache(POINTS_TO_BEAT_SECOND_CURRENT);
            this.CreateDecimalCache(POINTS_TO_BEAT_THIRD_CURRENT);
            this.CreateDecimalCache(LAST_QUALIFICATION_POINTS_CURRENT);
            this.CreateIntegerCache(LAST_QUALIFICATION_RANK_CURRENT);

            this._cache[POINTS_TO_BEAT_FIRST_CURRENT] = pointsToBeat.First;
            this._cache[POINTS_TO_BEAT_SECOND_CURRENT] = pointsToBeat.Second;
            this._cache[POINTS_TO_BEAT_THIRD_CURRENT] = pointsToBeat.Third;
            this._cache[LAST_QUALIFICATION_POINTS_CURRENT] = pointsToBeat.LastQualificationPoints;
            this._cache[LAST_QUALIFICATION_RANK_CURRENT] = pointsToBeat.LastQualificationRank;
        }

        public void SetPointsToBeatNext(PointsToBeat pointsToBeat)
        {
            this.CreateDecimalCache(POINTS_TO_BEAT_FIRST_NEXT);
            this.CreateDecimalCache(POINTS_TO_BEAT_SECOND_NEXT);
            this.CreateDecimalCache(POINTS_TO_BEAT_THIRD_NEXT);
            this.CreateDecimalCache(LAST_QUALIFICATION_POINTS_NEXT);
            this.CreateIntegerCache(LAST_QUALIFICATION_RANK_NEXT);

            this._cache[POINTS_TO_BEAT_FIRST_NEXT] = pointsToBeat.First;
            this._cache[POINTS_TO_BEAT_SECOND_NEXT] = pointsToBeat.Second;
            this._cache[POINTS_TO_BEAT_THIRD_NEXT] = pointsToBeat.Third;
            this._cache[LAST_QUALIFICATION_POINTS_NEXT] = pointsToBeat.LastQualificationPoints;
            this._cache[LAST_QUALIFICATION_RANK_NEXT] = pointsToBeat.LastQualificationRank;
        }

        /// <summary>
        /// Resets ElementCache and clears the ODF version numbers on every call, even when the id
        /// is unchanged.
        /// </summary>
        public void SetSegmentId(int id)
        {
            this.CreateIntegerCache(SEGMENT_ID);
            this._cache[SEGMENT_ID] = id;

            this.ElementCache.Init();
            this.ClearOdfVersionNumbers();
        }

        public void SetSelectedStartListOrderId(int id)
        {
            this.CreateIntegerCache(SELECTED_START_LIST_ORDER_ID);
            this._cache[SELECTED_START_LIST_ORDER_ID] = id;
        }

        /// <summary>
        /// Overwrites any entry already at this index; the index is a key in the sorted dictionary,
        /// not a list position.
        /// </summary>
        public void SetUnitInfo(int elementIndex, UnitInfoDto unitInfoDto)
        {
            var unitInfos = this.CreateSortedDictionaryCache(INPUT_UNIT_INFOS);

            if (unitInfos == null)
            {
                return;
            }

            unitInfos[elementIndex] = unitInfoDto;
        }

        /// <summary>
        /// Uses as casts, so absent sets stay absent rather than being created, and existing sets
        /// are emptied in place.
        /// </summary>
        private void ClearJudgesPanelCache()
        {
            (this._cache[JUDGE_REQUIRES_HELP] as HashSet<int>)?.Clear();
            (this._cache[JUDGE_DID_SEND_MARKS] as HashSet<int>)?.Clear();
        }

        /// <summary>
        /// Empties the element reviews in place and marks the element list unconfirmed.
        /// </summary>
        private void ClearTechnicalPanelCache()
        {
            (this._cache[ELEMENT_REVIEW] as Dictionary<int, ReviewStatus>)?.Clear();
            this.SetElementListConfirmation(false);
        }

        /// <summary>
        /// Seeds a decimal zero (0.0m), not an int, because readers unbox these entries with a
        /// decimal cast, which needs the exact boxed type. An existing entry is never overwritten.
        /// </summary>
        private void CreateDecimalCache(string cacheName)
        {
            if (this._cache[cacheName] != null)
            {
                return;
            }

            CacheItemPolicy policy = new CacheItemPolicy();
            this._cache.Set(cacheName, 0.0m, policy);
        }

        /// <summary>
        /// Returns the cached review dictionary, adding an empty one first if absent. The as cast
        /// yields null when the key holds another type, which is why callers check for null.
        /// </summary>
        private Dictionary<int, ReviewStatus> CreateDictionaryCache(string cacheName)
        {
            if (this._cache[cacheName] != null)
            {
                return this._cache[cacheName] as Dictionary<int, ReviewStatus>;
            }

            CacheItemPolicy policy = new CacheItemPolicy();
            this._cache.Set(cacheName, new Dictionary<int, ReviewStatus>(), policy);
            return this._cache[cacheName] as Dictionary<int, ReviewStatus>;
        }

        /// <summary>
        /// Same lazy create-then-return pattern as CreateDictionaryCache, for the judge index sets.
        /// </summary>
        private HashSet<int> CreateHashsetCache(string cacheName)
        {
            if (this._cache[cacheName] != null)
            {
                return this._cache[cacheName] as HashSet<int>;
            }

            CacheItemPolicy policy = new CacheItemPolicy();
            this._cache.Set(cacheName, new HashSet<int>(), policy);

            return this._cache[cacheName] as HashSet<int>;
        }

        /// <summary>
        /// Seeds a boxed int 0 only when the key is absent; the default CacheItemPolicy sets no
        /// expiration.
        /// </summary>
        private void CreateIntegerCache(string cacheName)
        {
            if (this._cache[cacheName] != null)
            {
                return;
            }

            CacheItemPolicy policy = new CacheItemPolicy();
            this._cache.Set(cacheName, 0, policy);
        }

        /// <summary>
        /// Same lazy create-then-return pattern, for the per-message-type version numbers.
        /// </summary>
        private Dictionary<string, int> CreateOdfDictionaryCache(string cacheName)
        {
            if (this._cache[cacheName] != null)
            {
                return this._cache[cacheName] as Dictionary<string, int>;
            }

            CacheItemPolicy policy = new CacheItemPolicy();
            this._cache.Set(cacheName, new Dictionary<string, int>(), policy);
            return this._cache[cacheName] as Dictionary<string, int>;
        }

        /// <summary>
        /// Same lazy create-then-return pattern; a SortedDictionary keeps the unit infos in
        /// ascending index order.
        /// </summary>
        private SortedDictionary<int, UnitInfoDto> CreateSortedDictionaryCache(string cacheName)
        {
            if (this._cache[cacheName] != null)
            {
                return this._cache[cacheName] as SortedDictionary<int, UnitInfoDto>;
            }

            CacheItemPolicy policy = new CacheItemPolicy();
            this._cache.Set(cacheName, new SortedDictionary<int, UnitInfoDto>(), policy);
            return this._cache[cacheName] as SortedDictionary<int, UnitInfoDto>;
        }
    }
}
