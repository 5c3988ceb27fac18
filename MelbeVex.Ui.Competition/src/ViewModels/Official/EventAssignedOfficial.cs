/*
 * A person assigned to an event, carrying the official function and its display name.
 */
using ServiceContracts.Athletes;
using ServiceContracts.Events.Officials;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    public class EventAssignedOfficial : PersonDto
    {
        public virtual OfficialFunctionDto Function { get; set; }

        public virtual string FunctionName { get; set; }
    }
}
