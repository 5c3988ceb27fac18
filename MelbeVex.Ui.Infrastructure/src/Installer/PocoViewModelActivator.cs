/*
 * Castle Windsor activator for view models. For classes marked with the DevExpress
 * POCOViewModelAttribute, it swaps the registered implementation for the generated proxy type, so
 * the container builds the proxy instead of the plain class.
 */
using System;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.ComponentActivator;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;

namespace MelbeVex.Ui.Infrastructure.Installer
{
  public class PocoViewModelActivator : DefaultComponentActivator
  {
    public PocoViewModelActivator(ComponentModel model, IKernelInternal kernel, 
      ComponentInstanceDelegate onCreation, ComponentInstanceDelegate onDestruction) : base(model, kernel,
      onCreation, onDestruction)
    {
      // Runs before any instance is created, so later instances are built from the substituted
      // type.
      Model.Implementation = TryGetPocoType(Model.Implementation);
    }

    private static Type TryGetPocoType(Type implementation)
    {
      if (AttributeHelper.HasAttribute(implementation, typeof(POCOViewModelAttribute)))
      {
        implementation = ViewModelSourceHelper.GetProxyType(implementation);
      }
      return implementation;
    }
  }
}
