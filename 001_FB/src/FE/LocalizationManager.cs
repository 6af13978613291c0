/*
 * Copies the saved LocalUserData language into ResourceManager.Instance.language, translating
 * between the two enums.
 */
namespace FE
{
    /// <summary>
    /// 按本地保存的语言设置资源加载使用的语言
    /// </summary>
    public static class LocalizationManager
    {
        public static void BuildLanguageTableData()
        {
            switch (LocalUserData.language)
            {
                case LocalUserData.Language.korean:
                    ResourceManager.Instance.language = Language.KOR;
                    break;
                case LocalUserData.Language.english:
                    ResourceManager.Instance.language = Language.ENG;
                    break;
                // chinese and any stored value outside the enum both map to CHN.
                default:
                    ResourceManager.Instance.language = Language.CHN;
                    break;
            }
        }
    }
}
