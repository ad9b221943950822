using System.Collections;
using Common.Messenger;
using NewPlayer;
using UnityEngine;

/// <summary>
/// The colour of an awakening (recolourable) garment on a model: each awakening steps it to the
/// next colour state, and once the suit's awakening animation (t_awaken_suit's f_AnimationTime,
/// in milliseconds) has played, "OnClothAwakenEnd" tells the screens whose awakening ended.
/// </summary>
public class ClothColor : MonoBehaviour
{
    public enum ColorState : byte
    {
        Normal = 0,
        RedAwake = 1,
    }

    private ColorState m_State = ColorState.Normal;

    public ColorState GetNextColorSate()
    {
        return m_State == ColorState.RedAwake ? ColorState.Normal : ColorState.RedAwake;
    }

    public void ShowClothEffect(Transform clothes, ColorState state, uint itemID, Player model)
    {
        m_State = state;
        float seconds = 0f;
        Item_t_equip equip = Config_t_equip.Singleton.GetConfig(itemID);
        if (equip != null && Config_t_awaken_suit.Singleton.configDic.ContainsKey(equip.f_SuitID))
        {
            seconds = Config_t_awaken_suit.Singleton.GetConfig(equip.f_SuitID).f_AnimationTime / 1000f;
        }
        StartCoroutine(EndAwaken(seconds, model.RoleId));
    }

    private IEnumerator EndAwaken(float seconds, uint roleID)
    {
        yield return new WaitForSeconds(seconds);
        Messenger<uint>.Broadcast("OnClothAwakenEnd", roleID);
    }
}
