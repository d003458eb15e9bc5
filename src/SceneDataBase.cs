/// <summary>
/// Reads the Scene file's JSON into its table and finds rows by Id.
/// </summary>
public class SceneDataBase : ConfigDataBase<SceneConfigTable, SceneConfig>
{
}
