/*
 * Pairs a display description with the value it stands for.
 */
namespace ServiceContracts.Athletes.Accreditation
{
    public class MainFunctionDto
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }
}
