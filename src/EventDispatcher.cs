/// <summary>
/// Event delegate signatures, one for each payload shape: none, string, int, two ints, long,
/// Vector3, Transform, bool, int with bool, int or long lists. EventWithParams takes any argument
/// list as params object[].
/// </summary>
public delegate void EventWithNoArgs();
public delegate void EventWithString(string pMsg);
public delegate void EventWithInt(int pMsg);
public delegate void EventWithIntAndInt(int pMsg, int pIndex);
public delegate void EventWithLong(long pMsg);
public delegate void EventWithVector3(UnityEngine.Vector3 pMsg);
public delegate void EventWithTransform(UnityEngine.Transform pMsg);

public delegate void EventWithBool(bool pMsg);
public delegate void EventWithIntAndBool(int pMsg, bool pIsTrue);

public delegate void EventWithIntList(System.Collections.Generic.List<int> pMsg);
public delegate void EventWithLongList(System.Collections.Generic.List<long> pMsg);
public delegate void EventWithParams(params object[] pArgs);
