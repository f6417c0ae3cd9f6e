/*
 * Holds one rising, fading score popup. The positioned constructor starts it active at full
 * opacity, and each Update call lifts it one pixel until it turns itself inactive after 40 calls.
 * Position and ScorePosition give the drawing points for its two lines, pinned at a top limit, and
 * Alpha supplies the fade. TextPosY and ScorePosY are only stored and handed back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PENTOMINON
{
    class FieldScoreInfo
    {

        private bool active;

        private int positionX, positionY, textPosY, scorePosY, positionMinus;

        private byte alpha;

        /// <summary>
        /// Leaves the popup inactive, so Update does nothing and it can stand as an empty slot.
        /// </summary>
        public FieldScoreInfo() {
            active = false;
        }

        public FieldScoreInfo(int positionX, int positionY, int textPosY, int scorePosY)
        {
            this.active = true;
            this.positionX = positionX;
            this.positionY = positionY;
            this.textPosY = textPosY;
            this.scorePosY = scorePosY;

            this.positionMinus = 0;
            this.alpha = 255;
        }

        public Vector2 Position
        {
            get
            {
                // The position is pinned at Y 36 once the lifted spot reaches it: positionY 50
                // with positionMinus 20 gives 30, so Y 36 is returned.
                if(positionY - positionMinus <= 36) {
                    return new Vector2(positionX, 36);
                } else {
                    return new Vector2(positionX, positionY - positionMinus);
                }
            }
        }

        public Vector2 ScorePosition
        {
            get
            {
                if(positionY - positionMinus <= 36) {
                    return new Vector2(positionX, 53);
                } else {
                    // Keeps the score 17 pixels under Position in both cases, since 53 is 36 plus
                    // 17.
                    return new Vector2(positionX, positionY - positionMinus + 17);
                }
            }
        }

        public int TextPosY
        {
            get { return this.textPosY; }
        }

        public int ScorePosY
        {
            get { return this.scorePosY; }
        }

        public bool Active
        {
            get { return this.active; }
        }

        public byte Alpha
        {
            get { return this.alpha; }
        }

        public void Update()
        {
            if(active) {
                positionMinus += 1;
                // Opacity stays 255 for 27 calls and drops to 240 on the 28th. It then loses 20 on
                // each of calls 29 to 39, ending at 20. The check keeps the byte from wrapping
                // below zero.
                if(positionMinus == 28) {
                    alpha = 240;
                } else if(positionMinus >= 29 && positionMinus < 40) {
                    if(alpha >= 20) {
                        alpha -= 20;
                    }
                } else if(positionMinus >= 40) {
                    active = false;
                }
            }
        }
    }
}
