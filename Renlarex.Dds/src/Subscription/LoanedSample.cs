using Interop = Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.Subscription
{
	/// <summary>
	/// Represents a loaned sample from a DDS data reader.
	/// </summary>
	/// <typeparam name="T">The data type of the loaned sample.</typeparam>
	/// <remarks>
	/// Ordinary samples obtained from a data reader through a read() or take() call use queue-copy
	/// semantics. The middleware allocates a number of samples up-front in a sample sequence received
	/// from the data reader; when written over by a new sample from a data writer, the data value in
	/// the sample is deep-copied into the middleware-owned sample. The samples in the sequence are
	/// wrapped in a <see cref="LoanedSample{T}"/> for easier access.
	/// <para>
	/// When using call-by-loan semantics, the middleware returns a sequence of loaned samples that refer
	/// to the actual storage that's also used for saving incoming samples. The samples are loaned from
	/// the storage, and until the loan is returned using a <see cref="IDataReader{T}.ReturnLoan"/> call,
	/// the storage will not be overwritten by new samples. This can be a source of bugs, since samples
	/// that are loaned and returned once should not be returned again.
	/// </para>
	/// <para>
	/// So, a loaned sample can be used as a normal sample, but it should never be held on to and
	/// considered safe to use after the data reader has been destroyed, because it could lead to
	/// unpredictable results post deallocation.
	/// </para>
	/// </remarks>
	public sealed class LoanedSample<T>
	{
		internal LoanedSample(T data, ref Interop.DDS_SampleInfo info)
		{
			// SampleInfo is built from the native structure at construction time, so Info does not
			// read the native memory again later.
			Info = new SampleInfo(ref info);
			Data = data;
		}

		/// <summary>
		/// The data part of the loaned sample.
		/// </summary>
		/// <value>The data part of the loaned sample.</value>
		public T Data { get; }

		/// <summary>
		/// The metadata part of the loaned sample.
		/// </summary>
		/// <value>The metadata part of the loaned sample.</value>
		public SampleInfo Info { get; }

		/// <summary>
		/// Lets callers write var (data, info) = sample; both parts are returned as they are
		/// stored, with no copy of Data.
		/// </summary>
		public void Deconstruct(out T data, out SampleInfo info)
		{
			data = Data;
			info = Info;
		}

		public override string ToString()
		{
			// When ValidData is false, Data is not printed; only the state is shown with a
			// trailing ellipsis. When it is true, Data is assumed non-null, and a null value
			// throws here.
			return !Info.ValidData
				? $"[{nameof(Info.ValidData)} = false, {nameof(Info.State)} = {Info.State}, ...]"
				: Data!.ToString()!;
		}
	}
}
