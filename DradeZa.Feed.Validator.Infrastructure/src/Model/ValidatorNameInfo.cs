/*
 * Pairs a validator name with a flag that marks it as deleted.
 */
namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class ValidatorNameInfo
    {
        public string Name { get; set; }

        public bool IsDeleted { get; set; }
    }
}
