/*
 * Persists one string Value under a string Keyword.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance
{
	public class ConfigurationInformation : DomainObject<int>
	{
		public virtual string Keyword { get; set; }

		public virtual string Value { get; set; }
	}
}
