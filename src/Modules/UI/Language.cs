namespace Modules.UI
{
    /// <summary>
    /// The languages the game's own texts (LocalizeScript) come in: S_2 simplified Chinese, S_3
    /// English, S_4 Thai, S_5 Vietnamese, S_6 Indonesian, S_7 Spanish, T_1 traditional Chinese,
    /// K_1 Korean, RU Russian, P Portuguese, D German, TR Turkish.
    /// </summary>
    public enum Language
    {
        Chinese,
        S_2,
        S_3,
        S_4,
        S_5,
        S_6,
        S_7,
        T_1,
        K_1,
        RU,
        P,
        D,
        TR,
    }
}
