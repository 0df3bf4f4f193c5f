// Stand-in for the hidden-string table of directsync4i_send_sv's shipped build, which decoded its
// strings there and which no file holds. It decodes nothing and holds no text: it hands back the
// number it is given, as text.
namespace directsync4i_send_sv
{
    internal static class StringTable
    {
        internal static string Get(int number)
        {
            return number.ToString();
        }
    }
}
