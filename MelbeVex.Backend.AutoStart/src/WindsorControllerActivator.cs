using Castle.Windsor;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;

namespace MelbeVex.Backend.AutoStart
{
    /// <summary>
    /// Takes Web API controllers from the Windsor container and releases them after the request,
    /// as the older start's WebApiWindsorResolver does.
    /// </summary>
    public class WindsorControllerActivator : IControllerActivator
    {
        private readonly IWindsorContainer _container;

        public WindsorControllerActivator(IWindsorContainer container)
        {
            _container = container;
        }

        public object Create(ControllerContext context)
        {
            return _container.Resolve(context.ActionDescriptor.ControllerTypeInfo.AsType());
        }

        public void Release(ControllerContext context, object controller)
        {
            _container.Release(controller);
        }
    }
}
