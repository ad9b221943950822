using System.Collections.Generic;
using ClientData;
using Common;
using NewPlayer;
using UnityEngine;

/// <summary>
/// A model preview on a texture: one character, or a couple side by side, dressed in the equips
/// given by item id; the texture shows the first model's camera.
/// </summary>
[RequireComponent(typeof(UITexture))]
public class UITextureCtrl : MonoBehaviour
{
    public UITexture ui_Tx;

    private UIPlayer m_player;
    private UIPlayer m_couple;
    private UIPlayer m_coupleOther;

    public void ShowCharacter(uint modelID, List<uint> equips)
    {
        DestroyCharacter();
        AppInterface.GUIModule.ShowUIPlayer(modelID, ToItems(equips), p =>
        {
            m_player = p;
            ShowOnTexture(p);
        });
    }

    /// <summary>
    /// The first model stands as the male partner, the second as the female.
    /// </summary>
    public void DoubleAnimationCouple(uint maleModelID, List<uint> maleEquips, uint femaleModelID, List<uint> femaleEquips)
    {
        DestroyCoupleCharacter();
        StartCoroutine(AppInterface.GUIModule.ShowCoupleModels(maleModelID, ToItems(maleEquips), femaleModelID, ToItems(femaleEquips), (male, female) =>
        {
            m_couple = male;
            m_coupleOther = female;
            ShowOnTexture(male);
        }));
    }

    public void DestroyCharacter()
    {
        if (m_player != null)
        {
            m_player.Destroy();
            m_player = null;
            ShowOnTexture(null);
        }
    }

    public void DestroyCoupleCharacter()
    {
        if (m_couple != null)
        {
            m_couple.Destroy();
            m_couple = null;
            ShowOnTexture(null);
        }
        if (m_coupleOther != null)
        {
            m_coupleOther.Destroy();
            m_coupleOther = null;
        }
    }

    /// <summary>
    /// Removes every model this preview holds.
    /// </summary>
    public void DestroyCoupleAll()
    {
        DestroyCharacter();
        DestroyCoupleCharacter();
    }

    private void ShowOnTexture(UIPlayer player)
    {
        if (ui_Tx == null)
        {
            ui_Tx = GetComponent<UITexture>();
        }
        if (player == null)
        {
            ui_Tx.mainTexture = null;
            return;
        }
        Camera camera = player.CreateRoleCamera();
        ui_Tx.mainTexture = camera.targetTexture;
    }

    private static List<ClientItemData> ToItems(List<uint> equips)
    {
        List<ClientItemData> items = new List<ClientItemData>();
        foreach (uint id in equips)
        {
            ClientItemData item = ClientItemData.CreateItem(id);
            if (item != null)
            {
                items.Add(item);
            }
        }
        return items;
    }
}
