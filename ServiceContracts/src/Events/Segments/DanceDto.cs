/*
 * Dance option that extends Identifier with a display name.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Events.Segments
{
    public class DanceDto : Identifier
    {
        public string Name { get; set; }
    }
}
