using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace DradeZa.Calvilia.Base.Utility {
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal static class Partitioned {
		#region Array Methods

		/// <summary>
		/// Executes an input action in parallel for each item in a given collection until completion of all items
		/// </summary>
		/// <typeparam name="TItem">The type of the items in the provided enumerable.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="action">The action to perform for each item in the collection.</param>
		/// <param name="rangeSize">Size of the range for deviding the work in parallel, zero or negative if we want to let the system deside.</param>
		public static void ForEach<TItem>(IEnumerable<TItem> items, Action<TItem> action, int rangeSize = 0) {
			Guard.ArgumentNotNull(action, "action");
			if(items == null)
				return;
			ForEach(items.ToArray(), action, rangeSize);
		}


		/// <summary>
		/// Executes an input action in parallel for each item in a given array until completion of all items
		/// </summary>
		/// <typeparam name="TItem">The type of the items in the provided enumerable.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="action">The action to perform for each item in the collection.</param>
		/// <param name="rangeSize">Size of the range for deviding the work in parallel, zero or negative if we want to let the system deside.</param>
		public static void ForEach<TItem>(TItem[] items, Action<TItem> action, int rangeSize = 0) {
			Guard.ArgumentNotNull(action, "action");
			if(items == null)
				return;

			if(!items.Any())
				return;

			Parallel.ForEach(
				rangeSize <= 0 ? Partitioner.Create(0, items.Length) : Partitioner.Create(0, items.Length, rangeSize),
				(range, loopState) => {
					for(int i = range.Item1; i < range.Item2; i++)
						action(items[i]);
				});
		}


		/// <summary>
		/// Invokes a given action for each element in a given range from 'fromInclusive' to 'toExculsive'
		/// </summary>
		/// <param name="fromInclusive">From inclusive.</param>
		/// <param name="toExculsive">To exculsive.</param>
		/// <param name="action">The action.</param>
		/// <param name="rangeSize">Size of the range.</param>
		public static void For(int fromInclusive, int toExculsive, Action<int> action, int rangeSize = 0) {
			Guard.ArgumentNotNull(action, "action");

			if(fromInclusive >= toExculsive)
				throw new ArgumentOutOfRangeException("toExculsive", string.Format(CultureInfo.CurrentCulture, "{0} must be lower than {1}", "fromInclusive", "toExculsive"));

			Parallel.ForEach(
				rangeSize <= 0 ? Partitioner.Create(0, toExculsive - fromInclusive) : Partitioner.Create(0, toExculsive - fromInclusive, rangeSize),
				(range, loopState) => {
					for(int i = range.Item1; i < range.Item2; i++)
						action(fromInclusive + i);
				});
		}


		/// <summary>
		/// Executes an input action in parallel for a given number of range.
		/// </summary>
		/// <typeparam name="TItem">The type of the items in the provided enumerable.</typeparam>
		/// <typeparam name="TReturn">The type of the output collection.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="function">The function.</param>
		/// <param name="includeNullResults">If set to <c>true</c> then all null values from executing the input 'function' method are added to the output result set.</param>
		/// <param name="rangeSize">Size of the range for deviding the work in parallel, zero or negative if we want to let the system deside.</param>
		/// <returns>
		/// Returns a concurrent bag with all the results from the operation, no concurrency control will be used when adding an item to the bag
		/// </returns>
		public static ConcurrentBag<TReturn> ForEach<TItem, TReturn>(IEnumerable<TItem> items, Func<TItem, TReturn> function, bool includeNullResults = true, int rangeSize = 0) {
			Guard.ArgumentNotNull(function, "function");
			return items == null ? new ConcurrentBag<TReturn>() : ForEach(items.ToArray(), function, includeNullResults, rangeSize);
		}


		/// <summary>
		/// Executes an input action in parallel for a given number of range.
		/// </summary>
		/// <typeparam name="TItem">The type of the items in the provided enumerable.</typeparam>
		/// <typeparam name="TReturn">The type of the output collection.</typeparam>
		/// <param name="items">The items.</param>
		/// <param name="function">The function.</param>
		/// <param name="includeNullResults">If set to <c>true</c> then all null values from executing the input 'function' method are added to the output result set.</param>
		/// <param name="rangeSize">Size of the range for deviding the work in parallel, zero or negative if we want to let the system deside.</param>
		/// <returns>
		/// Returns a concurrent bag with all the results from the operation, no concurrency control will be used when adding an item to the bag
		/// </returns>
		public static ConcurrentBag<TReturn> ForEach<TItem, TReturn>(TItem[] items, Func<TItem, TReturn> function, bool includeNullResults = true, int rangeSize = 0) {
			Guard.ArgumentNotNull(function, "function");

			var results = new ConcurrentBag<TReturn>();

			if(items == null)
				return results;

			if(!items.Any())
				return results;

			Parallel.ForEach(
				rangeSize <= 0 ? Partitioner.Create(0, items.Length) : Partitioner.Create(0, items.Length, rangeSize),
				(range, loopState) => {
					for(int i = range.Item1; i < range.Item2; i++) {
						var result = function(items[i]);

						if(!includeNullResults && result == null)
							continue;

						results.Add(result);
					}
				});

			return results;
		}


		/// <summary>
		/// Invokes a given action for each element in a given range from 'fromInclusive' to 'toExculsive'
		/// </summary>
		/// <typeparam name="TOutput">Type of the output collection items.</typeparam>
		/// <param name="fromInclusive">From inclusive.</param>
		/// <param name="toExculsive">To exculsive.</param>
		/// <param name="function">The function.</param>
		/// <param name="includeNullResults">If set to <c>true</c> then all null values from executing the input 'function' method are added to the output result set.</param>
		/// <param name="rangeSize">Size of the range.</param>
		/// <returns></returns>
		public static ConcurrentBag<TOutput> For<TOutput>(int fromInclusive, int toExculsive, Func<int, TOutput> function, bool includeNullResults = true, int rangeSize = 0) {
			Guard.ArgumentNotNull(function, "function");

			var results = new ConcurrentBag<TOutput>();
			if(fromInclusive >= toExculsive)
				throw new ArgumentOutOfRangeException("toExculsive", string.Format(CultureInfo.CurrentCulture, "{0} must be lower than {1}", "fromInclusive", "toExculsive"));

			Parallel.ForEach(
				rangeSize <= 0 ? Partitioner.Create(0, toExculsive - fromInclusive) : Partitioner.Create(0, toExculsive - fromInclusive, rangeSize),
				(range, loopState) => {
					for(int i = range.Item1; i < range.Item2; i++) {
						var result = function(fromInclusive + i);
						if(!includeNullResults && result == null)
							continue;

						results.Add(result);
					}
				});

			return results;
		}
		#endregion
	}
}
