/// <summary>
/// Game-wide flags that Bear.Update reads; false until the rest of the game sets them.
/// </summary>
public static class Constants
{
    public static bool isGameOver;
    public static bool IsLevelCompleted;
}
