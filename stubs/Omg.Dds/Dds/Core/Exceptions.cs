// Stands in for the OMG DDS C# API (Omg.Dds.Core): the exceptions that DDS operations throw.
using System;

namespace Omg.Dds.Core
{
	public class DdsException : Exception
	{
		public DdsException()
		{
		}

		public DdsException(string message) : base(message)
		{
		}

		public DdsException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	public class PreconditionNotMetException : DdsException
	{
		public PreconditionNotMetException()
		{
		}

		public PreconditionNotMetException(string message) : base(message)
		{
		}
	}
}

namespace Omg.Dds.Core.Exceptions
{
	/// <summary>The entity was used after it had been closed.</summary>
	public class AlreadyClosedException : DdsException
	{
		public AlreadyClosedException()
		{
		}

		public AlreadyClosedException(string message) : base(message)
		{
		}
	}
}

namespace Omg.Dds.Core
{
	/// <summary>The operation needs an enabled entity.</summary>
	public class NotEnabledException : DdsException
	{
		public NotEnabledException(string message) : base(message)
		{
		}
	}

	/// <summary>The service ran out of a resource it needs.</summary>
	public class OutOfResourcesException : DdsException
	{
		public OutOfResourcesException(string message) : base(message)
		{
		}
	}

	/// <summary>The operation is not allowed in the current state.</summary>
	public class IllegalOperationException : DdsException
	{
		public IllegalOperationException(string message) : base(message)
		{
		}
	}

	/// <summary>A policy that cannot change after enabling was changed.</summary>
	public class ImmutablePolicyException : DdsException
	{
		public ImmutablePolicyException(string message) : base(message)
		{
		}
	}

	/// <summary>The policies given do not fit together.</summary>
	public class InconsistentPolicyException : DdsException
	{
		public InconsistentPolicyException(string message) : base(message)
		{
		}
	}
}

namespace Omg.Dds.Core
{
	/// <summary>The security settings do not allow the operation.</summary>
	public class NotAllowedBySecurityException : DdsException
	{
		public NotAllowedBySecurityException(string message) : base(message)
		{
		}
	}
}
