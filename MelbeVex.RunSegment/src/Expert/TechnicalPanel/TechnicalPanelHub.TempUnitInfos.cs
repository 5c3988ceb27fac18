using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.RunSegment.Expert.TechnicalPanel;

public partial class TechnicalPanelHub
{
    /// <summary>
    /// Snapshot of the saved units, taken before validation, so the echo to the expert can tell
    /// which element names the validation changed.
    /// </summary>
    private IList<UnitInfoDto> GetTempUnitInfos(ExecutedProgram executedProgram)
    {
        return executedProgram.Units.Select(unit => Mapper.Map<UnitInfoDto>(unit)).ToList();
    }
}
