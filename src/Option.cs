/*
 * Runs the options screen, where pad buttons are assigned to left rotation, right rotation and
 * bomb, vibration is switched on or off and its strength set, or everything is reset to defaults.
 * Init copies the stored settings from OptionDetailControl.optionDetail into the working copy
 * nowOptionDetail. Update then moves the selection with auto-repeat and lets only the selected
 * row's handler change that copy, and Draw renders it from the same static fields. Back fades out
 * to the menu and drops the edits, while Start copies them back and runs a counter-driven save
 * that may open the storage device selector or an error dialog. Init must run before each visit's
 * first Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PENTOMINON
{
    /// <summary>
    /// All screen state is static, so there is only one options screen at a time and its values
    /// carry over between visits unless Init clears them. Draw only reads these fields, and every
    /// change to them happens in Init and Update.
    /// </summary>
    public static class Option
    {
        /// <summary>
        /// 選択状態
        /// </summary>
        static OptionStat optionStat;
        
        /// <summary>
        /// オプション設定
        /// </summary>
        static OptionDetail nowOptionDetail;

        /// <summary>
        /// フェード状態
        /// </summary>
        static FadeStat fadeStat;

        /// <summary>
        /// 古いゲームパッドの状態
        /// </summary>
        static GamePadState oldPadState;
        
        /// <summary>
        /// 処理のタイミング調整用カウンタ
        /// </summary>
        static int gameCount;
        
        /// <summary>
        /// フェードカウンタ
        /// </summary>
        static int fadeCount;
        
        /// <summary>
        /// 上下キーのリピート
        /// </summary>
        static int keyRepeat;

        /// <summary>
        /// 振動強度のリピート
        /// </summary>
        static int strengthRepeat;
        
        /// <summary>
        /// 振動カウンタ
        /// </summary>
        static int vibCount;
        
        /// <summary>
        /// 振動継続カウンタ
        /// </summary>
        static int rumbleCount;
        
        /// <summary>
        /// 保存インジケータのカウンタ
        /// </summary>
        static int throbberCount;
        
        /// <summary>
        /// セーブ中フラグ
        /// </summary>
        static bool saving;
        
        /// <summary>
        /// 決定処理中フラグ
        /// </summary>
        static bool accepted;
        
        /// <summary>
        /// 決定処理後のカウンタ
        /// </summary>
        static int acceptCount;
        
        /// <summary>
        /// ストレージデバイス選択処理
        /// </summary>
        static IAsyncResult result;
        
        /// <summary>
        /// 保存失敗時のエラー処理カウンタ
        /// </summary>
        static int saveCount;

        /// <summary>
        /// ストレージデバイス選択フラグ
        /// </summary>
        static bool saveCheck;
        
        /// <summary>
        /// ストレージデバイスを選択中
        /// </summary>
        static bool selectDevice;

        /// <summary>
        /// オプション処理の初期化
        /// </summary>
        public static void Init()
        {
            // The selection starts on the first row. Update moves it with += 1 and -= 1, so the
            // row order follows the numeric values of OptionStat, and the wrapping checks treat
            // LEFTTURN and DEFAULT as the two ends of the list.
            optionStat = OptionStat.LEFTTURN;
            // A fresh working copy. Every edit on this screen goes to nowOptionDetail, and
            // OptionDetailControl.optionDetail is written only by UpdateCurrentOption when Start
            // is pressed. That is why Back can leave without changing the stored settings.
            nowOptionDetail = new OptionDetail();
            // ReadCurrentOption writes into the object created on the line above, so it has to be
            // called after that line and not before.
            ReadCurrentOption();
            // gameCount cycles from 0 to 59 in Update. Draw uses it to blink the title and the
            // arrows: values below 30 are one phase and values from 30 to 59 are the other.
            gameCount = 0;
            // fadeCount counts up from 0 during the fade-in. The overlay alpha is 255 - fadeCount
            // * 4, so at 0 the screen starts fully black.
            fadeCount = 0;
            // keyRepeat counts how many updates the up/down input has been held. Both directions
            // share it, and it drives the auto-repeat of the row change.
            keyRepeat = 0;
            // strengthRepeat plays the same role for left/right on the strength row. It is
            // separate from keyRepeat, so it starts from zero each time horizontal input is
            // released.
            strengthRepeat = 0;
            // vibCount cycles from 0 to 31 while the strength row is selected and times the
            // preview pulse. Only Init resets it, so it keeps its value when the selection leaves
            // the row.
            vibCount = 0;
            // rumbleCount holds how many more updates the current preview pulse keeps the motors
            // running.
            rumbleCount = 0;
            // throbberCount cycles from 0 to 35 after a confirm. Draw picks the saving animation
            // frame as throbberCount / 3.
            throbberCount = 0;
            // saving turns on the saving window in Draw. Start sets it, and it is cleared only on
            // the paths that skip storage.
            saving = false;
            // accepted shuts off the input branch of Update and starts the countdown to the menu.
            // Nothing but Init sets it back to false, so once Back or Start sets it, it stays set
            // for the rest of the visit.
            accepted = false;
            // acceptCount counts the updates after accepted is set. When it reaches 74, the game
            // state switches to the menu.
            acceptCount = 0;
            // Starting in FADEIN makes the first 64 updates reveal the screen from black.
            fadeStat = FadeStat.FADEIN;
            // Presses are detected as pressed now and released in oldPadState. Seeding it with the
            // current state means a button still held from the previous screen does not count as a
            // new press on the first update. Update refreshes it at its very end on every call,
            // including updates where the counters are frozen.
            oldPadState = GamePad.GetState(Envi.controllingPlayer);
            // saveCount is the step counter of the save sequence that follows Start. The value 105
            // is the error state, shown as a dialog.
            saveCount = 0;
            // saveCheck is false only while a save is pending after Start. Back and each finishing
            // save path set it to true, and that keeps the save branch of Update from running
            // again.
            saveCheck = false;
            // selectDevice is true while the storage device selector is open. It also stays true
            // after a failed selection until the error is resolved with A. While it is true, the
            // counters, the fade and the menu countdown are frozen.
            selectDevice = false;
        }

        /// <summary>
        /// 現在の設定を読み込む
        /// </summary>
        static void ReadCurrentOption()
        {
            //左回転モードを読み込む
            nowOptionDetail.lTurnA = OptionDetailControl.optionDetail.lTurnA;
            // The fields are copied one by one. A field added to OptionDetail therefore also has
            // to be added here, in UpdateCurrentOption and in ResetOption, or this screen will not
            // carry it over.
            nowOptionDetail.lTurnB = OptionDetailControl.optionDetail.lTurnB;
            nowOptionDetail.lTurnX = OptionDetailControl.optionDetail.lTurnX;
            nowOptionDetail.lTurnY = OptionDetailControl.optionDetail.lTurnY;
            nowOptionDetail.lTurnLB = OptionDetailControl.optionDetail.lTurnLB;
            nowOptionDetail.lTurnLT = OptionDetailControl.optionDetail.lTurnLT;
            nowOptionDetail.lTurnRB = OptionDetailControl.optionDetail.lTurnRB;
            nowOptionDetail.lTurnRT = OptionDetailControl.optionDetail.lTurnRT;
            //右回転モードを読み込む
            nowOptionDetail.rTurnA = OptionDetailControl.optionDetail.rTurnA;
            // The right-rotation flags are copied the same way. Draw lights an icon only when its
            // flag is 1, and the toggles in Update only ever write 0 or 1.
            nowOptionDetail.rTurnB = OptionDetailControl.optionDetail.rTurnB;
            nowOptionDetail.rTurnX = OptionDetailControl.optionDetail.rTurnX;
            nowOptionDetail.rTurnY = OptionDetailControl.optionDetail.rTurnY;
            nowOptionDetail.rTurnLB = OptionDetailControl.optionDetail.rTurnLB;
            nowOptionDetail.rTurnLT = OptionDetailControl.optionDetail.rTurnLT;
            nowOptionDetail.rTurnRB = OptionDetailControl.optionDetail.rTurnRB;
            nowOptionDetail.rTurnRT = OptionDetailControl.optionDetail.rTurnRT;
            //ボンバーモードを読み込む
            nowOptionDetail.bombA = OptionDetailControl.optionDetail.bombA;
            // The bomb flags follow the same pattern. Together the three groups hold one flag per
            // button per action.
            nowOptionDetail.bombB = OptionDetailControl.optionDetail.bombB;
            nowOptionDetail.bombX = OptionDetailControl.optionDetail.bombX;
            nowOptionDetail.bombY = OptionDetailControl.optionDetail.bombY;
            nowOptionDetail.bombLB = OptionDetailControl.optionDetail.bombLB;
            nowOptionDetail.bombLT = OptionDetailControl.optionDetail.bombLT;
            nowOptionDetail.bombRB = OptionDetailControl.optionDetail.bombRB;
            nowOptionDetail.bombRT = OptionDetailControl.optionDetail.bombRT;
            //振動を読み込む
            nowOptionDetail.vibration = OptionDetailControl.optionDetail.vibration;
            nowOptionDetail.vibrationStrength = OptionDetailControl.optionDetail.vibrationStrength;
        }

        /// <summary>
        /// オプション設定を更新
        /// </summary>
        static void UpdateCurrentOption()
        {
            //左回転モードを更新する
            OptionDetailControl.optionDetail.lTurnA = nowOptionDetail.lTurnA;
            // This is the only place this screen writes to the shared settings, and only the Start
            // handler calls it. The copy happens before any saving is tried, so the shared
            // settings hold the edits even when storage is skipped or the save fails.
            OptionDetailControl.optionDetail.lTurnB = nowOptionDetail.lTurnB;
            OptionDetailControl.optionDetail.lTurnX = nowOptionDetail.lTurnX;
            OptionDetailControl.optionDetail.lTurnY = nowOptionDetail.lTurnY;
            OptionDetailControl.optionDetail.lTurnLB = nowOptionDetail.lTurnLB;
            OptionDetailControl.optionDetail.lTurnLT = nowOptionDetail.lTurnLT;
            OptionDetailControl.optionDetail.lTurnRB = nowOptionDetail.lTurnRB;
            OptionDetailControl.optionDetail.lTurnRT = nowOptionDetail.lTurnRT;
            //右回転モードを更新する
            OptionDetailControl.optionDetail.rTurnA = nowOptionDetail.rTurnA;
            // The right-rotation flags go back with the same field-by-field copy.
            OptionDetailControl.optionDetail.rTurnB = nowOptionDetail.rTurnB;
            OptionDetailControl.optionDetail.rTurnX = nowOptionDetail.rTurnX;
            OptionDetailControl.optionDetail.rTurnY = nowOptionDetail.rTurnY;
            OptionDetailControl.optionDetail.rTurnLB = nowOptionDetail.rTurnLB;
            OptionDetailControl.optionDetail.rTurnLT = nowOptionDetail.rTurnLT;
            OptionDetailControl.optionDetail.rTurnRB = nowOptionDetail.rTurnRB;
            OptionDetailControl.optionDetail.rTurnRT = nowOptionDetail.rTurnRT;
            //ボンバーモードを更新する
            OptionDetailControl.optionDetail.bombA = nowOptionDetail.bombA;
            // The bomb flags go back last among the button groups, then the vibration values.
            OptionDetailControl.optionDetail.bombB = nowOptionDetail.bombB;
            OptionDetailControl.optionDetail.bombX = nowOptionDetail.bombX;
            OptionDetailControl.optionDetail.bombY = nowOptionDetail.bombY;
            OptionDetailControl.optionDetail.bombLB = nowOptionDetail.bombLB;
            OptionDetailControl.optionDetail.bombLT = nowOptionDetail.bombLT;
            OptionDetailControl.optionDetail.bombRB = nowOptionDetail.bombRB;
            OptionDetailControl.optionDetail.bombRT = nowOptionDetail.bombRT;
            //振動を更新
            OptionDetailControl.optionDetail.vibration = nowOptionDetail.vibration;
            OptionDetailControl.optionDetail.vibrationStrength = nowOptionDetail.vibrationStrength;
        }

        /// <summary>
        /// オプション処理
        /// </summary>
        /// <param name="graphics">グラフィックデバイスマネージャ</param>
        /// <param name="contents">コンテンツマネージャ</param>
        public static void Update(GraphicsDeviceManager graphics, Contents contents)
        {
            //デバイスを選択中は描画や処理を止める
            if (!selectDevice)
            {
                //処理タイミング調整用カウンタを設定
                gameCount++;
                // gameCount wraps at 60, which gives a 60-update blink cycle. This whole block is
                // skipped while selectDevice is true, so the blinking, the fade and the countdown
                // all pause while the storage selector or the error dialog is up.
                if (gameCount >= 60)
                {
                    gameCount = 0;
                }

                //フェード状態
                if (fadeStat == FadeStat.FADEIN)
                {
                    //フェードイン
                    fadeCount++;
                    // The fade-in ends after 64 updates. At fadeCount 64 the overlay alpha would
                    // be 255 - 256, which clamps to 0, so the screen is fully visible by then.
                    if (fadeCount >= 64)
                    {
                        fadeStat = FadeStat.NONE;
                    }
                }
                else if (fadeStat == FadeStat.FADEOUT)
                {
                    //フェードアウト
                    fadeCount--;
                    // The fade-out always starts from 74. Since 255 - 74 * 4 clamps to 0, the
                    // first 10 updates stay clear; the screen then darkens, for example fadeCount
                    // 32 gives alpha 127, and it is fully black at 0.
                    if (fadeCount <= 0)
                    {
                        fadeStat = FadeStat.NONE;
                    }
                }

                //決定処理
                if (accepted == true)
                {
                    // The saving animation advances only after a confirm. The 36 steps divided by
                    // 3 give 12 animation frames, each shown for 3 updates.
                    throbberCount++;
                    if (throbberCount >= 36)
                    {
                        throbberCount = 0;
                    }
                    // acceptCount waits for neither the fade nor the save; only the selectDevice
                    // freeze stops it. After Back, the fade and this count start on the same
                    // update, so the fade reaches 0 on the same update that acceptCount reaches
                    // 74.
                    acceptCount++;
                    if (acceptCount >= 74)
                    {
                        // This countdown is the only way the screen leaves. Back and Start only
                        // set accepted and start it.
                        acceptCount = 0;
                        //オプション画面終了
                        GameState.CurrentState = State.MENU;
                    }
                }
            }

            //ガイドがアクティブでなく、処理が止まっていなければ、キー操作を取得
            if (Guide.IsVisible == false && accepted == false && fadeStat != FadeStat.FADEOUT)
            {
                //ゲームパッドの状態を取得
                GamePadState padState = GamePad.GetState(Envi.controllingPlayer);
                //DPadが押されていない、アナログスティック下変換もしていない
                if (padState.DPad.Down == ButtonState.Released && GamePad.GetState(Envi.controllingPlayer).DPad.Up == ButtonState.Released && Math.Abs(GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y) <= 0.2f)
                {
                    //キーリピートをリセット
                    keyRepeat = 0;
                }
                //アナログスティック下変換もしくはDPad下が押された
                if (GamePad.GetState(Envi.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y <= -0.2f)
                {
                    //キーリピートが0であるか、10よりも大きくなっていたら
                    if (keyRepeat == 0 || keyRepeat > 10)
                    {
                        //次に選択するアイテムが「デフォルトへ戻す」だったら
                        if (optionStat == OptionStat.DEFAULT)
                        {
                            //一定時間押しっぱなしでなかったら
                            if (keyRepeat >= 20 || keyRepeat == 0)
                            {
                                //左回転モードを選択する
                                optionStat = OptionStat.LEFTTURN;
                                //キーリピートをリセット
                                keyRepeat = 0;
                            }
                        }
                        //それ以外だったら
                        else
                        {
                            //次のアイテムを選択できるようにする
                            optionStat += 1;
                            //振動がオフならば、振動強度の設定をスキップ
                            if (nowOptionDetail.vibration == 0 && optionStat == OptionStat.STRENGTH)
                            {
                                // Reached when stepping down from VIBRATION while vibration is
                                // off, so STRENGTH is skipped and DEFAULT is selected. A row moves
                                // when keyRepeat is 0 (the first update of a press) or above 10.
                                // Each move resets it to 0 and the increment then makes it 1, so a
                                // held direction moves on updates 1, 12, 23 and so on: one row
                                // every 11 updates.
                                optionStat += 1;
                            }
                            //キーリピートをリセット
                            keyRepeat = 0;
                        }
                    }
                    //キーリピートを加算
                    keyRepeat++;
                }
                //上変換もしくはDPad上が押された
                if (GamePad.GetState(Envi.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y >= 0.2f)
                {
                    //キーリピートが0であるか、10よりも大きくなっていたら
                    if (keyRepeat == 0 || keyRepeat > 10)
                    {
                        //次に選択するアイテムが「左回転モード」だったら
                        if (optionStat == OptionStat.LEFTTURN)
                        {
                            //一定時間押しっぱなしでなかったら
                            if (keyRepeat >= 20 || keyRepeat == 0)
                            {
                                //デフォルトへ戻すを選択する
                                optionStat = OptionStat.DEFAULT;
                                //キーリピートをリセット
                                keyRepeat = 0;
                            }
                        }
                        //それ以外だったら
                        else
                        {
                            //前のアイテムを選択できるようにする
                            optionStat -= 1;
                            //振動がオフならば、振動強度の設定をスキップ
                            if (nowOptionDetail.vibration == 0 && optionStat == OptionStat.STRENGTH)
                            {
                                // The mirror case: stepping up from DEFAULT with vibration off
                                // lands on VIBRATION. Wrapping between DEFAULT and LEFTTURN also
                                // needs keyRepeat to be 0 or at least 20. From 11 to 19 it is not
                                // reset and keeps counting, so a held direction pauses 20 updates
                                // at either end instead of 11 before it wraps.
                                optionStat -= 1;
                            }
                            //キーリピートをリセット
                            keyRepeat = 0;
                        }
                    }
                    //キーリピートを加算
                    keyRepeat++;
                }
                //現在の選択アイテムが振動強度設定でないならば、コントローラの振動を止める
                if (optionStat != OptionStat.STRENGTH)
                {
                    //コントローラの振動を止める
                    GamePad.SetVibration(Envi.controllingPlayer, 0.0f, 0.0f);
                }
                //現在の選択アイテム状態で分岐
                switch (optionStat)
                {
                //左回転モードの設定を行う処理
                case OptionStat.LEFTTURN:
                    //ボタンA
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.A == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnA == 0)
                            {
                                // A counts only on the press edge: pressed now and released in
                                // oldPadState, so holding it toggles once. A button that is
                                // unassigned is assigned to left rotation, and a second press
                                // unassigns it.
                                nowOptionDetail.lTurnA = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                // Any value other than 0 is treated as assigned and cleared here.
                                nowOptionDetail.lTurnA = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnA = 0;
                            // Whichever way the toggle went, A is cleared from right rotation and
                            // from bomb, so after any press the button is flagged for at most one
                            // action. For example, if A was on right rotation, lTurnA goes from 0
                            // to 1 and rTurnA from 1 to 0, so A moves over to left rotation.
                            nowOptionDetail.bombA = 0;
                        }
                    }
                    //ボタンB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.B == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnB == 0)
                            {
                                // B follows the same edge-detected toggle as A.
                                nowOptionDetail.lTurnB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.lTurnB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnB = 0;
                            // The same clearing keeps B on at most one action.
                            nowOptionDetail.bombB = 0;
                        }
                    }
                    //ボタンX
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.X == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.X == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnX == 0)
                            {
                                // X follows the same toggle and clearing.
                                nowOptionDetail.lTurnX = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.lTurnX = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnX = 0;
                            nowOptionDetail.bombX = 0;
                        }
                    }
                    //ボタンY
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.Y == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.Y == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnY == 0)
                            {
                                // Y follows the same toggle and clearing.
                                nowOptionDetail.lTurnY = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.lTurnY = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnY = 0;
                            nowOptionDetail.bombY = 0;
                        }
                    }
                    //LB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.LeftShoulder == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.LeftShoulder == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnLB == 0)
                            {
                                // The left shoulder button is a digital button, so it uses the
                                // same Pressed/Released edge check as the face buttons.
                                nowOptionDetail.lTurnLB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.lTurnLB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnLB = 0;
                            nowOptionDetail.bombLB = 0;
                        }
                    }
                    //RB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.RightShoulder == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.RightShoulder == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnRB == 0)
                            {
                                // The right shoulder button uses the same check.
                                nowOptionDetail.lTurnRB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.lTurnRB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnRB = 0;
                            nowOptionDetail.bombRB = 0;
                        }
                    }
                    //トリガ左
                    if (GamePad.GetState(Envi.controllingPlayer).Triggers.Left >= 0.1f)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Triggers.Left < 0.1f)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnLT == 0)
                            {
                                // Triggers are analog. They count as pressed at 0.1 or more, and
                                // as a new press only when the previous value was below 0.1, so a
                                // trigger resting at 0.05 does nothing and a trigger held down
                                // toggles only once.
                                nowOptionDetail.lTurnLT = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.lTurnLT = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnLT = 0;
                            nowOptionDetail.bombLT = 0;
                        }
                    }
                    //トリガ右
                    if (GamePad.GetState(Envi.controllingPlayer).Triggers.Right >= 0.1f)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Triggers.Right < 0.1f)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.lTurnRT == 0)
                            {
                                // The right trigger uses the same 0.1 threshold and edge check.
                                nowOptionDetail.lTurnRT = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.lTurnRT = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnRT = 0;
                            nowOptionDetail.bombRT = 0;
                        }
                    }
                    // Only the selected row's handler runs on each update, so the same button does
                    // different things on different rows; A, for example, toggles a binding here
                    // but resets everything on DEFAULT. The input branch holding this switch runs
                    // only while the system guide is hidden, nothing is confirmed and no fade-out
                    // is running, so input already works during the fade-in.
                    break;

                //右回転モードの設定を行う処理
                case OptionStat.RIGHTTURN:
                    //ボタンA
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.A == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnA == 0)
                            {
                                // Same toggle as on the left rotation row with the roles swapped:
                                // the rTurn flag is toggled, and the lTurn and bomb flags for the
                                // same button are cleared.
                                nowOptionDetail.rTurnA = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnA = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnA = 0;
                            // For example, if A was on left rotation, pressing A here sets rTurnA
                            // to 1 and lTurnA to 0.
                            nowOptionDetail.bombA = 0;
                        }
                    }
                    //ボタンB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.B == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnB == 0)
                            {
                                // B on the right rotation row, handled the same way.
                                nowOptionDetail.rTurnB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnB = 0;
                            nowOptionDetail.bombB = 0;
                        }
                    }
                    //ボタンX
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.X == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.X == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnX == 0)
                            {
                                nowOptionDetail.rTurnX = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnX = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnX = 0;
                            nowOptionDetail.bombX = 0;
                        }
                    }
                    //ボタンY
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.Y == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.Y == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnY == 0)
                            {
                                nowOptionDetail.rTurnY = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnY = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnY = 0;
                            nowOptionDetail.bombY = 0;
                        }
                    }
                    //LB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.LeftShoulder == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.LeftShoulder == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnLB == 0)
                            {
                                // The shoulder buttons and triggers on this row mirror the left
                                // rotation row, with the 0.1 threshold for the triggers.
                                nowOptionDetail.rTurnLB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnLB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnLB = 0;
                            nowOptionDetail.bombLB = 0;
                        }
                    }
                    //RB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.RightShoulder == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.RightShoulder == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnRB == 0)
                            {
                                nowOptionDetail.rTurnRB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnRB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnRB = 0;
                            nowOptionDetail.bombRB = 0;
                        }
                    }
                    //トリガ左
                    if (GamePad.GetState(Envi.controllingPlayer).Triggers.Left >= 0.1f)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Triggers.Left < 0.1f)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnLT == 0)
                            {
                                // The left trigger uses the same threshold edge check.
                                nowOptionDetail.rTurnLT = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnLT = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnLT = 0;
                            nowOptionDetail.bombLT = 0;
                        }
                    }
                    //トリガ右
                    if (GamePad.GetState(Envi.controllingPlayer).Triggers.Right >= 0.1f)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Triggers.Right < 0.1f)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.rTurnRT == 0)
                            {
                                nowOptionDetail.rTurnRT = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.rTurnRT = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.lTurnRT = 0;
                            nowOptionDetail.bombRT = 0;
                        }
                    }
                    // The bomb row below repeats the pattern again, toggling the bomb flag and
                    // clearing both rotation flags.
                    break;

                //ボンバーモードの設定を行う処理
                case OptionStat.BOMB:
                    //ボタンA
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.A == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombA == 0)
                            {
                                // Pressing A on the bomb row assigns A to the bomb or removes it.
                                nowOptionDetail.bombA = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombA = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnA = 0;
                            // Clearing both rotation flags keeps A on at most one action.
                            nowOptionDetail.lTurnA = 0;
                        }
                    }
                    //ボタンB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.B == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombB == 0)
                            {
                                nowOptionDetail.bombB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnB = 0;
                            nowOptionDetail.lTurnB = 0;
                        }
                    }
                    //ボタンX
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.X == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.X == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombX == 0)
                            {
                                nowOptionDetail.bombX = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombX = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnX = 0;
                            nowOptionDetail.lTurnX = 0;
                        }
                    }
                    //ボタンY
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.Y == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.Y == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombY == 0)
                            {
                                nowOptionDetail.bombY = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombY = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnY = 0;
                            nowOptionDetail.lTurnY = 0;
                        }
                    }
                    //LB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.LeftShoulder == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.LeftShoulder == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombLB == 0)
                            {
                                // The left shoulder button on the bomb row, with the same edge
                                // check.
                                nowOptionDetail.bombLB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombLB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnLB = 0;
                            nowOptionDetail.lTurnLB = 0;
                        }
                    }
                    //RB
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.RightShoulder == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.RightShoulder == ButtonState.Released)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombRB == 0)
                            {
                                nowOptionDetail.bombRB = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombRB = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnRB = 0;
                            nowOptionDetail.lTurnRB = 0;
                        }
                    }
                    //トリガ左
                    if (GamePad.GetState(Envi.controllingPlayer).Triggers.Left >= 0.1f)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Triggers.Left < 0.1f)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombLT == 0)
                            {
                                // The left trigger on the bomb row uses the same analog threshold.
                                nowOptionDetail.bombLT = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombLT = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnLT = 0;
                            nowOptionDetail.lTurnLT = 0;
                        }
                    }
                    //トリガ右
                    if (GamePad.GetState(Envi.controllingPlayer).Triggers.Right >= 0.1f)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Triggers.Right < 0.1f)
                        {
                            //未割り当てならば割り当て
                            if (nowOptionDetail.bombRT == 0)
                            {
                                // The right trigger is the button ResetOption assigns to the bomb;
                                // here it toggles like every other button.
                                nowOptionDetail.bombRT = 1;
                            }
                            //それ以外ならば解除
                            else
                            {
                                nowOptionDetail.bombRT = 0;
                            }
                            //他のモードの割り当てを解除
                            nowOptionDetail.rTurnRT = 0;
                            nowOptionDetail.lTurnRT = 0;
                        }
                    }
                    // Back and Start are never bindable; they are handled after the switch on
                    // every row.
                    break;

                //振動モードの設定を行う処理
                case OptionStat.VIBRATION:
                    //左
                    if (GamePad.GetState(Envi.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X <= -0.2f)
                    {
                        // Left turns vibration off; the stick counts as left at -0.2 or below. No
                        // edge check or repeat is needed, because setting the same value again
                        // changes nothing. With vibration off, up/down skips the STRENGTH row and
                        // Draw hides it.
                        nowOptionDetail.vibration = 0;
                    }
                    //右
                    if (GamePad.GetState(Envi.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X >= 0.2f)
                    {
                        // Right turns vibration on. If left and right are both held, right is
                        // checked last and wins.
                        nowOptionDetail.vibration = 1;
                    }
                    // Leaving this row with vibration on makes STRENGTH the next row down.
                    break;

                //振動強度の設定を行う処理
                case OptionStat.STRENGTH:
                    //振動の状態に応じて
                    if (rumbleCount >= 1)
                    {
                        //振動を有効にする
                        float strength = nowOptionDetail.vibrationStrength / 100.0f;
                        // The motor level is the strength as a fraction, for example 15 gives 0.15
                        // for both motors. On any other row the input branch sets both motors to 0
                        // on every update, so the preview stops as soon as the selection moves.
                        GamePad.SetVibration(Envi.controllingPlayer, strength, strength);
                        // Counts down the updates left in the current pulse.
                        rumbleCount--;
                    }
                    else
                    {
                        //振動を無効にする
                        GamePad.SetVibration(Envi.controllingPlayer, 0, 0);
                    }

                    //振動カウンタが0ならば
                    if (vibCount == 0)
                    {
                        // Pulse trace: on the update where vibCount is 0 the motors are off, and
                        // rumbleCount is set to 11 only afterwards. The next 11 updates (vibCount
                        // 1 to 11) vibrate, and the rest up to 31 are off, so the motors run for
                        // 11 of every 32 updates.
                        rumbleCount = 11;
                    }
                    // Counting happens after the pulse check, which is why the pulse starts one
                    // update after vibCount is 0.
                    vibCount++;
                    //一定数以上になったら0に戻す
                    if (vibCount == 32)
                    {
                        // The wrap at 32 restarts the pulse cycle. Draw uses the same counter to
                        // switch the adjustment icon.
                        vibCount = 0;
                    }

                    //ゲームパッドのDPad左右が押されておらず、左アナログスティックも傾けていないとき
                    if (GamePad.GetState(Envi.controllingPlayer).DPad.Left == ButtonState.Released && GamePad.GetState(Envi.controllingPlayer).DPad.Right == ButtonState.Released && Math.Abs(GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X) <= 0.2f)
                    {
                        //キーリピートをリセット
                        strengthRepeat = 0;
                    }

                    //左
                    if (GamePad.GetState(Envi.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X <= -0.2f)
                    {
                        //リピートが0、または5よりも大きいならば
                        if (strengthRepeat == 0 || strengthRepeat > 5)
                        {
                            //強度を下げる
                            nowOptionDetail.vibrationStrength -= 1;
                            //1以下にならないように調整
                            if (nowOptionDetail.vibrationStrength <= 1)
                            {
                                // Held left lowers the strength by 1 on the first update and then
                                // every 6 updates, since the repeat fires above 5. The floor is 1,
                                // so strength never reaches 0 here; turning the rumble off is done
                                // only with the vibration flag.
                                nowOptionDetail.vibrationStrength = 1;
                            }
                            //キーリピートをリセット
                            strengthRepeat = 0;
                        }
                        //キーリピートを加算
                        strengthRepeat++;
                    }
                    //右
                    if (GamePad.GetState(Envi.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X >= 0.2f)
                    {
                        //リピートが0、または5よりも大きいならば
                        if (strengthRepeat == 0 || strengthRepeat > 5)
                        {
                            //強度を上げる
                            nowOptionDetail.vibrationStrength += 1;
                            //100以上にならないように調整
                            if (nowOptionDetail.vibrationStrength >= 100)
                            {
                                // Raising is capped at 100, where the motor level reaches 1.0.
                                // With the input held, going from 1 to 100 takes 99 steps: the
                                // first on update 1 and then one every 6, so the last arrives on
                                // update 589.
                                nowOptionDetail.vibrationStrength = 100;
                            }
                            //キーリピートをリセット
                            strengthRepeat = 0;
                        }
                        //キーリピートを加算
                        strengthRepeat++;
                    }
                    // The strength is stored only in the working copy until Start is pressed.
                    break;

                //「デフォルトへ」を実行する処理
                case OptionStat.DEFAULT:
                    //ボタンA
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed)
                    {
                        //以前が離された状態ならば
                        if (oldPadState.Buttons.A == ButtonState.Released)
                        {
                            //初期化処理
                            ResetOption();
                        }
                    }
                    // On this row, pressing A (detected on the edge) calls ResetOption
                    // immediately. It changes only the working copy, so Back still discards the
                    // reset and Start saves it.
                    break;
                }

                //古いゲームパッド状態がバックボタンが押されていないならば新しいゲームパッド状態でバックボタンを押したかどうかを確認する
                if (oldPadState.Buttons.Back == ButtonState.Released)
                {
                    //バックボタン
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.Back == ButtonState.Pressed)
                    {
                        //フェードアウト
                        fadeCount = 74;
                        // Back leaves without calling UpdateCurrentOption, so the edits are
                        // dropped. The fade starts at 74 and counts down while acceptCount counts
                        // up, and both reach their ends on the same update.
                        fadeStat = FadeStat.FADEOUT;
                        // saveCheck true keeps the save branch from ever running after this, so
                        // Back never touches storage.
                        saveCheck = true;
                        //処理を止める
                        accepted = true;
                        //コントローラの振動を止める
                        GamePad.SetVibration(Envi.controllingPlayer, 0.0f, 0.0f);
                    }
                }

                //古いゲームパッド状態がスタートボタンが押されていないならば新しいゲームパッド状態でスタートを押したかどうかを確認する
                if (oldPadState.Buttons.Start == ButtonState.Released)
                {
                    //スタートボタン
                    if (GamePad.GetState(Envi.controllingPlayer).Buttons.Start == ButtonState.Pressed)
                    {
                        //現在のゲームパッド状態で更新する
                        UpdateCurrentOption();
                        //保存カウンタを初期化
                        saveCount = 0;
                        //保存中を開始する
                        saving = true;
                        // saveCheck false together with accepted true sends the following updates
                        // into the save branch below. There is no fade yet; whichever save path
                        // finishes starts it.
                        saveCheck = false;
                        //処理を止める
                        accepted = true;
                    }
                }
            }
            //決定後
            else if (accepted == true && saveCheck == false && fadeStat != FadeStat.FADEOUT)
            {
                //ストレージなしが許可されているか、トライアルモードならば、フェードアウトして終了
                if (Envi.noStorageOK || Guide.IsTrialMode)
                {
                    // When storage is not required or the game is in trial mode, nothing is
                    // written. The settings already copied by UpdateCurrentOption stay in
                    // OptionDetailControl.optionDetail.
                    saveCheck = true;
                    // Clearing saving keeps the saving window from being drawn on this path.
                    saving = false;
                    // The same 74-step fade as Back. Its FADEOUT state also closes this branch on
                    // the next update.
                    fadeCount = 74;
                    fadeStat = FadeStat.FADEOUT;
                }
                //そうでなくトライアルモードでないならば
                else if (!Guide.IsTrialMode)
                {
                    //保存カウンタを加算
                    saveCount++;
                    //101～104の間にあったら10に戻す
                    if (saveCount > 100 && saveCount <= 104)
                    {
                        // Step 1 opens the selector if needed, and steps 2 to 103 wait for a known
                        // device or a finished selection. On reaching 101 the counter drops back
                        // to 10, so the waiting steps repeat without passing into the error value.
                        saveCount = 10;
                    }
                    //エラー表示中に106になったら105に戻す
                    else if (saveCount == 106)
                    {
                        // In the error state, the increment above turns 105 into 106 and this sets
                        // it back. The dialog step at 105 therefore runs on every update until A
                        // or B is pressed.
                        saveCount = 105;
                    }
                    //最初の処理
                    if (saveCount == 1)
                    {
                        //ストレージデバイスが認識されていない、または非接続状態かつガイドがアクティブでないならば
                        if ((Ranking.device == null || Ranking.device.IsConnected == false) && !Guide.IsVisible)
                        {
                            //ストレージデバイス選択中
                            selectDevice = true;
                            //ストレージデバイス選択を開始
                            result = Guide.BeginShowStorageDeviceSelector(null, null);
                        }
                    }
                    //保存処理
                    else if (saveCount >= 2 && saveCount < 104)
                    {
                        //デバイスを選択していないならば
                        if (selectDevice == false)
                        {
                            //初期化されているならば
                            if (Ranking.device != null && Ranking.device.IsConnected == true)
                            {
                                //ストレージデバイスを使って保存する
                                OptionDetailControl.SaveOption(Ranking.device);
                                // When a device is already known and connected, the save happens
                                // on step 2 without showing the selector. saving stays true on
                                // this path, so the saving window remains up while the screen
                                // fades.
                                saveCheck = true;
                                //フェードアウトして終了
                                fadeCount = 74;
                                // The FADEOUT also stops this branch from running again.
                                fadeStat = FadeStat.FADEOUT;
                            }
                        }
                        //デバイスを選択しているならば
                        else
                        {
                            //処理が終わっているならば
                            if (result.IsCompleted)
                            {
                                //デバイスを取得
                                Ranking.device = Guide.EndShowStorageDeviceSelector(result);
                                //初期化されているならば
                                if (Ranking.device != null && Ranking.device.IsConnected == true)
                                {
                                    //ストレージデバイスを使って保存する
                                    OptionDetailControl.SaveOption(Ranking.device);
                                    // The selector was opened on step 1 without a callback, so
                                    // completion is polled with IsCompleted on each update, and
                                    // EndShowStorageDeviceSelector is called only once it has
                                    // completed. The device is kept in Ranking.device, so a later
                                    // Start finds it on step 1 and does not ask again.
                                    saveCheck = true;
                                    //フェードアウトして終了
                                    fadeCount = 74;
                                    // selectDevice is cleared only here or by A in the error
                                    // dialog. After a failed selection it stays true, which keeps
                                    // the counters and the menu countdown frozen while the dialog
                                    // is up.
                                    fadeStat = FadeStat.FADEOUT;
                                    //選択終了
                                    selectDevice = false;
                                }
                                else
                                {
                                    //エラー処理へ
                                    saveCount = 105;
                                }
                            }
                        }
                    }
                    //エラー処理
                    else if (saveCount == 105)
                    {
                        //ボタンA
                        if (oldPadState.Buttons.A == ButtonState.Released)
                        {
                            // A in the error dialog is detected on the edge like everywhere else.
                            // It gives up on storage for the rest of the process: Envi.noStorageOK
                            // makes later Start presses take the no-storage path at once, and it
                            // also keeps Draw from showing the saving window.
                            if (GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                // 107 is past every step, so the dialog, which is drawn only at
                                // 105, disappears.
                                saveCount = 107;
                                Envi.noStorageOK = true;
                                saveCheck = true;
                                // saving is cleared along with it, so neither window is shown
                                // during the fade.
                                saving = false;
                                //フェードアウトして終了
                                fadeCount = 74;
                                fadeStat = FadeStat.FADEOUT;
                                // Clearing selectDevice lets the counters and the fade run again;
                                // until now they were frozen.
                                selectDevice = false;
                            }
                        }
                        //ボタンB
                        if (oldPadState.Buttons.B == ButtonState.Released)
                        {
                            //保存要求を最初からやり直し
                            if (GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed)
                            {
                                // B restarts the sequence. On the next update saveCount becomes 1,
                                // and since no usable device was obtained, the selector opens
                                // again if the guide is not showing.
                                saveCount = 0;
                            }
                        }
                    }
                }
                //コントローラの振動を止める
                GamePad.SetVibration(Envi.controllingPlayer, 0.0f, 0.0f);
            }
            //古いゲームパッド状態を更新
            oldPadState = GamePad.GetState(Envi.controllingPlayer);
        }

        /// <summary>
        /// 設定を初期化
        /// </summary>
        static void ResetOption()
        {
            //左回転モードを初期化
            nowOptionDetail.lTurnA = 1;
            // Defaults: A rotates left, B rotates right, RT triggers the bomb, and vibration is on
            // at strength 15 (motor level 0.15). Each button is on at most one action, as the
            // toggles in Update keep it. Only the working copy changes; optionStat stays on
            // DEFAULT.
            nowOptionDetail.lTurnB = 0;
            nowOptionDetail.lTurnX = 0;
            nowOptionDetail.lTurnY = 0;
            nowOptionDetail.lTurnLB = 0;
            nowOptionDetail.lTurnLT = 0;
            nowOptionDetail.lTurnRB = 0;
            nowOptionDetail.lTurnRT = 0;
            //右回転モードを初期化
            nowOptionDetail.rTurnA = 0;
            // B is the only default for right rotation.
            nowOptionDetail.rTurnB = 1;
            nowOptionDetail.rTurnX = 0;
            nowOptionDetail.rTurnY = 0;
            nowOptionDetail.rTurnLB = 0;
            nowOptionDetail.rTurnLT = 0;
            nowOptionDetail.rTurnRB = 0;
            nowOptionDetail.rTurnRT = 0;
            //ボンバーモードを初期化
            nowOptionDetail.bombA = 0;
            nowOptionDetail.bombB = 0;
            nowOptionDetail.bombX = 0;
            nowOptionDetail.bombY = 0;
            nowOptionDetail.bombLB = 0;
            nowOptionDetail.bombLT = 0;
            nowOptionDetail.bombRB = 0;
            // RT is the only default for the bomb.
            nowOptionDetail.bombRT = 1;
            //振動を初期化
            nowOptionDetail.vibration = 1;
            // Turning vibration on here also makes the STRENGTH row reachable again and visible in
            // Draw.
            nowOptionDetail.vibrationStrength = 15;
        }

        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="spriteBatch">スプライト</param>
        /// <param name="contents">コンテンツマネージャ</param>
        public static void Draw(SpriteBatch spriteBatch, Contents contents)
        {
            //見出しを描画
            spriteBatch.Draw(contents.menu_index, new Rectangle(150, 36, 512, 51), new Rectangle(0, 51, 512, 51), Color.White);
            //白い線を描画
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 90, 1280, 2), null, Color.White);
            //半透明の黒の帯を描画
            spriteBatch.Draw(contents.blackDot, new Rectangle(0, 480, 1280, 170), new Color(255, 255, 255, 128));
            //白い線を描画(上)
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 480, 1280, 1), new Color(255, 255, 255, 128));
            //白い線を描画(下)
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 650, 1280, 1), new Color(255, 255, 255, 128));
            //タイトルを表示
            //60フレームのうち、最初の30フレームは白、残り30フレームは灰色で表示する
            if (gameCount < 30)
            {
                // The title blinks: gameCount below 30 draws it opaque, and 30 to 59 draws it at
                // alpha 128, one cycle per 60 updates. Draw changes no state, so the blink stops
                // whenever Update skips its counters.
                spriteBatch.DrawString(contents.spriteFont, Strings.OPTION_0, new Vector2(390.0f, 445.0f), Color.White);
            }
            else
            {
                // The dim half of the blink.
                spriteBatch.DrawString(contents.spriteFont, Strings.OPTION_0, new Vector2(390.0f, 445.0f), new Color(255, 255, 255, 128));
            }

            //選択アイテムが左回転モード設定ならば
            if (optionStat == OptionStat.LEFTTURN)
            {
                //白い帯を表示する
                spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 145, 1280, 32), null, new Color(255, 255, 255, 64));
                //左回転文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 150, 256, 32), new Rectangle(0, 0, 256, 32), Color.White);
                //説明文
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.OPTION_LEFTTURN), new Vector2(250.0f, 500.0f), Color.White);
            }
            //そうでないならば白くない帯を表示する
            else
            {
                //左回転文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 150, 256, 32), new Rectangle(0, 0, 256, 32), new Color(255, 255, 255, 128));
            }

            //左回転ボタンを描画
            if (nowOptionDetail.lTurnLT == 1)
            {
                // Each row's button icons run left to right at x 600 to 950 in 50-pixel steps, in
                // the order LT, LB, A, B, X, Y, RB, RT. A flag of 1 draws the icon opaque; any
                // other value draws it at alpha 64. The rows sit 50 pixels apart, starting at y
                // 145.
                spriteBatch.Draw(contents.cnt_LT, new Rectangle(600, 145, 32, 32), null, Color.White);
            }
            else
            {
                // The same icon, faded to show that it is not assigned.
                spriteBatch.Draw(contents.cnt_LT, new Rectangle(600, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.lTurnLB == 1)
            {
                spriteBatch.Draw(contents.cnt_LB, new Rectangle(650, 145, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_LB, new Rectangle(650, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }
            // A sits third in the strip, at x 700.
            if (nowOptionDetail.lTurnA == 1)
            {
                spriteBatch.Draw(contents.cnt_A, new Rectangle(700, 145, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_A, new Rectangle(700, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.lTurnB == 1)
            {
                spriteBatch.Draw(contents.cnt_B, new Rectangle(750, 145, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_B, new Rectangle(750, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.lTurnX == 1)
            {
                spriteBatch.Draw(contents.cnt_X, new Rectangle(800, 145, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_X, new Rectangle(800, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.lTurnY == 1)
            {
                spriteBatch.Draw(contents.cnt_Y, new Rectangle(850, 145, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_Y, new Rectangle(850, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.lTurnRB == 1)
            {
                spriteBatch.Draw(contents.cnt_RB, new Rectangle(900, 145, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_RB, new Rectangle(900, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.lTurnRT == 1)
            {
                spriteBatch.Draw(contents.cnt_RT, new Rectangle(950, 145, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_RT, new Rectangle(950, 145, 32, 32), null, new Color(255, 255, 255, 64));
            }

            //選択アイテムが右回転モード設定ならば
            if (optionStat == OptionStat.RIGHTTURN)
            {
                //白い帯を表示する
                spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 195, 1280, 32), null, new Color(255, 255, 255, 64));
                //右回転文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 200, 256, 32), new Rectangle(0, 32, 256, 32), Color.White);
                //説明文
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.OPTION_RIGHTTURN), new Vector2(250.0f, 500.0f), Color.White);
            }
            //そうでないならば白くない帯を表示する
            else
            {
                //右回転文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 200, 256, 32), new Rectangle(0, 32, 256, 32), new Color(255, 255, 255, 128));
            }

            //右回転ボタンを描画
            if (nowOptionDetail.rTurnLT == 1)
            {
                // The same icon strip as the left rotation row, moved down 50 pixels to y 195.
                spriteBatch.Draw(contents.cnt_LT, new Rectangle(600, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_LT, new Rectangle(600, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.rTurnLB == 1)
            {
                spriteBatch.Draw(contents.cnt_LB, new Rectangle(650, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_LB, new Rectangle(650, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.rTurnA == 1)
            {
                spriteBatch.Draw(contents.cnt_A, new Rectangle(700, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_A, new Rectangle(700, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.rTurnB == 1)
            {
                spriteBatch.Draw(contents.cnt_B, new Rectangle(750, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_B, new Rectangle(750, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.rTurnX == 1)
            {
                spriteBatch.Draw(contents.cnt_X, new Rectangle(800, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_X, new Rectangle(800, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.rTurnY == 1)
            {
                spriteBatch.Draw(contents.cnt_Y, new Rectangle(850, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_Y, new Rectangle(850, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.rTurnRB == 1)
            {
                spriteBatch.Draw(contents.cnt_RB, new Rectangle(900, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_RB, new Rectangle(900, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.rTurnRT == 1)
            {
                spriteBatch.Draw(contents.cnt_RT, new Rectangle(950, 195, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_RT, new Rectangle(950, 195, 32, 32), null, new Color(255, 255, 255, 64));
            }

            //選択アイテムがボンバーモード設定ならば
            if (optionStat == OptionStat.BOMB)
            {
                //白い帯を表示する
                spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 245, 1280, 32), null, new Color(255, 255, 255, 64));
                //ボンバーモード文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 250, 256, 32), new Rectangle(0, 64, 256, 32), Color.White);
                //説明文
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.OPTION_BOMB), new Vector2(250.0f, 500.0f), Color.White);
            }
            //そうでないならば白くない帯を表示する
            else
            {
                //ボンバーモード文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 250, 256, 32), new Rectangle(0, 64, 256, 32), new Color(255, 255, 255, 128));
            }
            
            //ボンバーモードボタンを描画
            if (nowOptionDetail.bombLT == 1)
            {
                // The bomb row's strip at y 245, with the same order and fading.
                spriteBatch.Draw(contents.cnt_LT, new Rectangle(600, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_LT, new Rectangle(600, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.bombLB == 1)
            {
                spriteBatch.Draw(contents.cnt_LB, new Rectangle(650, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_LB, new Rectangle(650, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.bombA == 1)
            {
                spriteBatch.Draw(contents.cnt_A, new Rectangle(700, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_A, new Rectangle(700, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.bombB == 1)
            {
                spriteBatch.Draw(contents.cnt_B, new Rectangle(750, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_B, new Rectangle(750, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.bombX == 1)
            {
                spriteBatch.Draw(contents.cnt_X, new Rectangle(800, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_X, new Rectangle(800, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.bombY == 1)
            {
                spriteBatch.Draw(contents.cnt_Y, new Rectangle(850, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_Y, new Rectangle(850, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.bombRB == 1)
            {
                spriteBatch.Draw(contents.cnt_RB, new Rectangle(900, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_RB, new Rectangle(900, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }
            if (nowOptionDetail.bombRT == 1)
            {
                spriteBatch.Draw(contents.cnt_RT, new Rectangle(950, 245, 32, 32), null, Color.White);
            }
            else
            {
                spriteBatch.Draw(contents.cnt_RT, new Rectangle(950, 245, 32, 32), null, new Color(255, 255, 255, 64));
            }

            //選択アイテムが振動モード設定ならば
            if (optionStat == OptionStat.VIBRATION)
            {
                //白い帯を表示する
                spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 295, 1280, 32), null, new Color(255, 255, 255, 64));
                //振動モード文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 300, 256, 32), new Rectangle(0, 96, 256, 32), Color.White);
                //説明文
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.OPTION_VIBRATION), new Vector2(250.0f, 500.0f), Color.White);
                //振動モードが有効ならば
                if (nowOptionDetail.vibration == 1)
                {
                    //点滅カウンタを使って
                    if (gameCount < 30)
                    {
                        // Only one arrow shows, pointing the way the setting can still change.
                        // With vibration on it is the arrow at x 700, from the left half of the
                        // nextPage sheet; with vibration off it is the arrow at x 870, from the
                        // right half. The arrows are dim below 30, the opposite phase to the
                        // title.
                        spriteBatch.Draw(contents.nextPage, new Rectangle(700, 302, 16, 16), new Rectangle(0, 0, 32, 64), new Color(255, 255, 255, 128));
                    }
                    else
                    {
                        spriteBatch.Draw(contents.nextPage, new Rectangle(700, 302, 16, 16), new Rectangle(0, 0, 32, 64), Color.White);
                    }
                }
                //そうでないならば
                else
                {
                    //点滅カウンタを使って
                    if (gameCount < 30)
                    {
                        // Off state: only the right arrow, toward turning vibration on.
                        spriteBatch.Draw(contents.nextPage, new Rectangle(870, 302, 16, 16), new Rectangle(32, 0, 32, 64), new Color(255, 255, 255, 128));
                    }
                    else
                    {
                        spriteBatch.Draw(contents.nextPage, new Rectangle(870, 302, 16, 16), new Rectangle(32, 0, 32, 64), Color.White);
                    }
                }
            }
            //そうでないならば白くない帯を表示する
            else
            {
                //振動モード文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 300, 256, 32), new Rectangle(0, 96, 256, 32), new Color(255, 255, 255, 128));
            }

            //振動モードのオン、オフ部分
            if (nowOptionDetail.vibration == 1)
            {
                // The on and off labels are separate 32-pixel strips of the config sheet (source y
                // 128 and 160), drawn at slightly different x. They are shown whether or not the
                // row is selected.
                spriteBatch.Draw(contents.config, new Rectangle(765, 300, 256, 32), new Rectangle(0, 128, 256, 32), Color.White);
            }
            else
            {
                // The off label strip.
                spriteBatch.Draw(contents.config, new Rectangle(750, 300, 256, 32), new Rectangle(0, 160, 256, 32), Color.White);
            }
            
            //振動モードが有効ならば
            if (nowOptionDetail.vibration == 1)
            {
                //選択アイテムが振動強度設定ならば
                if (optionStat == OptionStat.STRENGTH)
                {
                    //白い帯を表示する
                    spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 345, 1280, 32), null, new Color(255, 255, 255, 64));
                    //振動強度文字
                    spriteBatch.Draw(contents.config, new Rectangle(300, 350, 256, 32), new Rectangle(0, 192, 256, 32), Color.White);
                    //説明文
                    spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.OPTION_STRENGTH), new Vector2(250.0f, 500.0f), Color.White);

                    //振動強度が1よりも大きければ、左矢印を描画
                    if (nowOptionDetail.vibrationStrength > 1)
                    {
                        //点滅カウンタを使って
                        if (gameCount < 30)
                        {
                            // The strength arrows disappear at the limits, matching the clamps in
                            // Update: there is no left arrow at 1 and no right arrow at 100.
                            spriteBatch.Draw(contents.nextPage, new Rectangle(700, 352, 16, 16), new Rectangle(0, 0, 32, 64), new Color(255, 255, 255, 128));
                        }
                        else
                        {
                            spriteBatch.Draw(contents.nextPage, new Rectangle(700, 352, 16, 16), new Rectangle(0, 0, 32, 64), Color.White);
                        }
                    }
                    //振動強度が100より小さければ、右矢印を描画
                    if (nowOptionDetail.vibrationStrength < 100)
                    {
                        //点滅カウンタを使って
                        if (gameCount < 30)
                        {
                            // The right arrow, shown below 100.
                            spriteBatch.Draw(contents.nextPage, new Rectangle(870, 352, 16, 16), new Rectangle(32, 0, 32, 64), new Color(255, 255, 255, 128));
                        }
                        else
                        {
                            spriteBatch.Draw(contents.nextPage, new Rectangle(870, 352, 16, 16), new Rectangle(32, 0, 32, 64), Color.White);
                        }
                    }

                    //調節アイコンを描画
                    if (0 <= vibCount && vibCount <= 11)
                    {
                        // The icon switches between the two 18-pixel halves of the mark sheet: the
                        // first half while vibCount is 0 to 11, the second while it is 12 to 31.
                        // This keeps it roughly in step with the preview pulse.
                        spriteBatch.Draw(contents.mark, new Rectangle(722, 351, 18, 18), new Rectangle(0, 0, 18, 18), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(contents.mark, new Rectangle(722, 351, 18, 18), new Rectangle(18, 0, 18, 18), Color.White);
                    }
                }
                //そうでないならば白くない帯を表示する
                else
                {
                    //振動強度文字
                    spriteBatch.Draw(contents.config, new Rectangle(300, 350, 256, 32), new Rectangle(0, 192, 256, 32), new Color(255, 255, 255, 128));
                }

                //数値を描画
                byte numAlpha = 128;
                // The three digits come from vibrationStrength formatted with "000", so 15 becomes
                // "015". Each digit d picks the source strip at x 49 * d in the numbers sheet and
                // is scaled to 30x20 at x 745, 775 and 805. Because the strength stays between 1
                // and 100, the format always gives exactly three digits.
                for (short i = 0; i < 3; i++)
                {
                    //0～9の数値を表示(ゼロサプレス、先頭の0は1/2透過)
                    if (int.Parse(nowOptionDetail.vibrationStrength.ToString("000").Substring(i, 1)) > 0 || i == 2)
                    {
                        // numAlpha starts at 128, switches to 255 at the first nonzero digit or at
                        // the last digit, and then stays there, so only leading zeros are dimmed.
                        // For example, 15 draws a dim 0 then a bright 1 and 5, 7 draws two dim
                        // zeros, and 100 draws all three digits bright.
                        numAlpha = 255;
                    }
                    spriteBatch.Draw(contents.numbers, new Rectangle(745 + 30 * i, 350, 30, 20), new Rectangle(49 * int.Parse(nowOptionDetail.vibrationStrength.ToString("000").Substring(i, 1)), 0, 49, 32), new Color(255, 255, 255, (int)numAlpha));
                }
            }

            //選択アイテムが「デフォルトへ戻す」ならば
            if (optionStat == OptionStat.DEFAULT)
            {
                //白い帯を表示する
                spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 395, 1280, 32), null, new Color(255, 255, 255, 64));
                //デフォルトへ戻す文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 400, 256, 32), new Rectangle(0, 224, 256, 32), Color.White);
                //説明文
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.OPTION_DEFAULT), new Vector2(250.0f, 500.0f), Color.White);
                //Aボタンを表示
                spriteBatch.Draw(contents.cnt_A, new Rectangle(255, 537, 32, 32), null, Color.White);
            }
            //そうでないならば白くない帯を表示する
            else
            {
                //デフォルトへ戻す文字
                spriteBatch.Draw(contents.config, new Rectangle(280, 400, 256, 32), new Rectangle(0, 224, 256, 32), new Color(255, 255, 255, 128));
            }

            //フェードする
            if (fadeStat == FadeStat.FADEIN || fadeStat == FadeStat.FADEOUT)
            {
                //フェードカウンタに応じて黒を重ねる
                spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, (int)MathHelper.Clamp(255 - fadeCount * 4, 0, 255)));
            }

            //セーブ中ならば
            if (saving == true && Envi.noStorageOK == false && Guide.IsTrialMode == false)
            {
                // Shown while saving is set, unless no storage is used. These windows come after
                // the fade overlay in the draw calls. saving is not cleared after a successful
                // save, so this window stays up until the screen leaves.
                Util.DrawWindow(contents, spriteBatch, 640, 320);
                //セーブ中の文字とアクティビティを表示する
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.NOW_SAVING), new Vector2(360.0f, 250.0f), Color.White);
                // The throbber frame index is throbberCount / 3, from 0 to 11, and the frame's
                // source x is 32 times the index; for example, throbberCount 35 gives index 11 and
                // source x 352.
                spriteBatch.Draw(contents.throbber, new Rectangle(624, 450, 32, 32), new Rectangle(32 * (throbberCount / 3), 0, 32, 32), Color.White);
            }

            //エラーならば
            if (saveCount == 105)
            {
                // The storage error dialog depends on saveCount being 105, the value the save
                // branch holds while it waits for A or B.
                Util.DrawWindow(contents, spriteBatch, 624, 432);
                spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.STORAGE_NOT_SELECT_ALERT), new Vector2(330.0f, 150.0f), Color.White);
                // The A label matches the handler that gives up on storage and closes the screen.
                spriteBatch.Draw(contents.cnt_A, new Rectangle(604, 520, 32, 32), null, Color.White); spriteBatch.DrawString(contents.spriteFont, Strings.UI_OK, new Vector2(636.0f, 520.0f), Color.White);
                // The B label matches the handler that restarts the save sequence and reopens the
                // selector.
                spriteBatch.Draw(contents.cnt_B, new Rectangle(685, 520, 32, 32), null, Color.White);
                spriteBatch.DrawString(contents.spriteFont, Strings.UI_SELECT_STRAGE, new Vector2(717.0f, 520.0f), Color.White);
            }
        }
    }
}
