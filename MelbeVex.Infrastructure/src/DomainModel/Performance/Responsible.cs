/*
 * Responsible party with Description texts; FsManager is displayed as Automatic rather than under
 * its member name.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public enum Responsible
{
    [Description("Referee")]
    Referee = 0,
    [Description("Technical Panel")]
    TechnicalPanel = 1,
    [Description("Automatic")]
    FsManager = 2,
    [Description("Majority")]
    Majority = 3
}
