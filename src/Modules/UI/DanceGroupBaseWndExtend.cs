/*
 * Holds two index values for the dance group base window, with the tag index starting at 1.
 */
namespace Modules.UI
{
    using UnityEngine;
    using UnityGMClient;

    public class DanceGroupBaseWndExtend
    {
        public int topIndex;
        public int tagIndex = 1;
    }
}
