namespace Renlarex.Dds.NativeInterface.Generated
{
	using Renlarex.Dds.NativeInterface.Helpers;

	using System;
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_DynamicDataEncapsulationKind
	{
		DDS_DYNAMIC_DATA_CDR_BE_ENCAPSULATION_KIND = 0,
		DDS_DYNAMIC_DATA_CDR_LE_ENCAPSULATION_KIND = 1,
		DDS_DYNAMIC_DATA_PL_CDR_BE_ENCAPSULATION_KIND = 2,
		DDS_DYNAMIC_DATA_PL_CDR_LE_ENCAPSULATION_KIND = 3,
		DDS_DYNAMIC_DATA_CDR2_BE_ENCAPSULATION_KIND = 6,
		DDS_DYNAMIC_DATA_CDR2_LE_ENCAPSULATION_KIND = 7,
		DDS_DYNAMIC_DATA_PL_CDR2_BE_ENCAPSULATION_KIND = 10,
		DDS_DYNAMIC_DATA_PL_CDR2_LE_ENCAPSULATION_KIND = 11,
		DDS_DYNAMIC_DATA_D_CDR2_LE_ENCAPSULATION_KIND = 9,
		DDS_DYNAMIC_DATA_D_CDR2_BE_ENCAPSULATION_KIND = 8,
		DDS_DYNAMIC_DATA_ENCAPSULATION_KIND_DEFAULT = int.MaxValue
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_DynamicDataInfo
	{
		internal int member_count;
		internal int stored_size;
		internal DDS_DynamicDataEncapsulationKind encapsulation_kind;
		internal DDS_Boolean is_optimized_storage;
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_DynamicDataMemberInfo
	{
		internal int member_id;
		internal IntPtr member_name;
		internal DDS_Boolean member_exists;
		internal DDS_TCKind member_kind;
		internal uint representation_count;
		internal uint element_count;
		internal DDS_TCKind element_kind;
	}


	[GeneratedCode("connextdds", "7.3.0.8")]
	internal enum DDS_DynamicDataStringEncodingKind
	{
		DDS_DYNAMIC_DATA_STRING_ENCODING_UNKNOWN_KIND = 0,
		DDS_DYNAMIC_DATA_STRING_ENCODING_UTF_8_KIND = 1,
		DDS_DYNAMIC_DATA_STRING_ENCODING_ISO_8859_1_KIND = 2
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_DynamicDataProperty_t
	{
		internal int buffer_initial_size;
		internal int buffer_max_size;
		internal int buffer_max_size_increment;
		internal DDS_Boolean buffer_check_size;
		internal DDS_DynamicDataStringEncodingKind string_character_encoding;
		internal DDS_Boolean base_one_indexing;
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_DynamicDataTypeSerializationProperty_t
	{
		internal DDS_Boolean use_42e_compatible_alignment;
		internal uint max_size_serialized;
		internal uint min_size_serialized;
		internal DDS_Boolean trim_to_size;
		internal DDS_Boolean skip_deserialization;
	}

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_DynamicDataTypeProperty_t
	{
		internal DDS_DynamicDataProperty_t data;
		internal DDS_DynamicDataTypeSerializationProperty_t serialization;
	}
}
