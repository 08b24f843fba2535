using System.Collections.Generic;
using System.Linq;
using Pyjamarama.Game;

namespace Pyjamarama
{
    /// <summary>
    /// The game flags, one for each FlagsNames key. The fuel can, the bucket and the laser gun are
    /// tied to the objects that show FULL or EMPTY on the score board.
    /// </summary>
    public class Flags : IFlags
    {
        // The flags by name.
        private IDictionary<string, Flag> flags = new Dictionary<string, Flag>();

        /// <summary>
        /// Initialise a new instance of the Flags class.
        /// </summary>
        public Flags()
        {
        }

        // Method called once to create the flags.
        public void Initialise()
        {
            this.flags = new Dictionary<string, Flag>
            {
                { FlagsNames.FuelCan, new Flag(0, 8) },
                { FlagsNames.Bucket, new Flag(0, 16) },
                { FlagsNames.LiftCount, new Flag(0) },
                { FlagsNames.HelpSwitch, new Flag(0) },
                { FlagsNames.LaserGun, new Flag(0, 13) },
                { FlagsNames.LiftFloor, new Flag(0) },
                { FlagsNames.MagLockDir, new Flag(0) },
                { FlagsNames.ArcadeMode, new Flag(0) },
            };
        }

        // Method called at the start of each game: every flag goes back to 0.
        public void NewGame()
        {
            foreach (var flag in this.flags.Values)
                flag.Value = 0;
        }

        public IFlag this[string name]
        {
            get { return this.flags[name]; }
        }

        // Returns the flag tied to the object, or null when the object has none.
        public IFlag GetByObjectIndex(int index)
        {
            return this.flags.Values.FirstOrDefault(flag => flag.Object == index);
        }
    }
}
