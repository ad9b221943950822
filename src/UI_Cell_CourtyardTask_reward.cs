/*
 * Holds the icon texture and amount label of one task reward slot.
 */
using UnityEngine;
public class UI_Cell_CourtyardTask_reward : MonoBehaviour
{
    public UITextureEx icon;
    public UILabel rewardAmount;
}
