/// <summary>
/// A class with no members, so instances hold nothing.
/// </summary>
public class Level
{
}
