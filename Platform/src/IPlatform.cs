/*
 * Platform contract that takes an IGame in Initialise, has Run, and exposes the screen, keyboard,
 * image, sound, tile and bitmap services.
 */
namespace Platform
{
    public interface IPlatform
    {
        void Initialise(IGame game);
        void Run();

        IScreen Screen { get; }
        IKeyboard Keyboard { get; }
        IImageLibrary ImageLibrary { get; }
        ISoundLibrary SoundLibrary { get; }
        ITiles Tiles { get; }
        IBitmaps Bitmaps { get; }
        IEnergyBitmaps EnergyBitmaps { get; }
    }
}
