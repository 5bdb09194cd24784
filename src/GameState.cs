/// <summary>
/// The states that the level's objects raise through GameEvents.
/// </summary>
public enum GameState
{
    GameOver,
    GameWin,
    Animate
}
