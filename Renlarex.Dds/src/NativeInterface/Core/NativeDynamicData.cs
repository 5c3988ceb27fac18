/*
 * Wraps one native dynamic-data sample and offers typed get and set calls for its members, each
 * addressed either by name or by numeric member id. Most calls follow one path: marshal the inputs
 * (names as CString, text as UTF-8 or UTF-16), call the native function on Handle, and pass the
 * native return code to DynamicDataHelper.CheckDynamicDataResult. Char and string members first
 * have their kind read through get_member_info, so that wide kinds take the wchar/wstring path and
 * the others take the UTF-8 path. A sample created here owns its native memory and frees it on
 * Dispose. A sample built from an existing pointer only borrows that memory.
 */
using System;
using System.Runtime.InteropServices;

using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using TypeKind = Omg.Types.Dynamic.TypeKind;
namespace Renlarex.Dds.NativeInterface.Core
{
	internal sealed partial class NativeDynamicData : IDisposable, IEquatable<NativeDynamicData>
	{
		/// <summary>
		/// Id value 0. The name-based calls below pass this same value inline next to a member
		/// name.
		/// </summary>
		internal const int UnknownId = 0;
		
		/// <summary>
		/// Property block that the allocating constructors start from. The typed constructor lets a
		/// caller's DynamicDataProperty override its fields, and the private constructor uses it as
		/// it stands. String encoding is set to the UTF-8 kind.
		/// </summary>
		internal static readonly DDS_DynamicDataProperty_t
			defaultProperty = new ()
			{
				buffer_initial_size = 0,
				buffer_max_size = -1,
				buffer_max_size_increment = 1024,
				buffer_check_size = DDS_Boolean.True,
				string_character_encoding = DDS_DynamicDataStringEncodingKind.
					DDS_DYNAMIC_DATA_STRING_ENCODING_UTF_8_KIND,
				base_one_indexing = DDS_Boolean.False
			};

		/// <summary>
		/// Null name pointer. Every id-based overload passes it as the member name, so memberId is
		/// the only thing that identifies the member.
		/// </summary>
		private readonly IntPtr UnknownName = IntPtr.Zero;

		#region Constructors

		/// <summary>
		/// Creates an owned sample with a null type code. BindComplexMember uses it as the target
		/// that the native bind call attaches to a member.
		/// </summary>
		private NativeDynamicData()
		{
			// Temporary handle, which is used because RenlarexGcHandle requires
			// a properly created handle in its constructor. The DDS memory
			// is freed using our delete method if an exception is thrown later.
			var handleTemp = DDS_DynamicDataExt.@new(IntPtr.Zero, in defaultProperty)
							 .CheckResult();

			try
			{
				//
				// Renlarex.Dds.NativeInterface is responsible for deleting the unmanaged
				// memory of this handle
				//
				Handle = new DDS_DynamicData(
					handleTemp, static (ptr) =>
					{
						// The release callback frees the native sample when Handle is disposed,
						// and returns true to report that the release succeeded.
						DDS_DynamicData.delete(ptr);
						return true;
					});

				// If this check throws, the catch below deletes handleTemp and rethrows.
				Handle.CheckResult();
			}
			catch (Exception)	// rethrow the exception
			{
				DDS_DynamicData.delete(handleTemp);
				throw;
			}
		}

		/// <summary>
		/// Allocates an owned sample of the given type code. A null property leaves the defaults as
		/// they are.
		/// </summary>
		internal NativeDynamicData(
			NativeTypeCode typeCode,
			DynamicDataProperty? property)
		{
			var prop = defaultProperty;
			
			// When property is null, the null-conditional skips ToNative, so prop keeps every
			// default field.
			property?.ToNative(ref prop);

			// The raw pointer is checked before the try block. A failure here therefore leaves
			// nothing for the catch to delete.
			var handleTemp = DDS_DynamicData.@new(typeCode.Handle, in prop)
				.CheckResult();

			try
			{
				//
				// Renlarex.Dds.NativeInterface is responsible for deleting the unmanaged
				// memory of this handle
				//
				Handle = new DDS_DynamicData(
					handleTemp, static (ptr) =>
					{
						DDS_DynamicData.delete(ptr);
						return true;
					});

				Handle.CheckResult();
			}
			catch (Exception)	// rethrow the exception
			{
				DDS_DynamicData.delete(handleTemp);
				throw;
			}
		}

		/// <summary>
		/// Wraps a native sample owned elsewhere. The release callback only returns true and frees
		/// nothing, so disposing this instance leaves the native memory to its owner.
		/// </summary>
		internal NativeDynamicData(IntPtr nativePtr)
		{
			Handle = new DDS_DynamicData(nativePtr, _ => true);
			
			Handle.CheckResult();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Wrapper around the native pointer that every call passes as self. It holds the release
		/// callback chosen by the constructor.
		/// </summary>
		internal DDS_DynamicData Handle { get; }

		/// <summary>
		/// Builds a new DynamicType from the native type on each read, after CheckResult has
		/// examined the returned pointer.
		/// </summary>
		internal DynamicType Type =>
			DynamicType.FromNative(DDS_DynamicData.get_type(Handle)
				.CheckResult());

		/// <summary>
		/// Kind of this sample's own type, converted from the native kind enumeration on each read.
		/// </summary>
		internal TypeKind TypeKind =>
			DDS_DynamicData.get_type_kind(Handle).FromNative();

		/// <summary>
		/// Read directly from the native sample, with no return-code check.
		/// </summary>
		internal uint MemberCount => DDS_DynamicData.get_member_count(Handle);

		/// <summary>
		/// Each read fills a fresh native info struct and converts it into a managed
		/// DynamicDataInfo.
		/// </summary>
		internal DynamicDataInfo Info
		{
			get
			{
				var infoNative = new DDS_DynamicDataInfo();
				DDS_DynamicData.get_info(Handle, ref infoNative);
				return new DynamicDataInfo(ref infoNative);
			}
		}

		#endregion

		#region DynamicData methods

		/// <summary>
		/// Overwrites this sample with the contents of source through the native copy call. The
		/// result goes to CheckResult rather than CheckDynamicDataResult.
		/// </summary>
		internal void CopyFrom(NativeDynamicData source)
		{
			DDS_DynamicData.copy(Handle, source.Handle)
				.CheckResult();
		}

		#region SetValue

		/// <summary>
		/// Name-based setters turn the name into a CString that is released when the using block
		/// ends, after the native call has returned. They pass 0 as the id, so the name selects the
		/// member. Each overload calls the native setter of matching width: int goes to set_long.
		/// </summary>
		internal void SetValue(string name, int value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_long(
						Handle, memberName, 0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		/// <summary>
		/// Id-based setters pass UnknownName and let memberId alone pick the member, so no string
		/// is marshaled.
		/// </summary>
		internal void SetValue(int memberId, int value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_long(
					Handle, UnknownName, memberId, value));
		}

		internal void SetValue(string name, short value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_short(
						Handle, memberName, 0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, short value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_short(
					Handle, UnknownName, memberId, value));
		}

		/// <summary>
		/// C# uint maps to set_ulong and int maps to set_long, while 64-bit values use the longlong
		/// setters further down.
		/// </summary>
		internal void SetValue(string name, uint value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_ulong(
						Handle, memberName, 0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, uint value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_ulong(
					Handle, UnknownName, memberId, value));
		}

		internal void SetValue(string name, ushort value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_ushort(
						Handle, memberName, 0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, ushort value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_ushort(
					Handle, UnknownName, memberId, value));
		}

		internal void SetValue(string name, float value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_float(
						Handle, memberName, 0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, float value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_float(
					Handle, UnknownName, memberId, value));
		}

		internal void SetValue(string name, double value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_double(
						Handle, memberName, 0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, double value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_double(
					Handle, UnknownName, memberId, value));
		}

		/// <summary>
		/// LongDouble goes through the extension binding DDS_DynamicDataExt rather than the
		/// generated DDS_DynamicData class.
		/// </summary>
		internal void SetValue(string name, LongDouble value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicDataExt.set_longdouble(
						Handle, memberName, 
                        0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, LongDouble value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicDataExt.set_longdouble(
					Handle, UnknownName, memberId, value));
		}

		/// <summary>
		/// The member may be a narrow or a wide character, so its kind is read first and SetChar
		/// picks the native setter to match. An unknown name fails at the get_member_info check,
		/// before any value is written.
		/// </summary>
		internal void SetValue(string name, char value)
		{
			using (CString memberName = name)
			{
				var memberInfo = new DDS_DynamicDataMemberInfo();
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_member_info(
						Handle,
						ref memberInfo,
						memberName, 
                        0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));

				// memberName is still valid here because SetChar runs inside the using block.
				SetChar(value, memberName, 0, memberInfo.member_kind.FromNative());
			}
		}

		/// <summary>
		/// Same lookup done by id. UnknownName is passed both to the info query and to SetChar.
		/// </summary>
		internal void SetValue(int memberId, char value)
		{
			var memberInfo = new DDS_DynamicDataMemberInfo();
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_member_info(
					Handle,
					ref memberInfo,
					UnknownName, 
					memberId));

			SetChar(value, UnknownName, memberId, memberInfo.member_kind.FromNative());
		}

		/// <summary>
		/// Dispatches on memberKind. Char16 stores the UTF-16 code unit with set_wchar. Every other
		/// kind is converted by StringHelper.ToNativeUtf8 and stored with set_char. Callers that
		/// already know the kind can call this directly and skip the get_member_info lookup.
		/// </summary>
		internal void SetChar(
			char value,
			IntPtr memberName,
			int memberId,
			TypeKind memberKind)
		{
			if (memberKind == TypeKind.Char16)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_wchar(
						Handle,
						memberName, 
						memberId, 
						value));
			}
			else
			{
				// The narrow path hands set_char the single value that StringHelper.ToNativeUtf8
				// produces for this char.
				var native = StringHelper.ToNativeUtf8(value);
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicDataExt.set_char(
						Handle, memberName, memberId, native));
			}
		}

		/// <summary>
		/// The bool is converted to the native DDS_Boolean with ToNative before the call.
		/// </summary>
		internal void SetValue(string name, bool value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_boolean(
						Handle, memberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */,
						value.ToNative()));
			}
		}

		internal void SetValue(int memberId, bool value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_boolean(
					Handle, UnknownName, memberId, value.ToNative()));
		}

		/// <summary>
		/// byte maps to the octet setter from the extension bindings.
		/// </summary>
		internal void SetValue(string name, byte value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicDataExt.set_octet(
						Handle, memberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */,
						value));
			}
		}

		internal void SetValue(int memberId, byte value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicDataExt.set_octet(
					Handle, UnknownName, memberId, value));
		}

		/// <summary>
		/// 64-bit signed values go to set_longlong. The ulong overloads below go to set_ulonglong.
		/// </summary>
		internal void SetValue(string name, long value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_longlong(
						Handle, memberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, long value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_longlong(
					Handle, UnknownName, memberId, value));
		}

		internal void SetValue(string name, ulong value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_ulonglong(
						Handle, memberName, 
                        0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, value));
			}
		}

		internal void SetValue(int memberId, ulong value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_ulonglong(
					Handle, UnknownName, memberId, value));
		}

		/// <summary>
		/// As with char, a string member may be narrow or wide. The kind is read first so that
		/// SetString chooses UTF-16 or UTF-8 marshaling.
		/// </summary>
		internal void SetValue(string name, string? value)
		{
			using (CString memberName = name)
			{
				var memberInfo = new DDS_DynamicDataMemberInfo();
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_member_info(
						Handle, ref memberInfo,
						memberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));

				SetString(value, memberName, 0, memberInfo.member_kind.FromNative());
			}
		}

		/// <summary>
		/// The id-based overload gets the kind from GetMemberKind, which runs the same
		/// get_member_info query.
		/// </summary>
		internal void SetValue(int memberId, string? value)
		{
			SetString(value, UnknownName, memberId, GetMemberKind(memberId));
		}

		/// <summary>
		/// WideString members receive a pointer pinned directly into the managed string's UTF-16
		/// buffer. That pointer is valid only inside the fixed block, which encloses the native
		/// call. A null value pins to a null pointer on this path. Other kinds get a UTF-8 copy in
		/// a CStringUtf8 that lives until the else block ends.
		/// </summary>
		internal unsafe void SetString(
            string? value,
			IntPtr memberName,
			int memberId,
			TypeKind memberKind)
		{
			if (memberKind == TypeKind.WideString)
			{
				fixed (char* nativeValue = value)
				{
					DynamicDataHelper.CheckDynamicDataResult(
						DDS_DynamicData.set_wstring(
							Handle,
							memberName,
							memberId,
							(IntPtr)nativeValue));
				}
			}
			else
			{
				using CStringUtf8 nativeValue = value;
				// The using declaration keeps nativeValue alive until after set_string returns.
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_string(
						Handle,
						memberName,
						memberId,
						nativeValue));
			}
		}

		/// <summary>
		/// Stores a nested sample into a member by passing the other sample's native handle to
		/// set_complex_member. No managed-side copy is made, so value.Native must still hold its
		/// handle when this runs.
		/// </summary>
		internal void SetValue(
			string name,
			DynamicData value)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.set_complex_member(
						Handle,
						memberName,
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */, 
						value.Native.Handle));
			}
		}

		internal void SetValue(
			int memberId, 
			DynamicData value)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_complex_member(
					Handle,
					UnknownName,
					memberId,
					value.Native.Handle));
		}

		#endregion // SetValue

		#region GetValue

		/// <summary>
		/// Getters read into an out variable through the extension bindings. They return the value
		/// only after CheckDynamicDataResult has examined the native code. The name's CString is
		/// disposed once the return value has been evaluated.
		/// </summary>
		internal int GetInt(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_long(
							Handle, 
							out int val, 
							memberName, 
							0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		/// <summary>
		/// Id-based getter: UnknownName plus memberId, with no string allocation.
		/// </summary>
		internal int GetInt(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_long(
						Handle, 
						out int val, UnknownName, memberId));
			return val;
		}

		internal short GetInt16(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_short(
							Handle, 
							out short val, 
							memberName, 
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal short GetInt16(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_short(
						Handle, 
						out short val, UnknownName, memberId));
			return val;
		}

		/// <summary>
		/// uint comes from get_ulong, the counterpart of set_ulong used by the uint setters.
		/// </summary>
		internal uint GetUInt32(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_ulong(
							Handle, 
							out uint val, 
							memberName, 
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal uint GetUInt32(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_ulong(
						Handle, 
						out uint val, UnknownName, memberId));
			return val;
		}

		internal ushort GetUInt16(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_ushort(
							Handle,
							out ushort val, 
							memberName, 
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal ushort GetUInt16(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_ushort(
						Handle,
						out ushort val, UnknownName, memberId));
			return val;
		}

		internal float GetFloat(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_float(
							Handle,
							out float val,
							memberName, 
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal float GetFloat(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_float(
						Handle,
						out float val,
						UnknownName, memberId));
			return val;
		}

		internal double GetDouble(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_double(
							Handle,
							out double val,
							memberName,
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal double GetDouble(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_double(
						Handle,
						out double val, UnknownName, memberId));
			return val;
		}

		/// <summary>
		/// LongDouble is read through the extension binding, matching the setter above.
		/// </summary>
		internal LongDouble GetLongDouble(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_longdouble(
							Handle,
							out LongDouble val,
							memberName, 
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal LongDouble GetLongDouble(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_longdouble(
						Handle,
						out LongDouble val, 
						UnknownName, 
						memberId));
			return val;
		}

		/// <summary>
		/// A using declaration replaces the block here, so the name is released at method exit,
		/// after val has been converted.
		/// </summary>
		internal bool GetBool(string name)
		{
			using CString memberName = name;
			
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_boolean(
						Handle,
						out DDS_Boolean val,
						memberName,
						0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
			// The native DDS_Boolean is mapped back to bool with FromNative.
			return val.FromNative();
		}

		internal bool GetBool(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_boolean(
						Handle,
						out DDS_Boolean val, UnknownName, memberId));
			return val.FromNative();
		}

		/// <summary>
		/// Reads the member kind first, as SetValue(string, char) does, so that the matching native
		/// getter is used.
		/// </summary>
		internal char GetChar(string name)
		{
			using (CString memberName = name)
			{
				var memberInfo = new DDS_DynamicDataMemberInfo();
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_member_info(
						Handle,
						ref memberInfo,
						memberName, 0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));

				return GetChar(
					memberName, 0, memberInfo.member_kind.FromNative());
			}
		}

		/// <summary>
		/// The kind comes from GetMemberKind(memberId) before delegating.
		/// </summary>
		internal char GetChar(int memberId)
		{
			return GetChar(
				UnknownName, memberId, GetMemberKind(memberId));
		}

		/// <summary>
		/// Char16 members are read as a 16-bit unsigned value and cast to char unchanged. Every
		/// other kind is read as one byte and widened: a byte of 65 comes back as 'A'.
		/// </summary>
		internal char GetChar(
			IntPtr memberName,
			int memberId, 
			TypeKind memberKind)
		{
			if (memberKind == TypeKind.Char16)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_wchar(
						Handle,
						out ushort val,
						memberName,
						memberId));
				return (char) val;
			}
			else
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_char(
						Handle,
						out byte val,
						memberName,
						memberId));
				return (char) val;
			}
		}

		internal byte GetByte(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_octet(
							Handle,
							out byte val,
							memberName,
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal byte GetByte(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_octet(
						Handle,
						out byte val, UnknownName, memberId));
			return val;
		}

		/// <summary>
		/// 64-bit signed values come from get_longlong. The ulong getters below use get_ulonglong.
		/// </summary>
		internal long GetInt64(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_longlong(
							Handle,
							out long val,
							memberName,
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
				return val;
			}
		}

		internal long GetInt64(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_longlong(
						Handle,
						out long val, UnknownName, memberId));
			return val;
		}

		internal ulong GetUInt64(string name)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper
					.CheckDynamicDataResult(
						DDS_DynamicDataExt.get_ulonglong(
							Handle,
							out ulong val,
							memberName,
							0 /*  DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */
							));
				return val;
			}
		}

		internal ulong GetUInt64(int memberId)
		{
			DynamicDataHelper
				.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_ulonglong(
						Handle,
						out ulong val, UnknownName, memberId));
			return val;
		}

		/// <summary>
		/// Resolves narrow versus wide kind with get_member_info, then delegates. The native name
		/// pointer stays valid for the whole nested call because that call runs inside the using
		/// block.
		/// </summary>
		internal string? GetString(string memberName)
		{
			using (CString nativeMemberName = memberName)
			{
				var memberInfo = new DDS_DynamicDataMemberInfo();
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_member_info(
						Handle, ref memberInfo,
						nativeMemberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));

				return GetString(
					nativeMemberName,
					0,
					memberInfo.member_kind.FromNative());
			}
		}

		internal string? GetString(int memberId)
		{
			return GetString(
				UnknownName, memberId, GetMemberKind(memberId));
		}

		/// <summary>
		/// The native string getters take pointers to a destination pointer and a length. valuePtr
		/// and valueLength are therefore wrapped in Ref objects whose Pointer addresses these
		/// locals. valuePtr starts at zero and is set by the native call. The StringHelper
		/// *AndDelete conversion then builds the managed string from it.
		/// </summary>
		internal string? GetString(
			IntPtr memberName,
			int memberId,
			TypeKind memberKind)
		{
			IntPtr valuePtr = IntPtr.Zero;
			Ref<IntPtr> valuePtrRef = new Ref<IntPtr>(ref valuePtr);

			// The conversions below read from valuePtr only. valueLength is passed because the
			// native signature takes a length pointer.
			ulong valueLength = 0;
			Ref<ulong> valueLengthRef = new Ref<ulong>(ref valueLength);
			
			if (memberKind == TypeKind.WideString)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_wstring(
						Handle,
						valuePtrRef.Pointer,
						valueLengthRef.Pointer, 
						memberName,
						memberId));

				return StringHelper.FromNativeUtf16AndDelete(valuePtr);
			}
			else
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_string(
						Handle,
						valuePtrRef.Pointer,
						valueLengthRef.Pointer, 
						memberName,
						memberId));

				return StringHelper.FromNativeUtf8AndDelete(valuePtr);
			}
		}

		/// <summary>
		/// Reads the nested member into valueInOut, which the caller creates and keeps owning.
		/// BindComplexMember, by contrast, creates the target itself.
		/// </summary>
		internal void GetComplex(
            string name,
			NativeDynamicData valueInOut)
		{
			using (CString memberName = name)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_complex_member(
						Handle,
						valueInOut.Handle,
						memberName,
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
			}
		}

		internal void GetComplex(
			int memberId,
			NativeDynamicData valueInOut)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_complex_member(
					Handle,
					valueInOut.Handle,
					UnknownName,
					memberId));
		}

		#endregion // GetValue

		#region Arrays and Sequences

		/// <summary>
		/// Pins values so the native function reads straight from the managed array, and passes the
		/// element count as the length. For a 3-element int[], the call gets length 3 and a pointer
		/// to element 0. An empty array pins to a null pointer with length 0. The caller supplies
		/// the matching native setter, and T must share its element layout.
		/// </summary>
		internal unsafe void SetValues<T>(
			string memberName,
			int memberId,
			T[] values,
			SetArrayFunction setArrayFunction)
			where T : unmanaged
		{
			fixed (T* valuePtr = values)
			{
				using CString nativeMemberName = memberName;
				DynamicDataHelper.CheckDynamicDataResult(
					setArrayFunction(
						Handle, nativeMemberName, memberId,
						(uint)values.Length, (IntPtr)valuePtr));
			}
		}

		/// <summary>
		/// Marshals the name and delegates to the pointer-based overload with id 0.
		/// </summary>
		internal char[] GetCharArray(string memberName)
		{
			using (CString nativeMemberName = memberName)
			{
				return GetCharArray(nativeMemberName, 0);
			}
		}

		internal char[] GetCharArray(int memberId)
		{
			return GetCharArray(UnknownName, memberId);
		}
		
		/// <summary>
		/// Marshals the name and delegates with id 0. The member kind is checked inside the pointer
		/// overload.
		/// </summary>
		internal void SetCharArray(string memberName, char[] values)
		{
			using (CString nativeMemberName = memberName)
			{
				SetCharArray((IntPtr) nativeMemberName, 0, values);
			}
		}

		internal void SetCharArray(int memberId, char[] values)
		{
			SetCharArray(UnknownName, memberId, values);
		}

		/// <summary>
		/// Reads element_kind rather than member_kind, because the encoding depends on the
		/// elements. Wide elements are pinned in place and sent as UTF-16 units. Other element
		/// kinds are first converted to a UTF-8 byte array. Both branches pass values.Length as the
		/// length.
		/// </summary>
		internal unsafe void SetCharArray(
			IntPtr nativeName, int memberId, char[] values)
		{
			// Check member kind
			var memberInfo = new DDS_DynamicDataMemberInfo();
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_member_info(
					Handle, ref memberInfo,
					nativeName, memberId));

			if (memberInfo.element_kind == DDS_TCKind.DDS_TK_WCHAR)
			{
				fixed (char* valuesPtr = values)
				{
					DynamicDataHelper.CheckDynamicDataResult(
						DDS_DynamicData.set_wchar_array(
							Handle, nativeName, memberId,
							(uint) values.Length, (IntPtr) valuesPtr));
				}
			}
			else
			{
				// The converted byte array is a temporary, pinned only for the duration of the
				// native call.
				fixed (byte* nativeValues = 
                       StringHelper.ToNativeUtf8(values))
				{
					DynamicDataHelper.CheckDynamicDataResult(
						DDS_DynamicData.set_char_array(
							Handle, nativeName, memberId,
							(uint) values.Length, (IntPtr) nativeValues));
				}
			}
		}

		#endregion

		/// <summary>
		/// Creates an owned, type-less sample and lets the native bind call attach it to the named
		/// or numbered member of this sample. UnbindComplexMember is its counterpart. If binding
		/// throws, the new wrapper is disposed before the exception propagates, so its native
		/// sample is freed.
		/// </summary>
		internal NativeDynamicData BindComplexMember(
			string memberName,
			int memberId)
		{
			// Created before the name is marshaled, so the catch below is the only place that
			// releases it on failure.
			var valueInOut = new NativeDynamicData();
			
			using (CString nativeMemberName = memberName)
			{
				try
				{
					DDS_DynamicData.bind_complex_member(
							Handle, valueInOut.Handle, nativeMemberName, 
							memberId)
						.CheckResult();
				}
				catch (Exception)
				{
					valueInOut.Dispose();
					throw;
				}
			}

			return valueInOut;
		}

		/// <summary>
		/// Detaches a sample previously bound by BindComplexMember. member is not disposed here, so
		/// the caller still owns it.
		/// </summary>
		internal void UnbindComplexMember(NativeDynamicData member)
		{
			DDS_DynamicData.unbind_complex_member(Handle, member.Handle)
				.CheckResult();
		}

		/// <summary>
		/// Clears every member value of this sample in a single native call.
		/// </summary>
		internal void ClearAllMembers()
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.clear_all_members(Handle));
		}

		/// <summary>
		/// Name-based clear. It passes id 0 so that the name selects the member.
		/// </summary>
		internal void ClearMember(string memberName)
		{
			using (CString nativeMemberName = memberName)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.clear_member(
						Handle,
						nativeMemberName,
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
			}
		}

		internal void ClearMember(int memberId)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.clear_member(
					Handle, UnknownName, memberId));
		}

		/// <summary>
		/// Same pattern, using the native call for optional members.
		/// </summary>
		internal void ClearOptionalMember(string memberName)
		{
			using (CString nativeMemberName = memberName)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.clear_optional_member(
						Handle,
						nativeMemberName,
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
			}
		}

		internal void ClearOptionalMember(int memberId)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.clear_optional_member(
					Handle, UnknownName, memberId));
		}

		/// <summary>
		/// The native function returns a boolean directly instead of a return code, so there is no
		/// result check. The value is only converted.
		/// </summary>
		internal bool MemberExists(string memberName)
		{
			using (CString nativeMemberName = memberName)
			{
				return DDS_DynamicData.member_exists(
						Handle,
						nativeMemberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */)
					.FromNative();
			}
		}

		internal bool MemberExists(int memberId)
		{
			return DDS_DynamicData.member_exists(
					Handle,
					UnknownName, memberId)
				.FromNative();
		}

		/// <summary>
		/// Same pattern as MemberExists, asked through member_exists_in_type.
		/// </summary>
		internal bool MemberExistsInType(string memberName)
		{
			using (CString nativeMemberName = memberName)
			{
				return DDS_DynamicData.member_exists_in_type(
						Handle,
						nativeMemberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */)
					.FromNative();
			}
		}

		internal bool MemberExistsInType(int memberId)
		{
			return DDS_DynamicData.member_exists_in_type(
					Handle,
					UnknownName, memberId)
				.FromNative();
		}

		/// <summary>
		/// The name is released before the conversion, since only memberInfo is read afterward.
		/// </summary>
		internal TypeKind GetMemberKind(string memberName)
		{
			var memberInfo = new DDS_DynamicDataMemberInfo();

			using (CString nativeMemberName = memberName)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_member_info(
						Handle,
						ref memberInfo,
						nativeMemberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
			}

			return memberInfo.member_kind.FromNative();
		}

		/// <summary>
		/// Used by the id-based char and string methods to choose narrow or wide marshaling.
		/// </summary>
		internal TypeKind GetMemberKind(int memberId)
		{
			var memberInfo = new DDS_DynamicDataMemberInfo();
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_member_info(
					Handle,
					ref memberInfo,
					UnknownName, 
					memberId));

			return memberInfo.member_kind.FromNative();
		}

		/// <summary>
		/// Same query as GetMemberKind, but returns element_kind instead of member_kind.
		/// </summary>
		internal TypeKind GetElementKind(string memberName)
		{
			var memberInfo = new DDS_DynamicDataMemberInfo();

			using (CString nativeMemberName = memberName)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_member_info(
						Handle,
						ref memberInfo,
						nativeMemberName, 
						0 /* DDS_DYNAMIC_DATA_MEMBER_ID_UNSPECIFIED */));
			}

			return memberInfo.element_kind.FromNative();
		}

		internal TypeKind GetElementKind(int memberId)
		{
			var memberInfo = new DDS_DynamicDataMemberInfo();
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_member_info(
					Handle,
					ref memberInfo,
					UnknownName, 
					memberId));

			return memberInfo.element_kind.FromNative();
		}

		/// <summary>
		/// Both memberName and memberId are forwarded unchanged to the native call, so the caller
		/// decides which one identifies the member. isKey receives the native answer through ref.
		/// </summary>
		internal bool IsMemberKey(string memberName, int memberId)
		{
			using (CString nativeMemberName = memberName)
			{
				DDS_Boolean isKey = DDS_Boolean.False;

				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.is_member_key(
						Handle,
						ref isKey,
						nativeMemberName, 
						memberId));

				return isKey.FromNative();
			}
		}

		/// <summary>
		/// Receives the member's type code pointer through ref and checks it with CheckResult
		/// before wrapping it in a NativeTypeCode.
		/// </summary>
		internal NativeTypeCode GetMemberType(string memberName, int memberId)
		{
			using (CString nativeMemberName = memberName)
			{
				IntPtr memberTypePtr = IntPtr.Zero;
				
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicDataExt.get_member_type(
						Handle,
						ref memberTypePtr,
						nativeMemberName,
						memberId));

				memberTypePtr.CheckResult();

				return new NativeTypeCode(memberTypePtr);
			}
		}

		/// <summary>
		/// Forwards both name and id, then converts the filled native struct into a managed
		/// MemberInfo.
		/// </summary>
		internal MemberInfo GetMemberInfo(string memberName, int memberId)
		{
			using (CString nativeMemberName = memberName)
			{
				var memberInfoNative = new DDS_DynamicDataMemberInfo();
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_member_info(
						Handle,
						ref memberInfoNative,
						nativeMemberName, 
						memberId));

				return new MemberInfo(ref memberInfoNative);
			}
		}

		/// <summary>
		/// Addresses the member by position rather than by name or id. Together with MemberCount,
		/// this allows walking the members in order.
		/// </summary>
		internal MemberInfo GetMemberInfoByIndex(uint index)
		{
			var memberInfoNative = new DDS_DynamicDataMemberInfo();
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_member_info_by_index(
					Handle,
					ref memberInfoNative,
					index));

			return new MemberInfo(ref memberInfoNative);
		}

		/// <summary>
		/// Reads the discriminator as an int through the extension binding.
		/// </summary>
		internal int GetDiscriminator()
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicDataExt.get_discriminator(
					Handle, 
					out int discriminator));
			
			return discriminator;
		}

		/// <summary>
		/// Writes the discriminator value directly with the native setter.
		/// </summary>
		internal void SetDiscriminator(int discriminator)
		{
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.set_discriminator(Handle, discriminator));
		}

		/// <summary>
		/// length starts as buffer.Length and is passed by pointer, so the returned value is
		/// whatever the native call leaves in it. A 256-byte buffer, for example, goes in as 256.
		/// </summary>
		internal unsafe int ToCdrBuffer(byte[] buffer)
		{
			uint length = (uint) buffer.Length;
			Ref<uint> lengthRef = new Ref<uint>(ref length);
			fixed (byte* valuePtr = buffer)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.to_cdr_buffer(
						Handle, (IntPtr) valuePtr, lengthRef.Pointer));
			}

			return (int) length;
		}

		/// <summary>
		/// Deserializes a CDR serialized value into a DynamicData object.
		/// </summary>
		/// <remarks>
		/// ADLs reserved for future use are not supported when deserializing
		/// a value.
		/// </remarks>
		/// <param name="buffer">Buffer containing the serialized value.</param>
		internal unsafe void FromCdrBuffer(byte[] buffer)
		{
			// The whole array is passed, starting at index 0. No offset or shorter length can be
			// given.
			fixed (byte* valuePtr = buffer)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.from_cdr_buffer(
						Handle, (IntPtr) valuePtr, (uint) buffer.Length));
			}
		}

		#endregion // DynamicData methods

		#region IDisposable

		/// <summary>
		/// Releases the handle only when one exists and is still valid. For owned samples this runs
		/// the delete callback set up in the constructor. For wrapped pointers it runs the callback
		/// that frees nothing.
		/// </summary>
		public void Dispose()
		{
			if (Handle?.IsInvalid == false)
			{
				Handle.Dispose();
			}
		}

		#endregion

		#region OverridenMethods

		/// <summary>
		/// GetHashCode and Equals both delegate to the native sample rather than to object
		/// identity.
		/// </summary>
		public override int GetHashCode()
		{
			return DDS_DynamicData.get_hashcodeI(Handle);
		}

		/// <summary>
		/// Formats in two passes. The first to_string call passes a null buffer and only fills
		/// length, and a zero length throws. If that call sets length to 120, a 120-unit CString is
		/// allocated and passed with the same lengthRef. The text is copied into a managed string
		/// before the using block frees the buffer.
		/// </summary>
		public string ToString(PrintFormatProperty property)
		{
			var prop = new DDS_PrintFormatProperty();
			property.ToNative(ref prop);
			ulong length = 0;
			Ref<ulong> lengthRef = new Ref<ulong>(ref length);

			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.to_string(
					Handle, IntPtr.Zero, lengthRef.Pointer, in prop));

			if (length == 0)
			{
				throw new Omg.Dds.Core.DdsException(
					"Error calculating string size");
			}

			// Allocate and release memory for the string
			using (CString? str = new CString((int) length))
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.to_string(
						Handle, (IntPtr) str, lengthRef.Pointer, in prop));
				return str!.ToString()!;
			}
		}

		/// <summary>
		/// Parses str in the given format into this sample. PrintFormatKind is cast straight to the
		/// native enum, so the numeric values of the two must match.
		/// </summary>
		internal void FromString(string str, PrintFormatKind formatKind)
		{
			using (CString nativeStr = str)
			{
				DDS_DynamicData.from_string(
					Handle, nativeStr, (DDS_PrintFormatKind) formatKind)
					.CheckResult();
			}
		}

		/// <summary>
		/// Compares the two native samples. other must not be null, because its Handle is read
		/// directly.
		/// </summary>
		public bool Equals(NativeDynamicData other)
		{
			return DDS_DynamicData.equal(Handle, other.Handle).FromNative();
		}

		#endregion

		#region Internal Types

		/// <summary>
		/// Common shape for native array getters. The destination and the length are both passed as
		/// pointers, followed by the member name and id.
		/// </summary>
		internal delegate DDS_ReturnCode_t GetArrayFunction(
			DDS_DynamicData self,
            IntPtr array,
			IntPtr length,
			IntPtr member_name,
			int member_id);

		/// <summary>
		/// Shape of the native array setters that SetValues&lt;T&gt; accepts. length is an element
		/// count: SetValues passes values.Length.
		/// </summary>
		internal delegate DDS_ReturnCode_t SetArrayFunction(
			DDS_DynamicData self,
			IntPtr member_name,
			int member_id,
			uint length,
            IntPtr array);

		#endregion // Internal Types
	}
}
