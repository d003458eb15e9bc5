/// <summary>
/// The rows of the Scene file, read from its Data list.
/// </summary>
public class SceneConfigTable : ConfigTable<SceneConfig>
{
}
