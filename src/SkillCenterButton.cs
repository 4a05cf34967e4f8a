/// <summary>
/// Inherits the cooldown; the most recently awakened copy becomes instance.
/// </summary>
public class SkillCenterButton : AbstractButtonSkill
{
    public static SkillCenterButton instance;

    void Awake()
    {
        instance = this;
    }
}
