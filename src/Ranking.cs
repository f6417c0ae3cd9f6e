/*
 * Runs the ranking screen as static state driven by Update and Draw, after Init has reset it. In
 * saving mode, started through Init(bool), gameCount acts as a step counter: it asks for a storage
 * device through the Guide, writes the high scores with HiScoreControl, or raises an alert when no
 * device was chosen. Otherwise the screen fades in and pulses a marker on the newly placed entry.
 * On A, B or Back it fades out and switches to the menu. Draw renders the high score table and
 * overlays the fade, saving window or alert from the same fields.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace PENTOMINON {
    public static class Ranking {
        
        public static StorageDevice device;
        
        private static FadeStat fadeStat;
        
        private static GamePadState oldPadState;
        
        private static int gameCount;
        
        private static int fadeCount;
        
        private static bool accepted;
        
        private static int updateAlpha;
        
        private static bool updateCheck;
        
        private static bool saving;
        
        private static int throbberCount;
        
        private static IAsyncResult resultRnk;
        
        private static bool selectDevice;
        
        public static void Init() {
            gameCount = 0;
            fadeCount = 0;
            throbberCount = 0;
            updateAlpha = 255;
            updateCheck = false;
            accepted = false;
            fadeStat = FadeStat.FADEIN;
            // Seeding the previous pad state means a button already held when the screen opens is
            // not read as a new press.
            oldPadState = GamePad.GetState(Envi.controllingPlayer);
            selectDevice = false;
        }
        
        public static void Init(bool save) {
            Init();
            saving = true;
        }
        
        public static void Update(GraphicsDeviceManager graphics, Contents contents) {
            // Once the player has chosen to go on without storage, saving is switched off before
            // any save step runs.
            if (Envi.noStorageOK) {
                saving = false;
            }
            if (saving) {
                gameCount++;
                // セーブ処理に入る時間を調整
                if (gameCount > 100 && gameCount <= 104) {
                    gameCount = 10;
                }
                else if (gameCount == 106) {
                    gameCount = 105;
                }
                // セーブ処理
                if (gameCount == 1) {
                    // The device selector opens only when no connected device is held and no Guide
                    // screen is up. selectDevice then tells the later steps to wait for its
                    // result.
                    if (device == null || !device.IsConnected) {
                        if (!Guide.IsVisible) {
                            selectDevice = true;
                            resultRnk = Guide.BeginShowStorageDeviceSelector(null, null);
                        }
                    }
                    // While any Guide screen is showing, the counter is set back to 0, so this
                    // step is retried on later calls.
                    if (Guide.IsVisible) {
                        gameCount = 0;
                    }
                }
                else if (gameCount >= 2 && gameCount < 104) {
                    // With no selector pending, a save happens as soon as a connected device is
                    // present, and the counter jumps to 110.
                    if (!selectDevice) {
                        if (device != null && device.IsConnected) {
                            HiScoreControl.SaveHiScore(device);
                            gameCount = 110;
                        }
                    }
                    else {
                        // When the selector finishes and returns a connected device, the scores
                        // are saved and the counter moves to 110. Otherwise it goes to 105, the
                        // alert state.
                        if (resultRnk.IsCompleted) {
                            device = Guide.EndShowStorageDeviceSelector(resultRnk);
                            if (device != null && device.IsConnected) {
                                HiScoreControl.SaveHiScore(device);
                                gameCount = 110;
                            }
                            else {
                                gameCount = 105;
                            }
                        }
                    }
                }
                else if (gameCount == 105) {
                    // In the alert, A gives up on storage through Envi.noStorageOK and ends
                    // saving. B resets the counter to 0, so the device step runs again.
                    if (oldPadState.Buttons.A == ButtonState.Released && GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed) {
                        gameCount = 0;
                        Envi.noStorageOK = true;
                        saving = false;
                    }
                    if (oldPadState.Buttons.B == ButtonState.Released && GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed) {
                        gameCount = 0;
                    }
                }
                else if (gameCount >= 170) {
                    gameCount = 0;
                    saving = false;
                }
                throbberCount++;
                // Cycles from 0 to 35, and Draw divides it by 3, giving throbber frames 0 to 11.
                if (throbberCount == 36) {
                    throbberCount = 0;
                }
            }
            else {
                // fadeCount climbs to 64 during the fade in and falls to 0 during the fade out.
                // Draw turns it into overlay alpha 255 minus 4 times fadeCount.
                if (fadeStat == FadeStat.FADEIN) {
                    fadeCount++;
                    if (fadeCount >= 64) {
                        fadeStat = FadeStat.NONE;
                    }
                }
                else if (fadeStat == FadeStat.FADEOUT) {
                    fadeCount--;
                    if (fadeCount <= 0) {
                        fadeStat = FadeStat.NONE;
                    }
                }
                // After a press is accepted, 64 calls pass, the same length as the fade out,
                // before the state switches to the menu.
                if (accepted) {
                    gameCount++;
                    if (gameCount >= 64) {
                        GameState.CurrentState = State.MENU;
                    }
                }
                // Each button counts only on the call where it changes from released to pressed.
                // The accepted flag makes the first such press the only one.
                if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed && oldPadState.Buttons.A == ButtonState.Released && !accepted && !Guide.IsVisible) {
                    fadeCount = 64;
                    fadeStat = FadeStat.FADEOUT;
                    accepted = true;
                }
                else {
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed && oldPadState.Buttons.B == ButtonState.Released && !accepted && !Guide.IsVisible) {
                        fadeCount = 64;
                        fadeStat = FadeStat.FADEOUT;
                        accepted = true;
                    }
                    else {
                        if (GamePad.GetState(Envi.controllingPlayer).Buttons.Back == ButtonState.Pressed && oldPadState.Buttons.Back == ButtonState.Released && !accepted && !Guide.IsVisible) {
                            fadeCount = 64;
                            fadeStat = FadeStat.FADEOUT;
                            accepted = true;
                        }
                    }
                }
                // The marker alpha moves by 4 between 128 and 255. Going down from 255, 32 steps
                // give 127, which is clamped to 128. Going up, 32 steps give 256, which is clamped
                // to 255.
                if (!updateCheck) {
                    updateAlpha -= 4;
                    if (updateAlpha <= 128) {
                        updateAlpha = 128;
                        updateCheck = true;
                    }
                }
                else {
                    updateAlpha += 4;
                    if (updateAlpha >= 255) {
                        updateAlpha = 255;
                        updateCheck = false;
                    }
                }
            }
            // Stored in both modes, since every press check compares against the state from the
            // previous call.
            oldPadState = GamePad.GetState(Envi.controllingPlayer);
        }
        
        public static void Draw(SpriteBatch spriteBatch, Contents contents) {
            // Draws the title strip, a divider and five rank labels, each label cut from a
            // 33-pixel row of the rankingNo sheet and placed 100 pixels apart.
            spriteBatch.Draw(contents.menu_index, new Rectangle(150, 36, 512, 51), new Rectangle(0, 102, 512, 51), Color.White);
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 90, 1280, 2), null, Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 120, 128, 34), new Rectangle(0, 0, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 220, 128, 34), new Rectangle(0, 33, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 320, 128, 34), new Rectangle(0, 66, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 420, 128, 34), new Rectangle(0, 99, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 520, 128, 34), new Rectangle(0, 132, 128, 33), Color.White);
            float posY = 170;
            byte alpha = 128;
            // Each entry gets a 100-pixel row starting at Y 170, with its name drawn 50 pixels
            // above the digits.
            for (int i = 0; i < HiScoreControl.hiScoreInfo.scoreInfos.Length; i++) {
                spriteBatch.DrawString(contents.spriteFont, HiScoreControl.hiScoreInfo.scoreInfos[i].Name, new Vector2(430, posY - 50), Color.White);
                if (HiScoreControl.updatePos == i) {
                    spriteBatch.Draw(contents.scoreUpdate, new Vector2(750, posY - 50), new Color(255, 255, 255, (int)MathHelper.Clamp(updateAlpha, 0, 255)));
                }
                alpha = 128;
                // Reads nine digit characters from ScoreString. Leading zeros are drawn at half
                // alpha until a nonzero digit or the last digit appears, and alpha stays 255 after
                // that. For example, 000012345 draws four dim zeros and the rest bright.
                for (short j = 0; j < 9; j++) {
                    if (int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].ScoreString().Substring(j, 1)) > 0 || j == 8) {
                        alpha = 255;
                    }
                    // Digit d is cut from the numbers sheet at x = 49 * d, 49 pixels wide.
                    spriteBatch.Draw(contents.numbers, new Vector2(380 + 48 * j, posY), new Rectangle(49 * int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].ScoreString().Substring(j, 1)), 0, 49, 32), new Color(255, 255, 255, (int)alpha));
                }
                alpha = 128;
                // The two-character level follows the same rule, so 05 shows a dim 0 and a bright
                // 5.
                for (short j = 0; j < 2; j++) {
                    if (int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].LevelString().Substring(j, 1)) > 0 || j == 1) {
                        alpha = 255;
                    }
                    spriteBatch.Draw(contents.numbers, new Vector2(900 + 48 * j, posY), new Rectangle(49 * int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].LevelString().Substring(j, 1)), 0, 49, 32), new Color(255, 255, 255, (int)alpha));
                }
                posY += 100;
            }
            spriteBatch.Draw(contents.cnt_A, new Rectangle(950, 620, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_BACK), new Vector2(982, 620), Color.White);
            // At fadeCount 0 the black overlay is opaque, and at 64 it clamps to fully clear.
            if (fadeStat == FadeStat.FADEIN || fadeStat == FadeStat.FADEOUT) {
                spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, (int)MathHelper.Clamp(255 - fadeCount * 4, 0, 255)));
            }
            // The saving window stays up for the whole saving run, including the 60 calls after a
            // save, unless storage was waived.
            if (saving && !Envi.noStorageOK) {
                Util.DrawWindow(contents, spriteBatch, 640, 320);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.NOW_SAVING), new Vector2(360, 250), Color.White);
                spriteBatch.Draw(contents.throbber, new Rectangle(624, 450, 32, 32), new Rectangle(32 * (throbberCount / 3), 0, 32, 32), Color.White);
            }
            if (gameCount == 105) {
                Util.DrawWindow(contents, spriteBatch, 624, 432);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.STORAGE_NOT_SELECT_ALERT), new Vector2(330, 150), Color.White);
                spriteBatch.Draw(contents.cnt_A, new Rectangle(604, 520, 32, 32), null, Color.White);
                spriteBatch.DrawString(contents.spriteFont, Strings.UI_OK, new Vector2(636, 520), Color.White);
                spriteBatch.Draw(contents.cnt_B, new Rectangle(685, 520, 32, 32), null, Color.White);
                spriteBatch.DrawString(contents.spriteFont, Strings.UI_SELECT_STRAGE, new Vector2(717, 520), Color.White);
            }
        }
    }
}
