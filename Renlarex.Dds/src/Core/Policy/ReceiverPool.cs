using System;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Helpers;
using NativeReceiverPool = Renlarex.Dds.NativeInterface.Generated.DDS_ReceiverPoolQosPolicy;

namespace Renlarex.Dds.Core.Policy
{
	/// <summary>
	/// Specifies the threads that Connext will create to receive and process
	/// network packets.
	/// </summary>
	/// <remarks>
	/// <para>This class corresponds to the DDS standard class named:
	/// <c>DDS::ReceiverPoolQosPolicy</c>.</para>
	/// </remarks>
	public sealed class ReceiverPool : IEquatable<ReceiverPool>
	{
		/// <summary>
		/// Sentinel for BufferSize, not a byte count. It is stored and sent to the native structure
		/// as -2, and the BufferSize docs describe it as a request for a size per transport.
		/// </summary>
		public const int LengthAuto = -2;


		/// <summary>
		/// Contains the properties of the thread.
		/// </summary>
		/// <remarks>
		/// <para>In Connext, all internal threads have <see cref="ThreadSettings"/>
		/// and can be configured individually. Most users don't need to configure
		/// these settings, and can just use the defaults.</para>
		/// </remarks>
		public ThreadSettings Thread { get; }
		/// <summary>
		/// Size of the buffer in bytes.
		/// </summary>
		/// <remarks>
		/// <para>It is allowed to overrun the receiver buffers. For example if an
		/// incoming RTPS message is larger than <see cref="BufferSize"/>,
		/// Connext will allocate a buffer large enough to accommodate the
		/// message.</para>
		///
		/// <para>The length must be greater or equal to
		/// <see cref="BufferAlignment"/>.</para>
		///
		/// <para>This field sets the initial value for receiver buffer size. The
		/// actual size may be bigger if bigger messages are received (when allowed
		/// by the max_message_size field in the transport plugins).</para>
		///
		/// <para>If <see cref="LengthAuto"/> is used, set the size
		/// per transport plug-in  based on each transport's maximum message size.
		/// Because UDP is the only transport that reports a maximum message size,
		/// using this option will cause the size of the buffer to be 65536.</para>
		/// </remarks>
		/// <value>
		/// The default value for <see cref="BufferSize"/> is <see cref="LengthAuto"/>.
		/// </value>
		public int BufferSize { get; }
		/// <summary>
		/// Receiver buffer alignment in bytes.
		/// </summary>
		/// <remarks>
		/// Buffer alignment must be a multiple of 4. -1 means use allocator
		/// default value, which is CPU platform-dependent.
		/// </remarks>
		public int BufferAlignment { get; }

		/// <summary>
		/// Internal only, yet copied, sent to native, hashed and compared. Two instances that
		/// differ only here are unequal.
		/// </summary>
		internal bool IsTimestampEnabled { get; }

		/// <summary>
		/// Gets the default value.
		/// </summary>
		/// <value>The default <see cref="ReceiverPool"/>.</value>
		public static ReceiverPool Default => DomainParticipantQos.Default.ReceiverPool;

		/// <summary>
		/// Copies the values as given. BufferSize is not checked against BufferAlignment here.
		/// </summary>
		internal ReceiverPool(ReceiverPoolBuilder data)
		{
			Thread = data.Thread;
			BufferSize = data.BufferSize;
			BufferAlignment = data.BufferAlignment;
			IsTimestampEnabled = data.IsTimestampEnabled;
		}

		internal ReceiverPool(ref NativeReceiverPool native)
		{
			// Thread is rebuilt from the nested native structure, so the result holds its own
			// ThreadSettings instance.
			Thread = new ThreadSettings(ref native.thread);
			BufferSize = native.buffer_size;
			BufferAlignment = native.buffer_alignment;
			// The native boolean goes through GlobalHelpers rather than a direct assignment.
			IsTimestampEnabled = GlobalHelpers.FromNative(native.is_timestamp_enabled);
		}

		/// <summary>
		/// Creates a new <see cref="ReceiverPool"/> based on the current
		/// instance and allows modification through the builder pattern.
		///
		/// <example>
		/// <code language="cs">
		/// var otherValue = value.With(builder => { builder.Description = ...; });
		/// </code>
		/// </example>
		/// </summary>
		/// <param name="build">The action to perform on the builder.</param>
		/// <returns>A new <see cref="ReceiverPool"/> with the changed data.</returns>
		public ReceiverPool With(Action<ReceiverPoolBuilder> build)
		{
			var builder = new ReceiverPoolBuilder(this);

			build.Invoke(builder);

			return builder.Build();
		}

		internal void ToNative(ref NativeReceiverPool native)
		{
			// ThreadSettings writes its own fields into the nested native structure. A null Thread
			// throws here.
			Thread.ToNative(ref native.thread);
			native.buffer_size = BufferSize;
			native.buffer_alignment = BufferAlignment;
			native.is_timestamp_enabled = GlobalHelpers.ToNative(IsTimestampEnabled);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			var hash = new HashCode();

			hash.Add(Thread);
			hash.Add(BufferSize);
			hash.Add(BufferAlignment);
			hash.Add(IsTimestampEnabled);

			return hash.ToHashCode();
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			return Equals(other as ReceiverPool);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">The <see cref="object"/> to compare with this
		/// instance.</param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to
		/// this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(ReceiverPool other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Thread.Equals is called on this instance's Thread, so a null Thread throws
			// NullReferenceException instead of returning false.
			return
				Thread.Equals(other.Thread) &&
				BufferSize == other.BufferSize &&
				BufferAlignment == other.BufferAlignment &&
				IsTimestampEnabled == other.IsTimestampEnabled;
		}
	}
}
