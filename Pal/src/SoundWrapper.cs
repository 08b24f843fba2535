/*
 * Adapts a SoundPlayer to ISound: Play starts the sound asynchronously and Stop halts it.
 */
namespace Pal
{
    using System.Media;

    using Platform;

    internal class SoundWrapper : ISound
    {
        public SoundWrapper(SoundPlayer player)
        {
            this.Sound = player;
        }

        private SoundPlayer Sound { get; set; }

        public void Play()
        {
            this.Sound.Play();
        }

        public void Stop()
        {
            this.Sound.Stop();
        }
    }
}
