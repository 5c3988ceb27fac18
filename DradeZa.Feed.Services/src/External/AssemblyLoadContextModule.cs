/*
 * Container module that attaches the assembly load context it is given to the container. Each
 * IAssemblyLoadContextManager the container creates is initialized by registering that context
 * with it. Initialize and Release do nothing.
 */
using SimpleInjector;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.External
{
	public class AssemblyLoadContextModule : ITsfModule
	{
		private readonly ITsfAssemblyLoadContext _assemblyLoadContext;

		public AssemblyLoadContextModule(ITsfAssemblyLoadContext context)
		{
			_assemblyLoadContext = context;
		}

		public bool Register(Container container)
		{
			container.RegisterInitializer<IAssemblyLoadContextManager>(x =>
			{
				x.RegisterAssemblyLoadContext(_assemblyLoadContext);
			});

			return true;
		}

		public void Initialize(IParticipantConfig participantConfig)
		{
		}

		public void Release()
		{
		}

	}
}
