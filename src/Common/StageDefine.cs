/*
 * Holds stage names as compile-time constants, each spelled exactly like its identifier including
 * case. Because they are const, callers take a copy of each value when they are compiled.
 */
using UnityEngine;

namespace Common
{
/// <summary>
/// 场景名定义
/// </summary>
public class StageDefine
{
    public const string UnityChan_Test = "UnityChan_Test";
    public const string BaBanHua = "BaBanHua";
    public const string FengShuYeXia = "FengShuYeXia";
    public const string HeFengHongSan = "HeFengHongSan";
    public const string htys = "htys";
    public const string kejiyinyue = "kejiyinyue";
    public const string LaoHuJi = "LaoHuJi";
    public const string XiaoYuanLanQiu = "XiaoYuanLanQiu";
}
}
