/*
 * Runs a paged help screen through per-frame Update and Draw calls, with all state kept in static
 * fields that Init resets. Update fades the screen in, moves between pages 0 to 7 with the D-pad
 * or left stick using key repeat, and loops two animation counters. A fresh press of A, B or Back
 * starts a fade-out, and 64 frames later it switches GameState to MENU. Draw renders the header,
 * the current page's text and images, the page dots, the animated arrows and a black overlay whose
 * alpha follows the fade counter. Init must run before the first Update, because Update reads
 * oldPadState and the animation counters.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace PENTOMINON {
  public static class Help {
  
    /// <summary>
    /// FADEIN counts fadeCount up, FADEOUT counts it down, and NONE leaves it alone; Draw paints
    /// the black overlay only while the state is not NONE.
    /// </summary>
    private static FadeStat fadeStat;
    /// <summary>
    /// Holds the previous frame's pad state so that A, B and Back fire only on the frame they
    /// change from Released to Pressed.
    /// </summary>
    private static GamePadState oldPadState;

    private static int gameCount; // ゲーム中のカウント
    private static int fadeCount; // フェードのカウント
    private static bool accepted; // 画面遷移中かどうかのフラグ
      
    /// <summary>
    /// Shared by left and right. A page step fires when this is 0 or above 10. Holding a direction
    /// therefore steps on the first frame and then every 11 frames: 0 steps and becomes 1, 1
    /// through 10 only count up, and 11 steps again.
    /// </summary>
    private static int keyRepeat; // キーリピート
    
    /// <summary>
    /// Ranges from 0 to pageMax inclusive, so there are eight pages, matching the eight cases in
    /// Draw.
    /// </summary>
    private static int page;
    /// <summary>
    /// Cycles from 0 to 29; Draw divides it by 10 to pick which of the three arrows is highlighted.
    /// </summary>
    private static int nextPageAnime;
    private static int pageMax;
    /// <summary>
    /// Used as an alpha value that rises and falls by 6 per frame. Starting from 128 it overshoots
    /// to 260 and down to -4, so Draw clamps it to the 0 to 255 range.
    /// </summary>
    private static int ignitionAnime;
    private static bool ignitionCheck;
    
    public static void Init() {
      
      // カウント初期化
      gameCount = 0;
      fadeCount = 0;
      
      // ゲーム中フラグをlowerに
      accepted = false;
      
      // フェードのモードを設定
      fadeStat = FadeStat.FADEIN;   
      
      // 入力情報を保存
      oldPadState = GamePad.GetState(Envi.controllingPlayer);
      
      keyRepeat = 0;
      
      page = 0;
      // This is the index of the last page, not a page count.
      pageMax = 7;
      
      nextPageAnime = 0;
      
      ignitionAnime = 128;
      ignitionCheck = true;
    }
    
    public static void Update(GraphicsDeviceManager graphics, Contents contents) {
      // Fade-in takes 64 frames (0 to 64). With Draw's alpha of 255 minus 4 times fadeCount, the
      // overlay ends fully clear: at 64 the result is -1, which is clamped to 0.
      if( fadeStat == FadeStat.FADEIN ) {
        fadeCount++;
        if( fadeCount >=64) {
          fadeStat = FadeStat.NONE;
        }
      } else if ( fadeStat == FadeStat.FADEOUT ) {
        fadeCount--;
        if( fadeCount <= 0) {
          fadeStat = FadeStat.NONE;
        }
      } 
      
      // gameCount is only reset by Init. It counts 64 frames from the first accepting press, the
      // same length as the fade-out from 64 down to 0.
      if(accepted){
          gameCount ++;
          if( gameCount >= 64 ) {
            GameState.CurrentState = State.MENU;
          }
      }
      
      nextPageAnime++;
      if(nextPageAnime >= 30){
        nextPageAnime = 0;
      }
      
      // Ping-pong: the value climbs until it reaches at least 255, then falls until it reaches at
      // most 0, and repeats.
      if(ignitionCheck){
        ignitionAnime +=6;
        if(ignitionAnime >= 255){
          ignitionCheck = false;
        }
      }else{
        ignitionAnime -=6;
        if(ignitionAnime <= 0){
          ignitionCheck = true;
        }
      }
      
      // 入力情報取得
      if(!(accepted) && (!Guide.IsVisible)){
        // keyRepeat is cleared only when neither D-pad direction is held and the stick is within
        // the 0.2 dead zone, so the next press steps at once.
        if(!(GamePad.GetState(Envi.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).DPad.Right == ButtonState.Pressed)){
          if(Math.Abs(GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X) <= 0.2f){
            keyRepeat = 0;
          }
        }
        // Left via the D-pad or the stick at -0.2 or less moves back one page, never below 0.
        if(GamePad.GetState(Envi.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X <= -0.2f ){
          if(keyRepeat == 0 || keyRepeat > 10){
            page--;
            keyRepeat = 0;
            if(page <= 0){
              page = 0;
            }
          }
          keyRepeat++;
        }
        // Right via the D-pad or the stick at 0.2 or more moves forward one page, never above
        // pageMax.
        if(GamePad.GetState(Envi.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(Envi.controllingPlayer).ThumbSticks.Left.X >= 0.2f ){
          if(keyRepeat == 0 || keyRepeat > 10){
            page++;
            keyRepeat = 0;
            if(page >= pageMax){
              page = pageMax;
            }
          }
          keyRepeat++;
        }
      }
      // A, B and Back each lead to the same exit: restart the fade-out from fully clear (64) and
      // mark the screen as accepted.
      if( GamePad.GetState(Envi.controllingPlayer).Buttons.A == ButtonState.Pressed 
          && oldPadState.Buttons.A == ButtonState.Released
          && !(Guide.IsVisible)){
        fadeCount = 64;
        fadeStat = FadeStat.FADEOUT;
        accepted = true;
      }
      if( GamePad.GetState(Envi.controllingPlayer).Buttons.B == ButtonState.Pressed 
          && oldPadState.Buttons.B == ButtonState.Released
          && !(Guide.IsVisible)){
            fadeCount = 64;
            fadeStat = FadeStat.FADEOUT;
            accepted = true;
      }
      
      if( GamePad.GetState(Envi.controllingPlayer).Buttons.Back == ButtonState.Pressed 
          && oldPadState.Buttons.Back == ButtonState.Released
          && !(Guide.IsVisible)){
            fadeCount = 64;
            fadeStat = FadeStat.FADEOUT;
            accepted = true;
      }
      // Must stay last so that the next frame's edge checks compare against this frame's buttons.
      oldPadState = GamePad.GetState(Envi.controllingPlayer);
    }
    
    public static void Draw(SpriteBatch spriteBatch, Contents contents) {
      
      // Draws the title slice from the menu_index sheet (source row starting at y 153) and a
      // 2-pixel white divider under it.
      spriteBatch.Draw(contents.menu_index, new Rectangle(150, 36, 512, 51), new Rectangle(0, 153, 512, 51), Color.White);
      spriteBatch.Draw(contents.whiteDot, new Rectangle(0, 90, 1280, 2), null, Color.White);
      
      // One case per page from 0 to 7; any other value draws no page body.
      switch(page){
        case 0:
          spriteBatch.Draw(contents.controller, new Vector2(334, 70), Color.White);
          spriteBatch.Draw(contents.controller_overlay, new Vector2(270, 145), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_CONT, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_CONT_MOVE, new Vector2(235, 442), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_CONT_RT, new Vector2(976, 165), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_CONT_B, new Vector2(987, 308), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_CONT_A, new Vector2(944, 353), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_CONT_START, new Vector2(580, 493), Color.White);
          break;
        case 1:
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_BOMB, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_BOMB_0), new Vector2(230, 200), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_BOMB_1), new Vector2(230, 400), Color.White);
          spriteBatch.Draw(contents.bomb, new Vector2(850, 250), Color.White);
          break;
        case 2:
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_SCORE_0, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_SCORE_0_1), new Vector2(230, 145), Color.White);
          
          spriteBatch.Draw(contents.help_score01, new Vector2(400, 230), Color.White);
          spriteBatch.Draw(contents.help_score02, new Vector2(550, 230), Color.White);
          
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_SCORE_0_2, new Vector2(230, 410), Color.White);
          
          spriteBatch.Draw(contents.help_score03, new Vector2(400, 455), Color.White);
          spriteBatch.Draw(contents.help_score04, new Vector2(550, 455), Color.White);
          break;
        case 3:
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_SCORE_1, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_SCORE_1_1), new Vector2(230, 200), Color.White);
          
          spriteBatch.Draw(contents.help_score11, new Vector2(868, 128), Color.White);
          spriteBatch.Draw(contents.help_score12, new Vector2(850, 360), Color.White);
          break;
        case 4:
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_IGNITION_0, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_0_1), new Vector2(230, 145), Color.White);
          
          spriteBatch.Draw(contents.minos[4], new Vector2(433, 200), Color.White);
          spriteBatch.Draw(contents.minos[16], new Vector2(576, 200), Color.White);
          spriteBatch.Draw(contents.minos[5], new Vector2(724, 200), Color.White);
          spriteBatch.Draw(contents.minos[1], new Vector2(433, 348), Color.White);
          spriteBatch.Draw(contents.minos[13], new Vector2(576, 348), Color.White);
          spriteBatch.Draw(contents.minos[17], new Vector2(724, 348), Color.White);
          
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_0_2), new Vector2(230, 496), Color.White);
          break;
        case 5:
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_IGNITION_1, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_1_1), new Vector2(230, 145), Color.White);

          spriteBatch.Draw(contents.help_ignition01, new Vector2(896, 145), Color.White);
          // The same ignitionAnime alpha is laid over an opaque base image, so the overlay image
          // pulses in and out. The same pattern is used for each pair of images on pages 5 and 6.
          spriteBatch.Draw(contents.help_ignition02, new Vector2(896, 145), new Color(255, 255, 255, (int)MathHelper.Clamp(ignitionAnime, 0, 255)));
          
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_1_2), new Vector2(230, 293), Color.White);

          spriteBatch.Draw(contents.help_ignition02, new Vector2(896, 293), Color.White);
          spriteBatch.Draw(contents.help_ignition04, new Vector2(896, 293), new Color(255, 255, 255, (int)MathHelper.Clamp(ignitionAnime, 0, 255)));
          
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_1_3), new Vector2(230, 441), Color.White);

          spriteBatch.Draw(contents.help_ignition02, new Vector2(896, 441), Color.White);
          spriteBatch.Draw(contents.help_ignition03, new Vector2(896, 441), new Color(255, 255, 255, (int)MathHelper.Clamp(ignitionAnime, 0, 255)));
          break;
        case 6:
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_IGNITION_2, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_2_1), new Vector2(230, 145), Color.White);

          spriteBatch.Draw(contents.help_ignition05, new Vector2(896, 145), Color.White);
          spriteBatch.Draw(contents.help_ignition06, new Vector2(896, 145), new Color(255, 255, 255, (int)MathHelper.Clamp(ignitionAnime, 0, 255)));
          
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_2_2), new Vector2(230, 293), Color.White);

          spriteBatch.Draw(contents.help_ignition07, new Vector2(896, 293), Color.White);
          spriteBatch.Draw(contents.help_ignition08, new Vector2(896, 293), new Color(255, 255, 255, (int)MathHelper.Clamp(ignitionAnime, 0, 255)));
          
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_IGNITION_2_3), new Vector2(230, 441), Color.White);
          break;
        case 7:
          spriteBatch.DrawString(contents.spriteFont, Strings.HELP_HINT_0, new Vector2(180, 110), Color.White);
          spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.HELP_HINT_0_1), new Vector2(230, 145), Color.White);
          
          spriteBatch.Draw(contents.ignitionTarget, new Vector2(235, 177), Color.White);
          spriteBatch.Draw(contents.help_target_01, new Vector2(300, 350), Color.White);
          spriteBatch.Draw(contents.help_target_02, new Vector2(700, 355), Color.White);
          
          break;
      }
      // Draws one dot per page at x = 535 + 25 * i. For example, page 3 sits at x 610. The current
      // page uses the left 18-pixel cell of the mark sheet and the other pages use the right cell.
      for( int i = 0; i <= pageMax; i++){
        if(i == page){
          spriteBatch.Draw(contents.mark, new Rectangle(535 + (25 * i), 620, 18,18), new Rectangle(0, 0, 18,18), Color.White);
        }else{
          spriteBatch.Draw(contents.mark, new Rectangle(535 + (25 * i), 620, 18,18), new Rectangle(18, 0, 18,18), Color.White);
        }
      }
      // Left arrows appear only after the first page. Index 2 - i makes the highlight travel right
      // to left. When nextPageAnime is 0 to 9, i = 2 (x 457) is highlighted; 10 to 19 highlights i
      // = 1; 20 to 29 highlights i = 0. The highlighted arrow is drawn 32 by 48 at y 608, and the
      // others are drawn 32 by 32 at y 616 with alpha 128.
      if( page > 0 ){
        for( int i = 0; i < 3; i++){
          if( nextPageAnime/10 == (2-i)){
            spriteBatch.Draw(contents.nextPage, new Rectangle(425 + (16 * i), 608, 32,48), new Rectangle(0, 0, 32,64), Color.White);
          }else{
            spriteBatch.Draw(contents.nextPage, new Rectangle(425 + (16 * i), 608+8, 32,32), new Rectangle(0, 0, 32,64), new Color(255, 255, 255, 128));
          }
        }
      }
      // Right arrows appear only before the last page and use the right half of the nextPage
      // sheet. Index i = nextPageAnime / 10 makes the highlight travel left to right, starting
      // from x 775.
      if( page < pageMax ){
        for( int i = 0; i < 3; i++){
          if( nextPageAnime/10 == i ){
            spriteBatch.Draw(contents.nextPage, new Rectangle(775 + (16 * i), 608, 32,48), new Rectangle(32, 0, 32,64), Color.White);
          }else{
            spriteBatch.Draw(contents.nextPage, new Rectangle(775 + (16 * i), 608+8, 32,32), new Rectangle(32, 0, 32,64), new Color(255, 255, 255, 128));
          }
        }
      }

      // Scales the 50-pixel A button cell down to 32 pixels, beside the UI_BACK label.
      spriteBatch.Draw(contents.cnt_A,new Rectangle(1000, 630, 32, 32),new Rectangle(0, 0, 50, 50),Color.White);
      spriteBatch.DrawString(contents.spriteFont, Util.BR(Strings.UI_BACK), new Vector2(1032, 630), Color.White );


      // The overlay alpha is 255 - 4 * fadeCount, clamped. A fadeCount of 0 gives 255 (black), 32
      // gives 127, and 64 gives 0 (clear).
      if( fadeStat == FadeStat.FADEIN || fadeStat == FadeStat.FADEOUT ) {
        spriteBatch.Draw(contents.blackDot, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, (int)MathHelper.Clamp(255 - (fadeCount * 4), 0, 255)));
      }
    }
  }
}
