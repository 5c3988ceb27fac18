/*
 * Makes Web API create controllers through the Windsor container. Each controller is handed back
 * to the container when its request is disposed, by way of a Release wrapper attached to the
 * request.
 */
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;

namespace MelbeVex.Iis.AutoStart
{
    public class WebApiWindsorResolver : IHttpControllerActivator
    {
        private readonly IWindsorContainer _container;

        public WebApiWindsorResolver(IWindsorContainer container)
        {
            _container = container;
        }

        public IHttpController Create(HttpRequestMessage request, HttpControllerDescriptor controllerDescriptor,
            System.Type controllerType)
        {
            

            var controller = (IHttpController) _container.Resolve(controllerType);

            // Releasing lets Windsor dispose the controller and its tracked dependencies once the
            // request ends.
            request.RegisterForDispose(
                new Release(
                    () => _container.Release(controller)));

            return controller;
        }
    }
}
