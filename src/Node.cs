/*
 * Holds one field cell's lit flag, type and colour, and ToggleNode flips the cell between
 * off-field and placed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PENTOMINON
{
    public class Node
    {
        bool light;
        public bool Light
        {
            get { return light; }
            set { light = value; }
        }

        NodeType nodeTp;
        public NodeType Nodetype
        {
            get { return nodeTp; }
            set { nodeTp = value; }
        }

        Color color;
        public Color NodeColor
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// nodeTp is left at its zero value, OFF_FIELD, so a new node is unlit, grey and off the
        /// field.
        /// </summary>
        public Node()
        {
            light = false;
            color = Color.Gray;
        }

        /// <summary>
        /// Any type other than OFF_FIELD, including OFF_PAD_FIELD or ON_MOVEING, turns off to grey.
        /// Turning on lights the node either way, and allowLight only picks ON_FIELD or
        /// ON_FIELD_NOLIGHT.
        /// </summary>
        public void ToggleNode(bool allowLight, Color lightColor)
        {
            if (nodeTp == NodeType.OFF_FIELD)
            {
                if (allowLight)
                {
                    nodeTp = NodeType.ON_FIELD;
                    color = lightColor;
                    light = true;
                }
                else
                {
                    nodeTp = NodeType.ON_FIELD_NOLIGHT;
                    color = lightColor;
                    light = true;
                }
            }
            else
            {
                nodeTp = NodeType.OFF_FIELD;
                color = Color.Gray;
                light = false;
            }
        }
    }
}
