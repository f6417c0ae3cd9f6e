/*
 * These tests drive the game's static rule classes (Field, Minos, HiScoreControl,
 * OptionDetailControl, NextBlock, Ignition, Play, ScoreInfo) through the shared static state they
 * keep. Because that state outlives a single test, each test first resets what it reads, with
 * Field.init, HiScoreControl.InitScore, a new OptionDetail or FreshStorage. Small helpers light
 * field nodes, fill a row, build one piece at a chosen base position, make score entries, prepare
 * an empty save folder and map a single gamepad button to one action. Assertions then check the
 * results returned by the rule methods and the cells, tables and flags those methods change.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace PENTOMINON.Tests
{
    /// <summary>
    /// ジョブが頼る規則: 列消し、移動と着地、ハイスコア、保存と読み込み、ボタン割り当て、ネクスト、点火、スコア
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Lights a node with the same ToggleNode call the game uses. The tests treat such a node
        /// as settled: CanMove is blocked by it until its type is switched to ON_MOVEING.
        /// </summary>
        static void Light(int x, int y)
        {
            Field.nodeField[x, y].ToggleNode(true, Color.White);
        }

        /// <summary>
        /// Columns 5 through 20, sixteen nodes, are what deleteTask counts as a complete row.
        /// </summary>
        static void FillRow(int y)
        {
            for (int x = 5; x < 21; x++)
            {
                Light(x, y);
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        public void DeleteTaskClearsFullRowsAndSlidesTheRestDown(int lines)
        {
            Field.init();
            for (int i = 0; i < lines; i++)
            {
                // Fills rows from the floor upward, so lines = 3 fills rows 20, 19 and 18.
                FillRow(20 - i);
            }
            // This marker sits just above the filled block, so clearing exactly `lines` rows must
            // drop it onto row 20.
            Light(7, 20 - lines);

            short[] deleted = Field.deleteTask();

            // deleteTask returns five slots, cleared rows bottom-first and then -1 padding. For
            // example, lines = 2 expects {20, 19, -1, -1, -1}.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => (short)(i < lines ? 20 - i : -1)), deleted);
            Assert.True(Field.nodeField[7, 20].Light);
            Assert.Equal(NodeType.ON_FIELD, Field.nodeField[7, 20].Nodetype);
            // Counts lit nodes over columns 5–20 and rows 0–20. Only the marker may remain, so no
            // cleared row leaves a lit cell and nothing is copied twice while sliding.
            Assert.Equal(1, Enumerable.Range(5, 16).SelectMany(x => Enumerable.Range(0, 21).Select(y => Field.nodeField[x, y])).Count(n => n.Light));
        }

        [Fact]
        public void DeleteTaskSlidesARowBetweenClearedRowsByTheRowsBelowIt()
        {
            Field.init();
            FillRow(20);
            // Row 19 has only row 20 cleared below it, so its marker drops one row. Row 17 has two
            // cleared rows below it and drops two, to row 19.
            Light(9, 19);
            FillRow(18);
            Light(11, 17);

            Assert.Equal(new short[] { 20, 18, -1, -1, -1 }, Field.deleteTask());
            Assert.True(Field.nodeField[9, 20].Light);
            Assert.True(Field.nodeField[11, 19].Light);
            Assert.False(Field.nodeField[11, 17].Light);
            // A second call finds nothing full, so the first slot is -1.
            Assert.Equal(-1, Field.deleteTask()[0]);
        }

        [Fact]
        public void DeleteTaskClearsTheTopRowOfTheBoard()
        {
            Field.init();
            FillRow(5);
            // The marker above row 5 must fall into it. Column 8 of row 5 staying dark shows the
            // cleared row is not refilled from the empty cells above.
            Light(7, 4);

            Assert.Equal(new short[] { 5, -1, -1, -1, -1 }, Field.deleteTask());
            Assert.True(Field.nodeField[7, 5].Light);
            Assert.False(Field.nodeField[8, 5].Light);
        }

        /// <summary>
        /// Minos.init runs here so the glyph table exists before minos[10] is read. In the checks
        /// below this piece fits with BasePos X from 5 to 16 and is blocked at 4 and 17. At BasePos
        /// Y 18 it rests on the floor, and at Y 19 it does not fit.
        /// </summary>
        static FallMino IPiece(int x, int y)
        {
            Minos.init();
            FallMino mino = new FallMino();
            mino.glyph = Minos.minos[10].glyph;
            mino.BasePos = new Point(x, y);
            return mino;
        }

        [Fact]
        public void CanMoveStopsAtTheWallsAndAtSettledNodes()
        {
            Field.init();
            // Column 4 is a pad cell outside the play area, so a piece overlapping it cannot move
            // there.
            Assert.Equal(NodeType.OFF_PAD_FIELD, Field.nodeField[4, 10].Nodetype);
            Assert.True(Field.CanMove(Field.nodeField, IPiece(5, 10)));
            Assert.False(Field.CanMove(Field.nodeField, IPiece(4, 10)));
            Assert.True(Field.CanMove(Field.nodeField, IPiece(16, 10)));
            Assert.False(Field.CanMove(Field.nodeField, IPiece(17, 10)));
            Assert.False(Field.CanMove(Field.nodeField, IPiece(5, 19)));

            Light(7, 12);
            Assert.False(Field.CanMove(Field.nodeField, IPiece(5, 10)));
            // A node typed ON_MOVEING belongs to the falling piece, so CanMove ignores it even
            // while lit.
            Field.nodeField[7, 12].Nodetype = NodeType.ON_MOVEING;
            Assert.True(Field.CanMove(Field.nodeField, IPiece(5, 10)));
        }

        [Fact]
        public void IsTouchAtTheFloorAndOnSettledNodes()
        {
            Field.init();
            Assert.True(Field.IsTouch(Field.nodeField, IPiece(5, 18)));
            Assert.False(Field.IsTouch(Field.nodeField, IPiece(5, 17)));

            Light(9, 20);
            Assert.True(Field.IsTouch(Field.nodeField, IPiece(5, 17)));
            // After two off toggles the node reports ON_FIELD_NOLIGHT, and IsTouch still treats a
            // node of that type as something to rest on.
            Field.nodeField[9, 20].ToggleNode(false, Color.White);
            Field.nodeField[9, 20].ToggleNode(false, Color.White);
            Assert.Equal(NodeType.ON_FIELD_NOLIGHT, Field.nodeField[9, 20].Nodetype);
            Assert.True(Field.IsTouch(Field.nodeField, IPiece(5, 17)));
        }

        /// <summary>
        /// The name "new" lets the assertions find where the entry was inserted.
        /// </summary>
        static ScoreInfo Score(int score, int level)
        {
            ScoreInfo info = new ScoreInfo();
            info.Name = "new";
            info.Score = score;
            info.Level = level;
            return info;
        }

        static int[] Scores()
        {
            return HiScoreControl.hiScoreInfo.scoreInfos.Select(s => s.Score).ToArray();
        }

        [Fact]
        public void UpdateHiScoreInsertsAndShiftsTheLowerEntriesDown()
        {
            HiScoreControl.InitScore();
            // The default table is 100000, 10000, 1000, 100, 10. 5000 belongs between 10000 and
            // 1000, so it takes index 2 and the 10 falls off the end.
            HiScoreControl.UpdateHiScore(Score(5000, 3));
            Assert.Equal(2, HiScoreControl.updatePos);
            Assert.Equal(new[] { 100000, 10000, 5000, 1000, 100 }, Scores());
            Assert.Equal("new", HiScoreControl.hiScoreInfo.scoreInfos[2].Name);

            HiScoreControl.UpdateHiScore(Score(200000, 9));
            Assert.Equal(0, HiScoreControl.updatePos);
            Assert.Equal(new[] { 200000, 100000, 10000, 5000, 1000 }, Scores());
        }

        [Fact]
        public void UpdateHiScoreRanksAnEqualScoreByLevelAndSkipsALowScore()
        {
            HiScoreControl.InitScore();
            // Ties are ordered by level. This 1000 at level 3 lands above the default 1000, while
            // the 10000 at level 3 below lands under the default 10000, whose level is 4.
            HiScoreControl.UpdateHiScore(Score(1000, 3));
            Assert.Equal(2, HiScoreControl.updatePos);
            HiScoreControl.UpdateHiScore(Score(10000, 3));
            Assert.Equal(2, HiScoreControl.updatePos);
            Assert.Equal(4, HiScoreControl.hiScoreInfo.scoreInfos[1].Level);

            // A score too low for the table leaves it unchanged and reports updatePos 5, one past
            // the last index.
            HiScoreControl.UpdateHiScore(Score(5, 9));
            Assert.Equal(5, HiScoreControl.updatePos);
            Assert.Equal(new[] { 100000, 10000, 10000, 1000, 1000 }, Scores());
        }

        /// <summary>
        /// Deleting the save folder guarantees no file is left from an earlier run. The error flags
        /// are static, so they are cleared here; otherwise a later assertion that a flag was set
        /// would prove nothing.
        /// </summary>
        static StorageDevice FreshStorage()
        {
            GameHost.SetStorageAvailable(true);
            if (Directory.Exists(GameHost.SaveFolder))
            {
                Directory.Delete(GameHost.SaveFolder, true);
            }
            Envi.loadErrorFlag = false;
            Envi.saveErrorFlag = false;
            return new StorageDevice();
        }

        [Fact]
        public void HiscoreFileRoundTripsACorruptOneGivesDefaultsAndTheLoadErrorAndAnUnwritableOneTheSaveError()
        {
            StorageDevice device = FreshStorage();
            HiScoreControl.InitScore();
            // A missing file makes the load return false without raising loadErrorFlag, so a first
            // run is not reported as an error.
            Assert.False(HiScoreControl.LoadHiScore(device));
            Assert.False(Envi.loadErrorFlag);

            HiScoreControl.UpdateHiScore(Score(5000, 3));
            HiScoreControl.SaveHiScore(device);
            HiScoreControl.InitScore();
            Assert.True(HiScoreControl.LoadHiScore(device));
            Assert.Equal(new[] { 100000, 10000, 5000, 1000, 100 }, Scores());
            Assert.Equal("new", HiScoreControl.hiScoreInfo.scoreInfos[2].Name);

            // Content that is not XML makes the load fail, sets loadErrorFlag and restores the
            // default table.
            File.WriteAllText(Path.Combine(GameHost.SaveFolder, "hiscore.dat"), "not xml");
            Assert.False(HiScoreControl.LoadHiScore(device));
            Assert.True(Envi.loadErrorFlag);
            Assert.Equal(new[] { 100000, 10000, 1000, 100, 10 }, Scores());

            File.Delete(Path.Combine(GameHost.SaveFolder, "hiscore.dat"));
            // A directory with the file's name makes the write fail, which must set saveErrorFlag.
            Directory.CreateDirectory(Path.Combine(GameHost.SaveFolder, "hiscore.dat"));
            HiScoreControl.SaveHiScore(device);
            Assert.True(Envi.saveErrorFlag);
        }

        [Fact]
        public void OptionFileRoundTripsACorruptOneGivesDefaultsAndTheLoadErrorAndAnUnwritableOneTheSaveError()
        {
            StorageDevice device = FreshStorage();
            OptionDetailControl.optionDetail = new OptionDetail();
            OptionDetailControl.optionDetail.bombLB = 1;
            OptionDetailControl.optionDetail.vibrationStrength = 40;
            // SaveOption reports success with true, unlike SaveHiScore, which returns nothing
            // checked here.
            Assert.True(OptionDetailControl.SaveOption(device));

            OptionDetailControl.optionDetail = new OptionDetail();
            Assert.True(OptionDetailControl.LoadOption(device));
            Assert.Equal(1, OptionDetailControl.optionDetail.bombLB);
            Assert.Equal(40, OptionDetailControl.optionDetail.vibrationStrength);

            // The option file is found by its suffix, and Single asserts that the save created
            // exactly one such file.
            string optionFile = Directory.GetFiles(GameHost.SaveFolder, "*option.dat").Single();
            // Truncated XML fails to load, and the options fall back to defaults, where
            // vibrationStrength is 15.
            File.WriteAllText(optionFile, "<OptionDetail>");
            Assert.False(OptionDetailControl.LoadOption(device));
            Assert.True(Envi.loadErrorFlag);
            Assert.Equal(15, OptionDetailControl.optionDetail.vibrationStrength);

            File.Delete(optionFile);
            Directory.CreateDirectory(optionFile);
            Assert.False(OptionDetailControl.SaveOption(device));
            Assert.True(Envi.saveErrorFlag);
        }

        /// <summary>
        /// The order here matches the ids 1–8 used by the option methods and the names in
        /// assignableNames.
        /// </summary>
        static readonly Buttons[] assignable = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.LeftTrigger, Buttons.RightShoulder, Buttons.RightTrigger };

        static GamePadState Pressing(params Buttons[] buttons)
        {
            // The triggers are analog values in GamePadState, so a listed trigger is also given
            // full pressure (1). Otherwise it would not read as pressed.
            return new GamePadState(Vector2.Zero, Vector2.Zero,
                buttons.Contains(Buttons.LeftTrigger) ? 1 : 0, buttons.Contains(Buttons.RightTrigger) ? 1 : 0, buttons);
        }

        static readonly string[] assignableNames = { "A", "B", "X", "Y", "LB", "LT", "RB", "RT" };

        /// <summary>
        /// 一つのボタン（1:A ～ 8:RT）だけを左回転・右回転・ボムのどれかに割り当てる
        /// </summary>
        static void Assign(string use, int id)
        {
            OptionDetail option = new OptionDetail();
            // Zeroes all 24 fields (three prefixes times eight button names) by reflection, so no
            // default mapping survives.
            foreach (string prefix in new[] { "lTurn", "rTurn", "bomb" })
            {
                foreach (string button in assignableNames)
                {
                    typeof(OptionDetail).GetField(prefix + button).SetValue(option, (short)0);
                }
            }
            // The id is 1-based. For example, Assign("bomb", 5) sets only bombLB to 1.
            typeof(OptionDetail).GetField(use + assignableNames[id - 1]).SetValue(option, (short)1);
            OptionDetailControl.optionDetail = option;
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        public void EachAssignedButtonPressesAndReleasesOnlyItsOwnAction(int id)
        {
            Buttons button = assignable[id - 1];
            GamePadState pressed = Pressing(button);
            GamePadState released = Pressing();
            // Holding every other button at once must not trigger the assigned action, which shows
            // each action reads only its own mapped buttons.
            GamePadState others = Pressing(assignable.Where(b => b != button).ToArray());

            Assign("lTurn", id);
            // A press method returns the id of the mapped button that is down, or 0 when none is.
            Assert.Equal(id, OptionDetailControl.LeftTurnPress(pressed));
            Assert.Equal(0, OptionDetailControl.LeftTurnPress(others));
            Assert.True(OptionDetailControl.LeftTurnRelease(released, id));
            Assert.False(OptionDetailControl.LeftTurnRelease(pressed, id));
            Assert.Equal(0, OptionDetailControl.RightTurnPress(pressed));
            Assert.Equal(0, OptionDetailControl.BombPress(pressed));

            Assign("rTurn", id);
            Assert.Equal(id, OptionDetailControl.RightTurnPress(pressed));
            Assert.True(OptionDetailControl.RightTurnRelease(released, id));
            Assert.False(OptionDetailControl.RightTurnRelease(pressed, id));
            Assert.Equal(0, OptionDetailControl.LeftTurnPress(pressed));

            Assign("bomb", id);
            Assert.Equal(id, OptionDetailControl.BombPress(pressed));
            Assert.True(OptionDetailControl.BombRelease(released, id));
            Assert.False(OptionDetailControl.BombRelease(pressed, id));
            // Release with id 0, meaning no button was held, reports false.
            Assert.False(OptionDetailControl.BombRelease(released, 0));
        }

        [Fact]
        public void NextBlockHandsOutEveryOneOfThe18PiecesInEachRound()
        {
            NextBlock next = new NextBlock();
            for (int round = 0; round < 3; round++)
            {
                // Each round of 18 pushes must hand out ids 0–17 exactly once. Sorting the results
                // makes the comparison independent of the shuffle.
                short[] pieces = Enumerable.Range(0, 18).Select(i => next.PushBlock()).ToArray();
                Assert.Equal(Enumerable.Range(0, 18).Select(i => (short)i), pieces.OrderBy(p => p));
                // The first three preview slots must always hold a real piece after each round,
                // never -1.
                Assert.DoesNotContain((short)-1, next.Next.Take(3));
            }
        }

        [Fact]
        public void IgnitionCountsUpIsolatedLitNodesOnlyUpTo41()
        {
            Field.init();
            Ignition.init();
            // (10,10) has no lit neighbour. (14,14) and (15,15) touch diagonally, so neither
            // counts as isolated.
            Light(10, 10);
            Light(14, 14);
            Light(15, 15);

            // Each update adds one to every isolated lit node. Unlit nodes, such as (12,12), stay
            // at 0.
            Ignition.UpdateIgnitionField();
            Assert.Equal(1, Ignition.ignitionField[10, 10]);
            Assert.Equal(0, Ignition.ignitionField[14, 14]);
            Assert.Equal(0, Ignition.ignitionField[15, 15]);
            Assert.Equal(0, Ignition.ignitionField[12, 12]);

            // After 51 updates in total the counter stops at 41 rather than reaching 51.
            for (int i = 0; i < 50; i++)
            {
                Ignition.UpdateIgnitionField();
            }
            Assert.Equal(41, Ignition.ignitionField[10, 10]);

            // A lit diagonal neighbour appearing resets the count to 0.
            Light(11, 11);
            Ignition.UpdateIgnitionField();
            Assert.Equal(0, Ignition.ignitionField[10, 10]);
        }

        [Fact]
        public void CheckIgnitionTargetFindsTheHookShapeAwayFromTheEdges()
        {
            Field.init();
            // The arguments are offset from field coordinates: with (7, 6) the hook is found at
            // field x 11–12, y 11–12.
            Light(11, 12);
            Light(12, 12);
            Light(12, 11);
            Assert.True(Play.CheckIgnitionTarget(7, 6));

            Light(13, 12);
            Assert.True(Play.CheckIgnitionTarget(7, 6));
            // An extra node at (12,13) breaks the shape, while the one at (13,12) did not.
            Light(12, 13);
            Assert.False(Play.CheckIgnitionTarget(7, 6));

            Field.init();
            // The same hook at field x 4–5, checked with (0, 6), is rejected near the edge.
            Light(4, 12);
            Light(5, 12);
            Light(5, 11);
            Assert.False(Play.CheckIgnitionTarget(0, 6));

            Field.init();
            // Two lit nodes are not enough to form the hook.
            Light(12, 11);
            Light(13, 11);
            Assert.False(Play.CheckIgnitionTarget(7, 6));
        }

        [Fact]
        public void ScoreInfoClampsScoreAndLevel()
        {
            ScoreInfo info = new ScoreInfo();
            // The setters clamp values to 999999999 and 99. Negative values become zero, shown
            // padded to nine and two digits.
            info.Score = 1234567890;
            info.Level = 150;
            Assert.Equal(999999999, info.Score);
            Assert.Equal(99, info.Level);
            info.Score = -5;
            info.Level = -1;
            Assert.Equal("000000000", info.ScoreString());
            Assert.Equal("00", info.LevelString());
        }
    }
}
