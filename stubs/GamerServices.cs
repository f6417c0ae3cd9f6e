// 代替実装（スタブ）: XNA 3.1 の Microsoft.Xna.Framework.GamerServices（Xbox LIVE のサインイン・体験版・マーケットプレイス）
// Stand-in for Xbox LIVE: a local profile signs in on player one, the game runs as an unpaid trial,
// and no marketplace is reachable. Only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>
        /// 体験版として動かすかどうか（未購入の体験版が既定。テスト自身の呼び出しだけが false にする）
        /// </summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode
        {
            // Returns only the settable field, which starts true, rather than a license state, so
            // the game stays a trial until something sets it false.
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// ガイド画面は表示されない
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// ローカルのプロフィール（システムのユーザー名）をプレイヤー1でサインインさせる
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            // Ignores both arguments and shows no UI: it signs player one in at once unless that
            // player is already present.
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == PlayerIndex.One)
                {
                    return;
                }
            }
            Gamer.SignedInGamers.Add(new SignedInGamer(Environment.UserName, PlayerIndex.One));
        }

        /// <summary>
        /// マーケットプレイスには接続できない
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new InvalidOperationException("No marketplace is reachable.");
        }

        /// <summary>
        /// ストレージデバイスの選択はすぐに完了する
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            // Completes before returning and invokes the callback synchronously, where XNA shows a
            // selector first.
            IAsyncResult result = Task.FromResult(new StorageDevice());
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }
    }

    public abstract class Gamer
    {
        /// <summary>
        /// サインイン中のプロフィール
        /// </summary>
        public static readonly List<SignedInGamer> SignedInGamers = new List<SignedInGamer>();

        public string Gamertag { get; private set; }

        protected Gamer(string gamertag)
        {
            Gamertag = gamertag;
        }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public PlayerIndex PlayerIndex { get; private set; }

        public bool IsSignedInToLive
        {
            get { return true; }
        }

        public bool IsGuest
        {
            get { return false; }
        }

        public SignedInGamer(string gamertag, PlayerIndex playerIndex)
            : base(gamertag)
        {
            PlayerIndex = playerIndex;
        }

        /// <summary>
        /// サインアウト（テストだけが呼ぶ）
        /// </summary>
        public void SignOut()
        {
            SignedInGamers.Remove(this);
            if (SignedOut != null)
            {
                SignedOut(this, new SignedOutEventArgs());
            }
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
