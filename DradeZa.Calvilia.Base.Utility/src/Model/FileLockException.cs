using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Model {
	/// <summary>
	/// Provides semantic errors with respect to IoLock mechansim
	/// </summary>
	[Serializable]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal class FileLockException : Exception {
		/// <summary>
		/// Initializes a new instance of the <see cref="FileLockException" /> class.
		/// without a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="info">Contains serialization information</param>
		/// <param name="context">Contains streaming information</param>
		protected FileLockException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}


		/// <summary>
		/// Initializes a new instance of the <see cref="FileLockException" /> class with a specified
		/// error message.
		/// </summary>
		/// <param name="message">A message that describes the error.</param>
		public FileLockException(string message) : base(message) {}


		/// <summary>
		/// Initializes a new instance of the <see cref="FileLockException" /> class with a specified
		///  error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">A message that describes the error.</param>
		/// <param name="inner">The exception that is the cause of the current exception. If the inner parameter is not null, the current exception is 
		///  raised in a catch block that handles the inner exception. </param>
		public FileLockException(string message, Exception inner) : base(message, inner) {}
	}
}
