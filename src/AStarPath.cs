/// <summary>
/// Declares no fields or methods, so instances carry no state.
/// </summary>
public class AStarPath
{
}
