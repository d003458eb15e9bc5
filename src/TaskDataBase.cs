/// <summary>
/// Reads the Task file's JSON into its table and finds rows by Id.
/// </summary>
public class TaskDataBase : ConfigDataBase<TaskConfigTable, TaskConfig>
{
}
