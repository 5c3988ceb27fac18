using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Handler {
	/// <summary>
	/// A high-accuracy timer class derived from Stopwatch. Useful for micro-timing tasks.
	/// </summary>
	/// <remarks>
	/// An instance of this class can be used to precisely measure elapsed time and execution
	/// delays of short duration.  Resolutions achieved are in the sub-microsecond range, but
	/// actual accuracy will vary depending on hardware.
	/// <para>
	/// The Start()/Stop()/Resume()/Pause() methods map directly from Stopwatch.  Two statics
	/// methods Start()/Stop() are provided for checking elapsed time(milliseconds) for the application.
	/// (e.g. show a hidden page for 5 seconds or log high performance timing information in debug builds) 
	/// The ElapsedMicroseconds and ElapsedNanoseconds properties make it trivial to perform 
	/// microsecond or nanosecond timing without having to deal with ElapsedTicks or 
	/// Stopwatch.Frequency manually.  
	/// </para><para>
	/// This is possible because Stopwatch implements high-accuracy timing.
	/// If high-accuracy timing is not available, this class falls back to the precision provided
	/// by DateTime.
	/// </para>
	/// </remarks>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal class AccurateTimerHandler : Stopwatch {
		/// <summary>
		/// Contains static accurate timer.
		/// New instance of AccurateTimerHandler is created when first time this static instance is called.
		/// </summary>
		public static class Static {
			private static readonly AccurateTimerHandler _timer = new AccurateTimerHandler();


			/// <summary>
			/// Gets elapsed time by millisecond(s)
			/// </summary>
			public static long ElapsedMilliseconds {
				get {
					return _timer.ElapsedMilliseconds;
				}
			}


			/// <summary>
			/// Starts measuring elapsed time for an interval.
			/// if it's alreay started, it restarts from beginning.
			/// </summary>
			public static void Start() {
				_timer.Start();
			}


			/// <summary>
			/// Stops measuring elapsed time for an interval.
			/// </summary>
			public static void Stop() {
				_timer.Stop();
			}


			/// <summary>
			/// Returns a string representation of the time represented by this instance.
			/// The string to use for formatting. The following format specifiers are allowed:
			///		ddd, d, hh, h, mm, m, ss, s, ffffff, f
			///	The format string {0:00}:{1:00}:{2:00}.{3:000} is used.
			/// For details, refer to http://msdn2.microsoft.com/en-us/library/1ecy8h51.aspx.
			/// <example>
			///		AccurateTimerHandler.Static.Start();
			///		System.Threading.Thread.Sleep(1500);
			///		AccurateTimerHandler.Static.Stop();
			///		string a = AccurateTimerHandler.Static.ToString(); //00:00:01.500 
			/// </example>
			/// </summary>
			/// <returns>A string represents the time which elapsed during start and stop of the timer</returns>
			public static string ToString() {
				return _timer.ToString();
			}
		}


		/// <summary>
		/// Gets elapsed nano second(s)
		/// </summary>
		public long ElapsedNanoseconds {
			get {
				return ElapsedTicks * NanoSecPerTick;
			}
		}


		/// <summary>
		/// Gets elapsed micro second(s)
		/// </summary>
		public long ElapsedMicroseconds {
			get {
				return ElapsedTicks * NanoSecPerTick / 1000;
			}
		}


		/// <summary>
		/// Gets the number of Nanoseconds per tick
		/// </summary>
		public static long NanoSecPerTick {
			get {
				return 1000000000L / Frequency;
			}
		}


		/// <summary>
		/// Resets and starts measuring elapsed time.
		/// </summary>
		public void Start() {
			Reset();
			base.Start();
		}
		

		/// <summary>
		/// Resumes measuring elapsed time. 
		/// </summary>
		/// <returns>Elapsed time by millisecond(s) upto paused</returns>
		public long Resume() {
			base.Start();
			return ElapsedMilliseconds;
		}


		/// <summary>
		/// Pauses measuring elapsed time.
		/// </summary>
		/// <returns>Elapsed time by millisecond(s) prior to pause</returns>
		public long Pause() {
			Stop();
			return ElapsedMilliseconds;
		}


		/// <summary>
		/// Returns a string representation of the time represented by this instance.
		/// The string to use for formatting. The following format specifiers are allowed:
		///		ddd, d, hh, h, mm, m, ss, s, ffffff, f
		///	The format string {0:00}:{1:00}:{2:00}.{3:000} is used.
		/// For details, refer to http://msdn2.microsoft.com/en-us/library/1ecy8h51.aspx.
		/// <example>
		///		AccurateTimerHandler timer = new AccurateTimerHandler();
		///		timer.Start();
		///		System.Threading.Thread.Sleep(1500);
		///		timer.Stop();
		///		string a = timer.ToString(); //00:00:01.500
		/// </example>
		/// </summary>
		/// <returns>A string represents the time which elapsed during start and stop of the timer</returns>
		public string ToString() {
			return Elapsed.ToFormattedString("{0:00}:{1:00}:{2:00}.{3:000}");
		}
	}
}
