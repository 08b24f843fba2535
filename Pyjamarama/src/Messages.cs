/*
 * Holds the game's fixed text screens as named entries. Each entry pairs a Point position with an
 * int table, and the indexer returns the entry for a name from a dictionary filled in the
 * constructor. The tables are static, so every Messages instance and every IMessage it returns
 * share the same arrays, and a write into one changes every later lookup.
 */
using Platform;
using System.Collections.Generic;
using ZXSpectrum;
using System.Drawing;

namespace Pyjamarama
{
  class Messages : IMessages
  {
    /// <summary>
    /// All eight tables end with the value 255 and use the same int layout, so a changed or added
    /// table should follow it.
    /// </summary>
    static int[] scoreboard = new int[] { 254, 69, 251, 160, 193, 76, 73, 70, 69, 252, 2, 1, 254, 67,
                                                                   83, 78, 79, 79, 90, 69, 252, 250, 1, 69, 78, 69, 82, 71, 89, 252, 0, 254, 254, 71,
                                                                   32, 32, 32, 32, 254, 69, 32, 32, 252, 250, 1, 254, 71, 32, 32, 32, 32, 254, 69, 32, 32, 252, 250, 1,
                                                                   254, 71, 32, 32, 32, 32, 254, 70, 32, 32, 252, 250, 1, 254, 71, 32, 32, 32, 32, 254, 70, 32, 32, 252,
                                                                   237, 1, 254, 66, 253, 32, 31, 255};

    /// <summary>
    /// This table is shown through the "fireworks" entry at (14, 17).
    /// </summary>
    static int[] fireworks = new int[] { 251, 101, 189, 254, 69, 0, 1, 2, 3, 4, 252, 251, 1, 5, 6, 7, 8, 9, 251, 159, 188, 255 };

    /// <summary>
    /// The row breaks in long tables carry no meaning, since each array is one flat sequence of
    /// ints.
    /// </summary>
    static int[] congrats = new int[] { 254, 70, 32, 67, 32, 79, 32, 78, 32, 71, 32, 82, 32, 65, // 'F C O N G R A
                                                          32, 84, 32, 85, 32, 76, 32, 65, 32, 84, 32, 73, 32, 79, 32, 78, // 'T U L A T I O N
                                                          32, 83, 32, 33, 252, 225, 5, 254, 67, 87, 65, 76, 76, 89, 39, // 'S !..%.C WALLY'
                                                          83, 32, 87, 79, 75, 69, 78, 32, 85, 80, 46, 32, 70, 79, 82, 32, // 'S WOKEN UP. FOR
                                                          84, 72, 69, 32, 70, 73, 82, 83, 84, 252, 225, 4, 84, 73, 77, 69, // 'THE FIRST..TIME
                                                          32, 32, 73, 78, 32, 32, 72, 73, 83, 32, 76, 73, 70, 69, 32, 72, // '  IN  HIS LIFE H
                                                          69, 32, 32, 87, 73, 76, 76, 32, 32, 66, 69, 252, 225, 4, 69, 65, // 'E  WILL  BE..EA
                                                          82, 76, 89, 32, 70, 79, 82, 32, 87, 79, 82, 75, 46, 252, 248, 5, // 'RLY FOR WORK.'
                                                          254, 68, 78, 79, 87, 32, 87, 65, 84, 67, 72, 32, 79, 85, 84, 32, // 'DNOW WATCH OUT
                                                          70, 79, 82, 252, 240, 4, 254, 69, 39, 76, 73, 70, 69, 32, 79, 70, // 'FOR..E'LIFE OF
                                                          32, 87, 65, 76, 76, 89, 39, 255 }; // ' WALLY'

    /// <summary>
    /// This table is registered under the lower-case key "mainmenu" at (3, 0).
    /// </summary>
    static int[] menu = new int[] { 254, 68, // 'D
                                             75, 69, 89, 58, 45, 32, 32, 32, 49, 46, 83, 73, 78, 67, 76, 65, // 'KEY:---1.SINCLAI
                                             73, 82, 32, 74, 79, 89, 83, 84, 73, 67, 75, 252, 229, 5, // 'JOYSTICK
                                             75, 69, 89, 58, 45, 32, 32, 32, 50, 46, 75, 69, 77, 80, 83, 84, // 'KEY:---2.KEMPST
                                             79, 78, 32, 74, 79, 89, 83, 84, 73, 67, 75, 252, 229, 5, // 'ON JOYSTICK
                                             75, 69, 89, 58, 45, 32, 32, 32, 51, 46, 68, 69, 70, 73, 78, 69, // 'KEY:---3.DEFINE
                                             32, 75, 69, 89, 83, 254, 70, 252, 236, 5, // 'KEYS?
                                             76, 69, 70, 84, 61, 252, 12, 0, 82, 73, 71, 72, 84, 61, // 'LEFT=..RIGHT=
                                             252, 239, 3, 74, 85, 77, 80, 47, 70, 73, 82, 69, 61, 252, // 'JUMP/FIRE=
                                             242, 4, 254, 7, 80, 82, 69, 83, 83, 32, 69, 78, 84, 69, 82, 32, // PRESS ENTER
                                             84, 79, 32, 83, 84, 65, 82, 84, 255  };
    // TO START


    static int[] defineLeft = new int[] { 254, 70, 80, 82, 69, 83, 83, 32, 75, 69, 89, 32, 70, 79, 82, 32, 76, 69,
                                          70, 84, 255 };

    /// <summary>
    /// The tables defineLeft, defineRight and defineJump share the same opening values and differ
    /// only after them. They are placed at X 4 with Y 6, 11 and 16, five apart.
    /// </summary>
    static int[] defineRight = new int[] { 254, 70, 80, 82, 69, 83, 83, 32, 75, 69, 89, 32, 70, 79, 82, 32, 82, 73,
                                           71, 72, 84, 255 };

    static int[] defineJump = new int[] { 254, 70, 80, 82, 69, 83, 83, 32, 75, 69, 89, 32, 70, 79, 82, 32, 74, 85, 77,
                                          80, 255 };

    /// <summary>
    /// This table is registered under "gameover" at (0, 0), the same position as "congrats".
    /// </summary>
    static int[] gameOver = new int[] { 254, 70, 89, 79, 85, 32, 68, 73, 80, 83, 84, 73, 67, 75, 33, 32, 66, 69, 67, 65,
                                        85, 83, 69, 32, 89, 79, 85, 32, 68, 73, 68, 78, 39, 84, 252, 224, 3, 87,
                                        65, 75, 69, 32, 87, 65, 76, 76, 89, 32, 70, 79, 82, 32, 87, 79, 82, 75, 44, 32,
                                        32, 72, 73, 83, 32, 71, 65, 70, 70, 69, 82, 252, 224, 3, 72, 65, 83, 32, 71, 73,
                                        86, 69, 78, 32, 72, 73, 77, 32, 84, 72, 69, 32, 69, 76, 66, 79, 87, 33, 252,
                                        232, 5, 254, 68, 73, 84, 39, 83, 32, 65, 76, 76, 32, 89, 79, 85, 82, 32, 70, 65,
                                        85, 76, 84, 46, 252, 236, 5, 254, 67, 89, 79, 85, 39, 68, 32, 32, 66, 69, 84,
                                        84, 69, 82, 32, 32, 72, 65, 86, 69, 32, 65, 78, 79, 84, 72, 69, 82, 32, 32, 71,
                                        79, 44, 252, 224, 3, 65, 78, 68, 32, 77, 65, 75, 69, 32, 32, 83, 85, 82, 69, 32,
                                        84, 72, 65, 84, 32, 89, 79, 85, 32, 87, 65, 75, 69, 32, 72, 73, 77, 252, 224, 3,
                                        85, 80, 32, 84, 72, 73, 83, 32, 84, 73, 77, 69, 46, 255 };

    /// <summary>
    /// Message holds a single entry, and Data refers to a static table rather than a copy.
    /// </summary>
    class Message : IMessage
    {
      public Point Pos { get; set; }
      public int[] Data { get; set; }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so each name here must be unique
    /// or construction fails.
    /// </summary>
    public Messages()
    {
      Items = new Dictionary<string, Message>();
      // The keys mix cases, as in "mainmenu" and "defineLeft". The default string comparer is
      // case-sensitive, so callers must match the keys exactly.
      Items.Add("scoreboard", new Message() { Pos = new Point(1, 0), Data = scoreboard });
      Items.Add("fireworks", new Message() { Pos = new Point(14, 17), Data = fireworks });
      Items.Add("congrats", new Message() { Pos = new Point(0, 0), Data = congrats });
      Items.Add("mainmenu", new Message() { Pos = new Point(3, 0), Data = menu });
      Items.Add("gameover", new Message() { Pos = new Point(0, 0), Data = gameOver });
      Items.Add("defineLeft", new Message() { Pos = new Point(4, 6), Data = defineLeft });
      Items.Add("defineRight", new Message() { Pos = new Point(4, 11), Data = defineRight });
      Items.Add("defineJump", new Message() { Pos = new Point(4, 16), Data = defineJump });
    }

    /// <summary>
    /// The indexer returns the shared entry, not a copy, and an unknown name throws
    /// KeyNotFoundException from the dictionary.
    /// </summary>
    public IMessage this[string name]
    {
      get
      {
        return Items[name];
      }
    }

    /// <summary>
    /// Items is set once in the constructor and never replaced, and the private setter stops other
    /// classes from swapping it.
    /// </summary>
    private Dictionary<string, Message> Items { get; set; }
  }
}
