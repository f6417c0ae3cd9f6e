/*
 * Runs a free-form grid screen where the player moves a cursor over a 16×16 grid with the left
 * stick, toggles cells by holding A, clears the grid with RT and leaves with B. Init must run
 * first to reset Field, Synth and the local state. After that, Update and Draw are called once per
 * frame while GameState.CurrentState is FREEPLAY. Update turns gamepad input into changes to
 * Field.nodeField and passes that field to Synth.tick. Draw reads the same field, plus
 * Synth.CurrentXPos and Synth.CurrentFrame, to render the grid, the current column and the glows.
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
    public static class FreePlay
    {
        /// <summary>
        /// Cursor top-left in screen pixels; Update clamps it to 320..957 horizontally and 36..674
        /// vertically, the area covered by the drawn grid.
        /// </summary>
        static Vector2 cursorPos;
        /// <summary>
        /// Field index of the cell last toggled during the current A hold; set to -1 whenever A is
        /// up, so no real cell matches and the next press always toggles.
        /// </summary>
        static int oldNodePosX, oldNodePosY;
        /// <summary>
        /// True while the how-to panel is shown: Update ignores grid input until A closes it, and
        /// Draw shows the panel instead of the cursor.
        /// </summary>
        static bool initial;

        /// <summary>
        /// Cycles 0..47 in Update; Draw divides it by 3 to pick one of 16 flash frames, so each
        /// frame lasts 3 ticks.
        /// </summary>
        static short nodeFlashAnimeCount;
        /// <summary>
        /// Works with fadeCount, which runs between 0 and 64; Draw turns the count into overlay
        /// alpha 255 - 4 * fadeCount.
        /// </summary>
        static FadeStat fadeStat;
        static int fadeCount;

        /// <summary>
        /// Ticks since B requested an exit; reaching 64 switches the game to the menu.
        /// </summary>
        static int gameCount;

        /// <summary>
        /// Set once by B; it stops a second press from restarting the fade-out and makes Update
        /// advance gameCount.
        /// </summary>
        static bool reqexit;

        //初期化
        public static void Init()
        {
            //フィールド初期化
            Field.init();

            //シンセ初期化
            Synth.init();


            //カーソル座標初期化
            cursorPos.X = 624;
            cursorPos.Y = 344;

            //古いノードの座標初期化
            oldNodePosX = 12;
            // Starts at a field index rather than -1, so if A is still held over the cell with
            // index (12,12) right after the panel closes, that cell is not toggled until A is
            // released or the cursor leaves it.
            oldNodePosY = 12;

            initial = true;

            //フラッシュアニメーター初期化
            nodeFlashAnimeCount = 0;

            //フェードタイプ初期化
            fadeStat = FadeStat.NONE;
            // With fadeStat NONE the screen starts without any black overlay.
            fadeCount = 0;

            gameCount = 0;

            reqexit = false;
        }

        /// <summary>
        /// Each frame runs in this order: advance the fade, advance the exit timer, read grid input
        /// unless the Guide is open, check B, step the flash counter, then tick Synth. Because the
        /// exit timer is checked before B, gameCount first rises on the frame after B is pressed.
        /// It reaches 64 on the same frame that fadeCount falls from 64 to 0, so the menu takes
        /// over as the screen becomes fully black.
        /// </summary>
        public static void Update(GraphicsDeviceManager graphics, Contents contents)
        {
            //フェードインアウトを一定時間で終了
            #region フェードインアウトを一定時間で終了
            if (fadeStat == FadeStat.FADEIN)
            {
                // Fading in raises the count to 64, which takes the overlay from opaque to
                // transparent.
                fadeCount++;
                if (fadeCount >= 64)
                {
                    fadeStat = FadeStat.NONE;
                }
            }
            else if (fadeStat == FadeStat.FADEOUT)
            {
                // Fading out lowers the count from 64 to 0, which darkens the overlay to opaque.
                fadeCount--;
                if (fadeCount <= 0)
                {
                    fadeStat = FadeStat.NONE;
                }
            }
            #endregion

            //Bを押したらメニューに戻る
            if (reqexit)
            {
                gameCount++;
                if (gameCount >= 64)
                {
                    GameState.CurrentState = State.MENU;
                }
            }

            #region ガイド表示チェック
            // While the XNA Guide overlay is visible, no grid or panel input is read.
            if (!Guide.IsVisible)
            {
                if (!initial)
                {
                    #region 通常時操作
                    //RTを押したら全消し
                    if (GamePad.GetState(Envi.controllingPlayer).Triggers.Right >= 0.1f)
                    {
                        // Clears columns 5..20 of rows 0..20 on every frame that the trigger is
                        // past 0.1; Draw only shows indices 5..20 on both axes.
                        for (short yPos = 0; yPos < 21; yPos++)
                        {
                            for (short xPos = 5; xPos < 21; xPos++)
                            {
                                Field.nodeInit(xPos, yPos);
                            }
                        }
                    }

                    #region カーソル位置を更新
                    // At full stick deflection the cursor moves 16 px per frame; at half
                    // deflection it moves 8 px.
                    cursorPos.X += GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X * 16;
                    // Subtracted because stick-up is positive Y while screen Y grows downward.
                    cursorPos.Y -= GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y * 16;

                    //カーソルが画面外に出ないように補正
                    if (cursorPos.X <= 320)
                    {
                        cursorPos.X = 320;
                    }
                    // 957 and 674 keep the cursor just inside the grid's right and bottom edges at
                    // 960 (320 + 16*40) and 676 (36 + 16*40).
                    if (cursorPos.X >= 957)
                    {
                        cursorPos.X = 957;
                    }
                    if (cursorPos.Y <= 36)
                    {
                        cursorPos.Y = 36;
                    }
                    if (cursorPos.Y >= 674)
                    {
                        cursorPos.Y = 674;
                    }
                    #endregion

                    #region Aボタン押下
                    //カーソルが上下左右の範囲内にある時
                    if ((cursorPos.X >= 320 && cursorPos.X < 960) && (cursorPos.Y >= 36 && cursorPos.Y < 676))
                    {

                        //aボタンが押されている時
                        if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed)
                        {
                            //カーソルに最も近いマスの座標を取得
                            Vector2 nodePos = Util.NearNode(cursorPos, Offset.NONE);

                            //マス目配列の対応する位置にするため+5
                            int xPos = (int)nodePos.X + 5;
                            // NearNode yields a 0-based grid cell; adding 5 maps it to the same
                            // nodeField index that Draw renders for that cell (grid column 0 is
                            // index 5).
                            int yPos = (int)nodePos.Y + 5;

                            // A cell is toggled only when it differs from the last one. Holding A
                            // therefore flips a cell once, and dragging flips each new cell passed
                            // over, instead of flipping every frame.
                            if (xPos != oldNodePosX || yPos != oldNodePosY)
                            {
                                Field.nodeField[xPos, yPos].ToggleNode(true, Color.White);

                                oldNodePosX = xPos;
                                oldNodePosY = yPos;
                            }
                        }
                    }

                    //aボタンが離されている時
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Released)
                    {
                        // -1 matches no field index, so the next press toggles even the cell
                        // toggled last.
                        oldNodePosX = -1;
                        oldNodePosY = -1;
                    }
                    #endregion
                    #endregion
                }
                else
                {
                    if (initial)
                    {
                        if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed)
                        {
                            // Closes the panel; if A is still down on the next frame, that frame
                            // goes straight to the toggle code.
                            initial = false;
                        }
                    }
                }
            }
            #endregion

            #region Bボタンでメニューに帰る処理

            if (!Guide.IsVisible)
            {
                // B is read even while the how-to panel is shown.
                if (GamePad.GetState(Envi.controllingPlayer).IsButtonDown(Buttons.B))
                {
                    if (!reqexit)
                    {
                        // Starting at 64 makes the fade-out last as long as the 64-tick exit
                        // timer.
                        fadeCount = 64;
                        fadeStat = FadeStat.FADEOUT;

                        reqexit = true;
                    }
                }
            }
            #endregion

            //フラッシュアニメの更新処理
            nodeFlashAnimeCount++;
            // Wraps at 48, which is 16 flash frames × 3 ticks each.
            if (nodeFlashAnimeCount >= 48)
            {
                nodeFlashAnimeCount = 0;
            }

            // Synth.tick runs every frame, including during the fade-out and while the Guide is
            // open, and receives the field after this frame's edits.
            Synth.tick(Field.nodeField, contents);
        }

        /// <summary>
        /// Expects the caller's SpriteBatch to be already begun. It ends that batch, draws the grid
        /// and glows additively, then begins a NonPremultiplied batch and leaves it open for the
        /// caller to end.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, Contents contents)
        {
            spriteBatch.End();
            // Additive blending adds brightness where sprites overlap, so repeated glow draws on
            // one cell make it brighter.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            //マス目の描画
            for (int yPos = 0; yPos < 16; yPos++)
            {
                for (int xPos = 0; xPos < 16; xPos++)
                {
                    // Cells are 40 px apart; for example, column 3 sits at x = 320 + 120 = 440.
                    float drawPosX = 320 + 40 * xPos;
                    float drawPosY = 36 + 40 * yPos;

                    // Synth.CurrentXPos is a field index, so the grid column whose index xPos + 5
                    // equals it is drawn in a lighter grey (168 rather than 128).
                    if (Synth.CurrentXPos == xPos + 5)
                    {
                        spriteBatch.Draw(contents.nodeDefault,
                                         new Vector2(drawPosX, drawPosY), new Color(168 ,168, 168, 128));
                    }
                    else
                    {
                        spriteBatch.Draw(contents.nodeDefault,
                                         new Vector2(drawPosX, drawPosY), new Color (128, 128, 128 ,128)); 
                    }
                }
            }

            for (int yPos = 0; yPos < 16; yPos++)
            {
                for (int xPos = 0; xPos < 16; xPos++)
                {
                    float drawPosX = 320 + 40 * xPos;
                    float drawPosY = 36 + 40 * yPos;

                    // Only lit cells get a colour and a glow.
                    if (Field.nodeField[xPos + 5, yPos + 5].Light)
                    {
                        spriteBatch.Draw(contents.nodeDefault,
                                         new Vector2(drawPosX, drawPosY),
                                         Field.nodeField[xPos + 5, yPos + 5].NodeColor);

                        //ブロックが固まっていない時は表面にアニメーションを描画
                        if (Field.nodeField[xPos + 5, yPos + 5].Nodetype == NodeType.ON_MOVEING)
                        {
                            // The source rectangle comes from a sheet four frames wide with 40 px
                            // frames; for example, count 29 gives frame 9, which is column 1, row
                            // 2, at (40, 80).
                            spriteBatch.Draw(contents.crMinoAnime,
                                             new Vector2(drawPosX, drawPosY),
                                             new Rectangle(40 * ((nodeFlashAnimeCount / 3) % 4),
                                                           40 * ((nodeFlashAnimeCount / 3) / 4), 40, 40),
                                             Color.White);
                        }
                        // CurrentFrame indexes a sheet four frames wide with 256 px frames; for
                        // example, frame 5 sits at (256, 256).
                        int animeCount = Synth.CurrentFrame;
                        if (xPos + 5 == Synth.CurrentXPos)
                        {
                            // The -107 offset puts the centre of the 256 px sprite 21 px into the
                            // 40 px cell, near its middle. The current column gets base frame 0
                            // plus the animated frame drawn twice.
                            spriteBatch.Draw(contents.light, new Vector2(drawPosX - 107, drawPosY - 107), new Rectangle(256 * 0, 256 * 0, 256, 256), Field.nodeField[xPos + 5, yPos + 5].NodeColor);
                            spriteBatch.Draw(contents.light, new Vector2(drawPosX - 107, drawPosY - 107), new Rectangle(256 * (animeCount % 4), 256 * (animeCount / 4), 256, 256), Field.nodeField[xPos + 5, yPos + 5].NodeColor);
                            spriteBatch.Draw(contents.light, new Vector2(drawPosX - 107, drawPosY - 107), new Rectangle(256 * (animeCount % 4), 256 * (animeCount / 4), 256, 256), Field.nodeField[xPos + 5, yPos + 5].NodeColor);
                        }
                        else if (xPos + 5 == Synth.CurrentXPos - 1 || xPos + 5 == Synth.CurrentXPos + 15)
                        {
                            // The previous column uses a frame eight further on, two sheet rows
                            // down; frame 1 becomes 9 at (256, 512). The +15 test covers the wrap:
                            // when CurrentXPos is 5, column 20 counts as the previous one.
                            animeCount += 8;
                            spriteBatch.Draw(contents.light, new Vector2(drawPosX - 107, drawPosY - 107), new Rectangle(256 * 0, 256 * 0, 256, 256), Field.nodeField[xPos + 5, yPos + 5].NodeColor);
                            spriteBatch.Draw(contents.light, new Vector2(drawPosX - 107, drawPosY - 107), new Rectangle(256 * (animeCount % 4), 256 * (animeCount / 4), 256, 256), Field.nodeField[xPos + 5, yPos + 5].NodeColor);
                            spriteBatch.Draw(contents.light, new Vector2(drawPosX - 107, drawPosY - 107), new Rectangle(256 * (animeCount % 4), 256 * (animeCount / 4), 256, 256), Field.nodeField[xPos + 5, yPos + 5].NodeColor);
                        }
                        else
                        {
                            // Every other lit cell gets only the base glow frame.
                            spriteBatch.Draw(contents.light, new Vector2(drawPosX - 107, drawPosY - 107), new Rectangle(256 * 0, 256 * 0, 256, 256), Field.nodeField[xPos + 5, yPos + 5].NodeColor);

                        }
                    }
                }
            }

            spriteBatch.End();
            // Restores the blend state that Game1.Draw opened, so the End call it makes afterwards
            // has a begun batch to close.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            if (initial)
            {
                // A half-transparent overlay dims the grid behind the how-to panel.
                spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, 128));
                Util.DrawWindow(contents, spriteBatch, 360, 320);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.FREEPLAY_HOWTO), new Vector2(550, 220), Color.White);
                // Each button icon's 50×50 source is scaled into a 32×32 box, with its label drawn
                // 32 px to the right.
                spriteBatch.Draw(contents.cnt_LS, new Rectangle(500, 270, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.FREEPLAY_LS), new Vector2(532, 270), Color.White);
                spriteBatch.Draw(contents.cnt_A, new Rectangle(500, 310, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.FREEPLAY_A), new Vector2(532, 310), Color.White);
                spriteBatch.Draw(contents.cnt_RT, new Rectangle(500, 350, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
                spriteBatch.DrawString(contents.spriteFont,Util.BR( Strings.FREEPLAY_RT), new Vector2(532, 350), Color.White);
                spriteBatch.Draw(contents.cnt_B, new Rectangle(500, 400, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.FREEPLAY_B), new Vector2(532, 400), Color.White);
                
                spriteBatch.Draw(contents.cnt_A, new Rectangle(600, 470, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_OK), new Vector2(632, 470), Color.White);
                
            }
            else
            {
                //カーソル描画
                spriteBatch.Draw(contents.cursor, cursorPos, Color.White);
            }

            //フェードイン・フェードアウトの描画
            if (fadeStat == FadeStat.FADEIN || fadeStat == FadeStat.FADEOUT)
            {
                // Alpha is 255 - 4 * fadeCount, clamped: 64 gives 0 (clear), 32 gives 127 and 0
                // gives 255 (opaque).
                spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, (int)(MathHelper.Clamp(255 - fadeCount * 4, 0, 255))));
            }
        }
    }
}
