/*
 * Contract for a sound that starts with Play and halts with Stop.
 */
namespace Platform
{
    public interface ISound
    {
        void Play();
        void Stop();
    }
}
