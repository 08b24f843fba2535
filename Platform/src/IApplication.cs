/*
 * Contract exposing the running IGame and a generic service lookup that returns object.
 */
namespace Platform
{
    public interface IApplication
    {
        IGame Game { get; }
        object GetService<T>();
    }
}
