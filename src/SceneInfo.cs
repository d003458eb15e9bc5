/// <summary>
/// One SceneManager load: the engine scene's name, then the callbacks that hear progress 1 and the
/// finish.
/// </summary>
public class SceneInfo
{
    public string name;
    public SceneLoadFinish loadFinish;
    public ObjectLoadProgress loadProgress;

    public SceneInfo(string name, SceneLoadFinish finish, ObjectLoadProgress progress)
    {
        this.name = name;
        loadFinish = finish;
        loadProgress = progress;
    }
}
