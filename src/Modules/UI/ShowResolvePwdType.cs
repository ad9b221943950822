/*
 * Password operations, with Set as 0, then Change, Remove, Resolve and QuickResolve.
 */
using ClientData;
using Device;
using Dance;
using Common;

namespace Modules.UI
{
    // 各种操作的类型
    public enum ShowResolvePwdType
    {
        Set = 0,            // 设置密码
        Change,
        Remove,
        Resolve,            // 解密
        QuickResolve        // 快速解密
    }
}
