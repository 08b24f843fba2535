/*
 * Moves the person to the spawn point for their current room and plays a puff animation there.
 * Spawn sets the position, sets the first puff frame and resets the frame counter, so it must come
 * before the Update calls. Each Update counts calls and moves the frame on by one every FrameRate
 * calls. Update returns true once the frame equals PuffEndFrame.
 */
using System;
using System.Drawing;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama
{
    /// <summary>
    /// Defines the behaviour of the character Resurrect.
    /// </summary>
    public class Resurrect : IUpdate
    {
        #region Constants
        /// <summary>
        /// The puff runs through frames 159 to 164.
        /// </summary>
        private const int PuffStartFrame = 159;
        private const int PuffEndFrame = 164;
        /// <summary>
        /// With five frame steps from 159 to 164, the fourth step lands on the 16th Update call.
        /// The fifth step, which reaches the last frame, lands on the 20th call.
        /// </summary>
        private const int FrameRate = 4;
        #endregion Constants
        #region Data

        // Frame update counter.
        private int frameUpdate;

        // Set of spawning points for each room.
        private Point[] spawnPoint =
            {
                new Point(128, 128 + 8),
				new Point(88, 144 + 8),
				new Point(16, 144 + 8),
				new Point(176, 144 + 8),
				new Point(64, 144 + 8),
				new Point(160, 144 + 8),
				new Point(16, 144 + 8),
				new Point(224, 144 + 8),
				new Point(144, 144 + 8),
				new Point(144, 144 + 8),
				new Point(16, 144 + 8),
				new Point(80, 144 + 8),
				new Point(88, 144 + 8),
				new Point(88, 144 + 8),
				new Point(16, 144 + 8),
				new Point(112, 144 + 8),
				new Point(144, 144 + 8),
				new Point(224, 144 + 8),
				new Point(80, 144 + 8),
				new Point(104, 144 + 8),
				new Point(224, 144 + 8),
				new Point(16, 144 + 8),
				new Point(16, 144 + 8),
				new Point(64, 144 + 8),
				new Point(64, 96 + 8),
				new Point(48, 128 + 8),
				new Point(136, 144 + 8),
				new Point(16, 144 + 8),
				new Point(128, 128 + 8),
				new Point(32, 144 + 8), // Last room, room 29.
				new Point(17, 144 + 8),
				new Point(32, 144 + 8),
				new Point(40, 144 + 8),
				new Point(60, 144 + 8),
				new Point(72, 144 + 8),
				new Point(100, 144 + 8),
				new Point(130, 144 + 8),
				new Point(200, 144 + 8)
            };

        #region Indexing Properties

        // Indexer method.
        internal Point this[int room]
        {
            get
            {
                // The table has 38 entries, so the valid room numbers are 0 to 37.
                if (room < 0 || room >= spawnPoint.Length)
                    throw new Exception("Spawn : room index is greater than number of spawn points.");

                return spawnPoint[room];
            }
        }
        #endregion Indexing Properties

        #endregion Data

        #region Methods

        /// <summary>
        /// Method to spawn the person.
        /// </summary>
        /// <param name="person">Type person interface.</param>
        public void Spawn(IPerson person)
        {
            // The indexer throws if the person's room has no spawn entry.
            person.Position = this[person.Room];
            person.Frame = PuffStartFrame;
            // Resetting the counter makes the first frame step come exactly FrameRate updates
            // after Spawn.
            this.frameUpdate = 0;
        }

        // Interface method.
        public bool Update(IGameContainer game)
        {
            // Adjust frame rate as puff is 'unnaturally' fast.
            if (++frameUpdate == FrameRate)
            {
                frameUpdate = 0;
                // The frame is changed on the person from the game container, not on any local
                // copy.
                game.Person.Frame++;
            }

            // This is true while the frame equals 164. Calling Update again until the next step
            // moves the frame to 165, and then it returns false.
            return game.Person.Frame == PuffEndFrame;
        }
        #endregion Methods
    }
}
