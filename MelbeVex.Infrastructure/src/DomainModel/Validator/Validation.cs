/*
 * Int-keyed domain entity holding a validation's content string with its name, title and version.
 */
namespace MelbeVex.Infrastructure.DomainModel.Validator
{
    public class Validation : DomainObject<int>
    {
        public virtual string Content { get; set; }

        public virtual string Name { get; set; }

        public virtual string Title { get; set; }

        public virtual string Version { get; set; }
    }
}
