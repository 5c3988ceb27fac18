/*
 * Base identity type whose equality and hashing depend on the integer Id, which XML serialization
 * skips.
 */
using System.Xml.Serialization;

namespace ServiceContracts.Settings
{
  public class Identifier
  {
    [XmlIgnore]
    public int Id { get; set; }

    /// <summary>
    /// Clone always builds a plain Identifier, so cloning an ElementDto with Id 7 gives an object
    /// that does not equal the original, because Equals requires the same runtime type; a null
    /// input gives null.
    /// </summary>
    public static Identifier Clone(Identifier identifier)
    {
      return identifier == null
        ? null
        : new Identifier
          {
            Id = identifier.Id
          };
    }
    public override bool Equals(object obj)
    {
      if (obj == null || GetType() != obj.GetType()) return false;
      return (obj as Identifier)?.Id == Id;
    }
    public override int GetHashCode()
    {
      return Id.GetHashCode();
    }
  }
}
