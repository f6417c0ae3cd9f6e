/*
 * Keeps the 26 by 26 grid of Node cells, indexed [x, y] with y growing downward, and the rules
 * that read and rewrite it. A 5-cell pad surrounds the board: columns 5 to 20 are playable and
 * rows 21 to 25 are a floor of OFF_PAD_FIELD cells. init must run first because it creates every
 * Node. CanMove and IsTouch test a FallMino's current glyph against cell types, and deleteTask
 * finds full rows, drops the rows above them through nodesSlide and resets the top rows with
 * nodeInit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PENTOMINON
{
    public static class Field
    {
        public static Node[,] nodeField = new Node[FieldLengthX, FieldLengthY];

        public const short PadTop = 5;      //上部パッド幅
        public const short PadBottom = 5;   //下部パッド幅
        public const short PadLeft = 5;     //左部パッド幅
        public const short PadRight = 5;    //右部パッド幅
        public const short FieldLengthX = 26;
        public const short FieldLengthY = 26;

        public static void init()
        {
            // Rows 0 to 4 keep empty playable columns, so CanMove lets a piece enter them.
            for (short j = 0; j < PadTop; j++)
            {
                for (short i = 0; i < FieldLengthX; i++)
                {
                    nodeField[i, j] = new Node();
                    nodeField[i, j].Light = false;

                    if (i >= PadLeft && i < FieldLengthX - PadRight)
                    {
                        nodeField[i, j].Nodetype = NodeType.OFF_FIELD;
                    }
                    else
                    {
                        nodeField[i, j].Nodetype = NodeType.OFF_PAD_FIELD;
                    }
                }
            }

            for (short j = (short)(PadTop - 1); j < FieldLengthY - PadBottom; j++)
            {
                for (short i = 0; i < FieldLengthX; i++)
                {
                    nodeField[i, j] = new Node();
                    nodeField[i, j].Light = false;
                    if (i >= PadLeft && i < FieldLengthX - PadRight)
                    {
                        nodeField[i, j].Nodetype = NodeType.OFF_FIELD;
                    }
                    else
                    {
                        nodeField[i, j].Nodetype = NodeType.OFF_PAD_FIELD;
                    }
                }
            }
            // The bottom rows are pad across the full width; IsTouch treats them as ground and
            // CanMove refuses them.
            for (short j = (short)(FieldLengthY - PadBottom); j < FieldLengthY; j++)
            {
                for (short i = 0; i < FieldLengthX; i++)
                {
                    nodeField[i, j] = new Node();
                    nodeField[i, j].Light = false;
                    nodeField[i, j].Nodetype = NodeType.OFF_PAD_FIELD;
                }
            }
        }

        //揃ったか確認するメソッド
        public static bool isAligned(short yIndex)
        {
            // A row is full only when all 16 playable columns are lit; pad columns are not
            // checked.
            for (short xIndex = PadLeft; xIndex < FieldLengthX - PadRight; xIndex++)
            {
                if (!nodeField[xIndex, yIndex].Light)
                {
                    return false;
                }
            }
            return true;
        }
        //消えるか確認するメソッド
        public static short[] deleteTask()
        {
            short alignCount = 0;
            short count = 0;
            // Full rows are stored bottom to top, at most five; unused slots stay -1, so an all -1
            // result means nothing was cleared.
            short[] alignArray = new short[5];
            for (int i = 0; i < alignArray.Length; i++)
            {
                alignArray[i] = -1;
            }

            //揃ったら消す
            for (short j = (short)(FieldLengthY - PadBottom); j >= PadTop; j--)
            {
                if (isAligned(j))
                {
                    alignCount++;
                    alignArray[alignCount - 1] = j;
                }
            }

            if (alignArray[0] != -1)
            {
                // Walks up from row 20; count is the number of full rows met so far at or below j,
                // which is how far row j drops. Example: full rows 20 and 18 give {20, 18, -1, -1,
                // -1}, so row 19 moves to 20 and rows 17 and above move down by 2. Going bottom-up
                // means each destination row has already been copied before it is overwritten.
                for (short j = (short)(FieldLengthY - PadBottom - 1); j >= 0; j--)
                {
                    // After five full rows the array is used up, so every higher row drops by
                    // five.
                    if (count < 5)
                    {
                        if (j == alignArray[count])
                        {
                            count++;
                        }
                        else
                        {
                            nodesSlide(j, count);
                        }
                    }
                    else
                    {
                        nodesSlide(j, count);
                    }
                }

                //初期化
                for (short j = 0; j < alignCount; j++)
                {
                    // The top alignCount rows have already been copied down, so they are reset to
                    // empty.
                    for (short i = 0; i < FieldLengthX; i++)
                    {
                        nodeInit(i, j);
                    }
                }
            }

            return alignArray;
        }

        //下の行のnodeにスライドするメソッド
        public static void nodesSlide(short yIndex, short alignCount)
        {
            // Copies light, colour and type of every column, pad included, from row yIndex to the
            // row alignCount below it; with alignCount 0 a row is copied onto itself.
            for (short i = 0; i < FieldLengthX; i++)
            {
                Field.nodeField[i, yIndex + alignCount].Light = Field.nodeField[i, yIndex].Light;
                Field.nodeField[i, yIndex + alignCount].NodeColor = Field.nodeField[i, yIndex].NodeColor;
                Field.nodeField[i, yIndex + alignCount].Nodetype = Field.nodeField[i, yIndex].Nodetype;
            }
        }

        //初期化するメソッド
        public static void nodeInit(short xIndex, short yIndex)
        {
            // Resets one cell to unlit gray, typed empty or pad by its column as init does.
            Field.nodeField[xIndex, yIndex].Light = false;
            Field.nodeField[xIndex, yIndex].NodeColor = Color.Gray;
            if (xIndex >= PadLeft && xIndex < FieldLengthX - PadRight)
            {
                Field.nodeField[xIndex, yIndex].Nodetype = NodeType.OFF_FIELD;
            }
            else
            {
                Field.nodeField[xIndex, yIndex].Nodetype = NodeType.OFF_PAD_FIELD;
            }
        }

        //アイテムを取った時に画面をフラッシュさせるメソッド
        public static void flashField()
        {
            // Turns every ON_MOVEING cell back into an empty, gray, unlit cell; settled cells stay
            // as they are.
            for (short j = 0; j < FieldLengthY; j++)
            {
                for (short i = 0; i < FieldLengthX; i++)
                {
                    if (nodeField[i, j].Nodetype == NodeType.ON_MOVEING)
                    {
                        Field.nodeField[i, j].Nodetype = NodeType.OFF_FIELD;
                        Field.nodeField[i, j].NodeColor = Color.Gray;
                        Field.nodeField[i, j].Light = false;
                    }
                }
            }
        }

        //移動できるのか確認するメソッド
        public static bool CanMove(Node[,] nodeField, FallMino checkMino)
        {
            // A move is refused when any cell of the current glyph leaves columns 5 to 20, or
            // lands on a cell that is neither empty nor part of the moving piece itself. Rows are
            // not range-checked here; the bottom pad rows are not OFF_FIELD, so they refuse the
            // move.
            foreach (Point point in checkMino.glyph[(int)checkMino.CurrentGlyph])
            {
                if (checkMino.BasePos.X + point.X < PadLeft || checkMino.BasePos.X + point.X >= FieldLengthX - PadRight)
                {
                    return false;
                }
                else if (nodeField[checkMino.BasePos.X + point.X, checkMino.BasePos.Y + point.Y].Nodetype != NodeType.OFF_FIELD)
                {
                    if (nodeField[checkMino.BasePos.X + point.X, checkMino.BasePos.Y + point.Y].Nodetype != NodeType.ON_MOVEING)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True when the cell just below any glyph cell is pad, a settled lit block or a settled
        /// unlit block. An empty cell below, or one of the moving piece's own cells, does not
        /// count, so a piece is not stopped by itself.
        /// </summary>
        public static bool IsTouch(Node[,] nodeField, FallMino fallMino)
        {
            foreach (Point point in fallMino.glyph[(int)fallMino.CurrentGlyph])
            {
                if (nodeField[fallMino.BasePos.X + point.X, fallMino.BasePos.Y + point.Y + 1].Nodetype != NodeType.OFF_PAD_FIELD)
                {
                    if (nodeField[fallMino.BasePos.X + point.X, fallMino.BasePos.Y + point.Y + 1].Nodetype != NodeType.ON_FIELD)
                    {
                        if (nodeField[fallMino.BasePos.X + point.X, fallMino.BasePos.Y + point.Y + 1].Nodetype != NodeType.ON_FIELD_NOLIGHT)
                        {
                            continue;
                        }
                    }
                }
                return true;
            }

            return false;
        }
    }
}
