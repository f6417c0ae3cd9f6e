using Microsoft.Xna.Framework;

namespace PENTOMINON
{
    /// <summary>
    /// 5マス型テトリミノ
    /// </summary>
    public class Mino
    {
        /// <summary>
        /// 名前
        /// </summary>
        private string name;

        /// <summary>
        /// 一塊のテトリミノ
        /// </summary>
        public Point[][] glyph;
        
        /// <summary>
        /// 描画中の形
        /// </summary>
        private short currentGlyph;

        /// <summary>
        /// 回転軸
        /// </summary>
        private int shaftX;

        /// <summary>
        /// 回転軸
        /// </summary>
        private int shaftY;

        /// <summary>
        /// テトリミノの色
        /// </summary>
        private Color minoColor;


        /// <summary>
        /// 名前
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 描画中の形
        /// </summary>
        public short CurrentGlyph
        {
            get { return currentGlyph; }
            set { currentGlyph = value; }
        }

        /// <summary>
        /// テトリミノの色
        /// </summary>
        public Color MinoColor
        {
            get { return minoColor; }
            set { minoColor = value; }
        }

        /// <summary>
        /// 回転軸
        /// </summary>
        public int ShaftX
        {
            get { return shaftX; }
            set { shaftX = value; }
        }

        /// <summary>
        /// 回転軸
        /// </summary>
        public int ShaftY
        {
            get { return shaftY; }
            set { shaftY = value; }
        }

        /// <summary>
        /// テトリミノの生成
        /// </summary>
        public Mino()
        {
            // Five shapes of five cells each are allocated. FallMino only cycles CurrentGlyph
            // through 0 to 3, and Play.NextMino replaces the whole array with a reference taken
            // from Minos.minos.
            glyph = new Point[5][];
            for (int i = 0; i < glyph.Length; i++)
            {
                glyph[i] = new Point[5];
            }
        }
    }

    /// <summary>
    /// 5マス型テトリミノ：フィールド上
    /// </summary>
    public class FallMino : Mino
    {
        /// <summary>
        /// フィールド上：現在位置
        /// </summary>
        private Point basePos;


        /// <summary>
        /// フィールド上：現在位置
        /// </summary>
        public Point BasePos
        {
            get { return basePos; }
            set { basePos = value; }
        }


        /// <summary>
        /// テトリミノ生成
        /// </summary>
        public FallMino()
        {
            // This is the default spawn point. Play.NextMino overrides it with (11, 0) for every
            // piece it spawns.
            basePos = new Point(5, 0);
        }

        /// <summary>
        /// 位置移動：上へ
        /// </summary>
        public void Up()
        {
            // The field is changed directly because Point is a struct, so adjusting BasePos.Y
            // through the property does not compile. Y grows downward.
            basePos.Y -= 1;
        }

        /// <summary>
        /// 位置移動：下へ
        /// </summary>
        public void Down()
        {
            basePos.Y += 1;
        }

        /// <summary>
        /// 位置移動：左へ
        /// </summary>
        public void Left()
        {
            basePos.X -= 1;
        }

        /// <summary>
        /// 位置移動：右へ
        /// </summary>
        public void Right()
        {
            basePos.X += 1;
        }

        /// <summary>
        /// 回転：次の形
        /// </summary>
        public void NextGlyph()
        {
            // Cycles 0→1→2→3→0, so glyph must hold at least four shapes.
            CurrentGlyph += 1;
            if (CurrentGlyph >= 4)
            {
                CurrentGlyph = 0;
            }
        }

        /// <summary>
        /// 回転：前の形
        /// </summary>
        public void PrevGlyph()
        {
            // Reverse cycle 0→3→2→1→0.
            CurrentGlyph -= 1;
            if (CurrentGlyph < 0)
            {
                CurrentGlyph = 3;
            }
        }
    }
}
