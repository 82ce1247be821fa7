/// <summary>
/// Four song identifiers: menu, superluminal, practice and maelstrom.
/// </summary>
public enum Songs{
    menu,
    superluminal,
    practice,
    maelstrom
}
