/*
 * Holds a settable deadline Period copied from an existing Deadline, and Build passes the builder
 * to the Deadline constructor to make a new policy.
 */
namespace Renlarex.Dds.Core.Policy {

using Omg.Dds.Core;

public sealed class DeadlineBuilder {
	// --- Constructors: -------------------------------------------

	public DeadlineBuilder(Deadline data) {
		this.Period = data.Period;
	}

	internal DeadlineBuilder() {
	}

	// --- Period: -------------------------------------------------

	public Omg.Dds.Core.Duration Period {
		get;

		set;
	}

	// --- Build: --------------------------------------------------

	public Deadline Build() {
		return new Deadline(this);
	}
}

}
