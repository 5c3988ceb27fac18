// Stands in for the OMG DDS C# API (Omg.Types): the annotations that the generated data types
// carry and the extensibility kinds used when the type support builds dynamic types.
using System;

namespace Omg.Types
{
	/// <summary>Marks a member as part of the instance key.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class KeyAttribute : Attribute
	{
	}

	/// <summary>Marks a member that may hold no value.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class OptionalAttribute : Attribute
	{
	}

	/// <summary>Maximum length of a string or sequence member.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class BoundAttribute : Attribute
	{
		public BoundAttribute(long bound)
		{
			Bound = bound;
		}

		public long Bound { get; }
	}

	/// <summary>
	/// Extensibility of a constructed type. The values follow the native numbering
	/// (final, appendable, mutable); the other names are aliases that generated code uses.
	/// </summary>
	public enum ExtensibilityKind
	{
		Final = 0,
		Appendable = 1,
		Mutable = 2,

		Extensible = Appendable,
		FINAL = Final,
		APPENDABLE = Appendable,
		EXTENSIBLE = Appendable,
		MUTABLE = Mutable,
		FINAL_EXTENSIBILITY = Final,
		APPENDABLE_EXTENSIBILITY = Appendable,
		EXTENSIBLE_EXTENSIBILITY = Appendable,
		MUTABLE_EXTENSIBILITY = Mutable,
	}
}
