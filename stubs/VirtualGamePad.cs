// 代替実装（スタブ）: Xbox 360 コントローラ。MonoGame が読み込む SDL に仮想ゲームコントローラを
// つなぎ、MonoGame 自身の GamePad.GetState が PlayerIndex.One として読む。
// Device stand-in for the Xbox 360 controller: an SDL virtual game controller
// (SDL_JoystickAttachVirtual, 6 axes, 15 buttons). KeyboardGamePad sets it from the keyboard;
// tests set it directly.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PENTOMINON
{
    public static class VirtualGamePad
    {
        const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(Sdl)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        /// <summary>
        /// SDL のゲームコントローラのボタン順（SDL_GameControllerButton）
        /// </summary>
        static readonly Buttons[] buttonOrder =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };

        static IntPtr joystick;

        /// <summary>
        /// 仮想コントローラをつなぐ（SDL を初期化する new Game1() の後で呼ぶ）
        /// </summary>
        public static void Attach()
        {
            int index = SDL_JoystickAttachVirtual(1, 6, buttonOrder.Length, 0);
            if (index < 0)
            {
                throw new InvalidOperationException("SDL_JoystickAttachVirtual failed");
            }
            joystick = SDL_JoystickOpen(index);
        }

        public static void SetButton(Buttons button, bool pressed)
        {
            SDL_JoystickSetVirtualButton(joystick, Array.IndexOf(buttonOrder, button), (byte)(pressed ? 1 : 0));
        }

        /// <summary>
        /// 左スティック（XNA の向き: 上が +Y）
        /// </summary>
        public static void SetLeftStick(Vector2 stick)
        {
            SDL_JoystickSetVirtualAxis(joystick, 0, (short)(stick.X * short.MaxValue));
            SDL_JoystickSetVirtualAxis(joystick, 1, (short)(-stick.Y * short.MaxValue));
        }

        /// <summary>
        /// トリガー（0.0～1.0。SDL は軸の全域 -32768～32767 をトリガーの 0～1 に写す）
        /// </summary>
        public static void SetTriggers(float left, float right)
        {
            SDL_JoystickSetVirtualAxis(joystick, 4, (short)(left * ushort.MaxValue + short.MinValue));
            SDL_JoystickSetVirtualAxis(joystick, 5, (short)(right * ushort.MaxValue + short.MinValue));
        }
    }

    /// <summary>
    /// キーボードで仮想コントローラを操作するコンポーネント（Program.Main が追加する）
    /// </summary>
    public class KeyboardGamePad : GameComponent
    {
        static readonly Keys[] keys = { Keys.Z, Keys.X, Keys.C, Keys.V, Keys.Q, Keys.W, Keys.Enter, Keys.Back, Keys.Up, Keys.Down, Keys.Left, Keys.Right };
        static readonly Buttons[] buttons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.Start, Buttons.Back, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        public KeyboardGamePad(Game game)
            : base(game)
        {
            VirtualGamePad.Attach();
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState state = Keyboard.GetState();
            for (int i = 0; i < keys.Length; i++)
            {
                VirtualGamePad.SetButton(buttons[i], state.IsKeyDown(keys[i]));
            }
            Vector2 stick = Vector2.Zero;
            if (state.IsKeyDown(Keys.Left)) stick.X -= 1;
            if (state.IsKeyDown(Keys.Right)) stick.X += 1;
            if (state.IsKeyDown(Keys.Up)) stick.Y += 1;
            if (state.IsKeyDown(Keys.Down)) stick.Y -= 1;
            VirtualGamePad.SetLeftStick(stick);
            VirtualGamePad.SetTriggers(state.IsKeyDown(Keys.A) ? 1 : 0, state.IsKeyDown(Keys.S) ? 1 : 0);
            base.Update(gameTime);
        }
    }
}
