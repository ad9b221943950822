/// <summary>
/// What the guide character (Dabai) can do: each action is the state of the same name in its
/// animator.
/// </summary>
public class GuiderData
{
    public enum ActionType
    {
        Idle,
        CreateRole,
    }

    public static string AnimationName(ActionType action)
    {
        return action.ToString();
    }
}
