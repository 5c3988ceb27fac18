/*
 * Native mirror of RecordCategory. It copies the key, the nested source and time structs, the name
 * and the order between managed and native form. Destroy frees the native strings and the nested
 * parts.
 */
using System;
using Omg.DataDistributionService.Foundation;
using Omg.DataDistributionService.Topic;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract.Implementation
{
	public unsafe struct RecordCategoryUnmanaged : INativeTopicType<RecordCategory>
	{
		private BaseSourceUnmanaged Source;
		private StfTimeUnmanaged StfTime;
		private QuamemexTimeCodeUnmanaged TimeCode;
		private NativeString RecordCategoryId;
		private NativeString Name;
		private int Order;
		
		/// <summary>
		/// Nested structs receive optionalsOnly. RecordCategory has no optional string of its own,
		/// so both strings are freed only on a full destroy.
		/// </summary>
		public void Destroy(bool optionalsOnly)
		{
			Source.Destroy(optionalsOnly);
			this.StfTime.Destroy(optionalsOnly);
			TimeCode.Destroy(optionalsOnly);
			if (optionalsOnly) {
				return;
			}
			RecordCategoryId.Destroy();
			Name.Destroy();
		}
		
		/// <summary>
		/// When keysOnly is true, only RecordCategoryId is filled; Name, Order and the nested
		/// structs keep whatever sample already held.
		/// </summary>
		public void FromNative(RecordCategory sample, bool keysOnly = false)
		{
			sample.RecordCategoryId = RecordCategoryId.FromNative();
			if (keysOnly) {
				return;
			}
			Source.FromNative(sample.Source, keysOnly);
			this.StfTime.FromNative(sample.StfTime, keysOnly);
			TimeCode.FromNative(sample.TimeCode, keysOnly);
			sample.Name = Name.FromNative();
			sample.Order = Order;
		}
		
		public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
		{
			Source.Initialize(allocatePointers, allocateMemory);
			this.StfTime.Initialize(allocatePointers, allocateMemory);
			TimeCode.Initialize(allocatePointers, allocateMemory);
			RecordCategoryId.Initialize(40, allocateMemory);
			Name.Initialize(80, allocateMemory);
			Order = default(int);
		}
		
		/// <summary>
		/// RecordCategoryId is written before the keysOnly return. Name is null-checked only on a
		/// full conversion, after Source, StfTime and TimeCode are written, so a null Name throws
		/// with those members already copied.
		/// </summary>
		public void ToNative(RecordCategory sample, bool keysOnly = false)
		{
			if (sample.RecordCategoryId == null) {
				throw new System.ArgumentNullException("RecordCategoryId", "Non-optional string RecordCategoryId cannot be null.");
			}
			RecordCategoryId.ToNative(sample.RecordCategoryId, 40);
			if (keysOnly) {
				return;
			}
			Source.ToNative(sample.Source, keysOnly);
			this.StfTime.ToNative(sample.StfTime, keysOnly);
			TimeCode.ToNative(sample.TimeCode, keysOnly);
			if (sample.Name == null) {
				throw new System.ArgumentNullException("Name", "Non-optional string Name cannot be null.");
			}
			Name.ToNative(sample.Name, 80);
			Order = sample.Order;
		}
	}
}
