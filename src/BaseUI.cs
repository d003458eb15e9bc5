/// <summary>
/// No-argument UI load callback and an assembly-internal UI move enum.
/// </summary>
public delegate void UILoadFinish();
internal enum EUIMoveType
{
    UIMoveType_none,
    UIMoveType_left,
    UIMoveType_right,
    UIMoveType_down
}
