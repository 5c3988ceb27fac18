// Stands in for the OMG DDS C# API (Omg.Dds.Core.Policy): the attribute telling when a QoS
// policy may still be changed on an entity.
using System;

namespace Omg.Dds.Core.Policy
{
	public enum ChangeableWhen
	{
		AnyTime,
		UntilEnable,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ChangeableAttribute : Attribute
	{
		public ChangeableAttribute(ChangeableWhen when)
		{
			When = when;
		}

		public ChangeableWhen When { get; }
	}
}
