/*
 * Gives a sport group its name, file folder path and internal index.
 */
namespace DradeZa.Validator.Model
{
    public interface ISportGroup
    {
        string Name { set; get; }
        string FileFolderPath { set; get; }
        int InternalIndex { set; get; }
    }
}
