/*
 * Runs the start-up screens as a state machine kept in titleStat: a logo, the title prompt,
 * storage selection with a no-storage warning, a fade-out and an instructions window, ending by
 * setting GameState.CurrentState to MENU. Update advances the current state once per call, and
 * Draw renders that state from gameCount, alpha and throbberCount. Button presses count only as
 * edges, comparing the live pad state with the one stored at the end of the previous Update. Init
 * must run before Update, since it creates the per-player array that Update reads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PENTOMINON
{
    public static class Title
    {
        private static TitleStat titleStat;
        /// <summary>
        /// Per-state counter that Update advances and Draw reads for fades and timing; most
        /// transitions reset it to 0, and a logo time-out sets it to -100.
        /// </summary>
        private static int gameCount;
        /// <summary>
        /// Opacity of the press-a-button prompt, pulsing between 127 and 255 in TITLE; the
        /// turnarounds at those bounds keep the byte from wrapping.
        /// </summary>
        private static byte alpha;
        private static bool isInc;
        /// <summary>
        /// Previous state of the chosen controller, used for edge checks once a player is chosen.
        /// </summary>
        private static GamePadState oldPadState;
        /// <summary>
        /// Previous states of all four pads in slots 0 to 3, used only before a controller is
        /// chosen.
        /// </summary>
        private static GamePadState[] oldPadStatePersons;

        /// <summary>
        /// Handle of the pending storage selector, polled on later calls until it completes.
        /// </summary>
        private static IAsyncResult result;
        /// <summary>
        /// True when the high scores loaded; when false, TITLE_FADEOUT shows the instructions
        /// instead of going straight to the menu.
        /// </summary>
        private static bool loadSuccess;
        private static bool optionLoadSuccess;
        /// <summary>
        /// Becomes true once the chosen player is found signed in or the sign-in prompt has been
        /// opened, so the prompt appears at most once per Init.
        /// </summary>
        private static bool signedIn;

        /// <summary>
        /// Cycles 0 to 35; Draw divides it by 3 to pick one of 12 throbber frames, each 32 pixels
        /// wide, e.g. 7 gives frame 2 at source x 64.
        /// </summary>
        private static short throbberCount;

        public static void Init()
        {
            titleStat = TitleStat.ASLOGO;
            gameCount = 0;
            alpha = 128;
            isInc = false;
            loadSuccess = false;
            optionLoadSuccess = false;
            signedIn = false;
            // Each Init makes the players pick a controller again.
            Envi.controllingSelected = false;
            HiScoreControl.updatePos = 5;
            throbberCount = 0;

            //初期化
            oldPadStatePersons = new GamePadState[4];
            // A default GamePadState reports every button released.
            oldPadStatePersons[0] = new GamePadState();
            oldPadStatePersons[1] = new GamePadState();
            oldPadStatePersons[2] = new GamePadState();
            oldPadStatePersons[3] = new GamePadState();
        }

        //更新
        public static void Update(GraphicsDeviceManager graphics, Contents contents)
        {
            // Each call handles only the current state, so a state change takes effect on the next
            // call; the pad snapshot after the switch runs on every path.
            switch (titleStat)
            {
                case TitleStat.ASLOGO:
                    // Before a controller is chosen, the first pad from One to Four holding A
                    // claims control, so ties go to the lower index.
                    if (!Envi.controllingSelected)
                    {
                        for (PlayerIndex num = PlayerIndex.One; num <= PlayerIndex.Four; num++)
                        {
                            GamePadState gamepadstate = GamePad.GetState(num);
                            GamePadButtons gamepadbutton = gamepadstate.Buttons;

                            if (gamepadbutton.A == ButtonState.Pressed)
                            {
                                Envi.controllingPlayer = num;
                                Envi.controllingSelected = true;
                                break;
                            }
                        }
                    }

                    // There is no edge check here, so the same press that chose the controller
                    // also skips the logo, entering TITLE at count 0 with the prompt at alpha 228.
                    if (Envi.controllingSelected)
                    {
                        GamePadState gamepadstate = GamePad.GetState(Envi.controllingPlayer);
                        GamePadButtons gamepadbutton = gamepadstate.Buttons;
                        if (gamepadbutton.A == ButtonState.Pressed)
                        {
                            gameCount = 0;
                            alpha = 228;
                            titleStat = TitleStat.TITLE;
                        }
                    }

                    gameCount++;

                    //カウントが限界値か確認
                    if (gameCount >= 152)
                    {
                        // Without a press the logo ends at count 152; TITLE then starts from -100,
                        // so its black overlay stays opaque and input waits 140 calls until the
                        // count reaches 40.
                        gameCount = -100;
                        titleStat = TitleStat.TITLE;
                    }
                    break;
                case TitleStat.TITLE:
                    //カウントが閾値を超えたかどうか
                    gameCount++;
                    // Input is ignored for the first 40 counts of the title.
                    if (gameCount >= 40)
                    {
                        //キー有効
                        if (!Envi.controllingSelected)
                        {
                            for (PlayerIndex num = PlayerIndex.One; num <= PlayerIndex.Four; num++)
                            {
                                // Maps the PlayerIndex to its slot in oldPadStatePersons.
                                int playerIndexToInt = 0;
                                if (num == PlayerIndex.One)
                                {
                                    playerIndexToInt = 0;
                                }
                                else if (num == PlayerIndex.Two)
                                {
                                    playerIndexToInt = 1;
                                }
                                else if (num == PlayerIndex.Three)
                                {
                                    playerIndexToInt = 2;
                                }
                                else if (num == PlayerIndex.Four)
                                {
                                    playerIndexToInt = 3;
                                }


                                // A press counts only when A was released on the previous call, so
                                // a button still held from the logo does not select.
                                if (oldPadStatePersons[playerIndexToInt].Buttons.A == ButtonState.Released)
                                {
                                    GamePadState gamepadstate = GamePad.GetState(num);
                                    GamePadButtons gamepadbutton = gamepadstate.Buttons;
                                    if (gamepadbutton.A == ButtonState.Pressed)
                                    {
                                        Envi.controllingPlayer = num;
                                        Envi.controllingSelected = true;
                                        break;
                                    }
                                }
                            }
                        }

                        //プレイヤー決まったよ
                        if (Envi.controllingSelected)
                        {
                            // signedIn is set if the controlling player appears among the
                            // signed-in gamers.
                            foreach (SignedInGamer person in Gamer.SignedInGamers)
                            {
                                if(person.PlayerIndex == Envi.controllingPlayer)
                                {
                                    signedIn = true;
                                }
                            }
                            //サインインの時だけサインイン画面表示
                            if (!signedIn && !Guide.IsVisible)
                            {
                                // Opens the sign-in prompt with one pane, not limited to online
                                // profiles; signedIn is set at once, so cancelling does not reopen
                                // it.
                                Guide.ShowSignIn(1, false);
                                signedIn = true;
                            }
                            
                            //GuideMenu開いてない
                            if (!Guide.IsVisible)
                            {
                                if (oldPadState.Buttons.A == ButtonState.Released)
                                {
                                    GamePadState gamepadstate = GamePad.GetState(Envi.controllingPlayer);
                                    GamePadButtons gamepadbutton = gamepadstate.Buttons;
                                    if (gamepadbutton.A == ButtonState.Pressed)
                                    {
                                        gameCount = 0;
                                        // Trial mode skips storage and goes to the fade-out, which
                                        // plays the cue itself; the full game plays the cue here
                                        // and asks for a storage device.
                                        if (Guide.IsTrialMode)
                                        {
                                            titleStat = TitleStat.TITLE_FADEOUT;
                                        }
                                        else
                                        {
                                            contents.soundBank.PlayCue("1_1101");
                                            titleStat = TitleStat.TITLE_FILELOAD;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // Caps the counter while waiting; Draw's overlay is already fully transparent
                    // from count 128.
                    if (gameCount >= 200)
                    {
                        gameCount = 199;
                    }

                    // Trace from Init: alpha 128 drops to 127, which turns it upward, then it
                    // climbs to 255, where it turns down again.
                    if (isInc)
                    {
                        alpha++;
                    }
                    else
                    {
                        alpha--;
                    }

                    if (alpha <= 128)
                    {
                        isInc = true;
                    }
                    else if (alpha == 255)
                    {
                        isInc = false;
                    }
                    break;
                case TitleStat.TITLE_FADEOUT:
                    //カウントが閾値を超えたかどうか
                    gameCount++;
                    // On the first count, trial mode plays the start cue that TITLE skipped for
                    // it.
                    if (gameCount == 1)
                    {
                        if (Guide.IsTrialMode)
                        {
                            contents.soundBank.PlayCue("1_1101");
                        }
                    }
                    else if (gameCount >= 128)
                    {
                        // At 128 counts the black overlay, alpha gameCount * 2, is opaque. Trial
                        // mode or a failed score load leads to the instructions; otherwise play
                        // goes straight to the menu.
                        gameCount = 0;
                        if (Guide.IsTrialMode || !loadSuccess)
                        {
                            titleStat = TitleStat.INSTRUCTION;
                        }
                        else
                        {
                            GameState.CurrentState = State.MENU;
                        }
                    }
                    break;
                //ControllerSign状態画面起動
                case TitleStat.TITLE_FILELOAD:
                    gameCount++;
                    // Opens the storage selector on the first count; if the Guide is already
                    // showing, the count goes back to 0 so the next Update retries.
                    if (gameCount == 1)
                    {
                        if (!Guide.IsVisible)
                        {
                            result = Guide.BeginShowStorageDeviceSelector(null, null);
                        }
                        else
                        {
                            gameCount = 0;
                        }
                    }

                    // From the second count the selector is polled. The finally block picks the
                    // next state even if EndShowStorageDeviceSelector or a load throws, and the
                    // exception still propagates. A missing or disconnected device leads to the
                    // warning; a connected one leads to the fade-out whether or not the loads
                    // succeeded.
                    if (gameCount >= 2)
                    {
                        if (result.IsCompleted)
                        {
                            try
                            {
                                Ranking.device = Guide.EndShowStorageDeviceSelector(result);
                                if (Ranking.device != null && Ranking.device.IsConnected)
                                {
                                    // Scores and options are read only from a connected device;
                                    // noStorageOK is cleared because storage is now available.
                                    loadSuccess = HiScoreControl.LoadHiScore(Ranking.device);
                                    optionLoadSuccess = OptionDetailControl.LoadOption(Ranking.device);
                                    Envi.noStorageOK = false;
                                }
                            }
                            finally
                            {
                                if (Ranking.device == null || !Ranking.device.IsConnected)
                                {
                                    gameCount = 0;
                                    titleStat = TitleStat.NO_STORAGE_ALERT;
                                }
                                else
                                {
                                    gameCount = 0;
                                    titleStat = TitleStat.TITLE_FADEOUT;
                                }
                            }
                        }
                    }

                    // Keeps the counter between 5 and 9 while waiting, so it never returns to 1
                    // and never opens a second selector.
                    if (gameCount >= 10)
                    {
                        gameCount = 5;
                    }
                    break;
                //ストレージ接続失敗警告画面表示
                case TitleStat.NO_STORAGE_ALERT:
                    throbberCount++;
                    if (throbberCount >= 36)
                    {
                        throbberCount = 0;
                    }

                    // The count stops at 61; Draw shows the throbber until 60, then the A and B
                    // prompts.
                    if (gameCount <= 60)
                    {
                        gameCount++;
                    }

                    // A accepts playing without storage and shows the instructions.
                    if (gameCount >= 60)
                    {
                        if (oldPadState.Buttons.A == ButtonState.Released)
                        {
                            GamePadState gamepadstate = GamePad.GetState(Envi.controllingPlayer);
                            GamePadButtons gamepadbutton = gamepadstate.Buttons;
                            if (gamepadbutton.A == ButtonState.Pressed)
                            {
                                gameCount = 0;
                                Envi.noStorageOK = true;
                                titleStat = TitleStat.INSTRUCTION;
                            }
                        }
                    }

                    // B retries storage selection. If A and B are pressed together, A has already
                    // set gameCount to 0, so this check fails and A wins.
                    if (gameCount >= 60)
                    {
                        if (oldPadState.Buttons.B == ButtonState.Released)
                        {
                            GamePadState gamepadstate = GamePad.GetState(Envi.controllingPlayer);
                            GamePadButtons gamepadbutton = gamepadstate.Buttons;
                            if (gamepadbutton.B == ButtonState.Pressed)
                            {
                                gameCount = 0;
                                titleStat = TitleStat.TITLE_FILELOAD;
                            }
                        }
                    }
                    break;
                //遊びかた例コントロールスキーム画面起動
                case TitleStat.INSTRUCTION:
                    throbberCount++;
                    if (throbberCount >= 36)
                    {
                        throbberCount = 0;
                    }

                    // Same timing as the warning, but with a 120-count wait before A leads to the
                    // menu.
                    if (gameCount <= 120)
                    {
                        gameCount++;
                    }

                    if (gameCount >= 120)
                    {
                        if (oldPadState.Buttons.A == ButtonState.Released)
                        {
                            GamePadState gamepadstate = GamePad.GetState(Envi.controllingPlayer);
                            GamePadButtons gamepadbutton = gamepadstate.Buttons;
                            if (gamepadbutton.A == ButtonState.Pressed)
                            {
                                gameCount = 0;
                                GameState.CurrentState = State.MENU;
                            }
                        }
                    }
                    break;
            }

            // Stores this call's pad states for the next call's edge checks: only the chosen
            // controller once one is selected, otherwise all four.
            if (Envi.controllingSelected)
            {
                oldPadState = GamePad.GetState(Envi.controllingPlayer);
            }
            else
            {
                oldPadStatePersons[0] = GamePad.GetState(PlayerIndex.One);
                oldPadStatePersons[1] = GamePad.GetState(PlayerIndex.Two);
                oldPadStatePersons[2] = GamePad.GetState(PlayerIndex.Three);
                oldPadStatePersons[3] = GamePad.GetState(PlayerIndex.Four);
            }
        }

        //描画
        public static void Draw(SpriteBatch spriteBatch, Contents contents)
        {
            // Draws the state Update left; the logo state draws nothing once its count passes 151.
            switch (titleStat)
            {
                case TitleStat.ASLOGO:
                    // The logo sits over a white screen and fades in by 5 per count, so it is
                    // opaque from count 51.
                    if (gameCount <= 100)        //黒くしていた時間
                    {
                        spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 0, 1280, 720), Color.White);
                        spriteBatch.Draw(contents.asLogo, new Vector2(384, 328), new Color(255, 255, 255, (int)MathHelper.Clamp(gameCount * 5, 0, 255)));
                    }
                    else if (gameCount > 100 && gameCount <= 151)
                    {
                        // Counts 101 to 151 fade the white and the logo from 255 down to 0 at 5
                        // per count. The four rectangles surround a 512 by 64 area at the logo, so
                        // no white is drawn under it.
                        float fadeAlpha = (255 - (gameCount - 100) * 5);
                        spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 0, 384, 720), new Color(255, 255, 255, (int)MathHelper.Clamp(fadeAlpha, 0, 255)));
                        spriteBatch.Draw(contents.whiteDot, new Rectangle(896, 0, 384, 720), new Color(255, 255, 255, (int)MathHelper.Clamp(fadeAlpha, 0, 255)));
                        spriteBatch.Draw(contents.whiteDot, new Rectangle(384, 0, 512, 328), new Color(255, 255, 255, (int)MathHelper.Clamp(fadeAlpha, 0, 255)));
                        spriteBatch.Draw(contents.whiteDot, new Rectangle(384, 392, 512, 328), new Color(255, 255, 255, (int)MathHelper.Clamp(fadeAlpha, 0, 255)));
                        spriteBatch.Draw(contents.asLogo, new Vector2(384, 328), new Color(255, 255, 255, (int)MathHelper.Clamp(fadeAlpha, 0, 255)));
                    }
                    break;
                case TitleStat.TITLE:
                    spriteBatch.Draw(contents.pento_logo, new Vector2(128, 128), Color.White);
                    spriteBatch.Draw(contents.press_a_button, new Vector2(384, 400), new Color(255, 255, 255, (int)alpha));
                    spriteBatch.Draw(contents.copyright, new Vector2(384, 630), Color.White);
                    if (gameCount <= 200)
                    {
                        // The black overlay fades out by 2 per count: opaque at 0 or below, clear
                        // from 128.
                        spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, (int)MathHelper.Clamp(255 - gameCount * 2, 0, 255)));
                    }
                    break;
                case TitleStat.TITLE_FADEOUT:
                    spriteBatch.Draw(contents.pento_logo, new Vector2(128, 128), Color.White);
                    spriteBatch.Draw(contents.copyright, new Vector2(384, 630), Color.White);
                    // Fades to black by 2 per count, opaque by 128 when Update leaves this state.
                    spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, (int)MathHelper.Clamp(gameCount * 2, 0, 255)));
                    break;
                case TitleStat.TITLE_FILELOAD:
                    spriteBatch.Draw(contents.pento_logo, new Vector2(128, 128), Color.White);
                    spriteBatch.Draw(contents.copyright, new Vector2(384, 630), Color.White);
                    break;
                case TitleStat.NO_STORAGE_ALERT:
                    spriteBatch.Draw(contents.pento_logo, new Vector2(128, 128), Color.White);
                    spriteBatch.Draw(contents.copyright, new Vector2(384, 630), Color.White);
                    spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, 128));

                    // The window grows by 20 per count, from 524 by 332 at count 0 to 624 by 432
                    // at count 5, before the text appears.
                    if (gameCount <= 5)
                    {
                        Util.DrawWindow(contents, spriteBatch, 624 - (100 - gameCount * 20), 432 - (100 - gameCount * 20));
                    }
                    else
                    {
                        Util.DrawWindow(contents, spriteBatch, 624, 432);
                        spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.STORAGE_NOT_SELECT_ALERT), new Vector2(330, 150), Color.White);

                        // The throbber shows while input is locked; the A and B prompts appear
                        // once presses are accepted.
                        if (gameCount < 60)
                        {
                            spriteBatch.Draw(contents.throbber, new Rectangle(624, 520, 32, 32), new Rectangle(32 * (throbberCount / 3), 0, 32, 32), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(contents.cnt_A, new Rectangle(604, 520, 32, 32), Color.White);
                            spriteBatch.DrawString(contents.spriteFont, Strings.UI_OK, new Vector2(636, 520), Color.White);
                            spriteBatch.Draw(contents.cnt_B, new Rectangle(685, 520, 32, 32), Color.White);
                            spriteBatch.DrawString(contents.spriteFont, Strings.UI_SELECT_STRAGE, new Vector2(717, 520), Color.White);
                        }
                    }
                    break;
                case TitleStat.INSTRUCTION:
                    // Same opening animation as the warning, growing to 1024 by 432.
                    if (gameCount <= 5)
                    {
                        Util.DrawWindow(contents, spriteBatch, 1024 - (100 - gameCount * 20), 432 - (100 - gameCount * 20));
                    }
                    else
                    {
                        Util.DrawWindow(contents, spriteBatch, 1024, 432);
                        spriteBatch.Draw(contents.help_score11, new Vector2(204, 250), Color.White);
                        spriteBatch.DrawString(contents.spriteFont, Strings.INSTRUCTION_0, new Vector2(130, 150), Color.White);
                        spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.INSTRUCTION_0_1), new Vector2(500, 250), Color.White);

                        if (gameCount < 120)
                        {
                            spriteBatch.Draw(contents.throbber, new Rectangle(624, 520, 32, 32), new Rectangle(32 * (throbberCount / 3), 0, 32, 32), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(contents.cnt_A, new Rectangle(604, 520, 32, 32), Color.White);
                            spriteBatch.DrawString(contents.spriteFont, Strings.UI_OK, new Vector2(636, 520), Color.White);
                        }
                    }
                    break;

            }
        }
    }
}
