/*
 * Holds shared helpers. NearNode maps a screen position to grid units. BR turns literal
 * backslash-r-backslash-n sequences in text into real line breaks. DrawWindow draws a filled,
 * outlined box centered on point 640, 360.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PENTOMINON
{
    public static class Util
    {

        /// <summary>
        /// カーソルに一番近いNode座標を取得
        /// </summary>
        /// <param name="cursorPoint">カーソルの位置</param>
        /// <returns>座標</returns>
        public static Vector2 NearNode(Vector2 cursorPoint, Offset offset)
        {
            Vector2 resultPoint = new Vector2();
            short offsetY = 36;
            short offsetX = 320;

            // Removes the field origin at (320, 36) and divides by the 40-pixel cell, without
            // rounding. For example, (400, 116) gives (2, 2) and (420, 56) gives (2.5, 0.5).
            resultPoint.X = (cursorPoint.X - offsetX) / 40f;
            resultPoint.Y = (cursorPoint.Y - offsetY) / 40f;

            return resultPoint;
        }

        /// <summary>
        /// 文字列中の\r\nを改行コードに変更
        /// </summary>
        /// <param name="str">対象文字列</param>
        /// <returns></returns>
        public static string BR(string str)
        {
            // The pattern is the four characters backslash, r, backslash, n as stored in the
            // strings, not a real carriage return.
            return str.Replace("\\r\\n", Environment.NewLine);
        }

        public static void DrawWindow(Contents contents, SpriteBatch spriteBatch, int width, int height)
        {
            int x = 640, y = 360;
            int widthHalf = width / 2, heightHalf = height / 2;
            // For width 640 and height 320, the fill spans (320, 200) to (960, 520). The right and
            // bottom lines sit at x + width and y + height, one pixel past the fill.
            spriteBatch.Draw(contents.blackDot, new Rectangle(x - widthHalf, y - heightHalf, width, height), new Color(0, 255, 255, 255));
            spriteBatch.Draw(contents.whiteDot, new Rectangle(x - widthHalf, y - heightHalf, 1, height), Color.White);
            spriteBatch.Draw(contents.whiteDot, new Rectangle(x - widthHalf, y - heightHalf, width, 1), Color.White);
            spriteBatch.Draw(contents.whiteDot, new Rectangle(x - widthHalf + width, y - heightHalf, 1, height), Color.White);
            spriteBatch.Draw(contents.whiteDot, new Rectangle(x - widthHalf, y - heightHalf + height, width, 1), Color.White);
        }
    }
}
