/*
 * Reports whether a type carries an attribute, counting inherited attributes and subclasses of the
 * attribute type.
 */
using System;
using System.Collections.Generic;

namespace MelbeVex.Ui.Infrastructure.Installer
{
  public class AttributeHelper
  {
    public static bool HasAttribute(Type implementation, Type attr)
    {
      var attributes = new List<object>(implementation.GetCustomAttributes(true));
      return attributes.Find(attr.IsInstanceOfType) != null;
    }
  }
}
