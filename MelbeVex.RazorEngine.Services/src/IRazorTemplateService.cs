/*
 * Renders a named template with an optional untyped or a typed model into text.
 */
namespace MelbeVex.RazorEngine.Services;

public interface IRazorTemplateService
{
    Task<string> CompileAsync(string templateName, object model = null);
    Task<string> CompileAsync<T>(string templateName, T model);
}
