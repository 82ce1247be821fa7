/// <summary>
/// Two enum values, click and death, naming effects the game refers to.
/// </summary>
public enum Effects{
    click,
    death
}
