/// <summary>
/// Skill button using the base cooldown; Awake stores this in the static instance.
/// </summary>
public class Skill1ButtonsControl : AbstractButtonSkill
{
    public static Skill1ButtonsControl instance;

    void Awake()
    {
        instance = this;
    }
}
