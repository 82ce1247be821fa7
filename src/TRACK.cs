/// <summary>
/// Track choices compared with Global.current_track to pick obstacles, delays and leaderboards.
/// </summary>
public enum TRACK{
    PRACTICE,
    SUPERLUMINAL,
    MAELSTROM,
    NONE
}
