// Missing piece of the vendored DDS library: reading array and sequence members of native
// dynamic data, the counterpart of SetValues and SetCharArray in NativeDynamicData.cs.
namespace Renlarex.Dds.NativeInterface.Core
{
	using System;
	using Renlarex.Dds.NativeInterface.Generated;
	using Renlarex.Dds.NativeInterface.Helpers;

	internal sealed partial class NativeDynamicData
	{
		/// <summary>
		/// Reads an array or sequence member: the member info gives the element count, the array is
		/// sized to it and filled by the native getter, which reports the count it wrote.
		/// </summary>
		internal unsafe T[] GetValues<T>(
			string memberName,
			int memberId,
			GetArrayFunction getArrayFunction)
			where T : unmanaged
		{
			using CString nativeMemberName = memberName;
			uint length = GetElementCount(nativeMemberName, memberId);
			var values = new T[length];
			fixed (T* valuePtr = values)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					getArrayFunction(
						Handle, (IntPtr)valuePtr, (IntPtr)(&length),
						nativeMemberName, memberId));
			}
			if (length < values.Length)
			{
				Array.Resize(ref values, (int)length);
			}
			return values;
		}

		/// <summary>
		/// Reads a char array member: wide chars as UTF-16, narrow chars as one byte each.
		/// </summary>
		internal unsafe char[] GetCharArray(IntPtr nativeName, int memberId)
		{
			var memberInfo = new DDS_DynamicDataMemberInfo();
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_member_info(
					Handle, ref memberInfo,
					nativeName, memberId));

			uint length = memberInfo.element_count;
			if (memberInfo.element_kind == DDS_TCKind.DDS_TK_WCHAR)
			{
				var chars = new char[length];
				fixed (char* charPtr = chars)
				{
					DynamicDataHelper.CheckDynamicDataResult(
						DDS_DynamicData.get_wchar_array(
							Handle, (IntPtr)charPtr, (IntPtr)(&length),
							nativeName, memberId));
				}
				return length < chars.Length ? chars[..(int)length] : chars;
			}

			var bytes = new byte[length];
			fixed (byte* bytePtr = bytes)
			{
				DynamicDataHelper.CheckDynamicDataResult(
					DDS_DynamicData.get_char_array(
						Handle, (IntPtr)bytePtr, (IntPtr)(&length),
						nativeName, memberId));
			}
			var result = new char[length];
			for (int i = 0; i < length; i++)
			{
				result[i] = (char)bytes[i];
			}
			return result;
		}

		private uint GetElementCount(IntPtr nativeName, int memberId)
		{
			var memberInfo = new DDS_DynamicDataMemberInfo();
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.get_member_info(
					Handle, ref memberInfo,
					nativeName, memberId));
			return memberInfo.element_count;
		}
	}
}

namespace Renlarex.Dds.NativeInterface.Core
{
	using System;
	using Renlarex.Dds.NativeInterface.Generated;
	using Renlarex.Dds.NativeInterface.Helpers;

	internal sealed partial class NativeDynamicData
	{
		/// <summary>
		/// Serializes the sample into a new buffer of exactly the serialized size; a first native
		/// call with no buffer reports the size.
		/// </summary>
		internal unsafe byte[] ToCdrBuffer()
		{
			uint length = 0;
			DynamicDataHelper.CheckDynamicDataResult(
				DDS_DynamicData.to_cdr_buffer(Handle, IntPtr.Zero, (IntPtr)(&length)));
			var buffer = new byte[length];
			int written = ToCdrBuffer(buffer);
			if (written < buffer.Length)
			{
				Array.Resize(ref buffer, written);
			}
			return buffer;
		}
	}
}
