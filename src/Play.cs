/*
 * Runs one game session as a frame-driven state machine kept entirely in static fields, so Init
 * has to run before the first Update or Draw. Update reads the controlling gamepad and advances
 * the current PlayStat (READY, FALL, BREAK, BOMB, GAMEOVER or PAUSE). It moves the falling piece
 * by trying each move on checkMino and copying the result to fallMino only when Field.CanMove
 * accepts it, then writes the piece into Field.nodeField. After the state step it scores the
 * ignition cells that Ignition reports on the frames Synth gives, and it advances Synth. Draw then
 * renders the field, the sweep column, the progress marks, the score popups and the HUD from the
 * values Update left in the same fields.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace PENTOMINON
{
    public static class Play
    {
        #region ゲーム達成目標
        /// <summary>
        /// Lines to clear for each level, indexed by Level - 1 for levels 1 to 15; the same index
        /// picks the gameSpeeds, igntSpeeds and stopSpeeds entries. BREAK adds cleared lines to
        /// sublevel and levels up once sublevel reaches the entry, so level 1 needs one line and
        /// level 15 needs 36, which is also the number of progress slots Draw lays out.
        /// </summary>
        static int[] needLines = { 1, 3, 4, 5, 6, 7, 8, 10, 12, 14, 17, 20, 25, 30, 36 };
        #endregion
        
        /// <summary>
        /// ゲームスピードのを指定する
        /// </summary>
        static short[] gameSpeeds = { 128, 112, 96, 88, 80, 72, 64, 56, 48, 40, 32, 24, 16, 8, 4 };
        /// <summary>
        /// 点火待ちの時間を指定する
        /// </summary>
        static short[] igntSpeeds = { 96, 88, 80, 72, 64, 56, 48, 40, 32, 24, 16, 8, 6, 4, 2 };
        
        /// <summary>
        /// 着地のロックタイムを設定する
        /// </summary>
        static short[] stopSpeeds = { 56, 56, 56, 56, 56, 48, 48, 48, 48, 48, 40, 40, 40, 40, 40 };

        /// <summary>
        /// Pool of five score popups; both AddFieldScoreInfo overloads reuse the first inactive
        /// slot and drop the popup when all five are active.
        /// </summary>
        static FieldScoreInfo[] fieldScoreInfo = new FieldScoreInfo[5];
        /// <summary>
        /// The piece the player controls; changed only by NextMino, by gravity, or by copying an
        /// accepted trial from checkMino.
        /// </summary>
        static FallMino fallMino;
        /// <summary>
        /// Scratch piece: each FALL frame copies fallMino into it, applies that frame's inputs to
        /// it, and lets Field.CanMove decide whether the result replaces fallMino, so a rejected
        /// move never alters the real piece.
        /// </summary>
        static FallMino checkMino;
        /// <summary>
        /// Pad state from the previous frame, compared with the current one so that Start, Back,
        /// turns and the bomb act once per press.
        /// </summary>
        static GamePadState oldPadState;
        static GamePadState newPadState;
        /// <summary>
        /// Current state; oldPlaystat keeps the state to return to when PAUSE ends.
        /// </summary>
        static PlayStat playstat;
        static PlayStat oldPlaystat;
        /// <summary>
        /// Frames the piece has spent touching since the last lock; reaching stopLimit locks it.
        /// Only the lock and Init reset it.
        /// </summary>
        static short touchCount = 0;
        /// <summary>
        /// Frame counter reused by each state for READY timing, FALL gravity, BOMB sweep progress
        /// and the GAMEOVER sequence; it is set to 0 when READY ends and on entry to BOMB and
        /// GAMEOVER.
        /// </summary>
        static int gameCount = 0;
        /// <summary>
        /// Frames per one-row gravity drop, taken from gameSpeeds, or from igntSpeeds while
        /// ignition points exist.
        /// </summary>
        static short stepLimit;
        /// <summary>
        /// Lock delay in frames, taken from stopSpeeds.
        /// </summary>
        static short stopLimit;
        /// <summary>
        /// Cycles 0 to 47; Draw divides it by 3 to pick one of 16 frames of the moving-piece
        /// overlay.
        /// </summary>
        static short nodeFlashAnimeCount = 0;
        /// <summary>
        /// Alpha of the black full-screen overlay during GAMEOVER; Draw clamps it to 255.
        /// </summary>
        static int fadeCount = 0;
        /// <summary>
        /// Horizontal auto-repeat: keyRepeatLR counts the frames held, and keyPressLR records the
        /// held direction (0 none, 1 left, 2 right) so that switching direction restarts the count.
        /// </summary>
        static short keyRepeatLR = 0;
        static short keyPressLR = 0;
        /// <summary>
        /// Frames Down has been held, used for soft-drop repeat.
        /// </summary>
        static short keyRepeatDown = 0;
        static ScoreInfo scoreInfo;
        /// <summary>
        /// Queue of upcoming piece ids: PushBlock yields the id for NextMino, and Next[0] to
        /// Next[2] are shown in the HUD.
        /// </summary>
        static NextBlock nextBlock;
        /// <summary>
        /// Points earned by ignition cells in the current Synth cycle; rebuilt each time
        /// Synth.CurrentFrame is 0 and shown as the plus bonus.
        /// </summary>
        static int ignitionScore = 0;
        /// <summary>
        /// Set on every level-up, and at level 15 on each further goal; cleared when a bomb
        /// finishes.
        /// </summary>
        static bool canUseBomb = false;
        /// <summary>
        /// Ignition cells collected at the last Synth frame 0; its count drives the sublevel bonus,
        /// the gravity speed, rumble and the cell sounds.
        /// </summary>
        static List<Point> ignitionPoint;
        /// <summary>
        /// 1-based index into ignitionPoint for the cell whose sound plays next.
        /// </summary>
        static int ignitionSoundId = 0;
        /// <summary>
        /// True from the Synth frame 0 at which a requested bomb starts until its 32-frame sweep
        /// ends; while it is set, Draw skips block faces but still draws their glow.
        /// </summary>
        static bool bombOn = false;
        /// <summary>
        /// Alpha of the ignition target markers, bouncing between 120 and 200 in steps of 4;
        /// ignitionTargetAnimeInc holds the direction.
        /// </summary>
        static int ignitionTargetAnime;
        static bool ignitionTargetAnimeInc;
        /// <summary>
        /// Rotation of the ignition target markers in degrees; 11.25 per frame gives one full turn
        /// every 32 frames.
        /// </summary>
        static float realRotate = 0.0f;
        /// <summary>
        /// Lines, plus ignition bonuses, counted toward the current level's needLines entry.
        /// </summary>
        static int sublevel;
        /// <summary>
        /// Frames of vibration still owed; only the FALL state spends them.
        /// </summary>
        static int rumbleCount = 0;

        /// <summary>
        /// Resets all session state and reinitialises Field, Minos, Ignition and Synth, so play
        /// starts in READY with level 1 speeds. The player name comes from the signed-in gamer at
        /// Envi.controllingPlayer and stays empty if none matches. Both pad states are read now, so
        /// a button already held when play starts does not count as a fresh press.
        /// </summary>
        public static void Init()
        {
            Field.init();
			Minos.init();
			Ignition.init();
            Synth.init();
            fallMino = new FallMino();
            checkMino = new FallMino();
			oldPadState = GamePad.GetState(Envi.controllingPlayer);
			newPadState = GamePad.GetState(Envi.controllingPlayer);
			playstat = PlayStat.READY;
            gameCount = 0;
            touchCount = 0;
            stepLimit = gameSpeeds[0];
            stopLimit = stopSpeeds[0];
            nodeFlashAnimeCount = 0;
            fadeCount = 0;
            keyRepeatLR = 0;
            keyPressLR = 0;
            keyRepeatDown = 0;
            bombOn = false;
            ignitionTargetAnime = 128;
            ignitionTargetAnimeInc = true;
            realRotate = 0.0f;
            scoreInfo.Score = 0;
            scoreInfo.Name = "";
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == Envi.controllingPlayer)
                {
                    scoreInfo.Name = gamer.Gamertag;
                }
            }
            scoreInfo.Level = 1;
            ignitionScore = 0;
            canUseBomb = false;
            ignitionPoint = new List<Point>();
            ignitionSoundId = 0;
            sublevel = 0;
            // Every slot has to hold an object, because Update, Draw and AddFieldScoreInfo read
            // each slot.
            for (int i = 0; i < fieldScoreInfo.Length; i++)
            {
                fieldScoreInfo[i] = new FieldScoreInfo();
            }
            rumbleCount = 0;
            nextBlock = new NextBlock();
        }

        /// <summary>
        /// Replaces the falling piece with Minos.minos[id] at the spawn point (11, 0), showing its
        /// first glyph. Row 0 lies above the visible rows 5 to 20, so a new piece enters from
        /// hidden rows, which is the same area the game-over test checks.
        /// </summary>
        public static void NextMino(short id)
        {
            fallMino.BasePos = new Point(11, 0);
            fallMino.CurrentGlyph = 0;
            fallMino.glyph = Minos.minos[id].glyph;
            fallMino.Name = Minos.minos[id].Name;
            fallMino.ShaftX = Minos.minos[id].ShaftX;
            fallMino.ShaftY = Minos.minos[id].ShaftY;
            fallMino.MinoColor = Minos.minos[id].MinoColor;
        }
        
        /// <summary>
        /// Advances the game by one frame. Outside PAUSE it checks for a reason to pause, steps the
        /// two marker animations and runs the current state; then, in every state except READY, it
        /// scores ignition and ticks Synth. In PAUSE it only watches Start to resume and Back to
        /// quit. Each frame ends by storing the pad state, so every edge test compares against the
        /// frame before.
        /// </summary>
        public static void Update(GraphicsDeviceManager graphics, Contents contents)
        {

            if (playstat != PlayStat.PAUSE)
			{
				GamePadState gamePadState = GamePad.GetState(Envi.controllingPlayer);
				GamePadButtons gamePadButtons = gamePadState.Buttons;
				// Pauses when the system guide is open, when the controller is disconnected, or
				// when Start goes from released to pressed; && binds tighter than ||, so the Start
				// edge test is a single term. GAMEOVER is never paused. On the frame the pause
				// begins no case below matches PAUSE, but the ignition block still runs once.
				if (Guide.IsVisible == true || GamePad.GetState(Envi.controllingPlayer).IsConnected == false || gamePadButtons.Start == ButtonState.Pressed && oldPadState.Buttons.Start == ButtonState.Released)
				{
					if (playstat != PlayStat.GAMEOVER)
					{
						oldPlaystat = playstat;
						playstat = PlayStat.PAUSE;
					}
				}
				// Marker spin: 32 steps of 11.25 degrees make a full turn, after which the angle
				// wraps to 0.
				realRotate += 11.25f;
                if (realRotate >= 360.0f)
                {
                    realRotate = 0.0f;
                }
                // Marker alpha moves back and forth: Init starts it at 128 rising, it clamps at
                // 200 and turns down, then clamps at 120 and turns up, so each pass between the
                // bounds takes 20 frames.
                if (ignitionTargetAnimeInc)
                {
                    ignitionTargetAnime += 4;
                    if (ignitionTargetAnime >= 200)
                    {
                        ignitionTargetAnime = 200;
                        ignitionTargetAnimeInc = false;
                    }
                }
                else
                {
                    ignitionTargetAnime -= 4;
                    if (ignitionTargetAnime <= 120)
                    {
                        ignitionTargetAnime = 120;
                        ignitionTargetAnimeInc = true;
                    }
                }
                switch (playstat)
                {
                    #region Ready

                    // READY lasts 130 frames: the cue plays at frame 50, Draw shows READY from
                    // frame 50 and GO from frame 100, and at frame 130 the first piece is taken
                    // from nextBlock and FALL begins with gameCount reset.
                    case PlayStat.READY:
                        if (gameCount == 50)
                        {
                            contents.soundBank.PlayCue("readygo");
                        }
                        else if (gameCount == 130)
                        {
                            gameCount = 0;
                            NextMino(nextBlock.PushBlock());
                            playstat = PlayStat.FALL;
                            break;
                        }
                        gameCount++;
                        break;

                    #endregion

                    #region Fall

                    case PlayStat.FALL:
                        newPadState = GamePad.GetState(Envi.controllingPlayer);
                        // Rumble requested elsewhere is applied here, one frame per count, with
                        // the strength option turned into a 0 to 1 fraction (60 becomes 0.6);
                        // otherwise the motors are stopped every frame.
                        if (rumbleCount >= 1)
                        {
                            if (OptionDetailControl.optionDetail.vibration == 1)
                            {
                                GamePad.SetVibration(Envi.controllingPlayer, (float)OptionDetailControl.optionDetail.vibrationStrength / 100, (float)OptionDetailControl.optionDetail.vibrationStrength / 100);
                            }
                            rumbleCount--;
                        }
                        else
                        {
                            GamePad.SetVibration(Envi.controllingPlayer, 0.0f, 0.0f);
                        }

                        #region Input

                        #region Bombキー判定
                        // A bomb is taken on the button edge that OptionDetailControl reports, and
                        // only while canUseBomb is set. Entering BOMB restores the level's normal
                        // speeds, undoing any igntSpeeds value. The rest of this frame's FALL
                        // processing still runs.
                        if (OptionDetailControl.BombRelease(oldPadState, OptionDetailControl.BombPress(newPadState)) && canUseBomb)
                        {
                            gameCount = 0;
                            playstat = PlayStat.BOMB;
                            stepLimit = gameSpeeds[scoreInfo.Level - 1];
                            stopLimit = stopSpeeds[scoreInfo.Level - 1];
                        }
                        #endregion

                        #region テトリミノ移動の判定
                        // The trial starts from the real piece; soft drop, side moves and turns
                        // all act on checkMino and are accepted or rejected together below.
                        checkMino.BasePos = fallMino.BasePos;
                        checkMino.CurrentGlyph = fallMino.CurrentGlyph;
                        checkMino.glyph = fallMino.glyph;

                        #region テトリミノの下移動の判定
                        // Soft drop repeats: one step on the first held frame, then on frames 5,
                        // 7, 9 and so on. The stick counts as Down at -0.2 or lower.
                        if (GamePad.GetState(Envi.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y <= -0.2)
                        {
                            keyRepeatDown++;
                            if (keyRepeatDown == 1 || (keyRepeatDown >= 5 && (keyRepeatDown - 5) % 2 == 0))
                            {
                                checkMino.Down();
                            }
                        }
                        else
                        {
                            keyRepeatDown = 0;
                        }
                        #endregion
                        #region テトリミノの横移動も判定（左右同時入力の場合は行わない）
                        // Left wins when both sides are held. Auto-repeat moves on the first
                        // frame, then on frames 10, 15, 20 and so on; a change of direction resets
                        // the counter through keyPressLR.
                        if (GamePad.GetState(Envi.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X <= -0.2)
                        {
                            if (keyPressLR != 1)
                            {
                                keyPressLR = 1;
                                keyRepeatLR = 0;
                            }
                            keyRepeatLR++;
                            if (keyRepeatLR == 1 || (keyRepeatLR >= 10 && keyRepeatLR % 5 == 0))
                            {
                                checkMino.Left();
                            }
                        }
                        else if (GamePad.GetState(Envi.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X >= 0.2)
                        {
                            if (keyPressLR != 2)
                            {
                                keyPressLR = 2;
                                keyRepeatLR = 0;
                            }
                            keyRepeatLR++;
                            if (keyRepeatLR == 1 || (keyRepeatLR >= 10 && keyRepeatLR % 5 == 0))
                            {
                                checkMino.Right();
                            }
                        }
                        else
                        {
                            keyPressLR = 0;
                            keyRepeatLR = 0;
                        }
                        #endregion
                        #region テトリミノの変形も判定
                        // LeftTurn steps to the next glyph and RightTurn to the previous one; when
                        // both report, only the left turn applies.
                        if (OptionDetailControl.LeftTurnRelease(oldPadState, OptionDetailControl.LeftTurnPress(newPadState)))
                        {
                            checkMino.NextGlyph();
                        }
                        else if (OptionDetailControl.RightTurnRelease(oldPadState, OptionDetailControl.RightTurnPress(newPadState)))
                        {
                            checkMino.PrevGlyph();
                        }
                        #endregion
                        #region checkMinoの条件によってfallMinoの値を更新
                        // The combined trial is checked once, so a frame that moves and turns into
                        // a blocked spot loses the whole trial. A one-row downward move that
                        // passes scores 1 point for soft drop.
                        if (Field.CanMove(Field.nodeField, checkMino))
                        {
                            if (checkMino.BasePos.Y - fallMino.BasePos.Y == 1)
                            {
                                scoreInfo.Score += 1;
                            }
                            fallMino.BasePos = checkMino.BasePos;
                            fallMino.CurrentGlyph = checkMino.CurrentGlyph;
                            fallMino.glyph = checkMino.glyph;

                        }
                        #endregion

                        #endregion

                        #endregion

                        #region 再びキーが押された場合に連続移動できるようにキー状態を保持

                        // Keeps this frame's pad for the button-edge helpers on the next frame.
                        oldPadState = newPadState;

                        #endregion

                        #region テトリミノをフィールドにセット

                        // After Field.flashField, the piece's cells are written into the field as
                        // ON_MOVEING in the piece's colour; Draw uses that type to show the moving
                        // piece.
                        Field.flashField();
                        foreach (Point minoNode in fallMino.glyph[fallMino.CurrentGlyph])
                        {
                            Field.nodeField[fallMino.BasePos.X + minoNode.X, fallMino.BasePos.Y + minoNode.Y].Light = true;
                            Field.nodeField[fallMino.BasePos.X + minoNode.X, fallMino.BasePos.Y + minoNode.Y].NodeColor = fallMino.MinoColor;
                            Field.nodeField[fallMino.BasePos.X + minoNode.X, fallMino.BasePos.Y + minoNode.Y].Nodetype = NodeType.ON_MOVEING;
                        }
                        #endregion

                        #region 着地した場合の処理

                        // フィールドの最下層又はすでにテトリミノがいる場合着地する
                        if (Field.IsTouch(Field.nodeField, fallMino))
                        {
                            // While touching, lock frames are counted, and at stopLimit (56 at
                            // level 1) the state goes to BREAK. Input is still processed during
                            // this delay, so the piece can still move or turn.
                            touchCount++;
                            if (touchCount >= stopLimit)
                            {
                                touchCount = 0;
                                playstat = PlayStat.BREAK;
                            }
                        }
                        // 着地していない場合は落下させる
                        else
                        {
                            // In the air, gravity drops the piece one row every stepLimit frames,
                            // which is every 128 frames at level 1. fallMino.Down is called
                            // directly without a CanMove check; this branch is reached only when
                            // IsTouch returned false.
                            gameCount++;
                            if (gameCount >= stepLimit)
                            {
                                gameCount = 0;
                                fallMino.Down();
                            }
                        }
                        // Popup animations advance only during FALL.
                        for (int i = 0; i < fieldScoreInfo.Length; i++)
                        {
                            fieldScoreInfo[i].Update();
                        }
                        #endregion
                        break;

                    #endregion

                    #region Break

                    // BREAK locks the piece: its cells become ON_FIELD, then Field.deleteTask
                    // reports cleared rows, where entries other than -1 count as cleared lines and
                    // a first entry of -1 means nothing was cleared.
                    case PlayStat.BREAK:
                        Field.flashField();
                        foreach (Point minoNode in fallMino.glyph[fallMino.CurrentGlyph])
                        {
                            Field.nodeField[fallMino.BasePos.X + minoNode.X, fallMino.BasePos.Y + minoNode.Y].Light = true;
                            Field.nodeField[fallMino.BasePos.X + minoNode.X, fallMino.BasePos.Y + minoNode.Y].NodeColor = fallMino.MinoColor;
                            Field.nodeField[fallMino.BasePos.X + minoNode.X, fallMino.BasePos.Y + minoNode.Y].Nodetype = NodeType.ON_FIELD;
                        }
                        short[] topDelLine = Field.deleteTask();
                        short lines = 0;
                        if (topDelLine[0] != -1)
                        {
                            foreach (short l in topDelLine)
                            {
                                if (l != -1) lines++;
                            }
                            // Score grows faster than the line count: 1, 2, 3, 4 or 5 lines give
                            // 1000, 2500, 4500, 7000 or 10000 points. The popup is placed at the
                            // row in topDelLine[lines - 1].
                            switch (lines)
                            {
                                case 1:
                                    scoreInfo.Score += 1000;
                                    AddFieldScoreInfo(fallMino.BasePos, 1, topDelLine[0]);
                                    break;

                                case 2:
                                    scoreInfo.Score += 2500;
                                    AddFieldScoreInfo(fallMino.BasePos, 2, topDelLine[1]);
                                    break;

                                case 3:
                                    scoreInfo.Score += 4500;
                                    AddFieldScoreInfo(fallMino.BasePos, 3, topDelLine[2]);
                                    break;

                                case 4:
                                    scoreInfo.Score += 7000;
                                    AddFieldScoreInfo(fallMino.BasePos, 4, topDelLine[3]);
                                    break;

                                case 5:
                                    scoreInfo.Score += 10000;
                                    AddFieldScoreInfo(fallMino.BasePos, 5, topDelLine[4]);
                                    break;

                                default:
                                    break;
                            }
                        }
                        // Level progress: cleared lines count directly, and having any ignition
                        // points adds one more, but only while that bonus cannot reach the goal by
                        // itself. For example, level 3 needs 4: from sublevel 2 with no lines the
                        // bonus gives 3, while at 3 it gives nothing.
                        sublevel += lines;
                        if (ignitionPoint.Count >= 1 && sublevel < needLines[scoreInfo.Level - 1] - 1)
                        {
                            sublevel++;
                        }
                        // Reaching the goal raises the level (capped at 15), arms the bomb and
                        // loads the new speeds. sublevel restarts at 0, so surplus lines are
                        // dropped: clearing 3 lines at level 1, which needs 1, still leaves
                        // sublevel at 0.
                        if (sublevel >= needLines[scoreInfo.Level - 1])
                        {
                            if (scoreInfo.Level < 15)
                            {
                                scoreInfo.Level++;
                                canUseBomb = true;
                                stepLimit = gameSpeeds[scoreInfo.Level - 1];
                                stopLimit = stopSpeeds[scoreInfo.Level - 1];
                            }
                            else
                            {
                                canUseBomb = true;
                            }
                            sublevel = 0;
                        }
                        #region GameOver判定

                        // The game is over when any placed cell, lit or not, lies in rows 0 to 4
                        // and columns 11 to 15, the hidden area around the spawn point (11, 0).
                        for (int i = 0; i <= 4; i++)
                        {
                            for (int j = 11; j <= 15; j++)
                            {
                                if (Field.nodeField[j, i].Nodetype == NodeType.ON_FIELD || Field.nodeField[j, i].Nodetype == NodeType.ON_FIELD_NOLIGHT)
                                {
                                    gameCount = 0;
                                    playstat = PlayStat.GAMEOVER;
                                }
                            }
                        }
                        #endregion
                        // The next piece is taken even on game over, so the queue advances once on
                        // every lock.
                        NextMino(nextBlock.PushBlock());
                        if (playstat != PlayStat.GAMEOVER)
                        {
                            playstat = PlayStat.FALL;
                        }
                        break;

                    #endregion

                    #region Bomb

                    // BOMB waits for Synth.CurrentFrame to reach 0 before starting, then sweeps
                    // for 32 frames. Every second frame it sounds columns 5 and 20 at row 20 -
                    // gameCount / 2, covering rows 20 down to 5.
                    case PlayStat.BOMB:
                        if (Synth.CurrentFrame == 0)
                        {
                            bombOn = true;
                            if (OptionDetailControl.optionDetail.vibration == 1)
                            {
                                GamePad.SetVibration(Envi.controllingPlayer, (float)OptionDetailControl.optionDetail.vibrationStrength / 100, (float)OptionDetailControl.optionDetail.vibrationStrength / 100);
                            }
                        }
                        if (bombOn)
                        {
                            if (gameCount % 2 == 0)
                            {
                                Synth.makeOneSound(new Point(5, 20 - gameCount / 2), contents);
                                Synth.makeOneSound(new Point(20, 20 - gameCount / 2), contents);
                            }
                            gameCount++;
                            // At frame 32 every cell in columns 5 to 20 and rows 0 to 20 is reset
                            // by Field.nodeInit. The piece in flight is replaced by a new one, the
                            // bomb is used up and play resumes.
                            if (gameCount >= 32)
                            {
                                for (short i = 0; i < 21; i++)
                                {
                                    for (short j = 5; j < 21; j++)
                                    {
                                        Field.nodeInit(j, i);
                                    }
                                }
                                GamePad.SetVibration(Envi.controllingPlayer, 0.0f, 0.0f);
                                NextMino(nextBlock.PushBlock());
                                gameCount = 0;
                                canUseBomb = false;
                                bombOn = false;
                                playstat = PlayStat.FALL;
                            }
                        }
                        break;

                    #endregion

                    #region GameOver

                    // GAMEOVER is a 600-frame sequence. For gameCount 0 to 255 one cell per frame
                    // is greyed, walking backwards from the bottom right: 0 gives cnt 255, rem 15
                    // and div 15, so cell (20, 20); 255 gives cell (5, 5).
                    case PlayStat.GAMEOVER:
                        GamePad.SetVibration(Envi.controllingPlayer, 0.0f, 0.0f);
                        if ( 0 <= gameCount && gameCount <= 255)
                        {
                            int cnt = 255 - gameCount;
                            int rem = cnt % 16;
                            int div = cnt / 16;
                            Field.nodeField[rem + 5, div + 5].NodeColor = new Color((byte)64, (byte)64, (byte)64);
                        }
                        // The black overlay alpha rises by 2 for each gameCount from 128 to 256,
                        // reaching 258, which Draw clamps to 255; Synth.FadeVolume is called on
                        // each frame from 200 to 500.
                        if (128 <= gameCount && gameCount <= 256)
                        {
                            fadeCount += 2;
                        }
                        if (200 <= gameCount && gameCount <= 500)
                        {
                            Synth.FadeVolume(contents,0.0033f);
                        }
                        // At 600, trial mode returns to the menu; otherwise the score goes to
                        // HiScoreControl and the state becomes RANKING_WITH_SAVE. gameCount keeps
                        // counting afterwards, so this runs once.
                        if (gameCount == 600)
                        {
                            if (Guide.IsTrialMode == true)
                            {
                                GameState.CurrentState = State.MENU;
                            }
                            else
                            {
                                #region ハイスコア判定
                                HiScoreControl.UpdateHiScore(scoreInfo);
                                GameState.CurrentState = State.RANKING_WITH_SAVE;
                                #endregion
                            }
                        }
                        gameCount++;
                        break;
                    #endregion
                }
                #region Ignition
                // Ignition scoring runs in every state except READY. Points are gathered only when
                // Synth.CurrentFrame is 0: the list and the bonus are cleared, then every cell
                // from 6 to 19 on both axes with an ignition value of 1 or more is listed and
                // scored by its row band.
                if (playstat != PlayStat.READY)
                {
                    Ignition.UpdateIgnitionField();
                    if (Synth.CurrentFrame == 0)
                    {
                        ignitionPoint = new List<Point>();
                        ignitionScore = 0;
                    }
                    for (int j = 6; j < 20; j++)
                    {
                        for (int i = 6; i < 20; i++)
                        {
                            // A cell whose ignition value is exactly 1 spawns a popup on any
                            // frame, limited by the five-slot pool.
                            if (Ignition.ignitionField[i, j] == 1)
                            {
                                AddFieldScoreInfo(i, j);
                            }
                            // Bands pay more near the top: rows 5 to 8 give 400, rows 9 to 12 give
                            // 300, rows 13 to 16 give 200 and rows 17 to 20 give 100. Only rows 6
                            // to 19 are scanned, so rows 5 and 20 never count. Nothing is added
                            // during GAMEOVER.
                            if (Ignition.ignitionField[i, j] >= 1 && Synth.CurrentFrame == 0)
                            {
                                ignitionPoint.Add(new Point(i, j));
                                if (j >= 5 && j <= 8)
                                {
                                    if (playstat != PlayStat.GAMEOVER)
                                    {
                                        scoreInfo.Score += 400;
                                        ignitionScore += 400;
                                    }
                                }
                                else if (j >= 9 && j <= 12)
                                {
                                    if (playstat != PlayStat.GAMEOVER)
                                    {
                                        scoreInfo.Score += 300;
                                        ignitionScore += 300;
                                    }
                                }
                                else if (j >= 13 && j <= 16)
                                {
                                    if (playstat != PlayStat.GAMEOVER)
                                    {
                                        scoreInfo.Score += 200;
                                        ignitionScore += 200;
                                    }
                                }
                                else if (j >= 17 && j <= 20)
                                {
                                    if (playstat != PlayStat.GAMEOVER)
                                    {
                                        scoreInfo.Score += 100;
                                        ignitionScore += 100;
                                    }
                                }
                                // With three or more points found, a rumble is requested when the
                                // sweep is at column 7, 11, 15 or 19.
                                if (Synth.CurrentXPos == 7 || Synth.CurrentXPos == 11 || Synth.CurrentXPos == 15 || Synth.CurrentXPos == 19)
                                {
                                    if (ignitionPoint.Count >= 3 && OptionDetailControl.optionDetail.vibration == 1)
                                    {
                                        rumbleCount = 4;
                                    }
                                }
                                // Any ignition point switches gravity to the faster igntSpeeds
                                // entry, 96 instead of 128 frames per row at level 1.
                                stepLimit = igntSpeeds[scoreInfo.Level - 1];
                            }
                        }
                    }
                    // With no points, the bonus and normal gravity are restored on every frame.
                    // With points, at Synth frame 4 the next listed cell is sounded, cycling 1 to
                    // Count (for 3 points: 1, 2, 3, 1 and so on), except during BOMB.
                    if (ignitionPoint.Count == 0)
                    {
                        ignitionScore = 0;
                        stepLimit = gameSpeeds[scoreInfo.Level - 1];
                    }
                    else if (Synth.CurrentFrame == 4)
                    {
                        ignitionSoundId++;
                        if (ignitionSoundId > ignitionPoint.Count)
                        {
                            ignitionSoundId = 1;
                        }
                        if (playstat != PlayStat.BOMB)
                        {
                            Synth.makeOneSound(ignitionPoint[ignitionSoundId - 1], contents);
                        }
                    }
                    // The count wraps at 48, so Draw's division by 3 stays within 16 animation
                    // frames.
                    nodeFlashAnimeCount++;
                    if (nodeFlashAnimeCount >= 48)
                    {
                        nodeFlashAnimeCount = 0;
                    }
                    // Synth keeps ticking until the GAMEOVER sequence passes 500, the frame where
                    // the volume fade ends. If vibration is on, rumble is requested at sweep
                    // column 5 on any count, at column 13 with at least one point, and at columns
                    // 9 or 17 with at least two.
                    if (playstat != PlayStat.GAMEOVER || gameCount <= 500)
                    {
                        Synth.tick(Field.nodeField, contents);
                        if (((Synth.CurrentXPos == 5 && ignitionPoint.Count >= 0)
                            || (Synth.CurrentXPos == 13 && ignitionPoint.Count >= 1)
                            || ((Synth.CurrentXPos == 9 || Synth.CurrentXPos == 17) && ignitionPoint.Count >= 2))
                            && OptionDetailControl.optionDetail.vibration == 1)
                        {
                            rumbleCount = 4;
                        }
                    }

                }
                #endregion
            }
            #region Pause時の処理
            else
            {
                // While paused the motors are off, and a Start edge resumes the saved state. The
                // Start press that caused the pause was stored as oldPadState at the end of that
                // frame, so holding that same press cannot unpause.
                GamePad.SetVibration(Envi.controllingPlayer, 0.0f, 0.0f);
				GamePadState gamePadState = GamePad.GetState(Envi.controllingPlayer);
				GamePadButtons gamePadButtons = gamePadState.Buttons;
                if (gamePadButtons.Start == ButtonState.Pressed)
                {
                    if (oldPadState.Buttons.Start == ButtonState.Released)
                    {
                        playstat = oldPlaystat;
                    }
                }
                #region 退室時の処理（ポーズ画面からBackボタンを押した時）
                gamePadState = GamePad.GetState(Envi.controllingPlayer);
                gamePadButtons = gamePadState.Buttons;
                // A Back edge quits to GAMEOVER starting from gameCount 0; it is checked after
                // Start, so when both are new presses the game ends.
                if (gamePadButtons.Back == ButtonState.Pressed)
                {
                    if (oldPadState.Buttons.Back == ButtonState.Released)
                    {
                        gameCount = 0;
                        playstat = PlayStat.GAMEOVER;
                    }
                }
                #endregion
            
            }

            #endregion
			// The pad is read fresh here, replacing the copy stored during FALL, so every state
			// compares against this frame on the next one.
			oldPadState = GamePad.GetState(Envi.controllingPlayer);
        }

        /// <summary>
        /// ●
        /// ●●●
        ///   ●
        /// </summary>
        /// <param name="j"> Indexは-1～16</param>
        /// <param name="i"> Indexは-1～16</param>
        /// <returns></returns>
        public static bool CheckIgnitionTarget(int j, int i)
        {
            // Tests whether the lit cell at visible column j and row i (field index + 5) has the
            // pattern that earns an ignition target marker in Draw. Cells on the visible border,
            // or with a lit left or right neighbour, are rejected first. Columns j-1, j and j+1
            // are then checked in turn; shape stays 0 until a column matches one of two vertical
            // patterns, 1 (marked F) or 2 (marked R), and later columns must fit that pattern.
            int shape = 0;
            if (Field.nodeField[j + 5 - 1, i + 5].Light == true || Field.nodeField[j + 5 + 1, i + 5].Light == true)
            {
                return false;
            }
            if (j == 0 || j == 15 || i == 0 || i == 15)
            {
                return false;
            }

            #region 点火地点の位置を調べる
            // Before the right column is checked, the chosen pattern also needs row i+2 (shape 1)
            // or row i-2 (shape 2) to be dark across all three columns.
            for (int x = -1; x <= 1; x++)
            {

                if (x == 1)
                {
                    switch (shape)
                    {
                        // F
                        case 1:
                            for (int y = -1; y <= 1; y++)
                            {
                                if (Field.nodeField[j + 5 + y, i + 5 + 2].Light == true)
                                {
                                    return false;
                                }
                            }
                            break;
                        case 2:
                            for (int y = -1; y <= 1; y++)
                            {
                                if (Field.nodeField[j + 5 + y, i + 5 - 2].Light == true)
                                {
                                    return false;
                                }
                            }
                            break;
                    }
                }

                switch (shape)
                {
                    // With no pattern yet, an all-dark column passes except on the right, where it
                    // fails. The centre may stand alone vertically. Otherwise a dark-above,
                    // lit-below layout picks shape 1 and a lit-above layout picks shape 2, and
                    // anything else fails. Shape 1 also fails when i is 14 or more, which keeps
                    // row i+2 inside the visible rows 0 to 15.
                    case 0:
                        if (Field.nodeField[j + 5 + x, i + 5 - 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 0].Light == false && Field.nodeField[j + 5 + x, i + 5 + 1].Light == false)   //    0
                        {
                            if (x == 1)
                            {
                                return false;
                            }
                        }
                        else if (x == 0 && Field.nodeField[j + 5 + x, i + 5 - 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 1].Light == false)
                        {
                        }
                        else if (x == 0 && Field.nodeField[j + 5 + x, i + 5 - 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 1].Light == true && Field.nodeField[j + 5 + x, i + 5 + 2].Light == false)
                        {
                            if (i >= 14)
                            {
                                return false;
                            }
                            shape = 1;
                        }
                        else if (Field.nodeField[j + 5 + x, i + 5 - 2].Light == false && Field.nodeField[j + 5 + x, i + 5 - 1].Light == true && Field.nodeField[j + 5 + x, i + 5 + 1].Light == false)
                        {
                            shape = 2;
                        }
                        else if (Field.nodeField[j + 5 + x, i + 5 - 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 0].Light == false && Field.nodeField[j + 5 + x, i + 5 + 1].Light == true && Field.nodeField[j + 5 + x, i + 5 + 2].Light == false)
                        {
                            if (i >= 14)
                            {
                                return false;
                            }
                            shape = 1;
                        }
                        else if (Field.nodeField[j + 5 + x, i + 5 - 2].Light == false && Field.nodeField[j + 5 + x, i + 5 - 1].Light == true && Field.nodeField[j + 5 + x, i + 5 + 0].Light == false && Field.nodeField[j + 5 + x, i + 5 + 1].Light == false)
                        {
                            shape = 2;
                        }
                        else
                        {
                            return false;
                        }
                        break;

                    // Shape 1: a column passes if, among rows i-1 to i+2, only row i+1 is lit; the
                    // right column may also be all dark, and the centre may have rows i and i+1
                    // lit.
                    case 1:
                        // F
                        if (i >= 14)
                        {
                            return false;
                        }
                        if (Field.nodeField[j + 5 + x, i + 5 - 1].Light == true || Field.nodeField[j + 5 + x, i + 5 + 0].Light == true || Field.nodeField[j + 5 + x, i + 5 + 1].Light == false || Field.nodeField[j + 5 + x, i + 5 + 2].Light == true)
                        {
                            if (x == 1 && (Field.nodeField[j + 5 + x, i + 5 - 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 0].Light == false && Field.nodeField[j + 5 + x, i + 5 + 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 2].Light == false))
                            {
                            }
                            else if (x == 0 && (Field.nodeField[j + 5 + x, i + 5 - 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 0].Light == true && Field.nodeField[j + 5 + x, i + 5 + 1].Light == true && Field.nodeField[j + 5 + x, i + 5 + 2].Light == false))
                            {
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;

                    // Shape 2, the mirror case: a column passes if, among rows i-2 to i+1, only
                    // row i-1 is lit; the right column may also be all dark, and the centre may
                    // have rows i-1 and i lit.
                    case 2:
                        // R
                        if (Field.nodeField[j + 5 + x, i + 5 - 2].Light == true || Field.nodeField[j + 5 + x, i + 5 - 1].Light == false || Field.nodeField[j + 5 + x, i + 5 + 0].Light == true || Field.nodeField[j + 5 + x, i + 5 + 1].Light == true)
                        {
                            if (x == 1 && (Field.nodeField[j + 5 + x, i + 5 - 2].Light == false && Field.nodeField[j + 5 + x, i + 5 - 1].Light == false && Field.nodeField[j + 5 + x, i + 5 + 0].Light == false && Field.nodeField[j + 5 + x, i + 5 + 1].Light == false))
                            {
                            }
                            else if (x == 0 && (Field.nodeField[j + 5 + x, i + 5 - 2].Light == false && Field.nodeField[j + 5 + x, i + 5 - 1].Light == true && Field.nodeField[j + 5 + x, i + 5 + 0].Light == true && Field.nodeField[j + 5 + x, i + 5 + 1].Light == false))
                            {
                            }
                            else
                            {
                                return false;
                            }
                        }
                        break;
                }
            }
            #endregion
            // All three columns fitted the pattern.
            return true;
        }

        /// <summary>
        /// Renders one frame. It expects a sprite batch to be already begun, because it ends that
        /// batch first; it draws the field and marks with additive blending, then restarts the
        /// batch with non-premultiplied blending for popups, HUD and overlays, and leaves that
        /// batch open. While paused it draws only the pause text in the active batch. The field is
        /// 16 by 16 cells of 40 pixels starting at (320, 36) and shows field indices 5 to 20.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, Contents contents)
        {
            if (playstat != PlayStat.PAUSE)
            {
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                #region update
              
                #region フィールドを描くフェイズ

                // 背景（陰）
                for (int i = 0; i < 16; i++)
                {
                    for (int j = 0; j < 16; j++)
                    {
                        float yPos, xPos;
                        xPos = 320 + 40 * j;
                        yPos = 36 + 40 * i;

                        // Shadow grid: the column under the Synth sweep is brighter, and the whole
                        // grid dims to 64 during GAMEOVER.
                        if (playstat != PlayStat.GAMEOVER)
                        {
                            if (Synth.CurrentXPos == j + 5)
                            {
                                spriteBatch.Draw(contents.nodeDefault, new Vector2(xPos, yPos), new Color((byte)168, (byte)168, (byte)168, (byte)128));
                            }
                            else
                            {
                                spriteBatch.Draw(contents.nodeDefault, new Vector2(xPos, yPos), new Color((byte)128, (byte)128, (byte)128, (byte)128));
                            }
                        }
                        else
                        {
                            spriteBatch.Draw(contents.nodeDefault, new Vector2(xPos, yPos), new Color((byte)64, (byte)64, (byte)64, (byte)128));
                        }
                    }
                }
                // フィールド、ミノ、点火センサー、ボム、ネクストブロック
                for (int i = 0; i < 16; i++)
                {
                    for (int j = 0; j < 16; j++)
                    {
                        float yPos, xPos;
                        xPos = 320 + 40 * j;
                        yPos = 36 + 40 * i;

                        // For lit cells, block faces are hidden during a bomb sweep, but their
                        // glow below is still drawn.
                        if (Field.nodeField[j + 5, i + 5].Light == true)
                        {
                            if (!bombOn)
                            {
                                spriteBatch.Draw(contents.nodeDefault, new Vector2(xPos, yPos), Field.nodeField[j + 5, i + 5].NodeColor);
                                // The ignition target marker appears only up to level 5, spinning
                                // around its centre by realRotate and pulsing with
                                // ignitionTargetAnime.
                                if (CheckIgnitionTarget(j, i) && playstat != PlayStat.GAMEOVER && scoreInfo.Level <= 5)
                                {
                                    spriteBatch.Draw(contents.ignitionTarget, new Vector2(xPos + 19.5f, yPos + 19.5f), null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Clamp(ignitionTargetAnime, 0.0f, 255.0f)), MathHelper.ToRadians(realRotate), new Vector2(19.5f, 19.5f), 1.0f, SpriteEffects.None, 0);
                                }
                                // The moving piece gets an overlay from a 4 by 4 sheet of 40-pixel
                                // frames: nodeFlashAnimeCount / 3 gives frame 0 to 15, placed at
                                // column frame % 4 and row frame / 4. In BREAK the face is drawn a
                                // second time, which brightens it under additive blending.
                                if (Field.nodeField[j + 5, i + 5].Nodetype == NodeType.ON_MOVEING)
                                {
                                    if (playstat == PlayStat.BREAK)
                                    {
                                        spriteBatch.Draw(contents.nodeDefault, new Vector2(xPos, yPos), Field.nodeField[j + 5, i + 5].NodeColor);
                                    }
                                    // When the sweep is on column 5, 9, 13 or 17 the overlay
                                    // flashes with alpha 255 - 24 per Synth frame, giving 255 at
                                    // frame 0 and 135 at frame 5; otherwise the alpha stays at
                                    // 128.
                                    if (Synth.CurrentXPos == 5 || Synth.CurrentXPos == 9 || Synth.CurrentXPos == 13 || Synth.CurrentXPos == 17)
                                    {
                                        int flashAlpha = 255 - Synth.CurrentFrame * 24;
                                        spriteBatch.Draw(contents.crMinoAnime, new Vector2(xPos, yPos), new Rectangle(40 * ((nodeFlashAnimeCount / 3) % 4), 40 * ((nodeFlashAnimeCount / 3) / 4), 40, 40), new Color(255, 255, 255, (int)MathHelper.Clamp(flashAlpha, 0.0f, 255.0f)));
                                    }
                                    else
                                    {
                                        spriteBatch.Draw(contents.crMinoAnime, new Vector2(xPos, yPos), new Rectangle(40 * ((nodeFlashAnimeCount / 3) % 4), 40 * ((nodeFlashAnimeCount / 3) / 4), 40, 40), new Color((byte)255, (byte)255, (byte)255, (byte)128));
                                    }
                                }
                            }
                            // Glow: the sweep column plays frames from Synth.CurrentFrame, or from
                            // gameCount / 2 during the first 16 bomb frames. The column just
                            // behind the sweep, which is column 20 when the sweep is on column 5,
                            // plays frames 8 later. Other cells show a plain glow. Extra copies of
                            // the same sprite add brightness.
                            int animeCount = Synth.CurrentFrame;
                            byte panelAlpha = 255;
                            if (j + 5 == Synth.CurrentXPos || (bombOn && gameCount <= 16))
                            {
                                int lightframe = animeCount;
                                if (bombOn)
                                {
                                    lightframe = gameCount / 2;
                                }
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(0, 0, 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(256 * (lightframe % 4), 256 * (lightframe / 4), 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(256 * (lightframe % 4), 256 * (lightframe / 4), 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                            }
                            else if (j + 5 == Synth.CurrentXPos - 1 || j + 5 == Synth.CurrentXPos + 15 || (bombOn && gameCount > 32))
                            {
                                int lightframe = animeCount + 8;
                                if (bombOn)
                                {
                                    lightframe = (gameCount + 16) / 2;
                                }
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(0, 0, 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(256 * (lightframe % 4), 256 * (lightframe / 4), 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(256 * (lightframe % 4), 256 * (lightframe / 4), 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                            }
                            else
                            {
                                // During a bomb the plain glow fades in with alpha 255 - 255 * (32
                                // - gameCount) / 16, so gameCount 17 gives 16 and gameCount 24
                                // gives 128.
                                if (bombOn)
                                {
                                    panelAlpha = (byte)(255 - 255 * (32 - gameCount) / 16);
                                }
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(0, 0, 256, 256), new Color(Field.nodeField[j + 5, i + 5].NodeColor, panelAlpha));

                            }
                            // Cells that Ignition marks get two more glow copies, eight frames
                            // ahead of the Synth frame.
                            if (Ignition.ignitionField[j + 5, i + 5] >= 1)
                            {
                                animeCount += 8;
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(256 * (animeCount % 4), 256 * (animeCount / 4), 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                                spriteBatch.Draw(contents.light, new Vector2(xPos - 107, yPos - 107), new Rectangle(256 * (animeCount % 4), 256 * (animeCount / 4), 256, 256), Field.nodeField[j + 5, i + 5].NodeColor);
                            }
                        }
                        // Top row only: while the piece's base is in hidden rows 0 to 4, a faint
                        // nodeAppend marks each column that holds a moving cell there.
                        if (i == 0)
                        {
                            if ((playstat == PlayStat.FALL || playstat == PlayStat.GAMEOVER) && fallMino.BasePos.Y >= 0 && fallMino.BasePos.Y < 5)
                            {
                                for (int loop = 0; loop < 5; loop++)
                                {
                                    if (Field.nodeField[j + 5, loop].Nodetype == NodeType.ON_MOVEING)
                                    {
                                        spriteBatch.Draw(contents.nodeAppend, new Vector2(xPos, yPos), new Color((byte)255, (byte)255, (byte)255, (byte)64));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region リスト
                // Level progress column: 36 slots stacked upward from y 661, 18 pixels apart.
                // Slots below the needLines entry are done (sheet x 0) or pending (x 18), and the
                // rest use x 36. Pulsing slots are drawn (9 - CurrentFrame) / 2 times, giving 4
                // copies at frame 0 and none from frame 8; done slots pulse on sweep columns 5, 9,
                // 13 and 17, pending ones only at column 5 outside READY.
                for (int i = 0; i < 36; i++)
                {
                    if (i < needLines[scoreInfo.Level - 1])
                    {
                        if (i < sublevel)
                        {
                            if (Synth.CurrentXPos == 5 || Synth.CurrentXPos == 9 || Synth.CurrentXPos == 13 || Synth.CurrentXPos == 17)
                            {
                                for (int loop = 0; loop < (9 - Synth.CurrentFrame) / 2; loop++)
                                {
                                    spriteBatch.Draw(contents.mark, new Rectangle(280, 661 - 18 * i, 18, 18), new Rectangle(0, 0, 18, 18), Color.White);   //シアン
                                }
                            }
                            else
                            {
                                spriteBatch.Draw(contents.mark, new Rectangle(280, 661 - 18 * i, 18, 18), new Rectangle(0, 0, 18, 18), Color.White);   //シアン
                            }
                        }
                        else
                        {
                            if (Synth.CurrentXPos == 5 && playstat != PlayStat.READY)
                            {
                                for (int loop = 0; loop < (9 - Synth.CurrentFrame) / 2; loop++)
                                {
                                    spriteBatch.Draw(contents.mark, new Rectangle(280, 661 - 18 * i, 18, 18), new Rectangle(18, 0, 18, 18), Color.White);   //ブラック
                                }
                            }
                            else
                            {
                                spriteBatch.Draw(contents.mark, new Rectangle(280, 661 - 18 * i, 18, 18), new Rectangle(18, 0, 18, 18), Color.White);   //ブラック
                            }
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(contents.mark, new Rectangle(280, 661 - 18 * i, 18, 18), new Rectangle(36, 0, 18, 18), Color.White);   //緑
                    }
                }
                // 点火目標値
                // 7
                int markPositionSource = 18;     //再生しない
                // Ignition bands: each band has 4, 3, 2 or 1 marks, matching its 400, 300, 200 or
                // 100 points. When any listed point lies in a band's rows, its marks switch to
                // sheet x 0 and are drawn (9 - CurrentFrame) / 4 times, which is 2 at frame 0 and
                // none from frame 6; otherwise one copy at x 18 is drawn.
                int upperLimit = 1;               //再生しない

                for (int i = 0; i < ignitionPoint.Count; i++)
                {
                    if (ignitionPoint[i].Y >= 5 && ignitionPoint[i].Y <= 8)
                    {
                        markPositionSource = 0;    //シアン
                        upperLimit = (9 - Synth.CurrentFrame) / 4;
                        break;
                    }
                }
                for (int i = 0; i < upperLimit; i++)
                {
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 44, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 84, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 124, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 164, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                }
                // A divider line under each band.
                spriteBatch.Draw(contents.whiteDot, new Rectangle(977, 195, 23, 1), null, new Color((byte)255, (byte)255, (byte)255, (byte)128));

                // 6
                markPositionSource = 18;     //再生しない
                upperLimit = 1;               //再生しない

                for (int i = 0; i < ignitionPoint.Count; i++)
                {
                    if (ignitionPoint[i].Y >= 9 && ignitionPoint[i].Y <= 12)
                    {
                        markPositionSource = 0;    //シアン
                        upperLimit = (9 - Synth.CurrentFrame) / 4;
                        break;
                    }
                }
                for (int i = 0; i < upperLimit; i++)
                {
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 225, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 265, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 305, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                }
                spriteBatch.Draw(contents.whiteDot, new Rectangle(977, 355, 23, 1), null, new Color((byte)255, (byte)255, (byte)255, (byte)128));

                // 5
                markPositionSource = 18;     //再生しない
                upperLimit = 1;               //再生しない

                for (int i = 0; i < ignitionPoint.Count; i++)
                {
                    if (ignitionPoint[i].Y >= 13 && ignitionPoint[i].Y <= 16)
                    {
                        markPositionSource = 0;    //シアン
                        upperLimit = (9 - Synth.CurrentFrame) / 4;
                        break;
                    }
                }
                for (int i = 0; i < upperLimit; i++)
                {
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 407, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 447, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                }
                spriteBatch.Draw(contents.whiteDot, new Rectangle(977, 515, 23, 1), null, new Color((byte)255, (byte)255, (byte)255, (byte)128));

                // 4
                markPositionSource = 18;     //再生しない
                upperLimit = 1;               //再生しない

                for (int i = 0; i < ignitionPoint.Count; i++)
                {
                    if (ignitionPoint[i].Y >= 17 && ignitionPoint[i].Y <= 20)
                    {
                        markPositionSource = 0;    //シアン
                        upperLimit = (9 - Synth.CurrentFrame) / 4;
                        break;
                    }
                }
                for (int i = 0; i < upperLimit; i++)
                {
                    spriteBatch.Draw(contents.mark, new Rectangle(979, 585, 18, 18), new Rectangle(markPositionSource, 0, 18, 18), Color.White);
                }

                #endregion

                // Popups, HUD and overlays use normal alpha blending.
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                #region 得点表示
                // Each active popup draws a label and a score strip, each a 17-pixel row of
                // text_feature chosen by the popup.
                for (int i = 0; i < fieldScoreInfo.Length; i++)
                {
                    if (fieldScoreInfo[i].Active)
                    {
                        spriteBatch.Draw(contents.text_feature, fieldScoreInfo[i].Position, new Rectangle(0, fieldScoreInfo[i].TextPosY, 128, 17), new Color((byte)255, (byte)255, (byte)255, fieldScoreInfo[i].Alpha));
                        spriteBatch.Draw(contents.text_feature, fieldScoreInfo[i].ScorePosition, new Rectangle(0, fieldScoreInfo[i].ScorePosY, 128, 17), new Color((byte)255, (byte)255, (byte)255, fieldScoreInfo[i].Alpha));
                    }
                }
                #endregion

                #region HUD
                #region Next

                spriteBatch.Draw(contents.text_next, new Vector2(1020.0f, 72.0f), Color.White);    //テキスト「Next」
                // The name tile at row Next[0] * 32 belongs to the first upcoming piece, followed
                // by the images of the next three pieces.
                spriteBatch.Draw(contents.minoName, new Rectangle(1106, 72, 32, 32), new Rectangle(0, nextBlock.Next[0] * 32, 32, 32), Color.White);
                spriteBatch.Draw(contents.minos[nextBlock.Next[0]], new Vector2(1020.0f, 102.0f), Color.White);
                spriteBatch.Draw(contents.minos[nextBlock.Next[1]], new Vector2(1020.0f, 232.0f), Color.White);
                spriteBatch.Draw(contents.minos[nextBlock.Next[2]], new Vector2(1020.0f, 362.0f), Color.White);


                #endregion

                #region Bomb

                spriteBatch.Draw(contents.text_bomb, new Vector2(1020.0f, 512.0f), Color.White);    //テキスト「Bomb」
                // The bomb icon shows only while canUseBomb is set; its frame is always drawn.
                if (canUseBomb)
                {
                    spriteBatch.Draw(contents.bomb, new Vector2(1020.0f, 542.0f), Color.White);
                }
                spriteBatch.Draw(contents.table, new Vector2(1020.0f, 542.0f), Color.White);

                #endregion

                #region Score

                spriteBatch.Draw(contents.text_score, new Vector2(180.0f, 380.0f), Color.White);   //テキスト「Score」
                byte numAlpha = 128;
                // Score digits are drawn rotated 270 degrees, 48 pixels apart up the screen from y
                // 504. Leading zeros are drawn at alpha 128 until the first non-zero digit or the
                // last digit, and every digit after that is drawn at 255.
                for (short k = 0; k < 9; k++)
                {
                    if (int.Parse(scoreInfo.ScoreString().Substring(k, 1)) > 0 || k == 8)
                    {
                        numAlpha = 255;
                    }
                    spriteBatch.Draw(contents.numbers, new Vector2(230, 504 - 48 * (float)k), new Rectangle(49 * int.Parse(scoreInfo.ScoreString().Substring(k, 1)), 0, 49, 32), new Color((byte)255, (byte)255, (byte)255, numAlpha), MathHelper.ToRadians(270.0f), new Vector2(0.0f, 0.0f), 1, SpriteEffects.None, 0);
                }
                // The ignition bonus has five digits from ToString("00000"). Digits start
                // invisible at alpha 0; at the first non-zero digit a plus sign goes one slot
                // before it, and all later digits are shown. For example, 1200 gives "01200": the
                // plus takes slot 0 and 1200 follows. A bonus of 0 draws nothing visible.
                numAlpha = 0;
                bool isFirstLoop = false;
                for (short k = 0; k < 5; k++)
                {
                    if (int.Parse(ignitionScore.ToString("00000").Substring(k, 1)) > 0 && !isFirstLoop)
                    {
                        numAlpha = 255;
                        spriteBatch.Draw(contents.plus, new Vector2(190, 312 - 48 * (float)(k - 1)), null, new Color((byte)255, (byte)244, (byte)92, numAlpha), MathHelper.ToRadians(270.0f), new Vector2(0.0f, 0.0f), 1, SpriteEffects.None, 0);
                        isFirstLoop = true;
                    }
                    spriteBatch.Draw(contents.numbers, new Vector2(190, 312 - 48 * (float)k), new Rectangle(49 * int.Parse(ignitionScore.ToString("00000").Substring(k, 1)), 0, 49, 32), new Color((byte)255, (byte)244, (byte)92, numAlpha), MathHelper.ToRadians(270.0f), new Vector2(0.0f, 0.0f), 1, SpriteEffects.None, 0);
                }
                #endregion

                #region Level

                spriteBatch.Draw(contents.text_level, new Vector2(180.0f, 545.0f), Color.White);
                // The two level digits follow the same leading-zero rule as the score.
                numAlpha = 128;
                for (short k = 0; k < 2; k++)
                {
                    if (int.Parse(scoreInfo.LevelString().Substring(k, 1)) > 0 || k == 1)
                    {
                        numAlpha = 255;
                    }
                    spriteBatch.Draw(contents.numbers, new Vector2(230, 660 - 48 * (float)k), new Rectangle(49 * int.Parse(scoreInfo.LevelString().Substring(k, 1)), 0, 49, 32), new Color((byte)255, (byte)255, (byte)255, numAlpha), MathHelper.ToRadians(270.0f), new Vector2(0.0f, 0.0f), 1, SpriteEffects.None, 0);
                }

                #endregion
                #endregion

                #region フィールドフェイズ画面

                #region GameOverの表示(フェードアウト時に重ねて表示)
				// Game over fade: a full-screen black layer at alpha fadeCount.
				if (playstat == PlayStat.GAMEOVER)
                {
					spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Clamp(fadeCount, 0.0f, 255.0f)));
				}
                #endregion

                #region READYの表示
				// READY text shows from frame 50 to 100 and GO from frame 101 to 130; frame 100
				// takes the first branch.
				if (playstat == PlayStat.READY)
				{
					if (gameCount >= 50 && gameCount <= 100)
					{
						spriteBatch.Draw(contents.text_ready, new Vector2(384f, 340f), Color.White);
					}
					else if (gameCount >= 100 && gameCount <= 130)
					{
						spriteBatch.Draw(contents.text_go, new Vector2(384f, 340f), Color.White);
					}
				}
                #endregion

                #region GAMEOVERの表示
                else if (playstat == PlayStat.GAMEOVER)
                {
                    // GAME OVER text is at full alpha from frame 221 to 244; after that its alpha
                    // is 1000 - 2 * gameCount clamped to 255, which stays full until 372 and
                    // reaches 0 at 500.
                    if (gameCount > 220 && gameCount < 245)
                    {
                        spriteBatch.Draw(contents.text_gameover, new Vector2(384f, 340f), Color.White);
                    }
                    else if (gameCount >= 245 && gameCount <= 500)
                    {
                        spriteBatch.Draw(contents.text_gameover, new Vector2(384f, 340f), new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Clamp(1000 - gameCount * 2, 0, 255)));
                    }
                }
                #endregion

                #endregion
                #endregion
            }
            #region Pause表示画面
            else
            {
				// Pause screen: the pause title, plus Strings.PAUSE passed through Util.BR.
				spriteBatch.Draw(contents.text_pause, new Vector2(384f, 340f), Color.White);
				spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.PAUSE), new Vector2(400f, 600f), Color.White);
			}
            #endregion
        }

        /// <summary>
        /// Popup for a line clear: x comes from the piece's base column (BasePos.X * 40 + 160) and
        /// y from the clear row ((row - 5) * 40). The text rows are 34 * (lines - 1) and 17 below
        /// that, so 3 lines use rows 68 and 85. Only the first inactive slot is filled.
        /// </summary>
        private static void AddFieldScoreInfo(Point minoBasePos, short lines, short topDelLine)
        {
            for (int i = 0; i < fieldScoreInfo.Length; i++)
            {
                if (!fieldScoreInfo[i].Active)
                {
                    fieldScoreInfo[i] = new FieldScoreInfo(
                        minoBasePos.X * 40 + 160, (topDelLine - 5) * 40,
                        34 * (lines - 1), 34 * (lines - 1) + 17);
                    break;
                }
            }
        }
        /// <summary>
        /// Popup for an ignition cell at field index (x, y), placed at ((x - 5) * 40 + 270, (y - 5)
        /// * 40 + 40). It uses label row 170 and a score row chosen by band: 238, 221, 204 or 187
        /// for rows 5 to 8, 9 to 12, 13 to 16 or 17 to 20. A row outside 5 to 20 adds nothing.
        /// </summary>
        private static void AddFieldScoreInfo(int nodePosX, int nodePosY)
        {
            //Indexは-1～16

            for (int i = 0; i < fieldScoreInfo.Length; i++)
            {
                if (!fieldScoreInfo[i].Active)
                {
                    if (nodePosY >= 5 && nodePosY <= 8)
                    {
                        fieldScoreInfo[i] = new FieldScoreInfo((nodePosX - 5) * 40 + 270, (nodePosY - 5) * 40 + 40, 170, 238);
                        break;
                    }
                    else if (nodePosY >= 9 && nodePosY <= 12)
                    {
                        fieldScoreInfo[i] = new FieldScoreInfo((nodePosX - 5) * 40 + 270, (nodePosY - 5) * 40 + 40, 170, 221);
                        break;
                    }
                    else if (nodePosY >= 13 && nodePosY <= 16)
                    {
                        fieldScoreInfo[i] = new FieldScoreInfo((nodePosX - 5) * 40 + 270, (nodePosY - 5) * 40 + 40, 170, 204);
                        break;
                    }
                    else if (nodePosY >= 17 && nodePosY <= 20)
                    {
                        fieldScoreInfo[i] = new FieldScoreInfo((nodePosX - 5) * 40 + 270, (nodePosY - 5) * 40 + 40, 170, 187);
                        break;
                    }
                }
            }
        }
    }
}
