/*
 * Action that empties the bucket by setting the Bucket flag to 0, whatever it held before. It
 * reads no data bytes and always returns true.
 */
using System.Collections.Generic;
using System;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionEmptyBucket : IAction
    {
        public ActionEmptyBucket()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.Bucket].Value = 0;
            return true;
        }

        public int DataSize
        {
            get { return 0; }
        }
    }
}
