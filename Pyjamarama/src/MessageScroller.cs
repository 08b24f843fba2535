/*
 * Scrolls a fixed message across a one-character-high strip at screen row 180. Start rewinds it.
 * Each Update redraws enough characters from messagePos to cover the strip and blits the strip
 * shifted left by offset. It then advances offset by 2 pixels, moving to the next character every
 * 4 updates and back to the start near the end of the message.
 */
using Platform;
using System;
using ZXSpectrum;

using Pal;

namespace Pyjamarama
{
  class MessageScroller
  {
    const string MessageString = "                                     PYJAMARAMA# V1.0.1 The Port " +
                                 "  (c)2017 Teltevex Gartaren. Based on the the original by Chris Dranonex. Music by D.J. Calsato" +
                                 "             " +
                                 "PRESS ENTER" +
                                 "                                              "; 

    /// <summary>
    /// Characters are used directly as tile indexes, so the message is upper-cased first.
    /// </summary>
    char[] Message = MessageString.ToUpper().ToCharArray();


    int height = 8;
    /// <summary>
    /// The strip is one tile wider than the screen, so a partly scrolled-off character still leaves
    /// the right edge filled.
    /// </summary>
    int width = Resolution.PixelWidth + 8;

    IColourPair colour;
    IImage surface;
    ITiles tiles;
    int messagePos;
    int offset;

    public MessageScroller()
    {
      this.tiles = Application.GetService<ITiles>() as ITiles;
      colour = Palette.FromAttribute(0x39);
      surface = new ImageWrapper(width, height);
    }


    internal void Start()
    {
      this.messagePos = 0;
      this.offset = 0;
    }

    internal void Update(IImage screen)
    {
      const int tileWidth = 8;
      int count = width / tileWidth;
      int tile;
      int x = 0;

      surface.Clear(colour);

      for(int i=0; i<count; i++)
      {
        tile = Message[messagePos + i];
        tiles.Blit(surface, tile, x, 0, colour);
        // x counts tile columns, not pixels.
        x++;
      }

      screen.Blit(surface, -offset, 180);

      offset+=2;
      if(offset >= 8)
      {
        offset = 0;
        // This wraps when messagePos reaches Message.Length - 32, so the last 32 characters form
        // the tail shown before restarting.
        if(++this.messagePos >= Message.Length - 32)
        {
          this.messagePos = 0;
        }
      }
    }
  }
}
