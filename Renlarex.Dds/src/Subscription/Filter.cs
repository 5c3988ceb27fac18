using System.Collections.Generic;
using System.Linq;

namespace Renlarex.Dds.Subscription
{
	/// <summary>
	/// Specializes the content of the data to read (or take) from a DDS <see cref="IDataReader{T}"/>.
	/// <para>
	/// Content filters, sometimes known as read conditions, are specifically for DDS data readers rather
	/// than general-purpose conditions. They are passed to methods of the <see cref="IDataReader{T}"/>
	/// interface to read or take data. Only data samples that are matching the filter are returned. This is
	/// called "content filtering" on the reader.
	/// </para>
	/// <para>
	/// The filter content expression is a SQL-like statement that identifies a specific set
	/// of sample values to be read by the reader.
	/// </para>
	/// <para>
	/// Content filters are mostly a private contract agreement between publishing and subscribing
	/// applications, because DDS only validates their syntax. Publishing and subscribing applications
	/// must agree on the meaning of values, events, and the parameters they pass as arguments into
	/// filters.
	/// </para>
	/// </summary>
	public sealed class Filter : System.IEquatable<Filter>
	{
		/// <summary>
		/// The name of the built-in SQL filter.
		/// </summary>
		/// <seealso cref="Name"/>
		public const string SqlFilterName = "DDSSQL";

		/// <summary>
		/// The name of the built-in string-match filter.
		/// </summary>
		/// <seealso cref="Name"/>
		public const string StringMatchFilterName = "DDSSTRINGMATCH";

		/// <summary>
		/// Initializes an instance using the built-in <see cref="SqlFilterName">SQL filter</see>.
		/// </summary>
		/// <param name="expression">The filter expression that defines a content filter.</param>
		public Filter(
			string expression)
		{
			Expression = expression;
			// Uses an empty sequence instead of a list, since there is nothing to copy. It still
			// compares equal to a filter built with an empty parameter list.
			Parameters = Enumerable.Empty<string>();
			Name = SqlFilterName;
		}

		/// <summary>
		/// Initializes an instance using the built-in <see cref="SqlFilterName">SQL filter</see>.
		/// </summary>
		/// <param name="expression">The filter expression that defines a content filter.</param>
		/// <param name="parameters">Parameters of the filter expression.</param>
		public Filter(
			string expression,
			IEnumerable<string> parameters)
			: this(expression, parameters, SqlFilterName)
		{
		}

		/// <summary>
		/// Initializes an instance with a custom filter <paramref name="name"/>.
		/// </summary>
		/// <param name="expression">The filter expression that defines a content filter.</param>
		/// <param name="parameters">Parameters of the filter expression.</param>
		/// <param name="name">The name of the filter.</param>
		/// <seealso cref="SqlFilterName"/>
		/// <seealso cref="StringMatchFilterName"/>
		public Filter(
			string expression,
			IEnumerable<string> parameters,
			string name)
		{
			Expression = expression;
			// Copies the sequence once, so later changes to the caller's collection or a lazy
			// query do not alter this filter's equality or hash code. A null sequence throws here.
			Parameters = parameters.ToList();
			Name = name;
		}

		/// <summary>
		/// Gets expression that defines a content filter.
		/// </summary>
		public string Expression { get; }

		/// <summary>
		/// Gets parameters of the filter expression.
		/// </summary>
		public IEnumerable<string> Parameters { get; }

		/// <summary>
		/// Gets the name of a registered filter.
		/// </summary>
		public string Name { get; }

		public bool Equals(Filter? other)
		{
			// Comparison is ordinal and case-sensitive on all three parts. A filter built with a
			// null expression or name throws here instead of returning false.
			return other != null
				&& Expression.Equals(other.Expression)
				&& Parameters.SequenceEqual(other.Parameters)
				&& Name.Equals(other.Name);
		}

		public override bool Equals(object? obj)
		{
			var filter = obj as Filter;
			return filter != null && Equals(filter);
		}

		public override int GetHashCode()
		{
			var parametersHash = new System.HashCode();
			foreach (var parameter in Parameters)
			{
				parametersHash.Add(parameter);
			}

			// Parameters are folded into one hash in order, so the code agrees with the
			// order-sensitive SequenceEqual in Equals. Two filters that differ only in parameter
			// order compare unequal and usually hash differently.
			return System.HashCode.Combine(Expression, parametersHash.ToHashCode(), Name);
		}

		/// <summary>
		/// Name is not printed, so two filters that differ only by name produce the same text.
		/// </summary>
		public override string ToString()
		{
			return $"{nameof(Expression)} = {Expression}, {nameof(Parameters)} = " +
				$"[{string.Join(", ", Parameters)}]";
		}

		/// <summary>
		/// Creates a new instance with the given parameters.
		/// </summary>
		/// <param name="parameters">The new filter parameters.</param>
		public Filter WithParameters(IEnumerable<string> parameters)
		{
			// Keeps the expression and name and copies the new parameters, leaving this instance
			// unchanged.
			return new Filter(
				Expression,
				parameters,
				Name);
		}

		/// <summary>
		/// Create a new filter instance from the given expression.
		/// </summary>
		public static implicit operator Filter(
			string expression)
		{
			return new Filter(expression);
		}
	}
}
