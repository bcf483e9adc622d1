// Stand-in for TextMeshPro, which can't be had here: a text that keeps what is written to it.
namespace TMPro
{
    public class TMP_Text
    {
        public string text;
    }
}
