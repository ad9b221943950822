/*
 * Displays one VIP animation entry with its icon, a sex-specific name, and a locked or unlocked
 * state. Init stores the config and handler, then loads the icon from a folder chosen by f_Type.
 * It checks whether the player's current VIP config lists the animation's f_Index; a locked entry
 * shows the first VIP tier that lists it. Clicks on the entry and on the Use and Stop buttons are
 * forwarded to the IHandler. Reset sets the selected marker and the use/stop pair from outside,
 * and OnDestroy releases the loaded icon.
 */
using System;
using ClientData;
using Common;
using UnityGMClient;
using UnityGMClient.Network;
using Data;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class UI_VipCardWidget : UI_BaseWidget
{
    /// <summary>
    /// Callbacks supplied through Init; each click is ignored while no handler is set.
    /// </summary>
    public interface IHandler
    {
        void OnClick(UI_VipCardWidget w);
        void UseAnim(UI_VipCardWidget w);
        void StopAnim(UI_VipCardWidget w);
    }

    [SerializeField] private UILabel m_labelName;
    [SerializeField] private UITexture m_textureIcon;
    [SerializeField] private GameObject m_objUnlocked;
    [SerializeField] private GameObject m_buttonUse;
    [SerializeField] private GameObject m_buttonStop;
    [SerializeField] private GameObject m_objSelected;
    [SerializeField] private GameObject m_objLocked;
    [SerializeField] private UILabel m_labelUnlockVIP;

    private IHandler m_handler;

    /// <summary>
    /// 动画配置
    /// </summary>
    private Item_t_vip_animation m_config;

    /// <summary>
    /// Icon asset created by Init and destroyed in OnDestroy.
    /// </summary>
    private ImageAssetItem m_asset;

    /// <summary>
    /// 动画配置
    /// </summary>
    public Item_t_vip_animation Config { get { return m_config; } }

    /// <summary>
    /// 根据VIP动画配置获取第一个能解锁该动画的VIP等级配置。
    /// </summary>
    /// <param name="config">VIP动画配置</param>
    /// <returns>VIP等级配置</returns>
    static Item_t_vip GetUnlockedVip(Item_t_vip_animation config)
    {
        // Scans VIP rows in table order and returns the first whose action list for this f_Type
        // contains f_Index, or null if none does. With an unknown f_Type the list stays null, an
        // error is logged for every row, and the result is null.
        for (int i = 0; i < Config_t_vip.Singleton.Array.Length; i++)
        {
            var vipConfig = Config_t_vip.Singleton.Array[i];
            string actions = null;
            switch (config.f_Type)
            {
                case 0:
                    actions = vipConfig.f_RoomAction;
                    break;
                case 1:
                    actions = vipConfig.f_ShowAction;
                    break;
                case 2:
                    actions = vipConfig.f_ShowEffect;
                    break;
                default:
                    Debug.LogError("Unknown type: " + config.f_Type);
                    break;
            }

            if (!string.IsNullOrEmpty(actions))
            {
                // The field is parsed as an array of unsigned integers; a match at any position
                // counts.
                int findIndex = Array.FindIndex(GameHelper.ParseUIntArray(actions), a => a == config.f_Index);
                if (findIndex > -1)
                {
                    return vipConfig;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 判断某个VIP动画是否已解锁
    /// </summary>
    /// <param name="config">VIP动画配置</param>
    /// <returns>是否已解锁</returns>
    static bool Unlocked(Item_t_vip_animation config)
    {
        string actions = null;
        // Only the player's current VIP config is checked, so an animation counts as unlocked when
        // the current tier's list includes its index.
        Item_t_vip vipConfig = ClientVIP.Singleton.Config;
        switch (config.f_Type)
        {
            case 0:
                actions = vipConfig.f_RoomAction;
                break;
            case 1:
                actions = vipConfig.f_ShowAction;
                break;
            case 2:
                actions = vipConfig.f_ShowEffect;
                break;
            default:
                Debug.LogError("Unknown type: " + config.f_Type);
                break;
        }

        if (!string.IsNullOrEmpty(actions))
        {
            int findIndex = Array.FindIndex(GameHelper.ParseUIntArray(actions), a => a == config.f_Index);
            if (findIndex > -1)
            {
                return true;
            }
        }

        return false;
    }

    public UI_VipCardWidget Instantiate(Transform parent)
    {
        return Instantiate<UI_VipCardWidget>(parent);
    }

    private void Awake()
    {
        // The whole widget and the two buttons each forward to a different handler method.
        UIEventListener.Get(this.gameObject).onClick = OnClickObj;
        UIEventListener.Get(m_buttonUse).onClick = OnClickButtonUse;
        UIEventListener.Get(m_buttonStop).onClick = OnClickButtonStop;
    }

    private void OnClickButtonStop(GameObject go)
    {
        if (m_handler != null)
        {
            m_handler.StopAnim(this);
        }
    }

    private void OnClickButtonUse(GameObject go)
    {
        if (m_handler != null)
        {
            m_handler.UseAnim(this);
        }
    }

    private void OnClickObj(GameObject obj)
    {
        if (m_handler != null)
        {
            m_handler.OnClick(this);
        }
    }

    public UnityGMClient.EBeautifySetting type;
    /// <summary>
    /// 初始化动画Widget
    /// </summary>
    public void Init(Item_t_vip_animation config, IHandler handler)
    {
        m_config = config;
        m_handler = handler;
        // The setting type derived from the config; it is used with f_Index to ask whether this
        // animation is in use.
        type = Config_t_vip_animation.Singleton.GetType(config);

        string assetDir = "";
        bool isBoy = ClientPlayer.Singleton.RoleInfo.RoleSex == Sex_Type.Boy;
        // Types 0 and 1 share the sex-specific EnterRoom folder and type 2 uses the beauty-effect
        // folder. Any other type throws before the icon, name or lock state is set.
        switch (config.f_Type)
        {
            case 0:
            case 1:
                assetDir = $"VIPIcon/Cards/EnterRoom/{(isBoy ? "Male" : "Female")}/";
                break;
            case 2:
                assetDir = "VIPIcon/Cards/SelectBeautyEffect/";
                break;
            default:
                throw new InvalidOperationException("Unknown type: " + config.f_Type);
        }

        m_asset = new ImageAssetItem(assetDir, config.f_Icon, true, false);
        // The texture is assigned only when the load callback runs.
        m_asset.Load(() =>
        {
            m_textureIcon.mainTexture = m_asset.TexObject;
        });

        m_labelName.text = isBoy ? config.f_MaleName : config.f_FemaleName;
        bool unlocked = Unlocked(config);
        m_objLocked.SetActive(!unlocked);
        m_objUnlocked.SetActive(unlocked);
        if (unlocked)
        {
            bool isUsed = ClientPlayer.Singleton.isUsed(type, config.f_Index);
            // For an unlocked entry, exactly one of Use and Stop is visible.
            m_buttonUse.SetActive(!isUsed);
            m_buttonStop.SetActive(isUsed);
        }
        else
        {
            // Shows the first tier that unlocks this entry, or the never-unlock text when no tier
            // lists its index.
            m_labelUnlockVIP.text = GetUnlockString();
        }
    }

    string GetUnlockString()
    {
        Item_t_vip unlockedVip = GetUnlockedVip(m_config);
        if (unlockedVip == null)
        {
            return Localization.Get("永不解锁");
        }
        return string.Format(Localization.Get("VIP{0}解锁"), unlockedVip.f_VIP);
    }

    /// <summary>
    /// 设置选择状态
    /// </summary>
    /// <param name="selected">是否已选择</param>
    public void Reset(bool selected, bool isUsing)
    {
        // Overrides the use/stop pair set by Init without rechecking the lock state.
        m_objSelected.SetActive(selected);
        m_buttonUse.SetActive(!isUsing);
        m_buttonStop.SetActive(isUsing);
    }

    void OnDestroy()
    {
        // Clearing the reference after Destroy makes a second call do nothing.
        if (m_asset != null)
        {
            m_asset.Destroy();
            m_asset = null;
        }
    }
}
