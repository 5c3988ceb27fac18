using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Ui.Infrastructure.DragDrop;
using ServiceContracts.Athletes;
using ServiceContracts.Events.Officials;

namespace MelbeVex.Ui.Competition.DragDropHandler
{
    /// <summary>
    /// Drag Nad Drop Handler for competitions's officials Drag Nad Drop
    /// </summary>
    public class CompetitionOfficialDragDropHandler : DragDropHandlerBase<SavePerson, CompetitionOfficialDto>
    {
        /// <summary>
        /// Map list of source T1 to list of T2
        /// </summary>
        /// <param name="source">List of source object</param>
        /// <returns>list of target object</returns>
        protected override IEnumerable<CompetitionOfficialDto> MapT1(IEnumerable<SavePerson> source)
        {
            // The mapping is deferred. Each enumeration maps again through the static AutoMapper
            // configuration, which must have a map from SavePerson to CompetitionOfficialDto. An
            // empty source yields an empty result.
            return source.Select(Mapper.Map<CompetitionOfficialDto>);
        }
        /// <summary>
        /// Map list of source T2 to list of T1
        /// </summary>
        /// <param name="source">List of source object</param>
        /// <returns>list of target object</returns>
        protected override IEnumerable<SavePerson> MapT2(IEnumerable<CompetitionOfficialDto> source)
        {
            // ToList maps every item at once, so a missing map fails here rather than later. An
            // empty source gives an empty list.
            return source.Select(Mapper.Map<SavePerson>).ToList();
        }
    }
}
