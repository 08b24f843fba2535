/*
 * Contract that looks up IMessage instances by their string name.
 */
namespace Platform
{
    public interface IMessages
    {
        IMessage this[string name] { get; }
    }
}
