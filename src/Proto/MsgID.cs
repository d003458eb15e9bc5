/*
 * Protocol message ids for protobuf-net. Each member's ProtoEnum Value equals its C# value, so the
 * number on the wire matches a cast of the enum.
 */
namespace Proto
{

  [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
  public enum MsgID
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"C2C_Connect", Value=1)]
    C2C_Connect = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"C2C_Disconnect", Value=2)]
    C2C_Disconnect = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"C2C_HttpData", Value=3)]
    C2C_HttpData = 3,
            
    /// <summary>
    /// C2S_Min = 50 and S2C_Code = 51 lie between the C2C ids 1–3 and the game messages, which
    /// start at 101.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"C2S_Min", Value=50)]
    C2S_Min = 50,
            
    [global::ProtoBuf.ProtoEnum(Name=@"S2C_Code", Value=51)]
    S2C_Code = 51,
            
    /// <summary>
    /// Up to 106, each C2S id is odd and its S2C counterpart is the next number, e.g. EnterGame
    /// 101/102. S2C_KickPlayer 107 has no C2S partner, so the later pairs begin on even numbers:
    /// HeartBeat 108/109 and GetPayId 110/111.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"C2S_EnterGame", Value=101)]
    C2S_EnterGame = 101,
            
    [global::ProtoBuf.ProtoEnum(Name=@"S2C_EnterGame", Value=102)]
    S2C_EnterGame = 102,
            
    [global::ProtoBuf.ProtoEnum(Name=@"C2S_CreatePlayer", Value=103)]
    C2S_CreatePlayer = 103,
            
    [global::ProtoBuf.ProtoEnum(Name=@"S2C_CreatePlayer", Value=104)]
    S2C_CreatePlayer = 104,
            
    [global::ProtoBuf.ProtoEnum(Name=@"C2S_GetPlayerData", Value=105)]
    C2S_GetPlayerData = 105,
            
    [global::ProtoBuf.ProtoEnum(Name=@"S2C_GetPlayerData", Value=106)]
    S2C_GetPlayerData = 106,
            
    [global::ProtoBuf.ProtoEnum(Name=@"S2C_KickPlayer", Value=107)]
    S2C_KickPlayer = 107,
            
    [global::ProtoBuf.ProtoEnum(Name=@"C2S_HeartBeat", Value=108)]
    C2S_HeartBeat = 108,
            
    [global::ProtoBuf.ProtoEnum(Name=@"S2C_HeartBeat", Value=109)]
    S2C_HeartBeat = 109,
            
    [global::ProtoBuf.ProtoEnum(Name=@"C2S_GetPayId", Value=110)]
    C2S_GetPayId = 110,
            
    [global::ProtoBuf.ProtoEnum(Name=@"S2C_GetPayId", Value=111)]
    S2C_GetPayId = 111
  }
  
}
