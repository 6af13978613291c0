/// <summary>
/// 资源包内的文本目录
/// </summary>
public static class AssetBundlePath
{
    public const string textFilesRelativePath = "assets/fblobby/text/text/";
}
