// Stand-in for the hidden-string table of 009's shipped build, which decoded its strings there and
// which no file holds. It decodes nothing and holds no text: it hands back the number it is given,
// as text.
namespace yuw4jtdP5ieDFTa9AG
{
    internal static class InitTasks
    {
        internal static string JoNkAb4Vwy(int number)
        {
            return number.ToString();
        }
    }
}
