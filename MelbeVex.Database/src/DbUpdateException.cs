/*
 * Exception type whose message is the text given to its constructor.
 */
namespace MelbeVex.Database;

public class DbUpdateException(string standardOutput) : Exception(standardOutput);
