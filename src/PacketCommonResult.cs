/// <summary>
/// 封包共用結果, 值同 ENUM_ClientPacketResult
/// </summary>
public enum PacketCommonResult
{
    Success = 0,
}
