/*
 * Action that lights one of four lift indicator bulbs. Invoke stores its single data byte as the
 * bulb index. Update redraws all four bulb tiles in a row, using the lit pair for the chosen bulb
 * and red for the others, and finishes at once.
 */
using System.Collections.Generic;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama.Actions
{
    public class ActionLiftLight : IAction, IUpdate
    {
        const int MaxLights = 4;
        const int BulbTile = 324;
        const int startX = 8;
        const int startY = 12;

        static IColourPair RedBulb = Palette.FromAttribute(0x42);
        static IColourPair LitBulb = Palette.FromAttribute(0x47);

        int bulbIndex;

        public ActionLiftLight()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            bulbIndex = data[0];
            return true;
        }

        public int DataSize
        {
            get { return 1; }
        }

        bool IUpdate.Update(IGameContainer game)
        {
            game.Tiles.Origin = 0;
            for (int i = 0; i < MaxLights; i++)
            {
                // Bulbs sit 6 apart starting at x 8, so they are drawn at x 8, 14, 20 and 26 on
                // row 12; an index of 4 or more lights none of them.
                game.Rooms.BlitTile(game.Tiles, BulbTile, 
                                     startX + (i * 6), startY, 
                                     i == bulbIndex ? LitBulb : RedBulb);
            }
            
            return true;
        }
    }
}
