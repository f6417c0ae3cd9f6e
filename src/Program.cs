namespace PENTOMINON
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// このアプリケーションのメインとなるエントリポイント
        /// </summary>
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new KeyboardGamePad(game));
                game.Run();
            }
        }
    }
#endif
}
