/*
 * Attack kinds where None is -1, so 0 means Attack.
 */
using UnityEngine;

namespace Dance
{
    public enum eChallengeWitchAttType
    {
        None = -1,
        //攻击
        Attack = 0,
        //防御
        Defense = 1,
        //回复
        Remedy = 2,
    }
}
