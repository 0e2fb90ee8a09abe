// Replaces the LZMA SDK's decoder (SevenZip.Compression.LZMA.Decoder): hands the work on to the
// SharpCompress package's LZMA decoder.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Decoder
    {
        private byte[] mProperties;

        public void SetDecoderProperties(byte[] properties)
        {
            mProperties = properties;
        }

        // Decodes outSize bytes from inStream at its position onto outStream. The game passes the whole
        // file's length as inSize, header included, so the input is read as far as the output needs.
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            new LzmaStream(mProperties, inStream, -1, outSize).CopyTo(outStream);
        }
    }
}
