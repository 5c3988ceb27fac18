/*
 * Builds and edits the lists held by feed transport objects. Add methods copy the Value of code,
 * type, value or unit wrappers into new entries. Remove methods delete every entry matching a key.
 * AddOrUpdate methods overwrite the first match by key or append a new entry. GetOrDefault reads
 * the single value for a code. Null handling differs between methods: some return silently on a
 * null list, while others throw through Ensure.
 */
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    public static class KeyValueTransportListExtensions
    {
        /// <summary>
        /// The arguments are checked before the list, so a null value or unit throws even where a
        /// null list would otherwise make the call a no-op.
        /// </summary>
        public static void Add(this IList<BaseUnitValue> list, BaseValue value, BaseUnit unit)
        {
            Ensure.That(value, nameof(value)).IsNotNull();
            Ensure.That(unit, nameof(unit)).IsNotNull();

            if (list == null)
            {
                return;
            }

            list.Add(new BaseUnitValue { Unit = unit.Value, Value = value.Value });
        }

        /// <summary>
        /// Unlike the unit-value overload, a null list throws here. Empty Value strings inside the
        /// wrappers are not checked and are copied as they are.
        /// </summary>
        public static void Add(this IList<BaseExtension> list, BaseCode code, BaseType type, BaseValue value, BaseUnit unit)
        {
            Ensure.That(list, nameof(list)).IsNotNull();
            Ensure.That(code, nameof(code)).IsNotNull();
            Ensure.That(value, nameof(value)).IsNotNull();
            Ensure.That(unit, nameof(unit)).IsNotNull();
            Ensure.That(type, nameof(type)).IsNotNull();

            list.Add(new BaseExtension { Code = code.Value, Type = type.Value, Value = value.Value, Unit = unit.Value });
        }

        public static void Remove(this IList<BaseExtension> list, BaseCode code)
        {
            Ensure.That(list, nameof(list)).IsNotNull();
            Ensure.That(code, nameof(code)).IsNotNull();
            Ensure.That(code.Value, nameof(code.Value)).IsNotNullOrWhiteSpace();

            // ToArray snapshots the matches first, because removing entries while enumerating the
            // lazy Where query over the same list would change the list mid-iteration, which
            // List<T> rejects with an exception. Every entry with the code is removed.
            foreach (BaseExtension entry in list.Where(p => p.Code == code.Value).ToArray())
            {
                list.Remove(entry);
            }
        }

        /// <summary>
        /// Same snapshot-then-remove pattern, but the code is a plain string compared with ==, so
        /// matching is case-sensitive.
        /// </summary>
        public static void Remove(this IList<BaseAdditionalNameTitle> list, string code)
        {
            Ensure.That(list, nameof(list)).IsNotNull();
            Ensure.That(code, nameof(code)).IsNotNullOrWhiteSpace();

            foreach (BaseAdditionalNameTitle entry in list.Where(p => p.Code == code).ToArray())
            {
                list.Remove(entry);
            }
        }

        public static void Remove(this IList<BaseExtension> list, BaseCode code, BaseType type)
        {
            Ensure.That(list, nameof(list)).IsNotNull();
            Ensure.That(code, nameof(code)).IsNotNull();
            Ensure.That(code.Value, nameof(code.Value)).IsNotNullOrWhiteSpace();
            Ensure.That(type, nameof(type)).IsNotNull();
            Ensure.That(type.Value, nameof(type.Value)).IsNotNullOrWhiteSpace();

            foreach (BaseExtension entry in list.Where(p => p.Code == code.Value && p.Type == type.Value).ToArray())
            {
                list.Remove(entry);
            }
        }

        /// <summary>
        /// The list itself is not checked, so a null list fails at the Add call. A null description
        /// is stored as it is.
        /// </summary>
        public static void Add(this IList<BaseCodeDescription> list, BaseCode code, string description)
        {
            Ensure.That(code, nameof(code)).IsNotNull();

            list.Add(new BaseCodeDescription
            {
                Code = code.Value,
                Description = description,
            });
        }

        public static void Add(this IList<BaseCodeValue> list, BaseCode code, BaseValue value)
        {
            Ensure.That(code, nameof(code)).IsNotNull();
            Ensure.That(value, nameof(value)).IsNotNull();

            list.Add(new BaseCodeValue
            {
                Code = code.Value,
                Value = value.Value,
            });
        }

        /// <summary>
        /// Periods are keyed by code. Example: if the list holds period "1" with IsCurrent true, a
        /// call with "1", "2", "1" and null sets its score to 2 and 1 and keeps IsCurrent true. A
        /// call with "2" appends a new period with IsCurrent false.
        /// </summary>
        public static void AddOrUpdate(this IList<BasePeriod> list, string code, string home, string away, bool? isCurrent)
        {
            if (list == null)
            {
                return;
            }

            // A null code is searched as the empty string, and periods whose Code is null never
            // match. When nothing matches, the new entry stores the original code, even if it is
            // null.
            BasePeriod match = list.FirstOrDefault(p => p.Code?.Equals(code ?? string.Empty) ?? false);
            if (match != null)
            {
                if (match.Score == null)
                {
                    match.Score = new BaseScore { Home = home, Away = away };
                }
                else
                {
                    match.Score.Home = home;
                    match.Score.Away = away;
                }

                // A null isCurrent leaves the existing flag unchanged instead of clearing it.
                match.IsCurrent = isCurrent.GetValueOrDefault(match.IsCurrent);
            }
            else
            {
                var entry = new BasePeriod
                {
                    Code = code,
                    Score = new BaseScore { Home = home, Away = away },
                    IsCurrent = isCurrent.GetValueOrDefault(false),
                };

                list.Add(entry);
            }
        }

        /// <summary>
        /// Same update-or-append logic as AddOrUpdate, fixed to the period coded "TOT". IsCurrent
        /// is never read or set, so a new total period keeps whatever BasePeriod gives it by
        /// default.
        /// </summary>
        public static void AddOrUpdateTotal(this IList<BasePeriod> list, string home, string away)
        {
            if (list == null)
            {
                return;
            }

            BasePeriod match = list.FirstOrDefault(p => p.Code?.Equals("TOT") ?? false);
            if (match != null)
            {
                if (match.Score == null)
                {
                    match.Score = new BaseScore { Home = home, Away = away };
                }
                else
                {
                    match.Score.Home = home;
                    match.Score.Away = away;
                }
            }
            else
            {
                var entry = new BasePeriod
                {
                    Code = "TOT",
                    Score = new BaseScore { Home = home, Away = away },
                };

                list.Add(entry);
            }
        }

        /// <summary>
        /// Touches only IsCurrent: an existing period keeps its score, and a new period is appended
        /// with no score set.
        /// </summary>
        public static void AddOrUpdate(this IList<BasePeriod> list, string code, bool? isCurrent)
        {
            if (list == null)
            {
                return;
            }

            BasePeriod match = list.FirstOrDefault(p => p.Code?.Equals(code ?? string.Empty) ?? false);
            if (match != null)
            {
                match.IsCurrent = isCurrent.GetValueOrDefault(match.IsCurrent);
            }
            else
            {
                var entry = new BasePeriod
                {
                    Code = code,
                    IsCurrent = isCurrent.GetValueOrDefault(false),
                };

                list.Add(entry);
            }
        }

        public static void AddOrUpdate(this IList<BaseExtension> list, string code, string pos, string value, string value2, string move)
        {
            if (list == null)
            {
                return;
            }

            // The key is code plus position. Both must be non-null on the entry and equal to the
            // arguments, with null arguments compared as empty strings. On a match only Value,
            // Value2 and Move are overwritten, and nulls are written too.
            BaseExtension match = list.FirstOrDefault(p => (p.Code?.Equals(code ?? string.Empty) ?? false) && (p.Pos?.Equals(pos ?? string.Empty) ?? false));
            if (match != null)
            {
                match.Value = value;
                match.Value2 = value2;
                match.Move = move;
            }
            else
            {
                var entry = new BaseExtension { Code = code, Pos = pos, Value = value, Value2 = value2, Move = move };

                list.Add(entry);
            }
        }
        /// <summary>
        /// Returns defaultValue for a null list or when no entry has the code. Throws
        /// ArgumentException when two or more entries share the code, even if their values are
        /// equal. A single match with a null Value returns null, not defaultValue.
        /// </summary>
        public static string GetOrDefault(this IList<BaseExtension> list, string code, string defaultValue = null)
        {
            if (list == null)
            {
                return defaultValue;
            }

            // Use `List(T)` to avoid multiple iteration.
            var values = list.Where(p => p.Code == code).Select(p => p.Value).ToList();
            if (!values.Any())
            {
                return defaultValue;
            }

            if (values.Count > 1)
            {
                throw new System.ArgumentException($"List contains more than one entry for {nameof(code)} = {code}.", nameof(code));
            }

            return values[0];
        }

        public static string GetOrDefault(this IList<BaseCodeValue> list, string code, string defaultValue = null)
        {
            if (list == null)
            {
                return defaultValue;
            }

            // Use `List(T)` to avoid multiple iteration.
            var values = list.Where(p => p.Code == code).Select(p => p.Value).ToList();
            if (!values.Any())
            {
                return defaultValue;
            }

            if (values.Count > 1)
            {
                throw new System.ArgumentException($"List contains more than one entry for {nameof(code)} = {code}.", nameof(code));
            }

            return values[0];
        }
    }
}
