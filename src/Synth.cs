/*
 * Turns the game board into sound through shared static state: init resets the sweep position,
 * volume and 3D listener/emitters, and after that a scene's update calls tick once per frame.
 * Every 8 frames tick plays one board column from 5 to 20 through makeSound, then wraps back to 5,
 * moving the emitter left or right to follow the column. makeOneSound plays the single cue that
 * matches a point's row from a second emitter. FadeVolume and ResetVolume set the volume of the
 * "Default" audio category.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace PENTOMINON
{
    /// <summary>
    /// クラスSynthは、サウンドのシンセサイズを扱います。
    /// 原則的には、ゲームシーンの移行のたびに新たにSynth.initする必要があります。
    /// </summary>
    public static class Synth
    {
        /// <summary>
        /// Each column is held for this many frames, so a full sweep of the 16 columns takes 16 × 8
        /// = 128 frames.
        /// </summary>
        private const int intervalFrame = 8; // ボードスキャンの音出し間隔
        private static int currentFrame; // 現在のフレーム数
        /// <summary>
        /// Board column being played; it stays within 5..20 because tick wraps it.
        /// </summary>
        private static int currentXPos; // 現在のX座標

        private static AudioListener listener; // オーディオリスナー
        private static AudioEmitter emitter; // オーディオエミッター
        private static AudioEmitter emitter2; // オーディオエミッター2
        private static AudioCategory category; // オーディオカテゴリ
        /// <summary>
        /// Shared by makeSound and makeOneSound and overwritten by each cue they play.
        /// </summary>
        private static Cue cue; // オーディオ再生に使うキュー
        private static float soundVolume; // サウンドボリューム

        /// <summary>
        /// 現在のフレーム数
        /// </summary>
        public static int CurrentFrame
        {
            get
            {
                return currentFrame;
            }
        }

        /// <summary>
        /// 現在のX座標
        /// </summary>
        public static int CurrentXPos
        {
            get
            {
                return currentXPos;
            }
        }

        /// <summary>
        /// サウンドボリューム
        /// </summary>
        public static float SoundVolume
        {
            get
            {
                return soundVolume;
            }
        }

        /// <summary>
        /// Synthの初期化を行います。
        /// </summary>
        public static void init()
        {
            // Frame 0 makes the next tick play column 5 at once.
            currentFrame = 0;
            currentXPos = 5;
            // The listener and both emitters are created only here, so init must run before tick
            // or makeOneSound.
            listener = new AudioListener();
            emitter = new AudioEmitter();
            emitter2 = new AudioEmitter();
            soundVolume = 1.0f;
        }

        /// <summary>
        /// ボリュームをフェードします。
        /// </summary>
        /// <param name="contents">ゲーム内で使用している素材全体</param>
        /// <param name="fadeDelta">フェードの度合い</param>
        public static void FadeVolume(Contents contents, float fadeDelta) // ゲーム終了前にボリュームを下げる（0.0fで終了）
        {
            category = contents.audioEngine.GetCategory("Default");
            // The volume is clamped to 0..2. For example, 0.05 minus a fadeDelta of 0.1 gives 0.0
            // rather than a negative volume.
            soundVolume = MathHelper.Clamp(soundVolume - fadeDelta, 0.0f, 2.0f);
            category.SetVolume(soundVolume);
        }

        /// <summary>
        /// ボリュームを初期値（1.0f）にリセットします。
        /// </summary>
        /// <param name="contents">ゲーム内で使用している素材全体</param>
        public static void ResetVolume(Contents contents) // ゲーム開始前にボリュームを1.0fにする
        {
            category = contents.audioEngine.GetCategory("Default");
            soundVolume = 1.0f;
            category.SetVolume(soundVolume);
        }

        /// <summary>
        /// ボードスキャンの行を推移するメソッドです。
        /// 各ゲームシーンのupdateに毎フレーム渡します。
        /// </summary>
        /// <param name="nodeList">ゲームボードのノードのリスト</param>
        /// <param name="contents">ゲーム内で使用している素材全体</param>
        public static void tick(Node[,] nodeList, Contents contents)
        {
            // Sound plays only on the first frame of each interval, so each column is heard once
            // per 8 frames.
            if (currentFrame == 0) makeSound(nodeList, currentXPos, contents);
            currentFrame++;
            if (currentFrame >= intervalFrame)
            {
                currentFrame = 0;
                currentXPos++;
                // After column 20 the sweep goes back to column 5.
                if (currentXPos >= 21) currentXPos = 5;
            }
            // Centres the column range on the listener. Column 5 gives x = -8 and column 20 gives
            // x = 7.
            Vector3 moveVector = new Vector3((float)(currentXPos - 13), 0, 0);
            emitter.Position = moveVector;
        }

        /// <summary>
        /// ボードの列を走査した結果、音出します。
        /// 音出しは4マスごとの4パターン×4段で、16個の音素材
        /// （1_0001～4_1000、1～4はピッチで低い音～高い音）があります
        /// メモ：用意されているキューは、
        ///  1_0001 , 1_0010 , 1_0100 , 1_1000 , 2_0001 ,
        ///  2_0010 , 2_0100 , 2_1000 , 3_0001 , 3_0010 ,
        ///  3_0100 , 3_1000 , 4_0001 , 4_0010 , 4_0100 , 4_1000
        /// </summary>
        /// <param name="nodeList">ゲームボードのノードのリスト</param>
        /// <param name="xIndex">走査する列の位置</param>
        /// <param name="contents">ゲーム内で使用している素材全体</param>
        private static void makeSound(Node[,] nodeList, int xIndex, Contents contents) // ボードの列を走査して音出し
        {
            string[] patterns = new string[4];
            string lightchar = "";
            for (int k = 0; k < patterns.Length; k++)
            {
                patterns[k] = "";
            }

            // The 16 rows from 5 to 20 fill the four 4-character groups in order: rows 5–8 go to
            // group 0, rows 9–12 to group 1, and so on. Within a group the lowest row index comes
            // first.
            for (int j = 5; j < 21; j++)
            {
                // Nodes outside rows 5..20 are never read.
                if (nodeList[xIndex, j].Light) lightchar = "1";
                else lightchar = "0";

                if (patterns[0].Length < 4)
                {
                    patterns[0] += lightchar;
                }
                else if (patterns[1].Length < 4)
                {
                    patterns[1] += lightchar;
                }
                else if (patterns[2].Length < 4)
                {
                    patterns[2] += lightchar;
                }
                else if (patterns[3].Length < 4)
                {
                    patterns[3] += lightchar;
                }
            }

            for (int n = 0; n < patterns.Length; n++)
            {
                // A group with no lit nodes plays nothing, so one column can start from zero to
                // four cues at once.
                if (patterns[n] != "0000")
                {
                    // The group index plus one is the cue's prefix. For example, if only row 5 is
                    // lit, group 0 becomes "1000" and the cue "1_1000" plays.
                    cue = contents.soundBank.GetCue(((n + 1).ToString()) + "_" + patterns[n]);
                    cue.Apply3D(listener, emitter);
                    cue.Play();
                }
            }
        }

        /// <summary>
        /// （ミノドロップ時に使われる）ボードスキャンで着弾見込みが出たポイントの、
        /// 高さごとの音素材だけ鳴らすメソッドです。
        /// </summary>
        /// <param name="pnt">出音の座標</param>
        /// <param name="contents">ゲーム内で使用している素材全体</param>
        public static void makeOneSound(Point pnt, Contents contents) // 着弾見込みが出たポイントの、高さごとの音素材だけ鳴らす
        {
            string cueName = "";
            // This uses the same row-to-cue mapping as makeSound. Row 20 is the last character of
            // group 4 ("4_0001") and row 5 is the first character of group 1 ("1_1000").
            if (pnt.Y == 20)
            {
                cueName = "4_0001";
            }
            else if (pnt.Y == 19)
            {
                cueName = "4_0010";
            }
            else if (pnt.Y == 18)
            {
                cueName = "4_0100";
            }
            else if (pnt.Y == 17)
            {
                cueName = "4_1000";
            }
            else if (pnt.Y == 16)
            {
                cueName = "3_0001";
            }
            else if (pnt.Y == 15)
            {
                cueName = "3_0010";
            }
            else if (pnt.Y == 14)
            {
                cueName = "3_0100";
            }
            else if (pnt.Y == 13)
            {
                cueName = "3_1000";
            }
            else if (pnt.Y == 12)
            {
                cueName = "2_0001";
            }
            else if (pnt.Y == 11)
            {
                cueName = "2_0010";
            }
            else if (pnt.Y == 10)
            {
                cueName = "2_0100";
            }
            else if (pnt.Y == 9)
            {
                cueName = "2_1000";
            }
            else if (pnt.Y == 8)
            {
                cueName = "1_0001";
            }
            else if (pnt.Y == 7)
            {
                cueName = "1_0010";
            }
            else if (pnt.Y == 6)
            {
                cueName = "1_0100";
            }
            else if (pnt.Y == 5)
            {
                cueName = "1_1000";
            }
            // The emitter is moved even when the row gives no cue.
            Vector3 moveVector = new Vector3((float)(pnt.X - 13), 0, 0);
            emitter2.Position = moveVector;
            // A Y value outside 5..20 leaves the name empty, and nothing is played.
            if (cueName != "")
            {
                cue = contents.soundBank.GetCue(cueName);
                cue.Apply3D(listener,emitter2);
                cue.Play();
            }
        }
    }
}
