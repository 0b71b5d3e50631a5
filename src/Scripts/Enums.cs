/// <summary>
/// Game phases, from the intro through three levels to game over or game finished.
/// </summary>
public enum GameState
{
    Intro = 0,
    Level1,
    Level2,
    Level3,
    GameOver,
    GameFinished
}
