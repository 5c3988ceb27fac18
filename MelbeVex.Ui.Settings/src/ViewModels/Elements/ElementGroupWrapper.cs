/*
 * Plain holder that pairs an element group with a description text.
 */
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
    public class ElementGroupWrapper
    {
        public string Description { get; set; }

        public ElementGroupDto ElementGroup { get; set; }
    }
}
