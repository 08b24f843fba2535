/*
 * Contract holding a single settable integer screen scale.
 */
namespace Platform
{
    public interface IConsole
    {
        int ScreenScale { get; set; }
    }
}
