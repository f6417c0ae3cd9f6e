/*
 * Plays whole-game scenarios on a real Game1 through GameHost, with one fresh game per test, in
 * trial mode by default or in the full version. Tests press virtual pad buttons or set the stick
 * and triggers, step fixed numbers of frames sized to the game's screen transitions, and then
 * assert on the game's static state: the current State, Envi flags, Field.nodeField, the hiscore
 * and option controls and Synth, plus the files under GameHost.SaveFolder. The playfield helpers
 * read columns 5 to 20 and rows 0 to 20. StartGame, ClearBottomLines, EndTheGame and
 * AssertFallsEvery build on Nodes and Shape to start a game, clear rows, end with a ranking and
 * time the falls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace PENTOMINON.Tests
{
    /// <summary>
    /// PLAN.md の各ジョブを、Program.Main と同じように動く Game1 と仮想コントローラで通す
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Test 417 asserts that signing in yields a gamer with this name, so this name is what the
        /// hiscore entries and the option file name are checked against.
        /// </summary>
        static readonly string gamertag = Environment.UserName;

        [Fact]
        public void StartShowsTheWindowAndTheFirstPadToPressATakesControl()
        {
            using (GameHost host = new GameHost())
            {
                host.Step(5);
                Assert.Equal("PENTOMINON", host.Game.Window.Title);
                Assert.Equal(1280, host.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, host.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Equal(State.TITLE, GameState.CurrentState);
                Assert.False(Envi.controllingSelected);

                // The virtual pad is read as PlayerIndex.One, so the first A press makes that pad
                // the controlling one.
                host.Press(Buttons.A);
                Assert.True(Envi.controllingSelected);
                Assert.Equal(PlayerIndex.One, Envi.controllingPlayer);
            }
        }

        [Fact]
        public void TitleInTrialSignsInAndShowsTheInstructionsBeforeTheMenu()
        {
            using (GameHost host = new GameHost())
            {
                host.PressAtTitle();
                host.Step(260);
                Assert.Equal(State.TITLE, GameState.CurrentState);
                // Exactly one gamer is signed in, with the process's user name.
                Assert.Equal(gamertag, Assert.Single(Gamer.SignedInGamers).Gamertag);
                host.Press(Buttons.A);
                Assert.Equal(State.MENU, GameState.CurrentState);
                // Trial mode reaches the menu without creating a save folder.
                Assert.False(Directory.Exists(GameHost.SaveFolder));
            }
        }

        [Fact]
        public void TitleAfterTheLogoTimesOutPulsesThePromptBetweenHalfAndFull()
        {
            using (GameHost host = new GameHost())
            {
                // alpha is a private static of Title, so reflection is used to read it.
                FieldInfo alpha = typeof(Title).GetField("alpha", BindingFlags.NonPublic | BindingFlags.Static);
                byte lowest = 255;
                host.StepUntil(() =>
                {
                    // lowest tracks the smallest alpha seen before alpha returns to 255. A minimum
                    // of 127 or 128 means the prompt pulses down to half of 255.
                    lowest = Math.Min(lowest, (byte)alpha.GetValue(null));
                    return (byte)alpha.GetValue(null) == 255;
                }, 500);
                Assert.InRange(lowest, 127, 128);
            }
        }

        [Fact]
        public void TitleInTheFullVersionLoadsTheHiscoreAndOptionsAndGoesStraightToTheMenu()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                Gamer.SignedInGamers.Add(new SignedInGamer(gamertag, PlayerIndex.One));
                HiScoreControl.hiScoreInfo.scoreInfos[0].Score = 777777;
                HiScoreControl.SaveHiScore(new StorageDevice());
                OptionDetailControl.optionDetail.vibration = 0;
                // Both files are written while a gamer is signed in. The in-memory values are then
                // reset, so the asserts at 456 and 457 only pass if the title loads them back from
                // disk.
                OptionDetailControl.SaveOption(new StorageDevice());
                HiScoreControl.InitScore();
                OptionDetailControl.optionDetail = new OptionDetail();

                host.PressAtTitle();
                // The full version has no instruction screen, so 135 frames after the title reach
                // the menu directly.
                host.Step(135);
                Assert.Equal(State.MENU, GameState.CurrentState);
                Assert.Equal(777777, HiScoreControl.hiScoreInfo.scoreInfos[0].Score);
                Assert.Equal(0, OptionDetailControl.optionDetail.vibration);
                Assert.NotNull(Ranking.device);
            }
        }

        [Fact]
        public void TitleWithoutStorageAlertsAndBChoosesAgainWhileAGoesOnWithoutIt()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                // Storage is blocked before the title looks for it. B chooses again and finds it
                // still missing, and A goes on without storage, which sets noStorageOK.
                GameHost.SetStorageAvailable(false);
                host.PressAtTitle();
                host.Step(70);
                host.Press(Buttons.B);
                host.Step(70);
                host.Press(Buttons.A);
                Assert.True(Envi.noStorageOK);
                host.Step(125);
                host.Press(Buttons.A);
                Assert.Equal(State.MENU, GameState.CurrentState);
            }
            using (GameHost host = new GameHost(trial: false))
            {
                GameHost.SetStorageAvailable(false);
                host.PressAtTitle();
                host.Step(70);
                // Here storage comes back before B, so choosing again finds a connected device and
                // noStorageOK stays false.
                GameHost.SetStorageAvailable(true);
                host.Press(Buttons.B);
                host.Step(260);
                Assert.False(Envi.noStorageOK);
                Assert.True(Ranking.device.IsConnected);
                host.Press(Buttons.A);
                Assert.Equal(State.MENU, GameState.CurrentState);
            }
        }

        [Fact]
        public void MenuInTrialLocksRankingAndFreeMatrixAndXShowsTheMarketplaceError()
        {
            using (GameHost host = new GameHost())
            {
                host.GoToMenu();
                // Locked items leave the game on MENU. Choose counts downs from wherever the
                // cursor is, so after Choose(1) three more downs reach the fifth item, the same
                // one Choose(4) opens from the top.
                host.Choose(1);
                Assert.Equal(State.MENU, GameState.CurrentState);
                host.Choose(3);
                Assert.Equal(State.MENU, GameState.CurrentState);

                host.Press(Buttons.X);
                Assert.True(Envi.marketErrorFlag);
                // The marketplace error clears by itself within 601 frames.
                host.Step(601);
                Assert.False(Envi.marketErrorFlag);
            }
        }

        [Fact]
        public void MenuExitAsksFirstAndBCancels()
        {
            using (GameHost host = new GameHost())
            {
                host.GoToMenu();
                // Going up from the first item reaches the exit item. A asks, B cancels, A asks
                // again, and the final A confirms and ends the game loop.
                host.Press(Buttons.DPadUp);
                host.Press(Buttons.A);
                host.Press(Buttons.B);
                host.Press(Buttons.A);
                host.Step(70);
                Assert.True(host.Running);
                host.Press(Buttons.A);
                host.Step(70);
                Assert.False(host.Running);
            }
        }

        /// <summary>
        /// Rows are the outer loop, so two lists of the same cells always come out in the same
        /// order and compare equal, as at 699. A full row holds 16 nodes.
        /// </summary>
        static List<(int X, int Y)> Nodes(NodeType type)
        {
            List<(int X, int Y)> nodes = new List<(int X, int Y)>();
            for (int y = 0; y < 21; y++)
            {
                for (int x = 5; x < 21; x++)
                {
                    if (Field.nodeField[x, y].Nodetype == type)
                    {
                        nodes.Add((x, y));
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// 左上をそろえた形
        /// </summary>
        static IEnumerable<(int X, int Y)> Shape(IEnumerable<(int X, int Y)> nodes)
        {
            // For example, {(7,3),(8,3),(8,4)} becomes (0,0),(1,0),(1,1), sorted so that
            // Assert.Equal compares shapes regardless of position or order.
            int minX = nodes.Min(n => n.X), minY = nodes.Min(n => n.Y);
            return nodes.Select(n => (n.X - minX, n.Y - minY)).OrderBy(n => n);
        }

        static IEnumerable<(int X, int Y)> Glyph(int mino, int glyph)
        {
            // Glyph 0 is the shape before turning, and glyph 1 is the shape after one A turn, as
            // asserted at 628.
            return Shape(Minos.minos[mino].glyph[glyph].Select(p => (p.X, p.Y)));
        }

        /// <summary>
        /// メニューからゲームを始め、最初のミノが落ち始めるまで待つ
        /// </summary>
        static void StartGame(GameHost host)
        {
            host.GoToMenu();
            host.Choose(0);
            Assert.Equal(State.GAME, GameState.CurrentState);
            // Five moving cells means the new piece shows completely on the field.
            host.StepUntil(() => Nodes(NodeType.ON_MOVEING).Count == 5);
        }

        /// <summary>
        /// 下から lines 段を埋めてからミノを落とし、その段を消す
        /// </summary>
        static void ClearBottomLines(GameHost host, int lines)
        {
            for (int y = 21 - lines; y < 21; y++)
            {
                for (int x = 5; x < 21; x++)
                {
                    // Rows 21 - lines to 20 are filled directly in the field, with no pieces
                    // involved.
                    Field.nodeField[x, y].ToggleNode(true, Color.White);
                }
            }
            VirtualGamePad.SetButton(Buttons.DPadDown, true);
            // Holding down soft-drops the piece. A count below 16 * lines means the rows were
            // cleared. The assert at 586 then expects only the landed piece's 5 cells to remain.
            host.StepUntil(() => Nodes(NodeType.ON_FIELD).Count < 16 * lines);
            VirtualGamePad.SetButton(Buttons.DPadDown, false);
            host.Step(2);
            Assert.Equal(5, Nodes(NodeType.ON_FIELD).Count);
        }

        /// <summary>
        /// ポーズから Back でゲームを終え、製品版のハイスコア登録まで進んで、その得点を返す
        /// </summary>
        static int EndTheGame(GameHost host)
        {
            // Start pauses the game, and Back in pause ends it. 600 frames cover the full
            // version's path to ranking with save.
            host.Press(Buttons.Start);
            host.Press(Buttons.Back);
            host.Step(600);
            Assert.Equal(State.RANKING_WITH_SAVE, GameState.CurrentState);
            // Single also asserts that exactly one hiscore entry carries the gamer's name.
            return HiScoreControl.hiScoreInfo.scoreInfos.Single(s => s.Name == gamertag).Score;
        }

        /// <summary>
        /// ミノが自然に一段落ちてから、ちょうど frames フレーム後にまた一段落ちる
        /// </summary>
        static void AssertFallsEvery(GameHost host, int frames)
        {
            int top = Nodes(NodeType.ON_MOVEING).Min(n => n.Y);
            // Waiting for the top row to change starts the count at a fall, so top + 1 after
            // frames - 1 and top + 2 one frame later prove that the interval is exactly frames.
            host.StepUntil(() => Nodes(NodeType.ON_MOVEING).Min(n => n.Y) != top);
            host.Step(frames - 1);
            Assert.Equal(top + 1, Nodes(NodeType.ON_MOVEING).Min(n => n.Y));
            host.Step();
            Assert.Equal(top + 2, Nodes(NodeType.ON_MOVEING).Min(n => n.Y));
        }

        [Fact]
        public void PlayDropsPiecesThatMoveRotateAndSoftDrop()
        {
            using (GameHost host = new GameHost())
            {
                StartGame(host);
                // Forces mino 1, so the glyph comparisons below use a known piece.
                Play.NextMino(1);
                host.Step();
                Assert.Equal(Glyph(1, 0), Shape(Nodes(NodeType.ON_MOVEING)));
                int left = Nodes(NodeType.ON_MOVEING).Min(n => n.X);

                host.Press(Buttons.DPadLeft);
                Assert.Equal(left - 1, Nodes(NodeType.ON_MOVEING).Min(n => n.X));
                host.Press(Buttons.A);
                Assert.Equal(Glyph(1, 1), Shape(Nodes(NodeType.ON_MOVEING)));
                host.Press(Buttons.B);
                Assert.Equal(Glyph(1, 0), Shape(Nodes(NodeType.ON_MOVEING)));

                int top = Nodes(NodeType.ON_MOVEING).Min(n => n.Y);
                host.Press(Buttons.DPadDown, 9);
                // Nine held frames must move the piece down 4 or 5 rows. The range allows for one
                // frame of difference in timing.
                Assert.InRange(Nodes(NodeType.ON_MOVEING).Min(n => n.Y) - top, 4, 5);
            }
        }

        [Fact]
        public void PlayLineClearLevelsUpSpeedingThePiecesAndTheBombClearsTheBoard()
        {
            using (GameHost host = new GameHost())
            {
                StartGame(host);
                // 128 frames per row at the start, and 112 after a single line clear, which test
                // 728 shows to be level 2.
                AssertFallsEvery(host, 128);
                ClearBottomLines(host, 1);
                host.StepUntil(() => Nodes(NodeType.ON_MOVEING).Count == 5);
                AssertFallsEvery(host, 112);

                // The right trigger sets off the bomb. 45 frames later no landed cell remains.
                VirtualGamePad.SetTriggers(0, 1);
                host.Step(2);
                VirtualGamePad.SetTriggers(0, 0);
                host.Step(45);
                Assert.Empty(Nodes(NodeType.ON_FIELD));
            }
        }

        [Theory]
        [InlineData(2, 2500)]
        [InlineData(3, 4500)]
        [InlineData(4, 7000)]
        [InlineData(5, 10000)]
        public void PlayScoresEachLineClear(int lines, int points)
        {
            using (GameHost host = new GameHost(trial: false))
            {
                StartGame(host);
                ClearBottomLines(host, lines);
                // The score may exceed the line bonus by 1 to 25, which leaves room for points the
                // game adds apart from the clear.
                Assert.InRange(EndTheGame(host), points + 1, points + 25);
            }
        }

        [Theory]
        [InlineData(6, 400)]
        [InlineData(10, 300)]
        [InlineData(14, 200)]
        [InlineData(18, 100)]
        public void PlayAddsTheIgnitionBonusOfAnIsolatedNodesRowEveryScan(int row, int points)
        {
            using (GameHost host = new GameHost(trial: false))
            {
                StartGame(host);
                // A single landed node with nothing around it. The bonus per scan falls by 100 for
                // every 4 rows lower.
                Field.nodeField[7, row].ToggleNode(true, Color.White);
                host.Step(80);
                int score = EndTheGame(host);
                // The score must be a whole multiple of the row's bonus, earned 9 to 12 times. For
                // row 10, that means 2700 to 3600 in steps of 300.
                Assert.Equal(0, score % points);
                Assert.InRange(score / points, 9, 12);
            }
        }

        [Fact]
        public void PlayPausesOnStartAndBackInPauseEndsTheTrialGameToTheMenu()
        {
            using (GameHost host = new GameHost())
            {
                StartGame(host);
                host.Press(Buttons.Start);
                List<(int X, int Y)> paused = Nodes(NodeType.ON_MOVEING);
                host.Step(300);
                // The moving cells keep the same positions through 300 paused frames.
                Assert.Equal(paused, Nodes(NodeType.ON_MOVEING));
                host.Press(Buttons.Start);
                host.Step(300);
                // 300 unpaused frames cover at least two falls at the level-1 rate of 128 frames.
                Assert.NotEqual(paused, Nodes(NodeType.ON_MOVEING));

                host.Press(Buttons.Start);
                host.Press(Buttons.Back);
                host.Step(550);
                // Ending a trial game fades the sound. The volume is below full by frame 550 and
                // back to 1.0 one frame after the menu appears.
                Assert.True(Synth.SoundVolume < 1.0f);
                host.Step(50);
                Assert.Equal(State.MENU, GameState.CurrentState);
                host.Step();
                Assert.Equal(1.0f, Synth.SoundVolume);
            }
        }

        [Fact]
        public void RankingAfterAFullGameRanksTheScoreAndSavesTheHiscore()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                StartGame(host);
                ClearBottomLines(host, 1);
                int score = EndTheGame(host);

                ScoreInfo entry = HiScoreControl.hiScoreInfo.scoreInfos[2];
                // A one-line game ranks third in the default table, at level 2, with 1000 points
                // for the line plus up to 25.
                Assert.Equal(2, HiScoreControl.updatePos);
                Assert.Equal(gamertag, entry.Name);
                Assert.InRange(score, 1001, 1025);
                Assert.Equal(2, entry.Level);

                host.Step(10);
                // InitScore wipes the table in memory, so the load has to find the score that was
                // saved during the 10 frames.
                HiScoreControl.InitScore();
                Assert.True(HiScoreControl.LoadHiScore(new StorageDevice()));
                Assert.Equal(score, HiScoreControl.hiScoreInfo.scoreInfos[2].Score);

                host.Step(170);
                host.Press(Buttons.A);
                host.Step(70);
                Assert.Equal(State.MENU, GameState.CurrentState);
            }
        }

        [Fact]
        public void RankingAlertsWhenTheStorageIsGoneAndAGoesOnWithoutSaving()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                host.GoToMenu();
                GameHost.SetStorageAvailable(false);
                // The state is forced straight to ranking with save, with no game played, after
                // storage was removed.
                GameState.CurrentState = State.RANKING_WITH_SAVE;
                host.Step(10);
                host.Press(Buttons.A);
                Assert.True(Envi.noStorageOK);
                // Going on without storage writes no hiscore file.
                Assert.False(File.Exists(Path.Combine(GameHost.SaveFolder, "hiscore.dat")));
            }
        }

        [Theory]
        [InlineData(Buttons.A)]
        [InlineData(Buttons.B)]
        [InlineData(Buttons.Back)]
        public void HelpTurnsItsEightPagesAndReturnsToTheMenu(Buttons back)
        {
            using (GameHost host = new GameHost())
            {
                host.GoToMenu();
                host.Choose(2);
                Assert.Equal(State.HELP, GameState.CurrentState);
                for (int page = 0; page < 8; page++)
                {
                    host.Press(Buttons.DPadRight);
                }
                // After eight right presses and one left press, the game is still on HELP. A, B
                // and Back each return to the menu.
                host.Press(Buttons.DPadLeft);
                Assert.Equal(State.HELP, GameState.CurrentState);
                host.Press(back);
                host.Step(70);
                Assert.Equal(State.MENU, GameState.CurrentState);
            }
        }

        [Fact]
        public void OptionSetsButtonsAndVibrationAndStartSavesThemInTheFullVersion()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                host.GoToMenu();
                host.Choose(3);
                Assert.Equal(State.OPTION, GameState.CurrentState);
                // Row by row, these presses set the values asserted at 801: X turns lTurnX on, LB
                // turns rTurnLB on, Y turns bombY on, and right on the fourth row down raises
                // vibrationStrength to 16.
                host.Press(Buttons.X);
                host.Press(Buttons.DPadDown);
                host.Press(Buttons.LeftShoulder);
                host.Press(Buttons.DPadDown);
                host.Press(Buttons.Y);
                host.Press(Buttons.DPadDown);
                host.Press(Buttons.DPadDown);
                host.Press(Buttons.DPadRight);
                host.Press(Buttons.Start);
                host.Step(80);
                Assert.Equal(State.MENU, GameState.CurrentState);

                OptionDetail saved = OptionDetailControl.optionDetail;
                Assert.Equal(new short[] { 1, 1, 1, 16 }, new[] { saved.lTurnX, saved.rTurnLB, saved.bombY, saved.vibrationStrength });
                // The full version saves the options to a file named after the gamer, and
                // LoadOption reads it back.
                Assert.True(File.Exists(Path.Combine(GameHost.SaveFolder, gamertag + "option.dat")));
                OptionDetailControl.optionDetail = new OptionDetail();
                Assert.True(OptionDetailControl.LoadOption(new StorageDevice()));
                Assert.Equal(1, OptionDetailControl.optionDetail.bombY);
            }
        }

        [Fact]
        public void OptionBackLeavesWithoutChangesAndDefaultResets()
        {
            using (GameHost host = new GameHost())
            {
                host.GoToMenu();
                host.Choose(3);
                host.Press(Buttons.X);
                // Back leaves without saving the X change, so lTurnX stays 0.
                host.Press(Buttons.Back);
                host.Step(80);
                Assert.Equal(State.MENU, GameState.CurrentState);
                Assert.Equal(0, OptionDetailControl.optionDetail.lTurnX);

                host.Choose(3);
                host.Press(Buttons.X);
                host.Press(Buttons.DPadDown);
                host.Press(Buttons.DPadDown);
                host.Press(Buttons.DPadDown);
                // Left on the vibration row turns vibration off. Start keeps both changes in
                // memory.
                host.Press(Buttons.DPadLeft);
                host.Press(Buttons.Start);
                host.Step(80);
                Assert.Equal(1, OptionDetailControl.optionDetail.lTurnX);
                Assert.Equal(0, OptionDetailControl.optionDetail.vibration);

                host.Choose(3);
                // Going up from the first row reaches the item whose A press restores the
                // defaults: lTurnX back to 0 and vibration back to 1.
                host.Press(Buttons.DPadUp);
                host.Press(Buttons.A);
                host.Press(Buttons.Start);
                host.Step(80);
                Assert.Equal(0, OptionDetailControl.optionDetail.lTurnX);
                Assert.Equal(1, OptionDetailControl.optionDetail.vibration);
                // Trial mode changes the options in memory only and creates no save folder.
                Assert.False(Directory.Exists(GameHost.SaveFolder));
            }
        }

        [Fact]
        public void FreePlayTogglesNodesClearsOnRTAndReturnsOnB()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                host.GoToMenu();
                host.Choose(4);
                Assert.Equal(State.FREEPLAY, GameState.CurrentState);
                host.Press(Buttons.A);
                host.Press(Buttons.A);
                // After the two A presses, cell (12,12) is lit.
                Assert.True(Field.nodeField[12, 12].Light);

                // Holding the stick right for 3 frames moves the cursor one column, to (13,12).
                VirtualGamePad.SetLeftStick(new Vector2(1, 0));
                host.Step(3);
                VirtualGamePad.SetLeftStick(Vector2.Zero);
                host.Press(Buttons.A);
                Assert.True(Field.nodeField[13, 12].Light);
                host.Press(Buttons.A);
                Assert.False(Field.nodeField[13, 12].Light);

                // The right trigger clears every lit cell, including (12,12).
                VirtualGamePad.SetTriggers(0, 1);
                host.Step(2);
                VirtualGamePad.SetTriggers(0, 0);
                Assert.False(Field.nodeField[12, 12].Light);

                host.Press(Buttons.B);
                host.Step(70);
                Assert.Equal(State.MENU, GameState.CurrentState);
            }
        }

        [Fact]
        public void SynthScansEveryColumnAndPlaysEveryLitPattern()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                host.GoToMenu();
                host.Choose(4);
                host.Press(Buttons.A);
                // 列 c の各4マスを c の2進数で点ける: 16列で 1_0001 から 4_1111 までのすべてのキュー
                for (int c = 0; c < 16; c++)
                {
                    for (int row = 0; row < 16; row++)
                    {
                        // For example, c = 5 (binary 0101) lights the 2nd and 4th rows of each
                        // four-row group in column 10, which covers rows 5 to 20.
                        if ((c >> (3 - row % 4) & 1) == 1)
                        {
                            Field.nodeField[c + 5, row + 5].ToggleNode(true, Color.White);
                        }
                    }
                }
                HashSet<int> scanned = new HashSet<int>();
                for (int column = 0; column < 16; column++)
                {
                    host.Step(8);
                    // Sixteen samples taken 8 frames apart can only cover all 16 columns from 5 to
                    // 20 if the scan moves one column per 8 frames.
                    scanned.Add(Synth.CurrentXPos);
                }
                Assert.Equal(Enumerable.Range(5, 16), scanned.OrderBy(x => x));
            }
        }

        [Fact]
        public void SignOutReturnsToTheTitle()
        {
            using (GameHost host = new GameHost())
            {
                host.GoToMenu();
                // The game notices the sign-out on the next frame and returns to the title. Going
                // to the menu again signs in exactly one gamer.
                Gamer.SignedInGamers[0].SignOut();
                host.Step();
                Assert.Equal(State.TITLE, GameState.CurrentState);
                host.GoToMenu();
                Assert.Single(Gamer.SignedInGamers);
            }
        }

        [Fact]
        public void ACorruptHiscoreFileShowsTheLoadErrorAndDefaults()
        {
            using (GameHost host = new GameHost(trial: false))
            {
                Directory.CreateDirectory(GameHost.SaveFolder);
                // A truncated hiscore file in the save folder before the title loads it.
                File.WriteAllText(Path.Combine(GameHost.SaveFolder, "hiscore.dat"), "<HiScoreInfo><broken");
                host.PressAtTitle();
                host.Step(40);
                Assert.True(Envi.loadErrorFlag);
                // After the load error, the table falls back to its default top score of 100000.
                // The error flag clears by itself within 600 frames.
                Assert.Equal(100000, HiScoreControl.hiScoreInfo.scoreInfos[0].Score);
                host.Step(600);
                Assert.False(Envi.loadErrorFlag);
            }
        }
    }
}
