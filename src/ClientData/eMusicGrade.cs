namespace ClientData
{
    /// <summary>
    /// 歌曲评级: the best grade a song was danced with, as the server keeps it; the values are
    /// eSettlementLevel's, and 0 is a song never graded.
    /// </summary>
    public enum eMusicGrade : byte
    {
        eGrade_None = 0,
        eGrade_S = 1,
        eGrade_A = 2,
        eGrade_B = 3,
        eGrade_C = 4,
        eGrade_D = 5,
    }
}
