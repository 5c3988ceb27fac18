/*
 * Describes an error record: ID, message, numeric level, method name and exception.
 */
namespace DradeZa.Validator.Model
{
    public interface IError
    {
        string ID { set; get; }
        string Message { set; get; }
        int Level { set; get; }
        string Method { set; get; }
        System.Exception ValidatorExeception { set; get; }
    }
}
