/*
 * Four static byte conversions: Encode and Decode between strings and bytes, and Pack and Unpack
 * between byte arrays.
 */
namespace Codecs
{
    internal class TextCodec
    {
        public static byte[] Encode(string text) => null;

        public static string Decode(byte[] data) => null;

        public static byte[] Pack(byte[] data) => null;

        public static byte[] Unpack(byte[] data) => null;
    }
}
