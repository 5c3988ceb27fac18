// Stands in for the OMG DDS C# API (Omg.Types.Dynamic.TypeKind): the kinds of dynamic types.
namespace Omg.Types.Dynamic
{
	/// <summary>
	/// Kind of a dynamic type. The group values (Primitive, Constructed, Collection,
	/// Aggregation) are the high bits shared by the kinds of that group.
	/// </summary>
	public enum TypeKind
	{
		None = 0x00,

		Primitive = 0x4000,
		Boolean = Primitive | 0x01,
		Uint8 = Primitive | 0x02,
		Int16 = Primitive | 0x03,
		Int32 = Primitive | 0x04,
		Int64 = Primitive | 0x05,
		Uint16 = Primitive | 0x06,
		UInt32 = Primitive | 0x07,
		UInt64 = Primitive | 0x08,
		Float32 = Primitive | 0x09,
		Float64 = Primitive | 0x0A,
		Float128 = Primitive | 0x0B,
		Char8 = Primitive | 0x0C,
		Char16 = Primitive | 0x0D,

		String = 0x1000 | 0x01,
		WideString = 0x1000 | 0x02,

		Constructed = 0x8000,
		Alias = Constructed | 0x01,
		TypedefType = Alias,
		Enumeration = Constructed | 0x02,
		Bitset = Constructed | 0x03,
		Annotation = Constructed | 0x04,

		Collection = Constructed | 0x0200,
		Array = Collection | 0x01,
		Sequence = Collection | 0x02,

		Aggregation = Constructed | 0x0100,
		Structure = Aggregation | 0x01,
		CompositeType = Structure,
		Union = Aggregation | 0x02,
	}
}
