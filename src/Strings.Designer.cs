namespace PENTOMINON {
    /// <summary>
    ///   指定された型のリソースを検索した文字列などを格納する、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが
    // ResGen または Visual Studio のようなツールを使用して自動生成されました。
    // メンバを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PENTOMINON.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   ロードに失敗しました…\nセーブデータが消去されます。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ALERT_LOAD_ERROR {
            get {
                return ResourceManager.GetString("ALERT_LOAD_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   マーケットプレイスに接続できませんでした… に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ALERT_MARKET_ERROR {
            get {
                return ResourceManager.GetString("ALERT_MARKET_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存に失敗しました。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string ALERT_SAVE_ERROR {
            get {
                return ResourceManager.GetString("ALERT_SAVE_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   \nCan you fill all 15 squares with 12 pentominoes?\n ※ A pentomino is a shape composed of 5 squares.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string FREEPLAY_A {
            get {
                return ResourceManager.GetString("FREEPLAY_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ◆How to Play!\n･Left Stick: Move Block\n･RT: Rotate Block\n -  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string FREEPLAY_B {
            get {
                return ResourceManager.GetString("FREEPLAY_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ◆ Left Stick: Move Block\nRT: Rotate Block\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string FREEPLAY_HOWTO {
            get {
                return ResourceManager.GetString("FREEPLAY_HOWTO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ･Left Stick: Move Block\n  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string FREEPLAY_LS {
            get {
                return ResourceManager.GetString("FREEPLAY_LS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ･RT: Rotate Block\n  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string FREEPLAY_RT {
            get {
                return ResourceManager.GetString("FREEPLAY_RT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   In the Free Play matrix, you can use special blocks.\nBlock detonates at the same time it fits.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_BOMB {
            get {
                return ResourceManager.GetString("HELP_BOMB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   In the Free Play matrix, you can use special blocks.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_BOMB_0 {
            get {
                return ResourceManager.GetString("HELP_BOMB_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Block detonates at the same time it fits.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_BOMB_1 {
            get {
                return ResourceManager.GetString("HELP_BOMB_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Final screen and ranking is obtained by linking 3 of the normal.\nGet rank with clearing time.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_CONT {
            get {
                return ResourceManager.GetString("HELP_CONT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Final screen and ranking is obtained by\nlinking 3 of the normal. Get rank\nwith clearing time. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_CONT_A {
            get {
                return ResourceManager.GetString("HELP_CONT_A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If you push the start button\nthese modes will be stopped. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_CONT_B {
            get {
                return ResourceManager.GetString("HELP_CONT_B", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Final screen and ranking is obtained by linking 3 of the normal. Get rank with clearing time. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_CONT_MOVE {
            get {
                return ResourceManager.GetString("HELP_CONT_MOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Press button, block to be rotating from the current block. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_CONT_RT {
            get {
                return ResourceManager.GetString("HELP_CONT_RT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If you push the start button,these modes \nwill be stopped. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_CONT_START {
            get {
                return ResourceManager.GetString("HELP_CONT_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Rotating the block to display the shortest path \nto block the bottom could this route gets.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_HINT_0 {
            get {
                return ResourceManager.GetString("HELP_HINT_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   To display the shortest path to block the bottom\nof the block that can be took this route are \ngets rotated. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_HINT_0_1 {
            get {
                return ResourceManager.GetString("HELP_HINT_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Conditions for activate.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_0 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Conditions for activate.\n(1) Level2.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_0_1 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Conditions for activate.\n(1) Level2.\n(2)Not detonating for the first time.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_0_2 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   In the PENTOMINON, “Block destruction bomb ”\n have joined the list of pentominoes.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_1 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   In the PENTOMINON, “Block destruction bomb “ have joined the list of pentominoes.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_1_1 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_1_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   New Pentomino has been added.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_1_2 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_1_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Also, the follwing is “Block destorying bomb”.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_1_3 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_1_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Most decent block would destroyed, and be score a bonus.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_2 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Most block of the line containing \nthat have been earned decent have been destroyed, \nand will be score a bonus.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_2_1 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_2_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Release the button, this is the\neffect of “trigger off”.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_2_2 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_2_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Then, if it is 6 more consecutive lines\ncomposed of the same block has been karned\nas a result of the erasure, will be detonated.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_IGNITION_2_3 {
            get {
                return ResourceManager.GetString("HELP_IGNITION_2_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Free Play ranking.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_SCORE_0 {
            get {
                return ResourceManager.GetString("HELP_SCORE_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Free Play ranking.\n(1)Clearing Bonus\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_SCORE_0_1 {
            get {
                return ResourceManager.GetString("HELP_SCORE_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Free Play ranking.\n(1)Clearing Bonus\n(2)Detonation Bonus\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_SCORE_0_2 {
            get {
                return ResourceManager.GetString("HELP_SCORE_0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Clear 12 blocks and pass number.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_SCORE_1 {
            get {
                return ResourceManager.GetString("HELP_SCORE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Clear 12 blocks and pass number.\nBomb Bonus. \n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string HELP_SCORE_1_1 {
            get {
                return ResourceManager.GetString("HELP_SCORE_1_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Popular free games for any age.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string INSTRUCTION_0 {
            get {
                return ResourceManager.GetString("INSTRUCTION_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pentominon contains free play, and trial version.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string INSTRUCTION_0_1 {
            get {
                return ResourceManager.GetString("INSTRUCTION_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Do you quit the game right now? に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EXIT_CHECK {
            get {
                return ResourceManager.GetString("MENU_EXIT_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Good bye! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EXIT_DATAIL {
            get {
                return ResourceManager.GetString("MENU_EXIT_DATAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK! Let’s clear 5x3 matrix! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_FREEMATRIX_DETAIL {
            get {
                return ResourceManager.GetString("MENU_FREEMATRIX_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK! Let's Start! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_GAMESTART_DETAIL {
            get {
                return ResourceManager.GetString("MENU_GAMESTART_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK! Let's learn! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_HELP_DETAIL {
            get {
                return ResourceManager.GetString("MENU_HELP_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK! Go to configuration! に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_OPTION_DETAIL {
            get {
                return ResourceManager.GetString("MENU_OPTION_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Are you sure you do not bug? に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_OPTION_TRIAL {
            get {
                return ResourceManager.GetString("MENU_OPTION_TRIAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Only Pentominon trial version\nwould do the following. に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_RANKING_DETAIL {
            get {
                return ResourceManager.GetString("MENU_RANKING_DETAIL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Saving... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string NOW_SAVING {
            get {
                return ResourceManager.GetString("NOW_SAVING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Previously pressed button will be canceled.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OPTION_0 {
            get {
                return ResourceManager.GetString("OPTION_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Bomb move button に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OPTION_BOMB {
            get {
                return ResourceManager.GetString("OPTION_BOMB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Default に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OPTION_DEFAULT {
            get {
                return ResourceManager.GetString("OPTION_DEFAULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Left Turn button に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OPTION_LEFTTURN {
            get {
                return ResourceManager.GetString("OPTION_LEFTTURN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Right Turn button に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OPTION_RIGHTTURN {
            get {
                return ResourceManager.GetString("OPTION_RIGHTTURN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Trigger to button strength に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OPTION_STRENGTH {
            get {
                return ResourceManager.GetString("OPTION_STRENGTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Vibration に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string OPTION_VIBRATION {
            get {
                return ResourceManager.GetString("OPTION_VIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pause に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string PAUSE {
            get {
                return ResourceManager.GetString("PAUSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Do not select the storage device.\n に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string STORAGE_NOT_SELECT_ALERT {
            get {
                return ResourceManager.GetString("STORAGE_NOT_SELECT_ALERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///    trial mode に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string TRIALMODE {
            get {
                return ResourceManager.GetString("TRIALMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BACK に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string UI_BACK {
            get {
                return ResourceManager.GetString("UI_BACK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   否定する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string UI_CANCEL {
            get {
                return ResourceManager.GetString("UI_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Full に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string UI_FULL {
            get {
                return ResourceManager.GetString("UI_FULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認可する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string UI_OK {
            get {
                return ResourceManager.GetString("UI_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SELECT に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string UI_SELECT {
            get {
                return ResourceManager.GetString("UI_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SELECT STORAGE に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string UI_SELECT_STRAGE {
            get {
                return ResourceManager.GetString("UI_SELECT_STRAGE", resourceCulture);
            }
        }
    }
}
