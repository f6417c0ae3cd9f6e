/*
 * Gathers the font, textures and XACT sound objects the game uses into one object whose public
 * fields other code reads directly. Every field starts null except the mino array, which starts
 * with 18 empty slots. One call to LoadContents with the game's ContentManager fills them all, so
 * it must run before anything draws or plays sound. The font and textures come through the content
 * pipeline by asset name. The audio engine and its two banks are built straight from files in the
 * order the XACT API needs: the engine first, then the banks that depend on it.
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
    /// <summary>
    /// コンテンツを格納したクラス
    /// </summary>
    public class Contents
    {
        /// <summary>
        /// フォントデータ
        /// </summary>
        public SpriteFont spriteFont;

        #region 画像コンテンツ
        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_A;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_B;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_X;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_Y;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_Cross;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_LB;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_LS;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_LT;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_RB;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_RS;

        /// <summary>
        /// ボタン画像
        /// </summary>
        public Texture2D cnt_RT;

        /// <summary>
        /// ロゴ
        /// </summary>
        public Texture2D asLogo;

        /// <summary>
        /// 通常ノード画像
        /// </summary>
        public Texture2D nodeDefault;

        /// <summary>
        /// 追加ノード画像
        /// </summary>
        public Texture2D nodeAppend;

        /// <summary>
        /// カーソル画像
        /// </summary>
        public Texture2D cursor;

        /// <summary>
        /// PentominaNロゴ
        /// </summary>
        public Texture2D pento_logo;

        /// <summary>
        /// PressAButton画像
        /// </summary>
        public Texture2D press_a_button;

        /// <summary>
        /// 著作権明示画像
        /// </summary>
        public Texture2D copyright;

        /// <summary>
        /// 光画像
        /// </summary>
        public Texture2D light;

        /// <summary>
        /// 現在マイノアニメーション
        /// </summary>
        public Texture2D crMinoAnime;

        /// <summary>
        /// 黒ドット
        /// </summary>
        public Texture2D blackDot;

        /// <summary>
        /// 白ドット
        /// </summary>
        public Texture2D whiteDot;

        /// <summary>
        /// 印
        /// </summary>
        public Texture2D mark;

        /// <summary>
        /// 順位
        /// </summary>
        public Texture2D rankingNo;

        /// <summary>
        /// スコア更新
        /// </summary>
        public Texture2D scoreUpdate;

        /// <summary>
        /// いまここ
        /// </summary>
        public Texture2D throbber;

        /// <summary>
        /// 次へ
        /// </summary>
        public Texture2D nextPage;

        /// <summary>
        /// 歯車
        /// </summary>
        public Texture2D config;

        /// <summary>
        /// マイノ画像
        /// </summary>
        public Texture2D[] minos = new Texture2D[18];

        /// <summary>
        /// マイノ名
        /// </summary>
        public Texture2D minoName;

        /// <summary>
        /// 施火地点
        /// </summary>
        public Texture2D ignitionTarget;

        /// <summary>
        /// 数字
        /// </summary>
        public Texture2D numbers;

        /// <summary>
        /// プラス記号
        /// </summary>
        public Texture2D plus;

        /// <summary>
        /// ボンバー
        /// </summary>
        public Texture2D text_bomb;

        /// <summary>
        /// レベル
        /// </summary>
        public Texture2D text_level;

        /// <summary>
        /// ネクスト
        /// </summary>
        public Texture2D text_next;

        /// <summary>
        /// スコア
        /// </summary>
        public Texture2D text_score;

        /// <summary>
        /// 特殊ボーナス
        /// </summary>
        public Texture2D text_feature;

        /// <summary>
        /// レディー画像
        /// </summary>
        public Texture2D text_ready;

        /// <summary>
        /// ゴー画像
        /// </summary>
        public Texture2D text_go;

        /// <summary>
        /// ゲームオーバー画像
        /// </summary>
        public Texture2D text_gameover;

        /// <summary>
        /// ポーズ画像
        /// </summary>
        public Texture2D text_pause;

        /// <summary>
        /// ボンバー画像
        /// </summary>
        public Texture2D bomb;

        /// <summary>
        /// ボンバーテーブル
        /// </summary>
        public Texture2D table;

        /// <summary>
        /// メニューインデックス
        /// </summary>
        public Texture2D menu_index;

        /// <summary>
        /// メニューテキスト
        /// </summary>
        public Texture2D menu_text;

        /// <summary>
        /// 操作方法
        /// </summary>
        public Texture2D controller;

        /// <summary>
        /// 操作方法オーバーレイ
        /// </summary>
        public Texture2D controller_overlay;

        /// <summary>
        /// スコアヘルプ
        /// </summary>
        public Texture2D help_score01;

        /// <summary>
        /// スコアヘルプ
        /// </summary>
        public Texture2D help_score02;

        /// <summary>
        /// スコアヘルプ
        /// </summary>
        public Texture2D help_score03;

        /// <summary>
        /// スコアヘルプ
        /// </summary>
        public Texture2D help_score04;

        /// <summary>
        /// スコアヘルプ
        /// </summary>
        public Texture2D help_score11;

        /// <summary>
        /// スコアヘルプ
        /// </summary>
        public Texture2D help_score12;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition01;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition02;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition03;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition04;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition05;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition06;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition07;

        /// <summary>
        /// 施火ヘルプ
        /// </summary>
        public Texture2D help_ignition08;

        /// <summary>
        /// 施火ヘルプ - 施火
        /// </summary>
        public Texture2D help_target_01;

        /// <summary>
        /// 施火ヘルプ - 施火地点
        /// </summary>
        public Texture2D help_target_02;
        #endregion

        #region サウンドコンテンツ
        /// <summary>
        /// Built from the global settings file in LoadContents; both banks below are tied to this
        /// engine and cannot be created without it, so it is constructed first.
        /// </summary>
        public AudioEngine audioEngine;
        /// <summary>
        /// Holds the cues that code plays by name; a cue can only be heard once the wave bank
        /// holding its wave data is also loaded into the same engine.
        /// </summary>
        public SoundBank soundBank;
        /// <summary>
        /// Holds the raw wave data the sound bank's cues refer to; the two-argument constructor
        /// used below loads the whole bank into memory rather than streaming it.
        /// </summary>
        public WaveBank waveBank;
        #endregion

        /// <summary>
        /// コンテンツのロードを行う
        /// </summary>
        /// <param name="content">ContentManager</param>
        public void LoadContents(ContentManager content)
        {
            #region フォントロード
            // ContentManager caches loaded assets by name, so loading the same name twice returns
            // the same instance; a missing or unbuilt asset throws ContentLoadException, and every
            // load after it in this method is skipped.
            spriteFont = content.Load<SpriteFont>(@"Content\Font\MPlus");
            #endregion

            #region 画像コンテンツロード
            // Asset names are resolved against the manager's RootDirectory and carry no file
            // extension; each name here begins with its own Content folder, so if RootDirectory
            // were also set to Content, every path would point one folder too deep and the first
            // load would throw.
            cnt_A = content.Load<Texture2D>(@"Content\Image\Control\cnt_a");
            cnt_B = content.Load<Texture2D>(@"Content\Image\Control\cnt_b");
            cnt_X = content.Load<Texture2D>(@"Content\Image\Control\cnt_x");
            cnt_Y = content.Load<Texture2D>(@"Content\Image\Control\cnt_y");
            cnt_Cross = content.Load<Texture2D>(@"Content\Image\Control\cnt_Cross");
            cnt_LB = content.Load<Texture2D>(@"Content\Image\Control\cnt_LB");
            cnt_LS = content.Load<Texture2D>(@"Content\Image\Control\cnt_LS");
            cnt_LT = content.Load<Texture2D>(@"Content\Image\Control\cnt_LT");
            cnt_RB = content.Load<Texture2D>(@"Content\Image\Control\cnt_RB");
            cnt_RS = content.Load<Texture2D>(@"Content\Image\Control\cnt_RS");
            cnt_RT = content.Load<Texture2D>(@"Content\Image\Control\cnt_RT");
            asLogo = content.Load<Texture2D>(@"Content\Image\ASLogo");
            nodeDefault = content.Load<Texture2D>(@"Content\Image\Node");
            nodeAppend = content.Load<Texture2D>(@"Content\Image\nodeAppend");
            cursor = content.Load<Texture2D>(@"Content\Image\cursor");
            pento_logo = content.Load<Texture2D>(@"Content\Image\PENTO_LOGO");
            press_a_button = content.Load<Texture2D>(@"Content\Image\PRESS_A_BUTTON");
            copyright = content.Load<Texture2D>(@"Content\Image\COPYRIGHT");
            light = content.Load<Texture2D>(@"Content\Image\light");
            crMinoAnime = content.Load<Texture2D>(@"Content\Image\CurrentMinoAnime");
            blackDot = content.Load<Texture2D>(@"Content\Image\blackdot");
            whiteDot = content.Load<Texture2D>(@"Content\Image\whitedot");
            mark = content.Load<Texture2D>(@"Content\Image\mark");
            rankingNo = content.Load<Texture2D>(@"Content\Image\ranking");
            scoreUpdate = content.Load<Texture2D>(@"Content\Image\scoreupdate");
            throbber = content.Load<Texture2D>(@"Content\Image\throbber");
            nextPage = content.Load<Texture2D>(@"Content\Image\NextPage");
            config = content.Load<Texture2D>(@"Content\Image\config");
            // Each slot index equals the two-digit prefix of its asset name, so slots 0 through 17
            // are all filled; the array was created with exactly 18 slots, and adding another
            // piece image without enlarging it would throw IndexOutOfRangeException here.
            minos[0] = content.Load<Texture2D>(@"Content\Image\Mino\00_F");
            minos[1] = content.Load<Texture2D>(@"Content\Image\Mino\01_L");
            minos[2] = content.Load<Texture2D>(@"Content\Image\Mino\02_N");
            minos[3] = content.Load<Texture2D>(@"Content\Image\Mino\03_P");
            minos[4] = content.Load<Texture2D>(@"Content\Image\Mino\04_Y");
            minos[5] = content.Load<Texture2D>(@"Content\Image\Mino\05_Z");
            minos[6] = content.Load<Texture2D>(@"Content\Image\Mino\06_T");
            minos[7] = content.Load<Texture2D>(@"Content\Image\Mino\07_U");
            minos[8] = content.Load<Texture2D>(@"Content\Image\Mino\08_L");
            minos[9] = content.Load<Texture2D>(@"Content\Image\Mino\09_W");
            minos[10] = content.Load<Texture2D>(@"Content\Image\Mino\10_I");
            minos[11] = content.Load<Texture2D>(@"Content\Image\Mino\11_X");
            // Slots 12 to 17 load a second set whose names repeat the letters of slots 0 to 5 with
            // an i prefix, so for n from 0 to 5, slot n and slot n + 12 share a letter: 0 is F and
            // 12 is iF, 5 is Z and 17 is iZ.
            minos[12] = content.Load<Texture2D>(@"Content\Image\Mino\12_iF");
            minos[13] = content.Load<Texture2D>(@"Content\Image\Mino\13_iL");
            minos[14] = content.Load<Texture2D>(@"Content\Image\Mino\14_iN");
            minos[15] = content.Load<Texture2D>(@"Content\Image\Mino\15_iP");
            minos[16] = content.Load<Texture2D>(@"Content\Image\Mino\16_iY");
            minos[17] = content.Load<Texture2D>(@"Content\Image\Mino\17_iZ");
            minoName = content.Load<Texture2D>(@"Content\Image\Mino\name");
            ignitionTarget = content.Load<Texture2D>(@"Content\Image\targetNode");
            // These captions and digits are images rather than strings drawn with spriteFont, so
            // changing their wording or style means replacing the image assets, not editing code.
            numbers = content.Load<Texture2D>(@"Content\Image\Text\numbers");
            plus = content.Load<Texture2D>(@"Content\Image\Text\plus");
            text_bomb = content.Load<Texture2D>(@"Content\Image\Text\text_bomb");
            text_level = content.Load<Texture2D>(@"Content\Image\Text\text_level");
            text_next = content.Load<Texture2D>(@"Content\Image\Text\text_next");
            text_score = content.Load<Texture2D>(@"Content\Image\Text\text_score");
            text_feature = content.Load<Texture2D>(@"Content\Image\Text\text_feature");
            text_ready = content.Load<Texture2D>(@"Content\Image\Text\text_ready");
            text_go = content.Load<Texture2D>(@"Content\Image\Text\text_go");
            text_gameover = content.Load<Texture2D>(@"Content\Image\Text\text_gameover");
            text_pause = content.Load<Texture2D>(@"Content\Image\Text\text_pause");
            // The bomb and its table come from the Bomb subfolder; both are separate textures, so
            // each can be replaced without touching the other.
            bomb = content.Load<Texture2D>(@"Content\Image\Bomb\bomb");
            table = content.Load<Texture2D>(@"Content\Image\Bomb\table");
            // The field menu_index loads the asset named menu, not one named menu_index; because
            // field and asset names differ, renaming the asset means editing this path, while the
            // field keeps its name.
            menu_index = content.Load<Texture2D>(@"Content\Image\Menu\menu");
            menu_text = content.Load<Texture2D>(@"Content\Image\Menu\text_menu");
            // The controller picture and its overlay are separate textures, so the overlay can be
            // drawn over the picture or left out without a second copy of the controller image.
            controller = content.Load<Texture2D>(@"Content\Image\Help\controller");
            controller_overlay = content.Load<Texture2D>(@"Content\Image\Help\controller_overlay");
            // Score help assets follow a group_page scheme: score_0_1 to score_0_4 form a group of
            // four pages and score_1_1 to score_1_2 a group of two; the field names drop the
            // underscores and the leading zero group digit, so help_score12 holds score_1_2 and
            // help_score04 holds score_0_4.
            help_score01 = content.Load<Texture2D>(@"Content\Image\Help\score_0_1");
            help_score02 = content.Load<Texture2D>(@"Content\Image\Help\score_0_2");
            help_score03 = content.Load<Texture2D>(@"Content\Image\Help\score_0_3");
            help_score04 = content.Load<Texture2D>(@"Content\Image\Help\score_0_4");
            help_score11 = content.Load<Texture2D>(@"Content\Image\Help\score_1_1");
            help_score12 = content.Load<Texture2D>(@"Content\Image\Help\score_1_2");
            // The eight ignition help pages go into separately named fields rather than an array,
            // so code that pages through them has to name each field; adding a page means adding a
            // field, a load line here and its use.
            help_ignition01 = content.Load<Texture2D>(@"Content\Image\Help\ignition_01");
            help_ignition02 = content.Load<Texture2D>(@"Content\Image\Help\ignition_02");
            help_ignition03 = content.Load<Texture2D>(@"Content\Image\Help\ignition_03");
            help_ignition04 = content.Load<Texture2D>(@"Content\Image\Help\ignition_04");
            help_ignition05 = content.Load<Texture2D>(@"Content\Image\Help\ignition_05");
            help_ignition06 = content.Load<Texture2D>(@"Content\Image\Help\ignition_06");
            help_ignition07 = content.Load<Texture2D>(@"Content\Image\Help\ignition_07");
            help_ignition08 = content.Load<Texture2D>(@"Content\Image\Help\ignition_08");
            // These two images live on disk under the ignition prefix, as ignition_target_1 and
            // ignition_target_2, but are stored in help_target fields, so search by asset path as
            // well as field name when tracing them.
            help_target_01 = content.Load<Texture2D>(@"Content\Image\Help\ignition_target_1");
            help_target_02 = content.Load<Texture2D>(@"Content\Image\Help\ignition_target_2");
            #endregion

            #region サウンドコンテンツロード
            // The audio objects take file paths with extensions instead of asset names and bypass
            // the ContentManager, so its caching does not apply to them and its Unload does not
            // dispose them; the settings file must come from the same XACT project as both banks.
            audioEngine = new AudioEngine(@"Content\Sound\sound.xgs");
            // The wave bank is created before the sound bank; the sound bank refers to its wave
            // banks by the names the XACT project gave them, so the bank built here has to be the
            // one those cues were authored against.
            waveBank = new WaveBank(audioEngine, @"Content\Sound\Wave Bank.xwb");
            // Created last, once both the engine and the wave bank exist, so that cues fetched
            // from it right after loading can find their wave data.
            soundBank = new SoundBank(audioEngine, @"Content\Sound\Sound Bank.xsb");
            // Lets the engine process its pending work once, right after the banks are created;
            // XACT expects Update to be called repeatedly while sounds play, so this single call
            // only settles the state left by loading.
            audioEngine.Update();
            #endregion
        }
    }
}
