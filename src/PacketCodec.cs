using System;

/// <summary>
/// 封包內容的編碼與解碼。
/// The original packet encoding is not in the sources; here the body goes over the wire as it is
/// (copied, length unchanged). The server stand-in uses this same class.
/// </summary>
public static class PacketCodec
{
    public static int _Encode_ToServer(int len, byte[] src, byte[] dst)
    {
        Buffer.BlockCopy(src, 0, dst, 0, len);
        return len;
    }

    public static int _Decode_FromServer(int len, byte[] src, byte[] dst)
    {
        Buffer.BlockCopy(src, 0, dst, 0, len);
        return len;
    }
}
