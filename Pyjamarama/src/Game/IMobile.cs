/*
 * Declares a moving entity initialised and updated against the game container, with position,
 * velocity, limit bounds and delay.
 */
using System.Drawing;

namespace Pyjamarama.Game
{
    public interface IMobile
    {
        void Initialise(IGameContainer game);
        void Update(IGameContainer game);

        bool Enabled { get; set; }
        Point Position { get; set; }
        Point Velocity { get; set; }
        Rectangle LimitBounds { get; set; }
        int HitPoints { get; }
        int Delay { get; set; }
    }
}
