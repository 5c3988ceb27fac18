/*
 * Carries only a user name, as a settable string.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
	public class UserDetailsInfo
	{
		public string UserName { get; set; }
	}
}
