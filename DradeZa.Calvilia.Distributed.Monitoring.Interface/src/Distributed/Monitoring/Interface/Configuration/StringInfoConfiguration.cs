/*
 * Describes a string-valued info metric whose text is carried as a label named "value" rather than
 * as a number. Every constructor appends that label to the labels given to the base metric
 * configuration, and UpdateValue later rewrites it in the label dictionary.
 */
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration
{
	[DataContract]
	public class StringInfoConfiguration : MetricConfiguration
	{
		#region Fields
		private const string VALUE_LABEL_NAME = "value";
		#endregion

		#region Constructors
		/// <summary>
		/// Starts with an empty help text and an empty "value" label, with initial value
		/// suppression off.
		/// </summary>
		public StringInfoConfiguration(string name)
			: base(name, string.Empty, MetricType.StringInfo, new[] { new KeyValuePair<string, string>(VALUE_LABEL_NAME, string.Empty)}, false)
		{
		}

		public StringInfoConfiguration(string name, string help, bool suppressInitialValue, string value)
			: base(name, help, MetricType.StringInfo, new[] { new KeyValuePair<string, string>(VALUE_LABEL_NAME, value) }, suppressInitialValue)
		{
		}

		public StringInfoConfiguration(string name, string help, IEnumerable<KeyValuePair<string, string>> labels, bool suppressInitialValue, string value)
			: base(name, help, MetricType.StringInfo, labels.Concat(new[] { new KeyValuePair<string, string>(VALUE_LABEL_NAME, value) }), suppressInitialValue)
		{
		}
		#endregion

		#region Methods
		public void UpdateValue(string value)
		{
			Guard.ArgumentNotNull(value, VALUE_LABEL_NAME);

			// A null value is rejected first; the entry just read is then passed as the expected
			// old value for the update.
			LabelsDictionary.TryUpdate(VALUE_LABEL_NAME, value, LabelsDictionary[VALUE_LABEL_NAME]);
		}
		#endregion
	}
}
