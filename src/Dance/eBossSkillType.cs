/*
 * Boss skill ids where None is -1, so 0 is a real skill, KuangBao.
 */
using UnityEngine;

namespace Dance
{
    public enum eBossSkillType
    {
        None = -1,
        KuangBao = 0,
        FengKuang = 1,
        XuRuo = 2,
        MiWu = 3,
        KuShou = 4,
        RuoShi = 5,
        XuanJi = 6,
    }
}
