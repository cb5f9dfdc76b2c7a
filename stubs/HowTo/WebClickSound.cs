// Stand-in (not the real thing) for HowTo.WebClickSound, which on Windows
// turns the web browser's navigation click sound on or off. Here there is no
// such sound; the flag is only kept.
namespace HowTo
{
    public static class WebClickSound
    {
        private static bool enabled = true;

        public static bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }
}
