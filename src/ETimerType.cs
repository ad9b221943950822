/// <summary>
/// 定时器类型
/// </summary>
public enum ETimerType
{
    /// <summary>
    /// Both formats show as 00:00:00. The type picks how the value is interpreted.
    /// </summary>
    CommonFormat = 0,//格式(00:00:00)
    TimeFormat = 1, //时间(00:00:00)
}
