/*
 * Checks how protobuf-net encodes Proto.MsgID and that a singleton constructor throws once an
 * instance exists.
 */
using System;
using System.IO;
using ProtoBuf;
using Xunit;

public class BuildTests
{
    [Fact]
    public void MsgIDGoesOverTheWireWithItsProtoEnumValue()
    {
        MemoryStream stream = new MemoryStream();
        Serializer.Serialize(stream, Proto.MsgID.S2C_GetPayId);

        // Field 1, varint, then 111: the value ProtoEnum gives S2C_GetPayId.
        Assert.Equal(new byte[] { 0x08, 111 }, stream.ToArray());
        // Rewinds the stream; otherwise Deserialize would start at its end.
        stream.Position = 0;
        Assert.Equal(Proto.MsgID.S2C_GetPayId, Serializer.Deserialize<Proto.MsgID>(stream));
    }

    [Fact]
    public void ASingletonRefusesASecondConstruction()
    {
        // Reading Instance first makes sure one exists before the second construction.
        TimerManager shared = TimerManager.Instance;

        Assert.Throws<Exception>(() => new TimerManager());
        Assert.Same(shared, TimerManager.Instance);
    }
}
