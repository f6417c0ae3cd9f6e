/*
 * Runs the title menu as a per-frame state machine. Init clears all shared static state, and then
 * Update is called each frame: it reads the controlling player's gamepad, moves the cursor with
 * key repeat, and on A starts a 64-frame fade-out that ends by setting GameState.CurrentState to
 * the chosen screen. Draw renders six items, the highlighted item's description, button hints, an
 * exit confirmation dialog and a full-screen black overlay whose opacity follows fadeCount. Init
 * must run again before the menu is reused, because accepted, confirm, gameCount and signedIn are
 * cleared only there. In trial mode, Ranking and Free Matrix cannot be chosen, and a signed-in,
 * non-guest Live profile can open the Marketplace with X.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;

namespace PENTOMINON{
  public static class Menu{
    /// <summary>
    /// Only Init assigns this, and always to MAINMENU, so the switch in Update and the one in Draw
    /// only ever run their MAINMENU case.
    /// </summary>
    static MenuStat menuStat;
    static FadeStat fadeStat;
    /// <summary>
    /// Cursor position, reusing MenuStat values, with MAINMENU standing for the game-start item.
    /// Stepping with += 1 and -= 1 relies on the values from MAINMENU to EXIT being consecutive in
    /// the drawn order: start, ranking, help, option, free matrix, exit.
    /// </summary>
    static MenuStat mainMenuSelect;
    /// <summary>
    /// Pad state from the end of the previous Update, compared with the current state so that A
    /// counts only on the frame it goes from released to pressed.
    /// </summary>
    static GamePadState oldPadState;
    /// <summary>
    /// Frames since a choice was accepted. It stays 0 until then, and the scene changes when it
    /// reaches 64.
    /// </summary>
    static int gameCount;
    /// <summary>
    /// Fade progress from 0 to 64. Draw turns it into overlay alpha 255 - 4 * fadeCount, clamped to
    /// 0..255.
    /// </summary>
    static int fadeCount;
    /// <summary>
    /// Frames that up or down has been held since the last cursor move, used for auto-repeat and
    /// for the delay before wrapping.
    /// </summary>
    static int keyRepeat;
    /// <summary>
    /// True while the exit confirmation dialog is open. Navigation is frozen and A or B answers the
    /// dialog.
    /// </summary>
    static bool confirm;
    /// <summary>
    /// Set once a choice starts its fade-out. It blocks further choices and navigation until Init
    /// clears it.
    /// </summary>
    static bool accepted;
    static bool flicker;
    static bool signedIn;
    

    public static void Init(){
      // 状態を設定します。
      menuStat = MenuStat.MAINMENU;

      // メインメニューでの状態
      mainMenuSelect = MenuStat.MAINMENU;
      flicker = true;

      gameCount = 0;
      fadeCount = 0;
      keyRepeat = 0;
      accepted = false;
      confirm = false;
      signedIn = false;

      // フェードイン
      fadeStat = FadeStat.FADEIN;

      // Seeding with the current state keeps an A still held from the previous screen from
      // counting as a fresh press on the first frame.
      oldPadState = GamePad.GetState(Envi.controllingPlayer);
    }
    public static void Update(GraphicsDeviceManager graphics, Contents contents){
      // signedIn is only ever set to true here, so a later sign-out is not reflected until Init
      // runs again.
      foreach (SignedInGamer gamer in Gamer.SignedInGamers){
        if (gamer.PlayerIndex == Envi.controllingPlayer && gamer.IsSignedInToLive && !gamer.IsGuest){
          signedIn = true;
        }
      }

      // ゲーム数でSEのリセットかけとく
      if (gameCount == 0){
        Synth.ResetVolume(contents);
      }

      // Fade-in counts up from 0, so the overlay goes from alpha 255 at fadeCount 0 to fully clear
      // at 64 (255 - 256 clamps to 0).
      if (fadeStat == FadeStat.FADEIN){
        fadeCount++;
        if (fadeCount >= 64){
          fadeStat = FadeStat.NONE;
        }
      }else if (fadeStat == FadeStat.FADEOUT){
        // Fade-out counts down from the 64 set on acceptance, so the overlay darkens back toward
        // opaque black.
        fadeCount--;
        if (fadeCount <= 0){
          fadeStat = FadeStat.NONE;
        }
      }

      // スイッチ文
      switch (menuStat){
        case MenuStat.MAINMENU:
          // The cursor cannot move after acceptance, while the exit dialog is open, or while the
          // system Guide is showing.
          if (!accepted && !confirm && !Guide.IsVisible){
            // もしトライアルモードで起動とマーケットプレイス表示が出来る場合(サインインしていることが前提)
            if (signedIn && Guide.IsTrialMode){
              GamePadState state = GamePad.GetState(Envi.controllingPlayer);
              GamePadButtons button = state.Buttons;
              // This is a held-button check, not an edge check. Once the Marketplace opens,
              // Guide.IsVisible becomes true and the outer condition stops further calls.
              if (button.X == ButtonState.Pressed){
                try{
                  Guide.ShowMarketplace(Envi.controllingPlayer);
                }catch{
                  Envi.MarketPlaceError();
                }
              }
            }

            // The counter resets only when both D-pad directions are released and the stick is
            // inside the 0.2 dead zone, so the next press moves at once.
            if (GamePad.GetState(Envi.controllingPlayer).DPad.Down != ButtonState.Pressed && GamePad.GetState(Envi.controllingPlayer).DPad.Up != ButtonState.Pressed && Math.Abs(GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y) <= 0.2f){
              keyRepeat = 0;
            }
            if (GamePad.GetState(Envi.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y <= -0.2f){
              // Trace of a held Down: frame 1 moves and leaves keyRepeat at 1, frames 2 to 11
              // count it up to 11, and frame 12 moves again. Holding therefore repeats every 11
              // frames.
              if (keyRepeat == 0 || keyRepeat > 10){
                // At the last item, a fresh press wraps to the top immediately. When the button is
                // held, the counter keeps climbing past 10 without moving until it reaches 20,
                // which gives a pause before wrapping.
                if (mainMenuSelect == MenuStat.EXIT && ((keyRepeat >= 20) || keyRepeat == 0)){
                  mainMenuSelect = MenuStat.MAINMENU;
                  keyRepeat = 0;
                  MakeSound(mainMenuSelect, contents);
                }else if (mainMenuSelect != MenuStat.EXIT){
                  mainMenuSelect += 1;
                  keyRepeat = 0;
                  MakeSound(mainMenuSelect, contents);
                }
              }
              // Incremented after a move too, so the counter restarts at 1 rather than 0, and a
              // hold waits for the > 10 threshold.
              keyRepeat++;
            }
            // Mirror of the Down handling. If up and down are both active, both blocks run and
            // keyRepeat rises twice in that frame.
            if (GamePad.GetState(Envi.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.Y >= 0.2f){
              if (keyRepeat == 0 || keyRepeat > 10){
                if (mainMenuSelect == MenuStat.MAINMENU && ((keyRepeat >= 20) || keyRepeat == 0)){
                  mainMenuSelect = MenuStat.EXIT;
                  keyRepeat = 0;
                  MakeSound(mainMenuSelect, contents);
                }else if (mainMenuSelect != MenuStat.MAINMENU){
                  mainMenuSelect -= 1;
                  keyRepeat = 0;
                  MakeSound(mainMenuSelect, contents);
                }
              }
              keyRepeat++;
            }
          }

          // Edge-triggered: A must have been released in the previous frame's saved state.
          if (oldPadState.Buttons.A == ButtonState.Released && GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed && !Guide.IsVisible){
            // ゲームスタートを押した時の場合
            if (mainMenuSelect == MenuStat.MAINMENU && !accepted){
              // Each accepted branch starts the fade-out at 64. The transition counter below
              // reaches its threshold at about the time the fade-out has finished.
              fadeCount = 64;
              fadeStat = FadeStat.FADEOUT;
              MakeConfirmSound(contents);
              accepted = true;
            }else if (mainMenuSelect == MenuStat.RANKING && !accepted && !Guide.IsTrialMode){
              fadeCount = 64;
              fadeStat = FadeStat.FADEOUT;
              MakeConfirmSound(contents);
              accepted = true;
            }else if (mainMenuSelect == MenuStat.HELP && !accepted){
              fadeCount = 64;
              fadeStat = FadeStat.FADEOUT;
              MakeConfirmSound(contents);
              accepted = true;
            }else if (mainMenuSelect == MenuStat.FREEMATRIX && !accepted && !Guide.IsTrialMode){
              fadeCount = 64;
              fadeStat = FadeStat.FADEOUT;
              MakeConfirmSound(contents);
              accepted = true;
            }else if (mainMenuSelect == MenuStat.OPTION && !accepted){
              fadeCount = 64;
              fadeStat = FadeStat.FADEOUT;
              MakeConfirmSound(contents);
              accepted = true;
            }else if (mainMenuSelect == MenuStat.EXIT && !confirm){
              confirm = true;
            }else if (mainMenuSelect == MenuStat.EXIT && confirm){
              if (oldPadState.Buttons.A == ButtonState.Released && !accepted){
                fadeCount = 64;
                fadeStat = FadeStat.FADEOUT;
                MakeConfirmSound(contents);
                accepted = true;
              }
            }
          }else if (GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed && !Guide.IsVisible && mainMenuSelect == MenuStat.EXIT && confirm){
            confirm = false;
          }
          // シーン遷移
          if (mainMenuSelect == MenuStat.MAINMENU && accepted){
            gameCount++;
            if (gameCount >= 64){
              GameState.CurrentState = State.GAME;
            }
          }else if (mainMenuSelect == MenuStat.RANKING && accepted && !Guide.IsTrialMode){
            gameCount++;
            if (gameCount >= 64){
              GameState.CurrentState = State.RANKING;
            }
          }else if (mainMenuSelect == MenuStat.HELP && accepted){
            gameCount++;
            if (gameCount >= 64){
              GameState.CurrentState = State.HELP;
            }
          }else if (mainMenuSelect == MenuStat.OPTION && accepted){
            gameCount++;
            if (gameCount >= 64){
              GameState.CurrentState = State.OPTION;
            }
          }else if (mainMenuSelect == MenuStat.FREEMATRIX && accepted){
            gameCount++;
            if (gameCount >= 64){
              GameState.CurrentState = State.FREEPLAY;
            }
          }else if (mainMenuSelect == MenuStat.EXIT && accepted){
            gameCount++;
            if (gameCount >= 64){
              GameState.CurrentState = State.EXIT;
            }
          }
          break;
      }
      // Saved after all input handling, so the next frame's edge test compares against this frame.
      oldPadState = GamePad.GetState(Envi.controllingPlayer);
    }
    /// <summary>
    /// Plays a different cue for each item as the cursor lands on it. Values outside the six items
    /// play nothing.
    /// </summary>
    private static void MakeSound(MenuStat selectStat, Contents contents){
      switch (selectStat){
        case MenuStat.MAINMENU:
          contents.soundBank.PlayCue("2_0100");
          break;
        case MenuStat.RANKING:
          contents.soundBank.PlayCue("2_0010");
          break;
        case MenuStat.HELP:
          contents.soundBank.PlayCue("2_0001");
          break;
        case MenuStat.OPTION:
          contents.soundBank.PlayCue("3_1000");
          break;
        case MenuStat.FREEMATRIX:
          contents.soundBank.PlayCue("3_0100");
          break;
        case MenuStat.EXIT:
          contents.soundBank.PlayCue("3_0010");
          break;
      }
    }
    /// <summary>
    /// Single cue shared by every accepted choice.
    /// </summary>
    private static void MakeConfirmSound(Contents contents){
      contents.soundBank.PlayCue("1_1101");
    }
    public static void Draw(SpriteBatch spriteBatch, Contents contents){
      // スイッチ文
      switch (menuStat){
        case MenuStat.MAINMENU:
          if (flicker){
            flicker = false;
          }else{
            flicker = true;
          }

          // コマンドあたりを描いたり
          spriteBatch.Draw(contents.menu_index, new Rectangle(150, 36, 512, 51), new Rectangle(0, 0, 512, 51), Color.White);
          spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 90, 1280, 2), Color.White);
          spriteBatch.Draw(contents.blackDot, new Rectangle(0, 480, 1280, 170), new Color(255, 255, 255, 128));
          spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 480, 1280, 1), new Color(255, 255, 255, 128));
          spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 650, 1280, 1), new Color(255, 255, 255, 128));
          // ゲームスタート
          if (mainMenuSelect == MenuStat.MAINMENU){
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 136, 1280, 32), new Color(255, 255, 255, 64));
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 140, 512, 32), new Rectangle(0, 0, 512, 32), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Strings.MENU_GAMESTART_DETAIL, new Vector2(250, 500), Color.White);
          }else{
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 140, 512, 32), new Rectangle(0, 0, 512, 32), Color.Gray);
          }
          // ランキング
          if (mainMenuSelect == MenuStat.RANKING){
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 186, 1280, 32), new Color(255, 255, 255, 64));
            spriteBatch.DrawString(contents.spriteFont, Strings.MENU_RANKING_DETAIL, new Vector2(250, 500), Color.White);

            // In trial mode this item's label stays gray even when selected, a 32x38 sprite from
            // menu_text at y 218 is drawn beside it, and the trial notice appears at y 580.
            if (Guide.IsTrialMode){
              spriteBatch.Draw(contents.menu_text, new Rectangle(394, 183, 32, 38), new Rectangle(0, 218, 32, 38), Color.White);
              spriteBatch.Draw(contents.menu_text, new Rectangle(384, 190, 512, 32), new Rectangle(0, 96, 512, 32), Color.Gray);
              spriteBatch.DrawString(contents.spriteFont, Strings.TRIALMODE, new Vector2(250, 580), Color.White);
            }else{
              spriteBatch.Draw(contents.menu_text, new Rectangle(384, 190, 512, 32), new Rectangle(0, 96, 512, 32), Color.White);
            }
          }else{
            // The extra trial-mode sprite is drawn gray on unselected rows too.
            if (Guide.IsTrialMode){
              spriteBatch.Draw(contents.menu_text, new Rectangle(394, 183, 32, 38), new Rectangle(0, 218, 32, 38), Color.Gray);
            }
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 190, 512, 32), new Rectangle(0, 96, 512, 32), Color.Gray);
          }
          // ヘルプ
          if (mainMenuSelect == MenuStat.HELP){
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 236, 1280, 32), new Color(255, 255, 255, 64));
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 240, 512, 32), new Rectangle(0, 32, 512, 32), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Strings.MENU_HELP_DETAIL, new Vector2(250, 500), Color.White);
          }else{
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 240, 512, 32), new Rectangle(0, 32, 512, 32), Color.Gray);
          }
          // オプション
          if (mainMenuSelect == MenuStat.OPTION){
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 286, 1280, 32), new Color(255, 255, 255, 64));
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 290, 512, 32), new Rectangle(0, 64, 512, 32), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Strings.MENU_OPTION_DETAIL, new Vector2(250, 500), Color.White);
            // Option stays selectable in trial mode and only adds an extra note under its
            // description.
            if (Guide.IsTrialMode){
              spriteBatch.DrawString(contents.spriteFont, Strings.MENU_OPTION_TRIAL, new Vector2(250, 580), Color.White);
            }
          }else{
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 290, 512, 32), new Rectangle(0, 64, 512, 32), Color.Gray);
          }
          // 自由に積む
          if (mainMenuSelect == MenuStat.FREEMATRIX){
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 336, 1280, 32), new Color(255, 255, 255, 64));
            spriteBatch.DrawString(contents.spriteFont, Strings.MENU_FREEMATRIX_DETAIL, new Vector2(250, 500), Color.White);
            if (Guide.IsTrialMode){
              spriteBatch.Draw(contents.menu_text, new Rectangle(394, 333, 32, 38), new Rectangle(0, 218, 32, 38), Color.White);
              spriteBatch.Draw(contents.menu_text, new Rectangle(384, 340, 512, 32), new Rectangle(0, 128, 512, 32), Color.Gray);
              spriteBatch.DrawString(contents.spriteFont, Strings.TRIALMODE, new Vector2(250, 580), Color.White);
            }else{
              spriteBatch.Draw(contents.menu_text, new Rectangle(384, 340, 512, 32), new Rectangle(0, 128, 512, 32), Color.White);
            }
          }else{
            // Unselected Free Matrix row, with the same gray trial sprite as Ranking.
            if (Guide.IsTrialMode){
              spriteBatch.Draw(contents.menu_text, new Rectangle(394, 333, 32, 38), new Rectangle(0, 218, 32, 38), Color.Gray);
            }
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 340, 512, 32), new Rectangle(0, 128, 512, 32), Color.Gray);
          }
          // 終了
          if (mainMenuSelect == MenuStat.EXIT){
            spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 386, 1280, 32), new Color(255, 255, 255, 64));
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 390, 512, 32), new Rectangle(0, 160, 512, 32), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.MENU_EXIT_DATAIL), new Vector2(250, 500), Color.White);
          }else{
            spriteBatch.Draw(contents.menu_text, new Rectangle(384, 390, 512, 32), new Rectangle(0, 160, 512, 32), Color.Gray);
          }
          // 本当に終了しますか的な
          if (mainMenuSelect == MenuStat.EXIT && confirm){
            spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, 128));
            Util.DrawWindow(contents, spriteBatch, 520, 260);
            spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.MENU_EXIT_CHECK), new Vector2(420, 260), Color.White);
            spriteBatch.Draw(contents.cnt_A, new Rectangle(610, 438, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_OK), new Vector2(642, 438), Color.White);
            spriteBatch.Draw(contents.cnt_B, new Rectangle(710, 438, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
            spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_CANCEL), new Vector2(742, 438), Color.White);
          }else{
            // This mirrors Update: the Select hint is hidden only when A would be ignored, which
            // is trial mode on Ranking or Free Matrix.
            if (!Guide.IsTrialMode || (mainMenuSelect != MenuStat.RANKING && mainMenuSelect != MenuStat.FREEMATRIX)){
              spriteBatch.Draw(contents.cnt_A, new Rectangle(930, 613, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
              spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_SELECT), new Vector2(962, 613), Color.White);
            }

            // Shown under the same signedIn and trial-mode conditions that enable the X
            // Marketplace handling in Update.
            if (Guide.IsTrialMode && signedIn){
              spriteBatch.Draw(contents.cnt_X, new Rectangle(250, 613, 32, 32), new Rectangle(0, 0, 50, 50), Color.White);
              spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_FULL), new Vector2(282, 613), Color.White);
            }
          }
          break;
      }

      // Drawn last, so the fade covers everything, including the dialog.
      if (fadeStat == FadeStat.FADEIN || fadeStat == FadeStat.FADEOUT){
        // Example: during fade-out, fadeCount 32 gives alpha 255 - 128 = 127, about half dark.
        // fadeCount 64 gives alpha -1, which clamps to 0.
        spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Clamp((255 - (fadeCount * 4)), 0, 255)));
      }
    }
  }
}
