/// <summary>
/// One state for the whole app, made the first time it is asked for.
/// </summary>
public class GameStateManager
{
    private static GameStateManager instance;
    public GameState gameState;

    public static GameStateManager Instance()
    {
        if (instance == null)
        {
            instance = new GameStateManager();
        }
        return instance;
    }
}
