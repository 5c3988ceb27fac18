/*
 * Renders Razor templates kept in a Templates folder beside this assembly, returning the output as
 * a string. Both render methods turn the template name into a file key and pass it, with the
 * model, to a single engine built in the constructor.
 */
using Microsoft.CodeAnalysis;
using RazorLight;
using System.Reflection;

namespace MelbeVex.RazorEngine.Services;

public class RazorTemplateService : IRazorTemplateService
{
    /// <summary>
    /// Shared by every call; its memory caching provider keeps compiled templates, so later renders
    /// of the same key skip recompiling.
    /// </summary>
    private readonly RazorLightEngine _engine;

    public RazorTemplateService()
    {
        var basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
        var templatesPath = Path.Combine(basePath, "Templates");

        // Without a compilation context in the program, the references are taken from this
        // assembly's own references plus the program's MelbeVex assemblies, which hold the models.
        _engine = new RazorLightEngineBuilder()
            .SetOperatingAssembly(typeof(RazorTemplateService).Assembly)
            .AddMetadataReferences(Directory.GetFiles(basePath, "MelbeVex.*.dll").Select(path => MetadataReference.CreateFromFile(path)).ToArray())
            .UseFileSystemProject(templatesPath)
            .UseMemoryCachingProvider()
            .Build();
    }

    public async Task<string> CompileAsync(string templateName, object model = null)
    {
        var key = GetTemplateKey(templateName);
        return await _engine.CompileRenderAsync(key, model);
    }

    public async Task<string> CompileAsync<T>(string templateName, T model)
    {
        var key = GetTemplateKey(templateName);
        return await _engine.CompileRenderAsync(key, model);
    }

    private static string GetTemplateKey(string templateName)
    {
        // For example, "Welcome" becomes "Welcome.cshtml", which is looked up under the Templates
        // folder.
        return templateName + ".cshtml";
    }
}
