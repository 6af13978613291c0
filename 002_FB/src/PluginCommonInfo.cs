public static class PluginCommonInfo
{
    // Prefix that turns a local path (Application.streamingAssetsPath, ...) into a WWW url.
    public const string WWW_PREFIX = "file://";
}
