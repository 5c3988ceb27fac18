using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Serialization
{
    /// <summary>
    /// Turns a message body into the XML text that is sent, stored and exported.
    /// </summary>
    public interface ISerializer
    {
        string Serialize(bodyType bodyType);
    }
}
