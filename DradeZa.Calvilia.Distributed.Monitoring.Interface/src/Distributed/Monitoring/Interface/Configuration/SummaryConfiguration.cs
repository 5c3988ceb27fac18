/*
 * Holds the settings of a summary metric: its quantile/epsilon objectives, how long observations
 * count (MaxAge), and how many age buckets and what buffer size to use. Each setting is a plain
 * field exposed as a data member for serialization. Constructors that take no objectives leave
 * Objectives null and AgeBuckets and BufferSize at zero, while MaxAge keeps its ten-minute
 * default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration
{
	[DataContract]
	[KnownType(typeof(List<QuantileEpsilonPair>))]
	public class SummaryConfiguration : MetricConfiguration
	{
		#region Fields
		/// <summary>
		/// Ten minutes, kept by any instance whose constructor does not set a max age.
		/// </summary>
		private static readonly TimeSpan _defaultMaxAge = TimeSpan.FromMinutes(10);
		
		private TimeSpan _maxAge = _defaultMaxAge;
		private IReadOnlyList<QuantileEpsilonPair> _objectives;
		private int _ageBuckets;
		private int _bufferSize;
		#endregion

		#region Properties
		[DataMember]
		public IReadOnlyList<QuantileEpsilonPair> Objectives
		{
			get { return _objectives; }
			set {_objectives = value;}
		}

		[DataMember]
		public TimeSpan MaxAge
		{
			get { return _maxAge; }
			set {
				// The value is checked against a one-second minimum before the field is written.
				Guard.ArgumentNotLowerThan(value, TimeSpan.FromSeconds(1), "MaxAge");
				_maxAge = value;
			}
		}

		[DataMember]
		public int AgeBuckets
		{
			get { return _ageBuckets; }
			set {_ageBuckets = value;}
		}

		[DataMember]
		public int BufferSize
		{
			get { return _bufferSize; }
			set {_bufferSize = value;}
		}
		#endregion

		#region Constructors
		public SummaryConfiguration(string name)
			: base(name, MetricType.Summary)
		{}

		public SummaryConfiguration(string name, string help, bool suppressInitialValue, IReadOnlyList<QuantileEpsilonPair> objectives, TimeSpan maxAge, int ageBuckets, int bufferSize) 
			: base(name, help, MetricType.Summary, suppressInitialValue)
		{
			// Objectives must be non-null and bufferSize is checked against zero; maxAge and
			// ageBuckets are stored as given.
			Guard.ArgumentNotNull(objectives, "objectives");
			Guard.ArgumentNotLowerThan(bufferSize, 0, "bufferSize");

			_objectives = objectives;
			_maxAge = maxAge;
			_ageBuckets = ageBuckets;
			_bufferSize = bufferSize;
		}

		public SummaryConfiguration(string name, string help, IEnumerable<KeyValuePair<string, string>> labels, bool suppressInitialValue, IReadOnlyList<QuantileEpsilonPair> objectives, TimeSpan maxAge, int ageBuckets, int bufferSize)
			: base(name, help, MetricType.Summary, labels, suppressInitialValue)
		{
			Guard.ArgumentNotNull(objectives, "objectives");
			Guard.ArgumentNotLowerThan(bufferSize, 0, "bufferSize");

			_objectives = objectives;
			_maxAge = maxAge;
			_ageBuckets = ageBuckets;
			_bufferSize = bufferSize;
		}

		public SummaryConfiguration(string name, string help, IEnumerable<KeyValuePair<string, string>> labels, bool suppressInitialValue)
			: base(name, help, MetricType.Summary, labels, suppressInitialValue)
		{}
		#endregion
	}
}
