using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// The language the player sees: the machine's, simplified Chinese on a Chinese machine and
    /// English elsewhere.
    /// </summary>
    public static class LanguageSetting
    {
        public static Language CurrentLanguage = Application.systemLanguage == SystemLanguage.Chinese ? Language.S_2 : Language.S_3;
    }
}
