/*
 * Hosts the game on XNA: it sets up a 1280×720 back buffer, initialises shared static modules and
 * loads assets once. Each frame it dispatches Update and Draw to a static screen class chosen by
 * GameState.CurrentState. It also times and blinks a shared error banner driven by the Envi flags.
 * Draw opens a single NonPremultiplied SpriteBatch around the screen drawing and the banner, so a
 * screen may change blend state but must leave a batch begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PENTOMINON
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ContentManager content;

        SpriteBatch spriteBatch;

        Contents contents;

        /// <summary>
        /// Static so the SignedOut event is subscribed only once, even though the subscription
        /// happens in Update.
        /// </summary>
        static bool signedOutHandlerAdded;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // This manager, not the built-in Content, is the one handed to contents.LoadContents.
            content = new ContentManager(Services);
            contents = new Contents();

            Content.RootDirectory = "Content";

            // The gamer services component drives the services behind Guide.IsVisible and
            // SignedInGamer.SignedOut.
            Components.Add(new GamerServicesComponent(this));

            // 1280×720 matches the full-screen rectangles and cursor limits the screens use.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            this.Window.Title = "PENTOMINON";

        }

        /// <summary>
        /// These static modules are set up before base.Initialize, which calls LoadContent, so they
        /// are ready before any asset is loaded.
        /// </summary>
        protected override void Initialize()
        {
            Envi.init();
            OptionDetailControl.optionDetail = new OptionDetail();

            Synth.init();

            HiScoreControl.InitScore();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            contents.LoadContents(content);
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            //ログアウトへの対応
            if (!signedOutHandlerAdded)
            {
                // Any gamer signing out sends the game back to TITLE from whichever screen is
                // active.
                SignedInGamer.SignedOut += (object sender, SignedOutEventArgs e) =>
                {
                    GameState.CurrentState = State.TITLE;

                };
                signedOutHandlerAdded = true;
            }

            #region ステートごとの更新

            switch (GameState.CurrentState)
            {
                // INIT spends one frame switching to TITLE; Draw has no INIT case, so that frame
                // shows only the black clear.
                case State.INIT:
                    GameState.CurrentState = State.TITLE;
                    break;
                case State.TITLE:
                    Title.Update(graphics, contents);
                    break;

                case State.MENU:
                    Menu.Update(graphics, contents);
                    break;

                case State.RANKING:
                    Ranking.Update(graphics, contents);
                    break;

                // Both ranking states share Ranking.Update.
                case State.RANKING_WITH_SAVE:
                    Ranking.Update(graphics, contents);
                    break;

                case State.GAME:
                    Play.Update(graphics, contents);
                    break;

                case State.HELP:
                    Help.Update(graphics, contents);
                    break;

                case State.OPTION:
                    Option.Update(graphics, contents);
                    break;

                case State.FREEPLAY:
                    FreePlay.Update(graphics, contents);
                    break;

                // EXIT has no Draw case, so its frame is only cleared.
                case State.EXIT:
                    Exit();
                    break;
            }

            #endregion

            #region エラー表示の更新

            // While any error flag is set, errorCount drops by one per frame, and once it falls
            // below 0 all three flags clear together. For example, starting from 180, the flags
            // clear on the 181st frame, after 180 frames of banner.
            if (Envi.saveErrorFlag || Envi.loadErrorFlag || Envi.marketErrorFlag)
            {
                Envi.errorCount--;
                if (Envi.errorCount < 0)
                {
                    Envi.saveErrorFlag = false;
                    Envi.loadErrorFlag = false;
                    Envi.marketErrorFlag = false;
                }
            }

            #endregion

            // The XACT audio engine needs this call every frame to keep playing and updating its
            // cues.
            contents.audioEngine.Update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // This one batch wraps both the screen drawing and the error banner, and it is ended
            // below.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            #region ステートごとに描画

            switch (GameState.CurrentState)
            {
                case State.TITLE:
                    Title.Draw(spriteBatch, contents);
                    break;
                case State.MENU:
                    Menu.Draw(spriteBatch, contents);
                    break;
                case State.RANKING:
                    Ranking.Draw(spriteBatch, contents);
                    break;

                case State.RANKING_WITH_SAVE:
                    Ranking.Draw(spriteBatch, contents);
                    break;

                case State.GAME:
                    Play.Draw(spriteBatch, contents);
                    break;

                case State.HELP:
                    Help.Draw(spriteBatch, contents);
                    break;

                case State.OPTION:
                    Option.Draw(spriteBatch, contents);
                    break;

                case State.FREEPLAY:
                    FreePlay.Draw(spriteBatch, contents);
                    break;

            }

            #endregion

            #region エラー表示

            if (Envi.saveErrorFlag || Envi.loadErrorFlag || Envi.marketErrorFlag)
            {
                Util.DrawWindow(contents, spriteBatch, 1280, 64);
                // Blinks the text: it shows only when errorCount % 60 is 31..59, which is 29 of
                // every 60 frames; for example, 45 shows and 15 hides.
                if (Envi.errorCount % 60 > 30)
                {
                    // If several flags are set, only one message shows, chosen in the order save,
                    // then load, then market.
                    if (Envi.saveErrorFlag)
                    {
                        spriteBatch.DrawString(contents.spriteFont, Strings.ALERT_SAVE_ERROR, new Vector2(400, 344), Color.White);
                    }
                    else if (Envi.loadErrorFlag)
                    {
                        spriteBatch.DrawString(contents.spriteFont, Strings.ALERT_LOAD_ERROR, new Vector2(400, 344), Color.White);
                    }
                    else if (Envi.marketErrorFlag)
                    {
                        spriteBatch.DrawString(contents.spriteFont, Strings.ALERT_MARKET_ERROR, new Vector2(400, 344), Color.White);
                    }
                }
            }

            #endregion

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
