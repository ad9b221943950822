/*
 * Carries a bubble config and an owned count together, as the show data that
 * UI_BubbleInfoWnd.Create passes to its window.
 */
namespace Modules.UI
{
    public class BubbleInfoData
    {
        public Item_t_beautify_bubble config;
        public int count;

        public static BubbleInfoData CreateBubbleInfoData(Item_t_beautify_bubble config, int count)
        {
            BubbleInfoData data = new BubbleInfoData();
            data.config = config;
            data.count = count;

            return data;
        }
    }

}
