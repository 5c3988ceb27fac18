namespace MelbeVex.Infrastructure.Common.MainBackup
{
    /// <summary>
    /// Marks the hub filter that forwards calls of the main backend to its backup.
    /// </summary>
    public interface IMainBackupPipeLineModule
    {
    }
}
