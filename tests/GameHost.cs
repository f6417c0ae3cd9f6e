/*
 * Runs Game1 on one shared background thread and lets a test drive it a set number of frames at a
 * time. The constructor resets the game's statics and queues Run on that thread. Run builds the
 * game, attaches the process-wide virtual pad once, turns off fixed time steps and vsync, adds a
 * Stepper and calls Game.Run. Each Update of the Stepper counts down framesLeft and, on the last
 * frame or when the until condition holds, wakes the test through toTest and then blocks on toGame
 * until the next Step. Any exception from Run is stored and rethrown on the test side after each
 * handoff.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PENTOMINON.Tests
{
    /// <summary>
    /// Game1 を Program.Main と同じように Run し、テストの指示した数のフレームだけ進める。
    /// 仮想コントローラはテストが直接押す。
    /// </summary>
    public sealed class GameHost : IDisposable
    {
        public static readonly string SaveFolder;
        static readonly string dataHome;

        /// <summary>
        /// MonoGame は最初に描画したスレッドでしか描画できないので、すべてのゲームを同じスレッドで動かす
        /// </summary>
        static readonly BlockingCollection<Action> gameThreadWork = new BlockingCollection<Action>();

        /// <summary>
        /// MonoGame は Dispose した後では次のゲームを作れないので、作ったゲームは Dispose せず、
        /// ファイナライザも走らないように持ち続ける。仮想コントローラもプロセスで一つ。
        /// </summary>
        static readonly List<Game1> startedGames = new List<Game1>();
        static bool padAttached;

        static GameHost()
        {
            // The process id keeps each test process's save data and XDG_DATA_HOME target apart
            // from those of other processes.
            dataHome = Path.Combine(Path.GetTempPath(), "pentominon-tests-" + Environment.ProcessId);
            SaveFolder = Path.Combine(dataHome, "SavedGames", "PENTOMINON");
            // XDG_DATA_HOME has to point at the temporary folder before any game starts looking
            // for storage.
            SetStorageAvailable(true);
            Thread gameThread = new Thread(() =>
            {
                // GetConsumingEnumerable blocks while the queue is empty, so this thread waits for
                // the next game's Run and never finishes by itself.
                foreach (Action work in gameThreadWork.GetConsumingEnumerable())
                {
                    work();
                }
            });
            // As a background thread it does not keep the process alive at the end of the test
            // run.
            gameThread.IsBackground = true;
            gameThread.Start();
        }

        /// <summary>
        /// toGame and toTest form a handshake, so only one side runs at a time. The test releases
        /// toGame and waits on toTest, and the Stepper (or the end of Run) does the reverse.
        /// </summary>
        readonly SemaphoreSlim toGame = new SemaphoreSlim(0);
        readonly SemaphoreSlim toTest = new SemaphoreSlim(0);
        /// <summary>
        /// Counted down by the Stepper once per Update.
        /// </summary>
        int framesLeft;
        Func<bool> until;
        bool running = true;
        Exception error;

        public Game1 Game { get; private set; }

        /// <summary>
        /// 体験版（既定）か製品版かを選んで起動し、最初のフレームの後で止める
        /// </summary>
        public GameHost(bool trial = true)
        {
            // Statics are reset before the game is queued, so the new Game1 starts from the
            // initial state, trial mode and an empty save folder.
            ResetStatics(trial);
            gameThreadWork.Add(Run);
            // framesLeft is still 0 here, so the first Stepper update decrements it to -1 and
            // hands control back after a single frame. If Run fails first, its own Release wakes
            // this wait.
            toTest.Wait();
            Rethrow();
        }

        /// <summary>
        /// 保存先を使える場所か、フォルダを作れない場所（通常ファイルの下）に向ける
        /// </summary>
        public static void SetStorageAvailable(bool available)
        {
            Directory.CreateDirectory(dataHome);
            string blocker = Path.Combine(dataHome, "not-a-folder");
            // The blocker is a regular file. A data home beneath it cannot be created, because one
            // component of the path is not a folder.
            File.WriteAllText(blocker, "");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", available ? dataHome : Path.Combine(blocker, "data"));
        }

        static void ResetStatics(bool trial)
        {
            SetStorageAvailable(true);
            Guide.SimulateTrialMode = trial;
            Gamer.SignedInGamers.Clear();
            GameState.CurrentState = State.INIT;
            Ranking.device = null;
            if (Directory.Exists(SaveFolder))
            {
                // Deleting the save folder gives each test a start with no hiscore or option file,
                // and lets tests assert that the folder was never created.
                Directory.Delete(SaveFolder, true);
            }
        }

        void Run()
        {
            try
            {
                Game = new Game1();
                startedGames.Add(Game);
                // The pad is attached once per process, after the first new Game1(), and later
                // games reuse it.
                if (!padAttached)
                {
                    VirtualGamePad.Attach();
                    padAttached = true;
                }
                // Without a fixed time step or vsync, frames run as fast as possible. Steps are
                // counted in Update calls, not in time.
                Game.IsFixedTimeStep = false;
                ((GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager))).SynchronizeWithVerticalRetrace = false;
                Game.Components.Add(new Stepper(this));
                Game.Run();
            }
            catch (Exception e)
            {
                // The error is kept for Rethrow on the test thread, because throwing here would
                // only end the game thread's loop.
                error = e;
            }
            // This code also runs after a normal exit through Game.Exit, so a test waiting on
            // toTest always wakes when the game stops.
            running = false;
            toTest.Release();
        }

        sealed class Stepper : GameComponent
        {
            readonly GameHost host;

            public Stepper(GameHost host)
                : base(host.Game)
            {
                this.host = host;
            }

            public override void Update(GameTime gameTime)
            {
                // 描画は各ステップの最後のフレームだけ（ソフトウェア描画は遅い）
                if (--host.framesLeft > 0 && (host.until == null || !host.until()))
                {
                    Game.SuppressDraw();
                }
                else
                {
                    host.toTest.Release();
                    // Blocking inside Update pauses the whole game loop, so the test can read and
                    // change state between frames without racing the game thread.
                    host.toGame.Wait();
                }
            }
        }

        void Rethrow()
        {
            if (error != null)
            {
                throw new InvalidOperationException("the game stopped with an exception", error);
            }
        }

        /// <summary>
        /// ゲームが動いているかどうか（終了すると false）
        /// </summary>
        public bool Running
        {
            get { return running; }
        }

        public void Step(int frames = 1)
        {
            Advance(frames, null);
        }

        /// <summary>
        /// frames フレームか、条件が成り立つまで進める（条件は毎フレームの更新の後でゲームのスレッドが見る）
        /// </summary>
        void Advance(int frames, Func<bool> condition)
        {
            // After Run has returned, no Stepper is left to release toTest, so stepping an ended
            // game would block forever.
            Assert.True(running, "the game has ended");
            framesLeft = frames;
            until = condition;
            toGame.Release();
            toTest.Wait();
            Rethrow();
        }

        /// <summary>
        /// ボタンを押して離す（各1フレーム以上）
        /// </summary>
        public void Press(Buttons button, int holdFrames = 2)
        {
            VirtualGamePad.SetButton(button, true);
            Step(holdFrames);
            VirtualGamePad.SetButton(button, false);
            // The two released frames let the game see the button go up before the next press.
            Step(2);
        }

        /// <summary>
        /// 条件が成り立つまでフレームを進める
        /// </summary>
        public void StepUntil(Func<bool> condition, int maxFrames = 2000)
        {
            // The condition is checked first because Advance always runs at least one frame, even
            // when the condition is already true.
            if (!condition())
            {
                Advance(maxFrames, condition);
            }
            // This also fails when maxFrames ran out before the condition came true.
            Assert.True(condition(), "the condition did not come true within " + maxFrames + " frames");
        }

        /// <summary>
        /// ロゴで操作するコントローラを決め、タイトルで A を押す
        /// </summary>
        public void PressAtTitle()
        {
            Step(5);
            Press(Buttons.A);
            Step(45);
            Press(Buttons.A);
        }

        /// <summary>
        /// タイトルからメニューまで進む（操作説明が出たら A で閉じる）
        /// </summary>
        public void GoToMenu()
        {
            PressAtTitle();
            Step(260);
            // In trial mode the instructions keep the game on TITLE after 260 frames, and A closes
            // them. The full version is already on MENU.
            if (GameState.CurrentState != State.MENU)
            {
                Press(Buttons.A);
            }
            Assert.Equal(State.MENU, GameState.CurrentState);
            Step(70);
        }

        /// <summary>
        /// メニューの上から downs 番目の項目を A で選び、画面が切り替わるまで待つ
        /// </summary>
        public void Choose(int downs)
        {
            for (int i = 0; i < downs; i++)
            {
                Press(Buttons.DPadDown);
            }
            Press(Buttons.A);
            Step(70);
        }

        public void Dispose()
        {
            // The virtual pad is shared by every GameHost, so buttons still held would carry into
            // the next test's game.
            foreach (Buttons button in new[] { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back, Buttons.DPadLeft, Buttons.DPadRight, Buttons.DPadUp, Buttons.DPadDown })
            {
                VirtualGamePad.SetButton(button, false);
            }
            VirtualGamePad.SetLeftStick(Vector2.Zero);
            VirtualGamePad.SetTriggers(0, 0);
            if (running)
            {
                // With int.MaxValue frames left, the Stepper never hands back again, so the only
                // release of toTest is the one at the end of Run.
                framesLeft = int.MaxValue;
                Game.Exit();
                // Unblocks the Stepper that is waiting inside Update, so the loop can see the Exit
                // and return from Game.Run.
                toGame.Release();
                toTest.Wait();
            }
        }
    }
}
