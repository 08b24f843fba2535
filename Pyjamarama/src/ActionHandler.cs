/*
 * Runs the current room's script once per update. Each rule's tests are checked in turn. If every
 * test passes, RunActions invokes that rule's actions; otherwise the scan jumps past the rule's
 * 0xFE. An action that implements IUpdate and returns true from Invoke becomes pending, and the
 * remaining rules are skipped. The pending action and the place to resume it are kept in three
 * fields. On later updates CheckActions only updates the pending action, until it completes and
 * the rest of its rule runs. Initialise must run before CheckActions, and NewGame drops anything
 * left pending.
 */
using System;
using Platform;
using Pyjamarama.Actions;
using Pyjamarama.Game;
using Pyjamarama.Tests;

namespace Pyjamarama
{
    /// <summary>
    /// Runs the script of the current room each update. A script is a list of rules, tests then
    /// 0xFD then actions then 0xFE, ending at 0xFF; each test or action is its code followed by its
    /// data bytes. The actions of a rule whose tests all pass are invoked in order.
    /// </summary>
    public class ActionHandler : IActionHandler, IGameItem
    {
        /// <summary>
        /// Separates a rule's tests from its actions; the test loop stops on it.
        /// </summary>
        private const byte EndOfTests = 0xFD;
        /// <summary>
        /// Ends a rule's actions; a failed rule is skipped by searching for this byte, so no action
        /// data byte before it may equal 0xFE.
        /// </summary>
        private const byte EndOfRule = 0xFE;
        /// <summary>
        /// Ends a room's script; the rule loop stops on it, so a script without it would read past
        /// its end.
        /// </summary>
        private const byte EndOfScript = 0xFF;

        // The tests by code.
        private static readonly ITest[] tests =
        {
            new TestCarrying(), new TestFuelCanFull(), new TestHelpOff(), new TestLiftLocation(),
            new TestLiftOff(), new TestLiftOn(), new TestPickupPosition(), new TestPosition(),
        };

        // The actions by code.
        private static readonly IAction[] actions =
        {
            new ActionChargeLaser(), new ActionEmptyBucket(), new ActionEmptyFuelCan(), new ActionEmptyLaser(),
            new ActionEnterArcade(), new ActionEnterRoom(), new ActionFillBucket(), new ActionFillFuelCan(),
            new ActionGrabRope(), new ActionHelpOff(), new ActionHelpOn(), new ActionLeaveArcade(),
            new ActionLiftCountdown(), new ActionLiftLight(), new ActionLiftOn(), new ActionMoveLift(),
            new ActionOpenMagLock(), new ActionPickUp(), new ActionRocket(true), new ActionRocket(false),
            new ActionSwapObject(), new ActionWin(),
        };

        // The scripts of the rooms.
        private byte[][] scripts;

        // The action that is updated each frame until it completes, and where its rule goes on.
        private IUpdate pending;
        /// <summary>
        /// The script of the pending action's rule, held as a reference so the rule can resume even
        /// if the current room changes meanwhile.
        /// </summary>
        private byte[] pendingScript;
        /// <summary>
        /// Index of the byte after the pending action and its data: the next action of the rule, or
        /// its 0xFE.
        /// </summary>
        private int pendingIndex;

        /// <summary>
        /// Initialise a new instance of the ActionHandler class.
        /// </summary>
        public ActionHandler()
        {
        }

        // Method called once to set the scripts of the rooms.
        public void Initialise()
        {
            // Tests: 0 Carrying(object), 1 FuelCanFull, 2 HelpOff, 3 LiftLocation(floor), 4 LiftOff,
            // 5 LiftOn, 6 PickupPosition(x, y), 7 Position(x, y).
            // Actions: 0 ChargeLaser, 1 EmptyBucket, 2 EmptyFuelCan, 3 EmptyLaser, 4 EnterArcade,
            // 5 EnterRoom(room, x, y), 6 FillBucket, 7 FillFuelCan, 8 GrabRope, 9 HelpOff, 10 HelpOn,
            // 11 LeaveArcade, 12 LiftCountdown, 13 LiftLight(bulb), 14 LiftOn, 15 MoveLift(floor),
            // 16 OpenMagLock, 17 PickUp, 18 Rocket to the moon, 19 Rocket back, 20 SwapObject(object), 21 Win.
            this.scripts = new byte[][]
            {
            // Room 0.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 232, 152, 0xFD, 5, 1, 24, 152, 0xFE,
                0xFF },
            // Room 1.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 0, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 2, 24, 152, 0xFE,
                0xFF },
            // Room 2.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 1, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 3, 24, 152, 0xFE,
                0xFF },
            // Room 3.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 2, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 4, 24, 152, 0xFE,
                0xFF },
            // Room 4.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 3, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 5, 24, 152, 0xFE,
                4, 7, 184, 152, 0xFD, 14, 0xFE,
                0xFF },
            // Room 5.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 4, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 6, 24, 152, 0xFE,
                0, 8, 7, 56, 152, 0xFD, 7, 0xFE,
                0xFF },
            // Room 6.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 5, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 7, 24, 152, 0xFE,
                0xFF },
            // Room 7.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 6, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 8, 24, 152, 0xFE,
                0, 16, 7, 184, 152, 0xFD, 1, 0xFE,
                0, 8, 1, 7, 200, 152, 0xFD, 18, 2, 5, 25, 40, 152, 0xFE,
                0xFF },
            // Room 8.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 7, 216, 152, 0xFE,
                7, 56, 152, 0xFD, 15, 0, 13, 0, 0xFE,
                7, 104, 152, 0xFD, 15, 1, 13, 1, 0xFE,
                7, 152, 152, 0xFD, 15, 2, 13, 2, 0xFE,
                7, 200, 152, 0xFD, 15, 3, 13, 3, 0xFE,
                7, 232, 152, 5, 3, 0, 0xFD, 12, 5, 9, 24, 152, 0xFE,
                7, 232, 152, 5, 3, 1, 0xFD, 12, 5, 14, 24, 152, 0xFE,
                7, 232, 152, 5, 3, 2, 0xFD, 12, 5, 19, 24, 152, 0xFE,
                7, 232, 152, 5, 3, 3, 0xFD, 12, 5, 23, 24, 152, 0xFE,
                0xFF },
            // Room 9.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 8, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 10, 24, 152, 0xFE,
                0xFF },
            // Room 10.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 9, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 11, 24, 152, 0xFE,
                0xFF },
            // Room 11.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 10, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 12, 24, 152, 0xFE,
                0xFF },
            // Room 12.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 11, 216, 152, 0xFE,
                7, 56, 152, 0xFD, 9, 0xFE,
                7, 200, 152, 0xFD, 8, 0xFE,
                0xFF },
            // Room 13.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 12, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 14, 24, 152, 0xFE,
                0, 16, 7, 184, 152, 0xFD, 6, 0xFE,
                0xFF },
            // Room 14.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 13, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 15, 24, 152, 0xFE,
                0xFF },
            // Room 15.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 14, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 16, 24, 152, 0xFE,
                0xFF },
            // Room 16.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 15, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 17, 24, 152, 0xFE,
                0xFF },
            // Room 17.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 16, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 18, 24, 152, 0xFE,
                0xFF },
            // Room 18.
            new byte[] {
                7, 8, 152, 0xFD, 5, 17, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 19, 24, 152, 0xFE,
                2, 7, 56, 152, 0xFD, 10, 0xFE,
                6, 120, 152, 0, 5, 0xFD, 20, 5, 0xFE,
                0xFF },
            // Room 19.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 18, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 20, 24, 152, 0xFE,
                0xFF },
            // Room 20.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 19, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 21, 24, 152, 0xFE,
                0xFF },
            // Room 21.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 20, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 22, 24, 152, 0xFE,
                0, 22, 7, 200, 152, 0xFD, 4, 0xFE,
                0xFF },
            // Room 22.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 21, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 23, 24, 152, 0xFE,
                0xFF },
            // Room 23.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 22, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 24, 24, 152, 0xFE,
                0xFF },
            // Room 24.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 23, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 26, 24, 152, 0xFE,
                0xFF },
            // Room 25.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                0, 13, 7, 24, 152, 0xFD, 3, 0xFE,
                7, 24, 152, 0xFD, 19, 5, 7, 168, 152, 0xFE,
                0xFF },
            // Room 26.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 24, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 27, 24, 152, 0xFE,
                0xFF },
            // Room 27.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 26, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 28, 24, 152, 0xFE,
                0, 13, 0, 29, 0xFD, 0, 0xFE,
                0xFF },
            // Room 28.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 27, 216, 152, 0xFE,
                7, 232, 152, 0xFD, 5, 29, 24, 152, 0xFE,
                0xFF },
            // Room 29.
            new byte[] {
                6, 120, 152, 0xFD, 17, 0xFE,
                7, 8, 152, 0xFD, 5, 28, 216, 152, 0xFE,
                0, 4, 7, 56, 152, 0xFD, 16, 0xFE,
                0, 31, 7, 168, 96, 0xFD, 21, 0xFE,
                0xFF },
            // Room 30.
            new byte[] {
                7, 232, 152, 0xFD, 11, 5, 21, 184, 152, 0xFE,
                0xFF },
            };
        }

        // Method called at the start of each game: an action left pending is dropped.
        public void NewGame()
        {
            // pendingScript and pendingIndex may stay stale, since they are only read while
            // pending is not null.
            this.pending = null;
        }

        // Method called each update; returns true while an action is pending.
        public bool CheckActions(IGameContainer game)
        {
            // While an action is pending, no rule is tested; the room script waits until it
            // completes.
            if (this.pending != null)
            {
                // Update returning false means the action is still running, so the caller still
                // sees an action pending.
                if (!this.pending.Update(game))
                    return true;

                // Cleared before resuming so that RunActions can set a new pending action without
                // it being overwritten.
                this.pending = null;
                // Resumes the rest of the rule; the following rules are not scanned this update
                // but on the next one, from the start of the script.
                return this.RunActions(game, this.pendingScript, this.pendingIndex) < 0;
            }

            // Indexed by room number; scripts has 31 entries (rooms 0 to 30), and this is null
            // before Initialise.
            var script = this.scripts[game.Person.Room];
            // Each pass of the loop starts with index at the first byte of a rule and leaves it at
            // the start of the next.
            var index = 0;
            // More than one rule can fire in one update, since a passing rule's actions do not end
            // the scan unless one is left pending.
            while (script[index] != EndOfScript)
            {
                // A rule that begins straight with 0xFD has no tests and always passes.
                var passed = true;
                // Every test is stepped over by its code byte plus its data size, even after one
                // has failed, so index always reaches the 0xFD. Example, room 0's second rule at
                // index 6: test 7 with its x and y bytes moves index from 6 to 9, where 0xFD ends
                // the loop.
                for (; script[index] != EndOfTests; index += 1 + tests[script[index]].TestDataSize)
                {
                    var test = tests[script[index]];
                    // Because of &&, a test is not called once an earlier one has failed. Each
                    // test gets a segment over its data bytes in the script.
                    passed = passed && test.Test(game, new ArraySegment<byte>(script, index + 1, test.TestDataSize));
                }
                // Steps over the 0xFD to the first action byte; 10 in the room 0 example.
                index++;

                if (passed)
                {
                    // Continuing the example, action 5 reads bytes 11 to 13, index reaches the
                    // 0xFE at 14, and 15 is returned, which holds 0xFF and ends the scan.
                    index = this.RunActions(game, script, index);
                    // -1 means an action is now pending; the scan stops and resumes from
                    // pendingIndex once it completes.
                    if (index < 0)
                        return true;
                }
                else
                {
                    // Jumps to the byte after this rule's 0xFE, the start of the next rule or the
                    // script's 0xFF.
                    index = Array.IndexOf(script, EndOfRule, index) + 1;
                }
            }
            // The whole script was scanned and no action was left pending.
            return false;
        }

        // Invoke the actions of a rule from index on; returns the index past the rule, or -1 when an
        // action is left pending.
        private int RunActions(IGameContainer game, byte[] script, int index)
        {
            // index always lands on an action code or the 0xFE, because each step skips the code
            // plus exactly the action's DataSize bytes.
            while (script[index] != EndOfRule)
            {
                // Action codes index the actions array directly, so a code must be below its 22
                // entries.
                var action = actions[script[index]];
                // The data segment is taken before index moves, and it starts just after the
                // action's code byte.
                var data = new ArraySegment<byte>(script, index + 1, action.DataSize);
                // Advanced before Invoke so that, if the action becomes pending, the stored index
                // already points at the next action.
                index += 1 + action.DataSize;

                // Only actions that implement IUpdate can be left pending; any other action
                // finishes within Invoke.
                var update = action as IUpdate;
                // Invoke is always called; an IUpdate action whose Invoke returns false does not
                // become pending, and the rule goes on to its next action.
                if (action.Invoke(game, data) && update != null)
                {
                    // From here on CheckActions calls this action's Update each update until it
                    // returns true.
                    this.pending = update;
                    // Saved along with the index so that the remaining actions of this rule run
                    // once the pending action completes.
                    this.pendingScript = script;
                    this.pendingIndex = index;
                    // The rest of the rule, and any later rules, wait until the pending action
                    // completes.
                    return -1;
                }
            }
            // The +1 steps over the 0xFE to the start of the next rule.
            return index + 1;
        }
    }
}
