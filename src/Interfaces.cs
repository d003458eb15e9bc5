/// <summary>
/// Receives the GameObject produced by an asynchronous pool fetch.
/// </summary>
public delegate void GetObjBack(UnityEngine.GameObject obj);

public interface IObjectPool
{
    /// <summary>
    /// Raised when the pool reduces the number of objects it holds.
    /// </summary>
    event CallBackObjPool PoolShrinked;

    event CallBackObjPool MemoryUseOut;

    /// <summary>
    /// 对象池允许产生的最小对象数量
    /// </summary>
    int MinObjCount { get;}
    /// <summary>
    /// 对象池允许产生的最大对象数量
    /// </summary>
    int MaxObjCount { get;}
    /// <summary>
    /// 对象池当前产生对象数量
    /// </summary>
    int CurObjCount { get;}
    /// <summary>
    /// 对象池中闲置对象数量
    /// </summary>
    int IdleObjCount { get;}

    /// <summary>
    /// Creates objects of objType with constructor arguments cArgs; minNum and maxNum bound the
    /// object count, and the bool reports whether setup succeeded.
    /// </summary>
    bool Initialize(System.Type objType, object[] cArgs, int minNum, int maxNum);
    object RentObject();
    /// <summary>
    /// Objects are returned by hash code, so each rented object must keep a stable hash code while
    /// it is out of the pool.
    /// </summary>
    void GiveBackObject(int objHashCode);
    void Dispose();
}

/// <summary>
/// 对象池中的对象支持的接口
/// </summary>
public interface IPooledObjSupporter : System.IDisposable
{
    /// <summary>
    /// 重置对象，用于对象循环使用时重置数据
    /// </summary>
    void Reset();
}
