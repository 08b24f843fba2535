/*
 * Contract that deserializes images from a path and looks them up by string name.
 */
namespace Platform
{
    public interface IImageLibrary
    {
        void Deserialize(string path);
        IImage this[string name] { get; }
    }
}
