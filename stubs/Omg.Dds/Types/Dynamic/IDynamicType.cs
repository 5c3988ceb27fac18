// Stands in for the OMG DDS C# API (Omg.Types.Dynamic): the read-only views of dynamic types
// and their members that the vendor's dynamic type classes implement.
using System.Collections.Generic;

namespace Omg.Types.Dynamic
{
	/// <summary>A type known at run time.</summary>
	public interface IDynamicType
	{
		string Name { get; }

		TypeKind Kind { get; }
	}

	/// <summary>A member of a constructed type.</summary>
	public interface IMember
	{
		string Name { get; }
	}

	/// <summary>A member of a structure or union.</summary>
	public interface IAggregationMember : IMember
	{
		IDynamicType Type { get; }

		int Id { get; }

		bool IsExternal { get; }
	}

	/// <summary>A member of a structure.</summary>
	public interface IStructMember : IAggregationMember
	{
		bool IsKey { get; }

		bool IsOptional { get; }
	}

	/// <summary>A member (case) of a union.</summary>
	public interface IUnionMember : IAggregationMember
	{
		IEnumerable<int> Labels { get; }
	}

	/// <summary>A constant of an enumeration.</summary>
	public interface IEnumMember : IMember
	{
		int Ordinal { get; }
	}

	/// <summary>A type made of named members.</summary>
	public interface IConstructedType : IDynamicType
	{
		IEnumerable<IMember> Members { get; }

		uint MemberCount { get; }

		IMember GetMember(uint index);

		IMember GetMember(string name);
	}

	/// <summary>A structure type.</summary>
	public interface IStructType : IConstructedType
	{
		IStructType Parent { get; }

		ExtensibilityKind ExtensibilityKind { get; }

		new IEnumerable<IStructMember> Members { get; }
	}

	/// <summary>A union type.</summary>
	public interface IUnionType : IConstructedType
	{
		IDynamicType Discriminator { get; }

		ExtensibilityKind ExtensibilityKind { get; }

		new IEnumerable<IUnionMember> Members { get; }
	}

	/// <summary>An array, sequence or string: a type holding elements of one content type.</summary>
	public interface ICollectionType : IDynamicType
	{
		IDynamicType ContentType { get; }
	}

	/// <summary>An array type.</summary>
	public interface IArrayType : ICollectionType
	{
		uint DimensionCount { get; }

		uint TotalElementCount { get; }

		uint GetDimension(uint index);
	}

	/// <summary>A string or wide-string type.</summary>
	public interface IStringType : ICollectionType
	{
		uint Bounds { get; }
	}
}

namespace Omg.Types.Dynamic
{
	/// <summary>Creates dynamic types.</summary>
	public interface IDynamicTypeFactory : System.IDisposable
	{
	}
}
