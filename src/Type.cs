/*
 * Enumerations naming the states of the game's screens, menus, fades, play phases and options,
 * plus node types and move offsets.
 */
namespace PENTOMINON
{
    public enum FadeStat
    {
        NONE,
        FADEIN,
        FADEOUT,
        HALF
    }
    
    public enum MenuStat
    {
        MAINMENU,
        RANKING,
        HELP,
        OPTION,
        FREEMATRIX,
        EXIT
    }

    /// <summary>
    /// OFF_FIELD comes first, so it is zero and the default of an unset NodeType, which is how a
    /// new Node starts; ToggleNode switches between OFF_FIELD, ON_FIELD and ON_FIELD_NOLIGHT.
    /// </summary>
    public enum NodeType
    {
        OFF_FIELD,
        OFF_PAD_FIELD,
        ON_FIELD,
        ON_MOVEING,
        ON_FIELD_NOLIGHT
    }

    public enum Offset
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    public enum OptionStat
    {
        LEFTTURN,
        RIGHTTURN,
        BOMB,
        VIBRATION,
        STRENGTH,
        DEFAULT
    }

    public enum PlayStat
    {
        READY,
        FALL,
        BREAK,
        BOMB,
        GAMEOVER,
        PAUSE
    }

    public enum State
    {
        INIT,
        TITLE,
        MENU,
        GAME,
        RANKING,
        RANKING_WITH_SAVE,
        HELP,
        OPTION,
        FREEPLAY,
        EXIT
    }

    public enum TitleStat
    {
        ASLOGO,
        TITLE,
        TITLE_FADEOUT,
        TITLE_FILELOAD,
        NO_STORAGE_ALERT,
        INSTRUCTION
    }
}
