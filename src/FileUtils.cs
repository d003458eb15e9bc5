using System.IO;

public class FileUtils
{
    public static bool FileExists(string path)
    {
        return File.Exists(path);
    }

    /// <summary>
    /// The file's text, or null where there is no such file.
    /// </summary>
    public static string LoadStringFile(string path)
    {
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public static void SaveStringFile(string path, string text)
    {
        ensureFolder(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    public static void ensureFolder(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            Directory.CreateDirectory(path);
        }
    }
}
