/*
 * Native mirror of RecordType. Initialize sets the 20- and 80-character string capacities and
 * zeroes Order. ToNative and FromNative copy the key first and the other members only on full
 * conversions. Destroy frees the strings only when optionalsOnly is false.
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
	public unsafe struct RecordTypeUnmanaged : INativeTopicType<RecordType>
	{
		private BaseSourceUnmanaged Source;
		private StfTimeUnmanaged StfTime;
		private QuamemexTimeCodeUnmanaged TimeCode;
		private NativeString RecordTypeId;
		private NativeString Name;
		private int Order;
		
		/// <summary>
		/// With optionalsOnly true, only the nested structs are asked to release their optional
		/// parts, and RecordTypeId and Name stay allocated.
		/// </summary>
		public void Destroy(bool optionalsOnly)
		{
			Source.Destroy(optionalsOnly);
			this.StfTime.Destroy(optionalsOnly);
			TimeCode.Destroy(optionalsOnly);
			if (optionalsOnly) {
				return;
			}
			RecordTypeId.Destroy();
			Name.Destroy();
		}
		
		/// <summary>
		/// keysOnly true fills RecordTypeId only and leaves the other properties of sample
		/// unchanged.
		/// </summary>
		public void FromNative(RecordType sample, bool keysOnly = false)
		{
			sample.RecordTypeId = RecordTypeId.FromNative();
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
			RecordTypeId.Initialize(20, allocateMemory);
			Name.Initialize(80, allocateMemory);
			Order = default(int);
		}
		
		/// <summary>
		/// A null RecordTypeId throws before anything is written. A null Name throws only on a full
		/// conversion, after the key and the nested structs have been copied.
		/// </summary>
		public void ToNative(RecordType sample, bool keysOnly = false)
		{
			if (sample.RecordTypeId == null) {
				throw new System.ArgumentNullException("RecordTypeId", "Non-optional string RecordTypeId cannot be null.");
			}
			RecordTypeId.ToNative(sample.RecordTypeId, 20);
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
