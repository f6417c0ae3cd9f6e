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
        
        static private FadeStat fadeStat;
        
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
            Ranking.gameCount = 0;
            Ranking.fadeCount = 0;
            Ranking.throbberCount = 0;
            Ranking.updateAlpha = 255;
            Ranking.updateCheck = false;
            Ranking.accepted = false;
            Ranking.fadeStat = FadeStat.FADEIN;
            Ranking.oldPadState = GamePad.GetState(Envi.controllingPlayer);
            Ranking.selectDevice = false;
        }
        
        public static void Init(bool save) {
            Ranking.Init();
            Ranking.saving = true;
        }
        
        public static void Update(GraphicsDeviceManager graphics, Contents contents) {
            if (Envi.noStorageOK) {
                Ranking.saving = false;
            }
            if (Ranking.saving) {
                Ranking.gameCount++;
                // セーブ処理に入る時間を調整
                if (Ranking.gameCount > 100 && Ranking.gameCount <= 104) {
                    Ranking.gameCount = 10;
                }
                else if (Ranking.gameCount == 106) {
                    Ranking.gameCount = 105;
                }
                // セーブ処理
                if (Ranking.gameCount == 1) {
                    if (Ranking.device == null || !Ranking.device.IsConnected) {
                        if (!Guide.IsVisible) {
                            Ranking.selectDevice = true;
                            Ranking.resultRnk = Guide.BeginShowStorageDeviceSelector(null, null);
                        }
                    }
                    if (Guide.IsVisible) {
                        Ranking.gameCount = 0;
                    }
                }
                else if (((Ranking.gameCount >= 2) 
                            && (Ranking.gameCount < 104))) {
                    if (!Ranking.selectDevice) {
                        if (((Ranking.device != null) 
                                    && Ranking.device.IsConnected)) {
                            HiScoreControl.SaveHiScore(Ranking.device);
                            Ranking.gameCount = 110;
                        }
                    }
                    else {
                        if (Ranking.resultRnk.IsCompleted) {
                            Ranking.device = Guide.EndShowStorageDeviceSelector(Ranking.resultRnk);
                            if (((Ranking.device != null) 
                                        && Ranking.device.IsConnected)) {
                                HiScoreControl.SaveHiScore(Ranking.device);
                                Ranking.gameCount = 110;
                            }
                            else {
                                Ranking.gameCount = 105;
                            }
                        }
                    }
                }
                else if (Ranking.gameCount == 105) {
                    if (((Ranking.oldPadState.Buttons.A == ButtonState.Released) 
                                && (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed))) {
                        Ranking.gameCount = 0;
                        Envi.noStorageOK = true;
                        Ranking.saving = false;
                    }
                    if (((Ranking.oldPadState.Buttons.B == ButtonState.Released) 
                                && (GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed))) {
                        Ranking.gameCount = 0;
                    }
                }
                else if (Ranking.gameCount >= 170) {
                    Ranking.gameCount = 0;
                    Ranking.saving = false;
                }
                Ranking.throbberCount++;
                if (Ranking.throbberCount == 36) {
                    Ranking.throbberCount = 0;
                }
            }
            else {
                if (Ranking.fadeStat == FadeStat.FADEIN) {
                    Ranking.fadeCount++;
                    if (Ranking.fadeCount >= 64) {
                        Ranking.fadeStat = FadeStat.NONE;
                    }
                }
                else if (Ranking.fadeStat == FadeStat.FADEOUT) {
                    Ranking.fadeCount--;
                    if (Ranking.fadeCount <= 0) {
                        Ranking.fadeStat = FadeStat.NONE;
                    }
                }
                if (Ranking.accepted) {
                    Ranking.gameCount++;
                    if (Ranking.gameCount >= 64) {
                        GameState.CurrentState = State.MENU;
                    }
                }
                if (((GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed) 
                            && ((Ranking.oldPadState.Buttons.A == ButtonState.Released) 
                            && (!Ranking.accepted && !Guide.IsVisible)))) {
                    Ranking.fadeCount = 64;
                    Ranking.fadeStat = FadeStat.FADEOUT;
                    Ranking.accepted = true;
                }
                else {
                    if (((GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed) 
                                && ((Ranking.oldPadState.Buttons.B == ButtonState.Released) 
                                && (!Ranking.accepted && !Guide.IsVisible)))) {
                        Ranking.fadeCount = 64;
                        Ranking.fadeStat = FadeStat.FADEOUT;
                        Ranking.accepted = true;
                    }
                    else {
                        if (((GamePad.GetState(Envi.controllingPlayer).Buttons.Back == ButtonState.Pressed) 
                                    && ((Ranking.oldPadState.Buttons.Back == ButtonState.Released) 
                                    && (!Ranking.accepted && !Guide.IsVisible)))) {
                            Ranking.fadeCount = 64;
                            Ranking.fadeStat = FadeStat.FADEOUT;
                            Ranking.accepted = true;
                        }
                    }
                }
                if (!Ranking.updateCheck) {
                    Ranking.updateAlpha -= 4;
                    if (Ranking.updateAlpha <= 128) {
                        Ranking.updateAlpha = 128;
                        Ranking.updateCheck = true;
                    }
                }
                else {
                    Ranking.updateAlpha += 4;
                    if (Ranking.updateAlpha >= 255) {
                        Ranking.updateAlpha = 255;
                        Ranking.updateCheck = false;
                    }
                }
            }
            Ranking.oldPadState = GamePad.GetState(Envi.controllingPlayer);
        }
        
        public static void Draw(SpriteBatch spriteBatch, Contents contents) {
            spriteBatch.Draw(contents.menu_index, new Rectangle(150, 36, 
                            512, 51), new Rectangle(0, 102, 512, 51), Color.White);
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 90, 1280, 
                            2), null, Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 120, 128, 
                            34), new Rectangle(0, 0, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 220, 128, 
                            34), new Rectangle(0, 33, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 320, 128, 
                            34), new Rectangle(0, 66, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 420, 128, 
                            34), new Rectangle(0, 99, 128, 33), Color.White);
            spriteBatch.Draw(contents.rankingNo, new Rectangle(280, 520, 128, 
                            34), new Rectangle(0, 132, 128, 33), Color.White);
            float posY = 170;
            byte alpha = 128;
            for (int i = 0; (i < HiScoreControl.hiScoreInfo.scoreInfos.Length); i++) {
                spriteBatch.DrawString(contents.spriteFont, HiScoreControl.hiScoreInfo.scoreInfos[i].Name, new Vector2(430, posY - 50), Color.White);
                if ((HiScoreControl.updatePos == i)) {
                    spriteBatch.Draw(contents.scoreUpdate, new Vector2(750, (posY - 50)), new Color(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(MathHelper.Clamp(((float)(updateAlpha)), 0, 255))))); }
                    alpha = 128;
                    for (short j = 0; j < 9; j++) {
                        if (int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].ScoreString().Substring(j, 1)) > 0 || j==8) {
                            alpha = 255;
                        }
                        spriteBatch.Draw(contents.numbers, new Vector2((float)(380 + 48 * (int)j), posY), new Rectangle(49 * int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].ScoreString().Substring(j, 1)), 0, 49, 32), new Color(255, 255, 255, (int)alpha));
                    }
                    alpha = 128;
                    for (short j = 0; j < 2; j++)
                    {
                        if (int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].LevelString().Substring(j, 1))>0 || j==1)
                        {
                            alpha=255;
                        }
                        spriteBatch.Draw(contents.numbers, new Vector2((float)(900 + 48 * j), posY), new Rectangle(49 * int.Parse(HiScoreControl.hiScoreInfo.scoreInfos[i].LevelString().Substring(j,1)), 0, 49, 32), new Color(255, 255, 255, (int)alpha));
                    }
                    posY += 100;
                }
            spriteBatch.Draw(contents.cnt_A, new Rectangle(950, 620, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_BACK), new Vector2(982, 620), Color.White);
            if ((((fadeStat == FadeStat.FADEIN) 
                        || (fadeStat == FadeStat.FADEOUT)))) {
                spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 
                                720), new Color(255, 255, 255, ((int)(MathHelper.Clamp((255 - (fadeCount * 4)), 0, 255))))); }
            if ((saving && !Envi.noStorageOK)) {
                Util.DrawWindow(contents, spriteBatch, 640, 320);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.NOW_SAVING), new Vector2(360, 250), Color.White);
                spriteBatch.Draw(contents.throbber, new Rectangle(624, 450, 32, 
                                32), new Rectangle((32 * (throbberCount / 3)), 0, 
                                32, 32), Color.White);
            }
            if ((gameCount == 105)) {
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
