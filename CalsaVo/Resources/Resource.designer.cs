namespace CalsaVo
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int banner_container = 2131099648;
            public const int webView1 = 2131099649;
        }

        public partial class Layout
        {
            public const int activity_mycontent = 2131165184;
        }
    }
}
