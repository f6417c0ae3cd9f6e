/*
 * Global state shared by the game's screens: which gamepad controls play, whether play continues
 * without storage, and the save, load and marketplace error flags with one shared count. init sets
 * the culture the Strings resources use and clears both choices.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Globalization;

namespace PENTOMINON
{
    public static class Envi
    {
        public static PlayerIndex controllingPlayer;            //コントローラを持っているプレイヤーを格納する変数
        public static bool controllingSelected;                 //使用するコントローラが確定したかどうか
        /// <summary>
        /// Set true when the player accepts the no-storage warning on the title screens; cleared by
        /// init and by a later successful device pick.
        /// </summary>
        public static bool noStorageOK;

        public static bool saveErrorFlag;                       //セーブエラーが発生したかどうか
        public static bool loadErrorFlag;                       //ロードエラーが発生したかどうか
        public static bool marketErrorFlag;                     //マーケットプレイス認証ができないときエラーが発生したかどうか
        public static int errorCount;                           //エラー警告表示カウント

        //イニシャライズ
        public static void init()
        {
            Strings.Culture = CultureInfo.CurrentCulture;
            controllingSelected = false;
            noStorageOK = false;
        }

        //エラーが発生したらフラグを立てるメソッド
        public static void SaveError()
        {
            saveErrorFlag = true;
            // All three error methods write the same 600, so a newer error restarts the count that
            // every flag shares.
            errorCount = 600;
        }

        public static void LoadError()
        {
            loadErrorFlag = true;
            errorCount = 600;
        }

        public static void MarketPlaceError()
        {
            marketErrorFlag = true;
            errorCount = 600;
        }
    }
}
