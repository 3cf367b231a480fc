// Stand-in for Resource.designer.cs, which the Android build generates from Resources/.
namespace SytaNor.Droid
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int splashGif = 0x7f08012c;
        }

        public partial class Layout
        {
            public const int activity_splash = 0x7f0b001c;
        }
    }
}
