/*
 * One album reward row. It shows S-grade progress toward a requirement, the reward item's icon,
 * and a receive button that is visible only while the reward can be claimed. The row counts as
 * received if its index appears in the album data's m_gotReward. It can be claimed if it is not
 * received and the S count reaches sNeeded. Clicking raises OnClickReceiveEvent with the row's
 * index.
 */
using UnityEngine;
using System;
using Modules.UI;

public class UI_StarlightTheatreRewardWidget : UI_BaseWidget
{
    public Action<byte> OnClickReceiveEvent;

    [SerializeField]
    private GameObject m_buttonReceive;
    [SerializeField]
    private UILabel m_labelS;

    private byte m_index;
    private int m_sNeeded;
    private UnityGMClient.PerformAlbumInfo m_data;
    private GoodsItemCtrl m_goodsItem;

    public bool Received
    {
        get
        {
            if (m_data == null)
                return false;
            return m_data.m_gotReward.FindIndex((byte r) => { return r == m_index; }) > -1;
        }
    }


    public bool CanReceive
    {
        get
        {
            // For example, with sNeeded 5, an m_nSCount of 6 and the index not in m_gotReward,
            // this is true. With null data it is false.
            return !Received && m_data != null && m_data.m_nSCount >= m_sNeeded;
        }
    }

    public interface IHaldler
    {
        void GetReward(byte index);
    }

    private void Start()
    {
        UIEventListener.Get(m_buttonReceive).onClick = OnClickReceive;
    }

    private void OnClickReceive(GameObject go)
    {
        OnClickReceiveEvent.Invoke(m_index);
    }

    public void Reset(uint rewardid, int count, int sNeeded, UnityGMClient.PerformAlbumInfo data, int index)
    {
        // Cast to a byte to match the byte list of received indices, so values above 255 wrap
        // around.
        m_index = (byte)index;
        m_data = data;
        m_sNeeded = sNeeded;

        m_buttonReceive.gameObject.SetActive(CanReceive);

        // With no album data the progress reads 0, for example "S (0/3)".
        int s = data == null ? 0 : data.m_nSCount;

        m_labelS.text = string.Format("[ffae20]S[-] [554d43]({0}/{1})[-]", s, sNeeded);

        // 加道具图标
        ClientData.ClientItemData item = ClientData.ClientItemData.CreateItem(rewardid, (uint)count);
        // The item icon is added as a child on the first Reset and reused afterwards.
        if (m_goodsItem == null)
        {
            m_goodsItem = NGUITools.AddChild(gameObject, GoodsItemCtrl.prefab).GetComponent<GoodsItemCtrl>();
            m_goodsItem.SetScale(GoodsItemCtrl.minScale);
        }
        m_goodsItem.Show(item, Received);
    }
}
