public class BattleFuncion
{
    /// <summary>
    /// A random whole number from min to max, both ends included.
    /// </summary>
    public static int GetRandom(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }
}
