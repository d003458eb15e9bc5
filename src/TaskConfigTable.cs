/// <summary>
/// The rows of the Task file, read from its Data list.
/// </summary>
public class TaskConfigTable : ConfigTable<TaskConfig>
{
}
