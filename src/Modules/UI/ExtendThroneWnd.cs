/*
 * Holds one public UIFlag field, preWnd, and has no behaviour.
 */
using UnityEngine;

namespace Modules.UI
{
    public class ExtendThroneWnd
    {
        public UIFlag preWnd;
    }
}
