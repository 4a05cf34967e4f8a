/// <summary>
/// Cooldown button reachable through a static instance assigned in Awake.
/// </summary>
public class Skill2ButtonsControl : AbstractButtonSkill
{
    public static Skill2ButtonsControl instance;

    void Awake()
    {
        instance = this;
    }
}
