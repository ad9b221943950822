/*
 * Declares two state enums, each numbered implicitly from 0 in declaration order.
 */
using UnityEngine;

public enum CatFSMStateType
{
    Idle,
    Walk,
    Eat,
    Sleep,
    SitDown,
    RollGround,
    DouXiaoMao
}

namespace MiniGame
{
    public enum DouXiaomaoFSMStateType
    {
        Move,
        Stop
    }
}
