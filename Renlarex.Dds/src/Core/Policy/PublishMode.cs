using System;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;
using NativePublishMode = Renlarex.Dds.NativeInterface.Generated.DDS_PublishModeQosPolicy;


namespace Renlarex.Dds.Core.Policy
{
	/// <summary>
	/// Specifies how the middleware sends application data.
	/// </summary>
	/// <remarks>
		/// <para>This class corresponds to the DDS standard class named: <c>DDS::PublishModeQosPolicy</c>.</para>
	/// </remarks>
	public sealed class PublishMode : IEquatable<PublishMode>
	{
		/// <summary>
		/// Built-in controller name to assign to FlowControllerName when Kind is Asynchronous, as
		/// listed in the FlowControllerName docs.
		/// </summary>
		public const string DefaultFlowControllerName =
			"DDS_DEFAULT_FLOW_CONTROLLER_NAME";
		/// <summary>
		/// Name of the fixed-rate built-in controller, used the same way as
		/// DefaultFlowControllerName.
		/// </summary>
		public const string FixedRateFlowControllerName =
			"DDS_FIXED_RATE_FLOW_CONTROLLER_NAME";

		/// <summary>
		/// Specifies whether or not <c>DDS</c> will use its own thread to send
		/// data on behalf of the <see cref="DataWriter{T}"/>.
		/// </summary>
		/// <value>
		/// Kind is an enumeration type and can have any of the following values:
		/// <list type="definition">
		/// <item>
		///		<term><see cref="PublishModeKind.Synchronous"/></term>
		///		<description>
		///	The <see cref="DataWriter{T}"/> sends user data in the user thread.
		///	This allows Connext to take advantage of allocation and other
		///	optimizations. This kind has the least latency but the least
		///	consistency in terms of the rate at which samples are sent.
		/// </description>
		/// </item>
		/// <item>
		///		<term><see cref="PublishModeKind.Asynchronous"/></term>
		///		<description>
		///	<para>The <see cref="DataWriter{T}"/> relegates the sending of data to
		///	its <c>FlowController</c>. Flow controllers in <c>DDS</c> shape of the
		///	network traffic by combining/pacing sending at a predetermined rate. It
		///	also modifies the order in which data is sent, depending on the sample's
		///	priority. <c>DDS</c> currently provides two built-in flow controllers:
		///	<c>FixedRateFlowController</c> and <c>DefaultFlowController</c>.
		///	Applications may choose their own flow controller by setting the
		///	<c>FlowControllerName</c> field. Connext may use the
		///	<c>FlowControllerName</c> field to create a <c>ThreadPool
		///	FlowController</c>. Use <see cref="AsynchronousSettings"/> to tune the
		///	properties of the thread pool. If Connext replaces the built-in
		///	<c>DefaultFlowController</c>, Connext will create a new <c>ThreadPool
		///	FlowController</c> using the default thread pool settings.</para>
		///	<para>In asynchronous mode, note that overflowing the queue associated
		/// with the built-in <c>DefaultFlowController</c> may result in a failure
		/// of the publication. The solution is to throttle the rate of sending data
		/// and/or increase the queue size of the built-in
		/// <c>DefaultFlowController</c>.</para></description>
		/// </item>
		/// </list>
		/// </value>
		public PublishModeKind Kind { get; }
		/// <summary>
		///	Specifies the name of the <c>FlowController</c>.
		/// </summary>
		/// <remarks>
		///	<para>If <see cref="Kind"/> is <see cref="PublishModeKind.Asynchronous"/>,
		///	this field is needed to select the <c>FlowController</c> used to shape
		///	the asynchronous data traffic. The built-in flow controllers are:</para>
		/// <list type="bullet">
		/// <item>
		///		<description><c>DDS_FIXED_RATE_FLOW_CONTROLLER_NAME</c>: Use the fixed
		///	rate flow controller which sends at a fixed rate.</description>
		///	</item>
		///	<item>
		///		<description><c>DDS_DEFAULT_FLOW_CONTROLLER_NAME</c>: Default flow
		///	controller, uses a thread pool to schedule sending activity according to
		///	a specified schedule.</description>
		///	</item>
		///</list>
		///<para>When an application has enabled Large Data fragmentation, using
		/// the <c>DefaultFlowController</c> for asynchronous publication is
		/// recommended.</para>
		/// </remarks>
		public string FlowControllerName { get; }
		/// <summary>
		/// Specifies the priority of the <see cref="DataWriter{T}"/>. This priority
		/// is an attribute used by <see cref="FlowController{T}"/>. The
		/// <c>FlowController</c> will schedule samples from
		/// <see cref="DataWriter{T}"/> depending on this priority value.
		/// </summary>
		/// <remarks>
		/// Value must be non-negative.
		/// </remarks>
		public int Priority { get; }

		/// <summary>
		/// Copies the builder's values as they are. No range check happens here, so a negative
		/// Priority reaches the instance unchanged.
		/// </summary>
		internal PublishMode(PublishModeBuilder data)
		{
			Kind = data.Kind;
			FlowControllerName = data.FlowControllerName;
			Priority = data.Priority;
		}

		/// <summary>
		/// Reads a native structure filled by the library. Kind is cast by number, so
		/// PublishModeKind must keep the same numeric values as the native enum.
		/// </summary>
		internal PublishMode(ref NativePublishMode native)
		{
			// There is no range check, so an unknown native value becomes an unnamed
			// PublishModeKind value rather than an error.
			Kind = (PublishModeKind)native.kind;
			FlowControllerName = StringHelper.FromNative(native.flow_controller_name);
			Priority = native.priority;
		}

		/// <summary>
		/// Gets the default value.
		/// </summary>
		/// <value>The default <see cref="PublishMode"/>.</value>
		public static PublishMode Default => DataWriterQos.Default.PublishMode;

		/// <summary>
		/// Creates a new <see cref="PublishMode"/> based on the current instance
		/// and allows modification through the builder pattern.
		///
		/// <example>
		/// <code language="cs">
		/// var otherValue = value.With(builder => { builder.Description = ...; });
		/// </code>
		/// </example>
		/// </summary>
		/// <param name="build">The action to perform on the builder.</param>
		/// <returns>A new <see cref="PublishMode"/> with the changed data.</returns>
		public PublishMode With(Action<PublishModeBuilder> build)
		{
			// The builder starts as a copy of this instance. Fields the action leaves alone keep
			// their current values, and this instance keeps its own values because its properties
			// are get-only.
			var builder = new PublishModeBuilder(this);

			// A null build throws NullReferenceException here, before any new instance exists.
			build.Invoke(builder);

			return builder.Build();
		}

		internal void ToNative(ref NativePublishMode native)
		{
			// This is the inverse of the cast in the native constructor. Both casts must stay in
			// step for a round trip to return the same Kind.
			native.kind = (Renlarex.Dds.NativeInterface.Generated.DDS_PublishModeQosPolicyKind)Kind;
			StringHelper.ToNative(FlowControllerName, ref native.flow_controller_name);
			native.priority = Priority;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Hashes exactly the fields Equals compares, so equal instances get equal hashes.
			// HashCode.Add accepts a null FlowControllerName.
			var hash = new HashCode();

			hash.Add(Kind);
			hash.Add(FlowControllerName);
			hash.Add(Priority);

			return hash.ToHashCode();
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			// The as-cast turns an object of another type into null, so this returns false instead
			// of throwing.
			return Equals(other as PublishMode);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">The <see cref="object"/> to compare with this
		/// instance.</param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to
		/// this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(PublishMode other)
		{
			// PublishMode does not overload ==, so this is a reference null check.
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// String == compares ordinally and treats two null names as equal.
			return
				Kind == other.Kind &&
				FlowControllerName == other.FlowControllerName &&
				Priority == other.Priority;
		}
	}
}
