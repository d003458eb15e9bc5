using System;

/// <summary>
/// In .Net development, have you ever thought to one day create 
/// classes that you can reuse in all of your Projects. Well, Singleton is
/// basically that. you can write it once, and then reuse it in any project
/// you want to.
/// </summary>
/// <typeparam name="T">Class</typeparam>
public class Singleton<T>
    where T : new()                           // T must have a default constructor
{

    protected Singleton()
    {
        // Only subclasses can call this; it throws once the shared instance exists, so later
        // direct constructions fail.
        if (Instance != null)                   // lets throw if another instance tries to get created
        {
            throw new Exception("You have tried to create a new singleton class where you should have instanced it. Replace your \"new class()\" with \"class.Instance\"");
        }
    }

    /// <summary>
    /// The nested class holds the instance, so it is created on first use of Instance, by the
    /// runtime's type initialiser.
    /// </summary>
    public static T Instance { get { return SingletonCreator.instance; } }   // return the instance

    private class SingletonCreator
    {
        internal static readonly T instance = new T();
    }
}
