/*
 * Animation load progress: none, isLoading, then LoadComplete; the default is none.
 */
using UnityEngine;

namespace Dance
{
    public enum eDanceBallAnimLoadEnum
    {
        none,
        isLoading,
        LoadComplete,
    }
}
