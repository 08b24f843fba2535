/*
 * Drives in-game actions through the shared program driver, and every test here starts with
 * NewGame. Enter places Wally in a room through Rooms.NewRoom, Give rotates an object into his
 * pockets, and Frames steps the game loop an exact number of times. Each test then checks pockets,
 * flags, room and position. Because the frame counts are exact, an assertion placed between two
 * Frames calls fixes the update on which an action takes effect.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Pyjamarama;
using Pyjamarama.Game;
using Xunit;
using ZXSpectrum;

namespace PyjamaramaTests
{
    public class ActionTests : ProgramDriver
    {
        /// <summary>
        /// Shorthand for a flag's current integer value, looked up by one of the FlagsNames keys.
        /// </summary>
        private static int Flag(IGameContainer game, string name) => game.Flags[name].Value;

        /// <summary>
        /// Both pockets' object indices in pocket order, so one Assert.Equal compares the whole
        /// inventory.
        /// </summary>
        private static int[] Pockets(IGameContainer game) => new[] { game.Person.Inventory[0].Object, game.Person.Inventory[1].Object };

        [Fact]
        public void PickingUpSwapsTheSlotWithThePockets()
        {
            // Room 1's slot holds object 3 in a new game. Standing at x = 120, three frames are
            // enough for the swap: 3 ends in the first pocket, the slot ends holding 1, and
            // JustPickedUp is set.
            var game = NewGame();
            Enter(game, 1, 120, 152);
            Frames(3);
            Assert.Equal(new[] { 3, 0 }, Pockets(game));
            Assert.Equal(1, game.Rooms[1].Slot.ObjectIndex);
            Assert.True(game.Person.JustPickedUp);
        }

        [Fact]
        public void SwappingInRoom18()
        {
            var game = NewGame();
            // Object 5 is given first. Two frames in room 18 leave object 20 in the first pocket
            // and 5 in the room's slot.
            Give(game, 5);
            Enter(game, 18, 120, 152);
            Frames(2);
            Assert.Equal(new[] { 20, 0 }, Pockets(game));
            Assert.Equal(5, game.Rooms[18].Slot.ObjectIndex);
        }

        [Fact]
        public void ExitsDissolveIntoTheNextRoom()
        {
            var game = NewGame();
            // Position (232, 152) in room 1 starts an exit. After one frame the rooms are hidden,
            // and after eight more Wally is in room 2 at (24, 152) with rooms and person visible
            // again.
            Enter(game, 1, 232, 152);
            Frames(1);
            Assert.False(game.Rooms.Visible);
            Frames(8);
            Assert.Equal(2, game.Person.Room);
            Assert.Equal(new Point(24, 152), game.Person.Position);
            Assert.True(game.Rooms.Visible && game.Person.Visible);
        }

        [Fact]
        public void TheLiftRunsFromRoom8ToTheChosenFloor()
        {
            var game = NewGame();
            // Entering room 4 at x = 184 sets LiftCount to 4 within one frame, and the ride below
            // depends on that value.
            Enter(game, 4, 184, 152);
            Frames(1);
            Assert.Equal(4, Flag(game, FlagsNames.LiftCount));

            // Two frames at x = 104 in room 8 set LiftFloor to 1. Moving to x = 232 then starts
            // the ride, which after nine frames has carried Wally to room 14 and lowered LiftCount
            // from 4 to 3.
            Enter(game, 8, 104, 152);
            Frames(2);
            Assert.Equal(1, Flag(game, FlagsNames.LiftFloor));
            Enter(game, 8, 232, 152);
            Frames(9);
            Assert.Equal(14, game.Person.Room);
            Assert.Equal(3, Flag(game, FlagsNames.LiftCount));
        }

        [Fact]
        public void TheHelpSwitchGoesOnInRoom18AndOffInRoom12()
        {
            var game = NewGame();
            // HelpSwitch becomes 1 one frame after entering room 18 at x = 56, and 0 one frame
            // after entering room 12 at the same spot.
            Enter(game, 18, 56, 152);
            Frames(1);
            Assert.Equal(1, Flag(game, FlagsNames.HelpSwitch));
            Enter(game, 12, 56, 152);
            Frames(1);
            Assert.Equal(0, Flag(game, FlagsNames.HelpSwitch));
        }

        [Fact]
        public void TheBucketFillsInRoom13AndEmptiesInRoom7()
        {
            var game = NewGame();
            // Object 16 is tied to the Bucket flag (see DrawingTests). The flag fills in room 13
            // at x = 184 and empties in room 7 at the same x.
            Give(game, 16);
            Enter(game, 13, 184, 152);
            Frames(1);
            Assert.Equal(1, Flag(game, FlagsNames.Bucket));
            Enter(game, 7, 184, 152);
            Frames(1);
            Assert.Equal(0, Flag(game, FlagsNames.Bucket));
        }

        [Fact]
        public void TheRocketFliesToTheMoonOnAFullCanAndBack()
        {
            var game = NewGame();
            // Object 8 is tied to the FuelCan flag, and two frames in room 5 at x = 56 set it to
            // 1.
            Give(game, 8);
            Enter(game, 5, 56, 152);
            Frames(2);
            Assert.Equal(1, Flag(game, FlagsNames.FuelCan));

            // Room 7 at x = 200 starts the ride. The flag is still 1 after 68 frames, drops to 0
            // on the 69th, and eight frames later Wally is in room 25 at (40, 152).
            Enter(game, 7, 200, 152);
            Frames(1);
            // The ride holds the rest of its rule: the can empties after it.
            Frames(67);
            Assert.Equal(1, Flag(game, FlagsNames.FuelCan));
            Frames(1);
            Assert.Equal(0, Flag(game, FlagsNames.FuelCan));
            Frames(8);
            Assert.Equal(25, game.Person.Room);
            Assert.Equal(new Point(40, 152), game.Person.Position);

            // The return from room 25 at x = 24 takes 73 frames (1 + 64 + 8) and lands him in room
            // 7 at (168, 152).
            Enter(game, 25, 24, 152);
            Frames(1 + 64 + 8);
            Assert.Equal(7, game.Person.Room);
            Assert.Equal(new Point(168, 152), game.Person.Position);
        }

        [Fact]
        public void TheLaserChargesInRoom27AndIsSpentOnTheMoon()
        {
            var game = NewGame();
            // Objects 13 and 29 are both carried. LaserGun, tied to object 13, becomes 1 after two
            // frames in room 27, and entering room 25 clears it within one frame.
            Give(game, 13);
            Give(game, 29);
            Enter(game, 27, 56, 152);
            Frames(2);
            Assert.Equal(1, Flag(game, FlagsNames.LaserGun));
            Enter(game, 25, 24, 152);
            Frames(1);
            Assert.Equal(0, Flag(game, FlagsNames.LaserGun));
        }

        [Fact]
        public void TheRopeCarriesWallyFromRoom12To13()
        {
            var game = NewGame();
            // From room 12 at x = 200 Wally is in room 13 after 37 frames. 68 more frames put him
            // at (192, 116), and 12 after that he is back at y = 152.
            Enter(game, 12, 200, 152);
            Frames(1 + 20 + 16);
            Assert.Equal(13, game.Person.Room);
            Frames(68);
            Assert.Equal(new Point(192, 116), game.Person.Position);
            Frames(12);
            Assert.Equal(new Point(192, 152), game.Person.Position);
        }

        [Fact]
        public void TheArcadeFiresWithTheJumpKeyAndIsLeftAtItsRightEdge()
        {
            var game = NewGame();
            // With object 22 carried, room 21 at x = 200 turns ArcadeMode on in one frame, and
            // nine frames later Wally is in room 30.
            Give(game, 22);
            Enter(game, 21, 200, 152);
            Frames(1);
            Assert.Equal(1, Flag(game, FlagsNames.ArcadeMode));
            Frames(9);
            Assert.Equal(30, game.Person.Room);

            Hold(Keys.Space, true);
            Frames(2);
            Hold(Keys.Space, false);
            // Room events are private, so Get reads the Rooms object's roomEvents field and then
            // that object's events field. Wally's y staying at 152 shows the jump key did not make
            // him jump here.
            var events = (IList<IList<RoomEvent>>)Get(Get(game.Rooms, "roomEvents"), "events");
            Assert.True(events[30][0][33].Enabled);
            Assert.Equal(152, game.Person.Position.Y);

            // Leaving returns false, so the room change starts in the same update.
            Enter(game, 30, 232, 152);
            // ArcadeMode is 0 and the rooms are hidden after a single frame. Eight frames later
            // Wally is back in room 21 at (184, 152).
            Frames(1);
            Assert.Equal(0, Flag(game, FlagsNames.ArcadeMode));
            Assert.False(game.Rooms.Visible);
            Frames(8);
            Assert.Equal(21, game.Person.Room);
            Assert.Equal(new Point(184, 152), game.Person.Position);
        }

        [Fact]
        public void TheMagLockOpensAndWinningShowsFireworksThenCongratulations()
        {
            var game = NewGame();
            // Objects 4 and 31 are carried into room 29.
            Give(game, 4);
            Give(game, 31);
            Enter(game, 29, 56, 152);
            // The steps show on entering, but hold Wally only once the lock opens.
            Assert.Equal(Palette.BrightYellow, Pixel(game.Rooms.Surface, 22 * 8 + 3, 16 * 8 + 3));
            // The step cell (22, 16) is drawn on entry, but it only takes attribute 0x45 after the
            // first frame, which also sets MagLockDir to -1.
            Assert.NotEqual(0x45, game.Rooms.Attributes.GetAt(new Point(22, 16)).Attribute);
            Frames(1);
            Assert.Equal(0x45, game.Rooms.Attributes.GetAt(new Point(22, 16)).Attribute);
            Assert.Equal(-1, Flag(game, FlagsNames.MagLockDir));

            // (168, 96) is the top step, as WallyTests shows. Nine frames later Wally is hidden
            // and screen cell (14, 17) is bright cyan, and 184 further frames turn pixel (3, 12)
            // bright yellow.
            OnForm(() => game.Person.Position = new Point(168, 96));
            Frames(1 + 8);
            Assert.False(game.Person.Visible);
            Assert.Equal(Palette.BrightCyan, OnForm(() => Pixel(Screen, 14 * 8 + 3, 17 * 8 + 3)));
            Frames(184);
            Assert.Equal(Palette.BrightYellow, OnForm(() => Pixel(Screen, 3, 12)));

            // Leaving the game on this screen drops the win: the next game plays.
            game = NewGame();
            // A new game starts Wally at x = 88, so holding P for two frames gives 92, the same
            // walk as in WallyTests.
            Frames(1);
            Hold(Keys.P, true);
            Frames(2);
            Hold(Keys.P, false);
            Assert.Equal(new Point(92, 152), game.Person.Position);
        }

        [Fact]
        public void AFailingTestSkipsItsRuleAndAFalseActionQueuesNoUpdate()
        {
            var game = NewGame();
            // Not carrying the laser, the moon's first rule is skipped and the second starts the ride.
            game.Flags[FlagsNames.LaserGun].Value = 1;
            Enter(game, 25, 24, 152);
            Frames(1);
            Assert.Equal(1, Flag(game, FlagsNames.LaserGun));
            Assert.False(game.Person.Visible);

            // A full can does not fill again, so Wally walks on at once.
            game = NewGame();
            Frames(1);
            Give(game, 8);
            // The can is carried and already full. From x = 56, four frames of walking reach 64,
            // the plain 2 pixels a frame, so no frames go to refilling.
            game.Flags[FlagsNames.FuelCan].Value = 1;
            Enter(game, 5, 56, 152);
            Hold(Keys.P, true);
            Frames(4);
            Hold(Keys.P, false);
            Assert.Equal(64, game.Person.Position.X);
        }
    }
}
