using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using DradeZa.Calvilia.Base.Utility.Model;
using System.Linq;

namespace DradeZa.Calvilia.Base.Utility.Handler {
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal class AutonomousBufferHandler<T> : IDisposable {
		readonly IEnumerator<T> _enumerator;
		readonly AutonomousBufferHandlerBatchedItemRetrievalDelegate<T> _retrievalFunction;
		readonly AutonomousBufferHandlerItemRetrievalDelegate<T> _nonBatchedRetrievalFunction;
		readonly int _maxRetrievalBatchSize;
		readonly AutoResetEvent _prefetchRequiredEvent;
		readonly Thread _prefetchThread;
		readonly ConcurrentQueue<T> _cache;
		int _highWatermark;
		bool _isDisposed;


		/// <summary>
		/// Gets the low watermark, i.e. the number of items at or below which the buffer requests more items.
		/// </summary>
		public int LowWatermark { get; private set; }


		/// <summary>
		/// Gets or sets the high watermark, i.e. the number of items that the buffer tries to maintain.
		/// </summary>
		public int HighWatermark {
			get {
				Fence.CheckCallerNotDisposed(_isDisposed, "AutonomousBufferHandler", "HighWatermark" );
				return _highWatermark;
			}

			set {
				Fence.CheckCallerNotDisposed(_isDisposed, "AutonomousBufferHandler", "HighWatermark" );

				var oldHighWatermark = _highWatermark;
				_highWatermark = value;
				if(oldHighWatermark < _highWatermark) {
					_prefetchRequiredEvent.Set();
				}
			}
		}


		/// <summary>
		/// Gets a value indicating whether IsSourceExhausted. A value of "true" means that the retrieve function has indicated that there is no more data to be returned.
		/// </summary>
		public bool IsSourceExhausted { get; private set; }


		/// <summary>
		/// Gets the number of items in this buffer
		/// </summary>
		public int Count {
			get {
				Fence.CheckCallerNotDisposed(_isDisposed, "AutonomousBufferHandler", "Count" );
				return _cache.Count;
			}
		}

		/// <summary>
		/// Gets an item from the buffer or indicates that the buffer is exhausted.
		/// </summary>
		/// <param name="item">When this method returns true, the item's value is returned in this field.</param>
		/// <returns>True if an item was sucessfully popped from buffer, otherwise false.</returns>
		public bool TryPop(out T item) {
			Fence.CheckCallerNotDisposed(_isDisposed, "AutonomousBufferHandler", "TryPop" );

			var result = _cache.TryDequeue(out item);
			if(_cache.Count <= LowWatermark) {
				_prefetchRequiredEvent.Set();
			}
			return result;
		}


		private AutonomousBufferHandler(int lowWatermark, int highWatermark) {
			Guard.ArgumentNotNegativeValue(lowWatermark, "lowWatermark");
			Guard.ArgumentNotZeroOrNegativeValue(highWatermark, "highWatermark");

			_maxRetrievalBatchSize = 1;

			LowWatermark = lowWatermark;
			_highWatermark = highWatermark;
			_cache = new ConcurrentQueue<T>();
			_prefetchRequiredEvent = new AutoResetEvent(false);
			_prefetchThread = new Thread(PrefetchActivity);
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="AutonomousBufferHandler&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="retrievalFunction">The function to invoke when additional items need to be retrieved.</param>
		/// <param name="lowWatermark">The low watermark to use.</param>
		/// <param name="highWatermark">The high watermark to use.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public AutonomousBufferHandler(AutonomousBufferHandlerItemRetrievalDelegate<T> retrievalFunction, int lowWatermark, int highWatermark) : this(lowWatermark, highWatermark) {
			Guard.ArgumentNotNull(retrievalFunction, "retrievalFunction");
			_nonBatchedRetrievalFunction = retrievalFunction;
			_retrievalFunction = FetchFromNonBatchedRetrieveFunction;

			_prefetchThread.Start();
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="AutonomousBufferHandler&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="retrievalFunction">The function to invoke when additional items need to be retrieved.</param>
		/// <param name="lowWatermark">The low watermark to use.</param>
		/// <param name="highWatermark">The high watermark to use.</param>
		/// <param name="maxRetrievalBatchSize">Max size of the batch which may be retrieved in a single retrieve call.</param>
		/// <exception cref="System.ArgumentNullException">
		/// </exception>
		public AutonomousBufferHandler(AutonomousBufferHandlerBatchedItemRetrievalDelegate<T> retrievalFunction, int lowWatermark, int highWatermark, int maxRetrievalBatchSize) : this(lowWatermark, highWatermark) {
			Guard.ArgumentNotNull(retrievalFunction, "retrievalFunction");
			Guard.ArgumentNotZeroOrNegativeValue(maxRetrievalBatchSize, "maxRetrievalBatchSize");

			_maxRetrievalBatchSize = maxRetrievalBatchSize;
			_retrievalFunction = retrievalFunction;

			_prefetchThread.Start();
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="AutonomousBufferHandler&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="retrievalFunction">The function to invoke when additional items need to be retrieved.</param>
		/// <param name="lowWatermark">The low watermark to use.</param>
		/// <param name="highWatermark">The high watermark to use.</param>
		/// <exception cref="System.ArgumentNullException">
		/// </exception>
		public AutonomousBufferHandler(AutonomousBufferHandlerBatchedItemRetrievalDelegate<T> retrievalFunction, int lowWatermark, int highWatermark) : this(retrievalFunction, lowWatermark, highWatermark, Int32.MaxValue) {
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="AutonomousBufferHandler&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="underlyingEnumerable">An existing enumerable whose items need to be buffered.</param>
		/// <param name="lowWatermark">The low watermark to use.</param>
		/// <param name="highWatermark">The high watermark to use.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public AutonomousBufferHandler(IEnumerable<T> underlyingEnumerable, int lowWatermark, int highWatermark) : this(lowWatermark, highWatermark) {
			Guard.ArgumentNotNull(underlyingEnumerable, "underlyingEnumerable");
			Guard.ArgumentNotNegativeValue(lowWatermark, "lowWatermark");
			Guard.ArgumentNotZeroOrNegativeValue(highWatermark, "highWatermark");

			_enumerator = underlyingEnumerable.GetEnumerator();
			_retrievalFunction = FetchFromEnumerator;

			_prefetchThread.Start();
		}


		bool FetchFromNonBatchedRetrieveFunction(int batchSize, out IEnumerable<T> items) {
			var theResult = _nonBatchedRetrievalFunction(out var singleItem);
			items = EnumerateSingleItem(theResult ? singleItem : default);
			return theResult;
		}


		bool FetchFromEnumerator(int batchSize, out IEnumerable<T> items) {
			var theResult = _enumerator.MoveNext();
			items = EnumerateSingleItem(theResult ? _enumerator.Current : default);

			return theResult;
		}


		static IEnumerable<T> EnumerateSingleItem(T theItem) {
			yield return theItem;
		}


		void PrefetchActivity() {
			while(!_isDisposed) {
				var items = Array.Empty<T>() as IEnumerable<T>;
				var batchSize = Math.Min(_highWatermark - Count, _maxRetrievalBatchSize);
				bool moreDataIsAvailable;
				try {
					moreDataIsAvailable = _retrievalFunction(batchSize, out items);
				} catch {
					// Any error raised here cannot be recovered since the queue left by the thread will
					// be the one it had left at the moment of the message
					// We set the source is exhausted message so that threads depending on the message resume
					IsSourceExhausted = true;
					break;
				}

				if(_isDisposed)
					return;

				if(moreDataIsAvailable) {
					// We have a result
					foreach(var item in items)
						_cache.Enqueue(item);
				} else {
					IsSourceExhausted = true;
					return;
				}

				if(_cache.Count < _highWatermark)
					continue;

				_prefetchRequiredEvent.WaitOne();
			}
		}


		#region Disposable pattern

		public void Dispose() {
			Dispose( true );
			GC.SuppressFinalize( this );
		}


		protected void Dispose(bool disposing) {
			if(_isDisposed)
				return;

			_isDisposed = true;

			if(disposing) {
				_enumerator?.Dispose();

				_prefetchRequiredEvent.Set();
				_prefetchThread.Join( 300 );
				_prefetchRequiredEvent?.Dispose();
			}
		}
		#endregion
	}
}
