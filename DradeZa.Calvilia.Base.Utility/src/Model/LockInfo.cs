using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Model {
	/// <summary>
	/// Describes the lock information for a persisted file in a lock file governed by the IoLock mechanism.
	/// </summary>
	[Serializable]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	public class LockInfo {
		/// <summary>
		/// Additional data attached to the lock.
		/// </summary>
		public object Data { get; set; }

		/// <summary>
		///     Expiration time of the lock. It can be a time in the past.
		/// </summary>
		public DateTime ExpirationTime { get; set; }

		/// <summary>
		///     Id of the lock.
		/// </summary>
		public Guid Id { get; set; }

		/// <summary>
		///     Time the instanced of this class was created.
		/// </summary>
		/// <remarks>
		///     This time will not change even if the lock is renewed which can give an indication of persistent locks for a longer
		///     time than defined by a single lock's expiration time.
		/// </remarks>
		public DateTime LockTime { get; set; }

		/// <summary>
		///     Name of the lock.
		/// </summary>
		public string Name { get; set; }


		/// <summary>
		/// Initializes an instance of LockInfo with all default values.
		/// </summary>
		public LockInfo() {}


		/// <summary>
		///     Initializes LockInfo with a Id, name and expiration time.
		///  </summary>
		/// <param name="id">A unique identified for a lock. Required.</param>
		/// <param name="name">A additional inforamiton describing a lock</param>
		/// <param name="expirationTime">Expiration time of a lock</param>
		/// <param name="data">An additional attached data object</param>
		public LockInfo(Guid id, string name, DateTime expirationTime, object data) {
			if(id == Guid.Empty) {
				throw new ArgumentException("Provided id cannot be empty.", "id");
			}

			Id = id;
			LockTime = DateTime.Now;
			Name = name;
			ExpirationTime = expirationTime;
			Data = data;
		}
	}
}
