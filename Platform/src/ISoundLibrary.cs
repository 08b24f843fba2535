/*
 * Contract that deserializes sounds from a path and looks them up by string name.
 */
namespace Platform
{
    public interface ISoundLibrary
    {
        void Deserialize(string path);
        ISound this[string name] { get; }
    }
}
