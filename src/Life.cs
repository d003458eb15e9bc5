/// <summary>
/// 生命周期的接口
/// </summary>
public interface  Life  {
    /// <summary>
    /// Implementers store an ELifeState value that getLifeState returns.
    /// </summary>
    void setLifeState(ELifeState state);
    ELifeState getLifeState();
}
