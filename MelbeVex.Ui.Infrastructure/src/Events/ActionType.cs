/*
 * Enumerates user actions such as importing, exporting, saving, deleting and calculating.
 */
namespace MelbeVex.Ui.Infrastructure.Events
{
    public enum ActionType
    { 
        ImportXml,
        Save,
        Cancel,
        New,
        Delete,
        Calculate,
        ImportPdf,
        ExportXml,
        ViewExceptions,
    }
}
