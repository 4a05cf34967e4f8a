/// <summary>
/// The app-wide play state that GameController sets when pausing and resuming.
/// </summary>
public enum GameState
{
    Playing,
    Paused
}
