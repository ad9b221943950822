/*
 * Holds a single public unsigned item id and has no behavior of its own.
 */
namespace Modules.UI
{
   public class MallExtend
    {
        public uint itemId;
    }
}
