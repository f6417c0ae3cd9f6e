/*
 * Holds the player's button assignments and vibration settings, saves and loads them as XML in a
 * storage container, and answers per-frame questions about which assigned button is held or
 * released. OptionDetail keeps one short flag per action and button, where a value of 1 assigns
 * that button. OptionDetailControl.optionDetail is the single shared instance the other methods
 * read. LoadOption must run, or optionDetail must otherwise be assigned, before any Press or
 * Release query, since those dereference it directly. A Press method returns a button number from
 * 1 to 8, and the caller later passes that number to the matching Release method to detect when
 * the same button lets go.
 */
using System;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace PENTOMINON{
    /// <summary>
    /// オプション情報を入れておくクラス。
    /// </summary>
    [Serializable]
    public class OptionDetail
    {
        #region フィールド
        /// <summary>
        /// Left-turn flags for A, B, X, Y, LB, LT, RB and RT. A flag of exactly 1 maps that button
        /// and any other value leaves it unmapped. Several flags may be 1 at once.
        /// </summary>
        public short lTurnA;
        public short lTurnB;
        public short lTurnX;
        public short lTurnY;
        public short lTurnLB;
        public short lTurnLT;
        public short lTurnRB;
        public short lTurnRT;

        /// <summary>
        /// Right-turn flags, read the same way as the left-turn group.
        /// </summary>
        public short rTurnA;
        public short rTurnB;
        public short rTurnX;
        public short rTurnY;
        public short rTurnLB;
        public short rTurnLT;
        public short rTurnRB;
        public short rTurnRT;

        /// <summary>
        /// Bomb flags, read the same way. The Press and Release methods test every group in the
        /// order A, B, X, Y, LB, LT, RB, RT.
        /// </summary>
        public short bombA;
        public short bombB;
        public short bombX;
        public short bombY;
        public short bombLB;
        public short bombLT;
        public short bombRB;
        public short bombRT;

        public short vibration;				//!< 振動の有無(0:振動OFF 1:振動ON)
        public short vibrationStrength;     //!< 振動の強さ
        #endregion

        ///<summary>
        /// OptionDetailクラスのデフォルトコンストラクタ
        ///</summary>
        public OptionDetail()
        {
            // The defaults map left turn to A, right turn to B and bomb to RT, with vibration on.
            // XmlSerializer also runs this constructor before filling in the elements it reads, so
            // any element missing from a saved file keeps these values.
            lTurnA = 1;
            lTurnB = 0;
            lTurnX = 0;
            lTurnY = 0;
            lTurnLB = 0;
            lTurnLT = 0;
            lTurnRB = 0;
            lTurnRT = 0;

            rTurnA = 0;
            rTurnB = 1;
            rTurnX = 0;
            rTurnY = 0;
            rTurnLB = 0;
            rTurnLT = 0;
            rTurnRB = 0;
            rTurnRT = 0;

            bombA = 0;
            bombB = 0;
            bombX = 0;
            bombY = 0;
            bombLB = 0;
            bombLT = 0;
            bombRB = 0;
            bombRT = 1;

            vibration = 1;
            vibrationStrength = 15;
        }
    }

    /// <summary>
    /// オプション情報を保有する、オプション情報クラスに関する操作をするクラス。
    /// </summary>
    public static class OptionDetailControl
    {
        /// <summary>
        /// Shared settings instance. It stays null until LoadOption or other code assigns it, and
        /// the button queries below throw if it is still null.
        /// </summary>
        public static OptionDetail optionDetail;

        #region セーブ&ロードメソッド

        static public bool SaveOption(StorageDevice device) 
        {
            StorageContainer container = device.OpenContainer("PENTOMINON");
            // The file name starts as option.dat and gets as a prefix the gamertag of the
            // signed-in gamer whose PlayerIndex equals Envi.controllingPlayer. For example,
            // gamertag ABC gives ABCoption.dat. If no gamer matches, the plain name is used, and
            // if several match, the last one wins.
            string optionFileName = "option.dat";
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == Envi.controllingPlayer)
                {
                    optionFileName = gamer.Gamertag + "option.dat";
                }
            }
            string filename = Path.Combine(container.Path, optionFileName);
            FileStream stream;
            try
            {
                // FileMode.Create replaces any existing file of this name with an empty one before
                // the settings are written.
                stream = File.Open(filename, FileMode.Create);
            }
            catch
            {
                // The error is reported through Envi.SaveError, and the container is disposed here
                // because the using block below is never reached.
                Envi.SaveError();
                container.Dispose();
                return false;
            }
            using (stream)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(OptionDetail));
                bool result;
                try
                {
                    // Writes every public field of the shared instance as XML. Any exception lands
                    // in the catch, which reports it and makes the method return false.
                    serializer.Serialize(stream, OptionDetailControl.optionDetail);
                    result = true;
                }
                catch
                {
                    Envi.SaveError();
                    result = false;
                }
                finally 
                {
                    stream.Close();               
                }
                // The container is disposed after the stream is closed, on both the success path
                // and the failure path.
                container.Dispose();
                return result;
            }
        }

        static public bool LoadOption(StorageDevice device)
        {
            StorageContainer container = device.OpenContainer("PENTOMINON");
            string optionFileName = "option.dat";
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == Envi.controllingPlayer)
                {
                    optionFileName = gamer.Gamertag + "option.dat";
                }
            }
            string filename = Path.Combine(container.Path, optionFileName);
            bool result = false;
            // A missing file is not treated as an error. Defaults are installed and false is
            // returned without calling Envi.LoadError, so the return value alone does not tell a
            // first run from a failed load.
            if (!File.Exists(filename))
            {
                OptionDetailControl.optionDetail = new OptionDetail();
                container.Dispose();
                return false;   
            }
            FileStream stream;
            try
            {
                stream = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read);
            }
            catch
            {
                // If opening fails, the settings are reset to defaults and the error is reported
                // through Envi.LoadError before returning false.
                OptionDetailControl.optionDetail = new OptionDetail();
                Envi.LoadError();
                container.Dispose();
                return false;
            }
            using (stream)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(OptionDetail));

                try
                {
                    // XmlSerializer builds the object through the OptionDetail constructor and
                    // then overwrites only the elements found in the file. The shared instance is
                    // replaced only if deserialization succeeds.
                    OptionDetailControl.optionDetail = (OptionDetail)serializer.Deserialize(stream);
                    result = true;
                }
                catch
                {
                    // Malformed or unreadable data replaces the settings with defaults and reports
                    // the error, so optionDetail does not keep a partly read object.
                    OptionDetailControl.optionDetail = new OptionDetail();
                    Envi.LoadError();
                    result = false;
                }
                finally
                {
                    stream.Close();               
                }
                container.Dispose();
                return result;
            }
        }
        #endregion

        #region ボタンオプション

        /// <summary>
        /// Returns true when buttonID names a button that is assigned to left turn and is now up.
        /// buttonID uses the numbering from LeftTurnPress (1 A, 2 B, 3 X, 4 Y, 5 LB, 6 LT, 7 RB, 8
        /// RT). A buttonID of 0, or a button that is no longer assigned, yields false.
        /// </summary>
        static public bool LeftTurnRelease(GamePadState state, int buttonID)
        {
            if (OptionDetailControl.optionDetail.lTurnA == 1)
                if (state.Buttons.A == ButtonState.Released && buttonID == 1)
                    return true;
            if (OptionDetailControl.optionDetail.lTurnB == 1)
                if (state.Buttons.B == ButtonState.Released && buttonID == 2)
                    return true;
            if (OptionDetailControl.optionDetail.lTurnX == 1)
                if (state.Buttons.X == ButtonState.Released && buttonID == 3)
                    return true;
            if (OptionDetailControl.optionDetail.lTurnY == 1)
                if (state.Buttons.Y == ButtonState.Released && buttonID == 4)
                    return true;
            if (OptionDetailControl.optionDetail.lTurnLB == 1)
                if (state.Buttons.LeftShoulder == ButtonState.Released && buttonID == 5)
                    return true;
            // A trigger counts as released at a value of 0.1 or less, while the Press methods
            // count it as pressed at 0.1 or more. A value of exactly 0.1 therefore passes both
            // tests.
            if (OptionDetailControl.optionDetail.lTurnLT == 1)
                if (state.Triggers.Left <= 0.1f && buttonID == 6)
                    return true;
            if (OptionDetailControl.optionDetail.lTurnRB == 1)
                if (state.Buttons.RightShoulder == ButtonState.Released && buttonID == 7)
                    return true;
            if (OptionDetailControl.optionDetail.lTurnRT == 1)
                if (state.Triggers.Right <= 0.1f && buttonID == 8)
                    return true;
            return false;
        }

        /// <summary>
        /// Returns the number of the first assigned button found held, checking in the order A, B,
        /// X, Y, LB, LT, RB, RT, or 0 if none is held. For example, with A and RT both assigned and
        /// held, the result is 1, so the caller then tracks A until it is released.
        /// </summary>
        static public int LeftTurnPress(GamePadState state)
        {
            if (OptionDetailControl.optionDetail.lTurnA == 1)
                if (state.Buttons.A == ButtonState.Pressed)
                    return 1;
            if (OptionDetailControl.optionDetail.lTurnB == 1)
                if (state.Buttons.B == ButtonState.Pressed)
                    return 2;
            if (OptionDetailControl.optionDetail.lTurnX == 1)
                if (state.Buttons.X == ButtonState.Pressed)
                    return 3;
            if (OptionDetailControl.optionDetail.lTurnY == 1)
                if (state.Buttons.Y == ButtonState.Pressed)
                    return 4;
            if (OptionDetailControl.optionDetail.lTurnLB == 1)
                if (state.Buttons.LeftShoulder == ButtonState.Pressed)
                    return 5;
            // Triggers are analog, so they count as held at a value of 0.1 or more.
            if (OptionDetailControl.optionDetail.lTurnLT == 1)
                if (state.Triggers.Left >= 0.1f)
                    return 6;
            if (OptionDetailControl.optionDetail.lTurnRB == 1)
                if (state.Buttons.RightShoulder == ButtonState.Pressed)
                    return 7;
            if (OptionDetailControl.optionDetail.lTurnRT == 1)
                if (state.Triggers.Right >= 0.1f)
                    return 8;
            return 0;
        }

        /// <summary>
        /// Same test as LeftTurnRelease, but against the right-turn flags. With the defaults, only
        /// buttonID 2 can return true, and it does so once B is up.
        /// </summary>
        static public bool RightTurnRelease(GamePadState state, int buttonID)
        {
            if (OptionDetailControl.optionDetail.rTurnA == 1)
                if (state.Buttons.A == ButtonState.Released && buttonID == 1)
                    return true;
            if (OptionDetailControl.optionDetail.rTurnB == 1)
                if (state.Buttons.B == ButtonState.Released && buttonID == 2)
                    return true;
            if (OptionDetailControl.optionDetail.rTurnX == 1)
                if (state.Buttons.X == ButtonState.Released && buttonID == 3)
                    return true;
            if (OptionDetailControl.optionDetail.rTurnY == 1)
                if (state.Buttons.Y == ButtonState.Released && buttonID == 4)
                    return true;
            if (OptionDetailControl.optionDetail.rTurnLB == 1)
                if (state.Buttons.LeftShoulder == ButtonState.Released && buttonID == 5)
                    return true;
            if (OptionDetailControl.optionDetail.rTurnLT == 1)
                if (state.Triggers.Left <= 0.1f && buttonID == 6)
                    return true;
            if (OptionDetailControl.optionDetail.rTurnRB == 1)
                if (state.Buttons.RightShoulder == ButtonState.Released && buttonID == 7)
                    return true;
            if (OptionDetailControl.optionDetail.rTurnRT == 1)
                if (state.Triggers.Right <= 0.1f && buttonID == 8)
                    return true;
            return false;
        }

        /// <summary>
        /// Same scan as LeftTurnPress, but over the right-turn flags. Under the defaults, holding A
        /// and B makes LeftTurnPress return 1 and this method return 2, so both turns can register
        /// in one frame.
        /// </summary>
        static public int RightTurnPress(GamePadState state)
        {
            if (OptionDetailControl.optionDetail.rTurnA == 1)
                if (state.Buttons.A == ButtonState.Pressed)
                    return 1;
            if (OptionDetailControl.optionDetail.rTurnB == 1)
                if (state.Buttons.B == ButtonState.Pressed)
                    return 2;
            if (OptionDetailControl.optionDetail.rTurnX == 1)
                if (state.Buttons.X == ButtonState.Pressed)
                    return 3;
            if (OptionDetailControl.optionDetail.rTurnY == 1)
                if (state.Buttons.Y == ButtonState.Pressed)
                    return 4;
            if (OptionDetailControl.optionDetail.rTurnLB == 1)
                if (state.Buttons.LeftShoulder == ButtonState.Pressed)
                    return 5;
            if (OptionDetailControl.optionDetail.rTurnLT == 1)
                if (state.Triggers.Left >= 0.1f)
                    return 6;
            if (OptionDetailControl.optionDetail.rTurnRB == 1)
                if (state.Buttons.RightShoulder == ButtonState.Pressed)
                    return 7;
            if (OptionDetailControl.optionDetail.rTurnRT == 1)
                if (state.Triggers.Right >= 0.1f)
                    return 8;
            return 0;
        }

        /// <summary>
        /// Release check for the bomb assignment. Under the defaults only buttonID 8 applies, and
        /// it returns true once the right trigger falls to 0.1 or below.
        /// </summary>
        static public bool BombRelease(GamePadState state, int buttonID)
        {
            if (OptionDetailControl.optionDetail.bombA == 1)
                if (state.Buttons.A == ButtonState.Released && buttonID == 1)
                    return true;
            if (OptionDetailControl.optionDetail.bombB == 1)
                if (state.Buttons.B == ButtonState.Released && buttonID == 2)
                    return true;
            if (OptionDetailControl.optionDetail.bombX == 1)
                if (state.Buttons.X == ButtonState.Released && buttonID == 3)
                    return true;
            if (OptionDetailControl.optionDetail.bombY == 1)
                if (state.Buttons.Y == ButtonState.Released && buttonID == 4)
                    return true;
            if (OptionDetailControl.optionDetail.bombLB == 1)
                if (state.Buttons.LeftShoulder == ButtonState.Released && buttonID == 5)
                    return true;
            if (OptionDetailControl.optionDetail.bombLT == 1)
                if (state.Triggers.Left <= 0.1f && buttonID == 6)
                    return true;
            if (OptionDetailControl.optionDetail.bombRB == 1)
                if (state.Buttons.RightShoulder == ButtonState.Released && buttonID == 7)
                    return true;
            if (OptionDetailControl.optionDetail.bombRT == 1)
                if (state.Triggers.Right <= 0.1f && buttonID == 8)
                    return true;
            return false;
        }

        /// <summary>
        /// Press scan for the bomb assignment. Under the defaults only RT is assigned, so it
        /// returns 8 when the right trigger is at 0.1 or more and 0 otherwise, even while A or B is
        /// held.
        /// </summary>
        static public int BombPress(GamePadState state)
        {
            if (OptionDetailControl.optionDetail.bombA == 1)
                if (state.Buttons.A == ButtonState.Pressed)
                    return 1;
            if (OptionDetailControl.optionDetail.bombB == 1)
                if (state.Buttons.B == ButtonState.Pressed)
                    return 2;
            if (OptionDetailControl.optionDetail.bombX == 1)
                if (state.Buttons.X == ButtonState.Pressed)
                    return 3;
            if (OptionDetailControl.optionDetail.bombY == 1)
                if (state.Buttons.Y == ButtonState.Pressed)
                    return 4;
            if (OptionDetailControl.optionDetail.bombLB == 1)
                if (state.Buttons.LeftShoulder == ButtonState.Pressed)
                    return 5;
            if (OptionDetailControl.optionDetail.bombLT == 1)
                if (state.Triggers.Left >= 0.1f)
                    return 6;
            if (OptionDetailControl.optionDetail.bombRB == 1)
                if (state.Buttons.RightShoulder == ButtonState.Pressed)
                    return 7;
            if (OptionDetailControl.optionDetail.bombRT == 1)
                if (state.Triggers.Right >= 0.1f)
                    return 8;
            return 0;
        }
        #endregion
    }
}
