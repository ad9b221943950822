/*
 * Idol stage kinds between None and Max: the combination altar and the throne.
 */
using Context;
using NewPlayer;
using UnityEngine;
using ClientData;
using Dance;
using Common;

namespace Modules.UI
{
    public enum IdolStageType
    {
        None,
        IdolCombination,    // 偶像组合祭坛
        IdolThrone,         // 偶像之座
        Max,
    }
}
