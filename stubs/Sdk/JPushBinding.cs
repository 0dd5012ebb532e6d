// Stand-in for the JPush push-notification plug-in (JPush.JPushBinding): records each call;
// the device never registers, so its registration id is empty.

namespace JPush
{
    public static class JPushBinding
    {
        public static void setDebug(bool enable) { SdkCalls.Record("JPushBinding.setDebug", enable); }

        public static void initJPush() { SdkCalls.Record("JPushBinding.initJPush"); }

        public static void setTags(string tags) { SdkCalls.Record("JPushBinding.setTags", tags); }

        public static void setAlias(string alias) { SdkCalls.Record("JPushBinding.setAlias", alias); }

        public static void setTagsWithAlias(string tags, string alias) { SdkCalls.Record("JPushBinding.setTagsWithAlias", tags, alias); }

        public static string GetRegistrationID()
        {
            SdkCalls.Record("JPushBinding.GetRegistrationID");
            return string.Empty;
        }
    }
}
