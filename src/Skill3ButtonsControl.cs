/// <summary>
/// Same cooldown behavior; Awake makes this the shared static instance.
/// </summary>
public class Skill3ButtonsControl : AbstractButtonSkill
{
    public static Skill3ButtonsControl instance;

    void Awake()
    {
        instance = this;
    }
}
