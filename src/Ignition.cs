/*
 * Tracks, for each node of the play field, how many updates a lit node has gone without a lit
 * neighbour. ignitionField holds one counter per node, and init zeroes it. Each
 * UpdateIgnitionField call first marks nodes to reset with -1, using the light states in
 * Field.nodeField, then advances every counter in the inner 14 by 14 area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PENTOMINON
{
    public static class Ignition
    {
        /// <summary>
        /// Indexed [x, y] like Field.nodeField; after an update, inner cells range from 0 to 41.
        /// </summary>
        public static short[,] ignitionField = new short[Field.FieldLengthX, Field.FieldLengthY];

        public static void init()
        {
            for (int y = 0; y < Field.FieldLengthY; y++)
                for (int x = 0; x < Field.FieldLengthX; x++)
                    ignitionField[x, y] = 0;
        }

        /// <summary>
        /// Reads Field.nodeField at x and y from 5 to 20, so that grid must be at least 21 by 21.
        /// </summary>
        public static void UpdateIgnitionField()
        {
            // 点けるべきノードを初期化
            for (int y = 6; y < 20; y++)
                for (int x = 6; x < 20; x++)
                    if (!Field.nodeField[x, y].Light)
                        ignitionField[x, y] = -1;
                    else if (ignitionField[x, y] != -1)
                    {   // 周囲８ノードの点灯状態をチェック
                        // A lit node with any lit neighbour resets both itself and that neighbour;
                        // a node already marked -1 skips these checks.
                        if (Field.nodeField[x - 1, y - 1].Light)
                        {
                            ignitionField[x - 1, y - 1] = -1;
                            ignitionField[x, y] = -1;
                        }
                        if (Field.nodeField[x, y - 1].Light)
                        {
                            ignitionField[x, y - 1] = -1;
                            ignitionField[x, y] = -1;
                        }
                        if (Field.nodeField[x + 1, y - 1].Light)
                        {
                            ignitionField[x + 1, y - 1] = -1;
                            ignitionField[x, y] = -1;
                        }
                        if (Field.nodeField[x - 1, y].Light)
                        {
                            ignitionField[x - 1, y] = -1;
                            ignitionField[x, y] = -1;
                        }
                        if (Field.nodeField[x + 1, y].Light)
                        {
                            ignitionField[x + 1, y] = -1;
                            ignitionField[x, y] = -1;
                        }
                        if (Field.nodeField[x - 1, y + 1].Light)
                        {
                            ignitionField[x - 1, y + 1] = -1;
                            ignitionField[x, y] = -1;
                        }
                        if (Field.nodeField[x, y + 1].Light)
                        {
                            ignitionField[x, y + 1] = -1;
                            ignitionField[x, y] = -1;
                        }
                        if (Field.nodeField[x + 1, y + 1].Light)
                        {
                            ignitionField[x + 1, y + 1] = -1;
                            ignitionField[x, y] = -1;
                        }
                    }

            // 点灯フレーム更新
            for (int y = 6; y < 20; y++)
                for (int x = 6; x < 20; x++)
                {
                    // Example: an isolated lit node goes 0, 1, 2 over successive calls, while a -1
                    // mark becomes 0, so an unlit node or one touching a lit node restarts at 0.
                    ignitionField[x, y]++;
                    // Caps at 41, so the counter stops growing once an isolated node has stayed
                    // lit that long.
                    if (ignitionField[x, y] >= 42)
                        ignitionField[x, y] = 41;
                }
        }
    }
}
