/// <summary>
/// Three values, idle1, walk and run, numbered 0 to 2 in declaration order.
/// </summary>
public enum AnimationState
{
    idle1,
    walk,
    run
}
