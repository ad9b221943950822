/*
 * Static helpers for the game client. They parse config strings, where '|' separates entries and
 * ',' separates fields, into number arrays, reward, item and currency lists, and Vector3
 * positions. They also walk Transform trees, run a one-item mall purchase through the shopping
 * cart, work out birthdays and constellations, map screen points to NGUI space, load and release
 * effect and image assets, and show or hide the local player's UI model. Shared static state:
 * NGUISize, set by InitNGUISize and read by TransformScreenPosToNGUIPos, and the screen size that
 * SetResolution captures for ResetResolution. Each pair needs its setter to run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;
using Modules.UI;
using Common;
using ClientData;
using System.Globalization;
using UIAnimation;
using Analysis;
using YooAsset;
using UnityEngine.UI;

public static class GameHelper
{
    /// <summary>
    /// Screen size captured by SetResolution before it scales the resolution. It stays 0 until
    /// then, and ResetResolution treats 0 as "nothing to restore".
    /// </summary>
    private static int    originalScreenWidth;
    private static int    originalScreenHeight;

    /// <summary>
    /// Splits on '|' and drops empty segments, so "1|2||x" gives three slots. A slot that fails to
    /// parse stays 0 and logs the whole string, and parsing goes on: that input returns [1,2,0]
    /// with one error. Null or empty input returns an empty array, never null. The uint, ushort,
    /// short and float variants below follow the same rules.
    /// </summary>
    public static int[] ParseIntArray(this string arrayString)
    {
        if (string.IsNullOrEmpty(arrayString))
        {
            return new int[0];
        }

        // RemoveEmptyEntries means stray or doubled '|' never creates a slot, so the array length
        // equals the number of non-empty segments.
        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        int[] array = new int[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            if (!int.TryParse(strArray[i], out array[i]))
            {
                Debug.LogError(string.Format("Parse to int failed, config: {0}", arrayString));
            }
        }

        return array;
    }

    public static uint[] ParseUIntArray(this string arrayString)
    {
        if (string.IsNullOrEmpty(arrayString))
        {
            return new uint[0];
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        uint[] array = new uint[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            if (!uint.TryParse(strArray[i], out array[i]))
            {
                Debug.LogError(string.Format("Parse to uint failed, config: {0}", arrayString));
            }
        }

        return array;
    }

    public static ushort[] ParseUShortArray(this string arrayString)
    {
        if (string.IsNullOrEmpty(arrayString))
        {
            return new ushort[0];
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        ushort[] array = new ushort[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            if (!ushort.TryParse(strArray[i], out array[i]))
            {
                Debug.LogError(string.Format("Parse to ushort failed, config: {0}", arrayString));
            }
        }

        return array;
    }

    /// <summary>
    /// A value outside short's range, such as 40000, fails TryParse and leaves 0 in its slot, like
    /// a non-numeric token.
    /// </summary>
    public static short[] ParseShortArray(this string arrayString)
    {
        if (string.IsNullOrEmpty(arrayString))
        {
            return new short[0];
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        short[] array = new short[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            if (!short.TryParse(strArray[i], out array[i]))
            {
                Debug.LogError(string.Format("Parse to ushort failed, config: {0}", arrayString));
            }
        }

        return array;
    }
    

    public static float[] ParseFloatArray(this string arrayString)
    {
        if (string.IsNullOrEmpty(arrayString))
        {
            return new float[0];
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        float[] array = new float[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            // This parse uses the invariant culture, like Parse3DPos, so a '.' decimal point
            // works under any device locale.
            if (!float.TryParse(strArray[i], NumberStyles.Any, CultureInfo.InvariantCulture, out array[i]))
            {
                Debug.LogError(string.Format("Parse to int failed, config: {0}", arrayString));
            }
        }

        return array;
    }

    /// <summary>
    /// Keeps only the first ',' field of each '|' entry, so "101,5|102,3" gives [101,102]. A
    /// segment made only of commas, or a first field that does not parse, gives 0 with no log.
    /// </summary>
    public static uint[] ParseUIntsArray(this string arrayString)
    {
        if (string.IsNullOrEmpty(arrayString))
        {
            return new uint[0];
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        uint[] array = new uint[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            // Splitting this segment on ',' also drops empty fields, so ",7" gives one field, "7",
            // which is then read as the id.
            string[] itemIdDur = strArray[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            uint itemId = 0;

            if (itemIdDur.Length != 0)
            {
                uint.TryParse(itemIdDur[0], out itemId);
            }

            array[i] = itemId;
        }

        return array;
    }

    /// <summary>
    /// One parsed "id,count,holdTime" entry from ParseRewards. Missing or unparsable fields stay 0.
    /// </summary>
    public struct RewardItem
    {
        public uint ItemID;

        public int ItemCount;

        public long HoldTime;
    }

    public static RewardItem ParseReward(this string arrayString)
    {
        // Takes the first entry, so the input must hold at least one non-empty '|' segment. On
        // null or empty input ParseRewards returns an empty list and indexing [0] throws
        // ArgumentOutOfRangeException.
        return ParseRewards(arrayString)[0];
    }

    /// <summary>
    /// "1001,5,30|1002" gives two items: (1001, 5, 30) and (1002, 0, 0). Parse failures never log
    /// here; they just leave the field at 0. Null or empty input gives an empty list.
    /// </summary>
    public static List<RewardItem> ParseRewards(this string arrayString)
    {
        List<RewardItem> items = new List<RewardItem>();
        if (string.IsNullOrEmpty(arrayString))
        {
            return items;
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < strArray.Length; ++i)
        {
            string[] itemIdDur = strArray[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            uint itemId = 0;
            int itemCount = 0;
            long itemHoldTime = 0;

            if (itemIdDur.Length != 0)
            {
                uint.TryParse(itemIdDur[0], out itemId);
            }

            // Length checks make trailing fields optional, so a bare id is a valid entry.
            if (itemIdDur.Length > 1)
            {
                int.TryParse(itemIdDur[1], out itemCount);
            }

            if (itemIdDur.Length > 2)
            {
                long.TryParse(itemIdDur[2], out itemHoldTime);
            }

            RewardItem itemInfo = new RewardItem()
            {
                ItemID = itemId,
                ItemCount = itemCount,
                HoldTime = itemHoldTime
            };

            items.Add(itemInfo);
        }

        return items;
    }

    /// <summary>
    /// Convenience form of the ref overload below: it always starts from a fresh list, so the
    /// result holds only this string's entries.
    /// </summary>
    public static List<RewardItemElem> ParseRewardItems(this string arrayString)
    {
        List<RewardItemElem> rewards = new List<RewardItemElem>();
        ParseRewardItems(arrayString, ref rewards);
        return rewards;

        
    }
    /// <summary>
    /// Not an extension method, unlike the other parsers. With showCount false only the id is read
    /// and ClientItemData.CreateItem(itemId) builds the item; count and hold time in the string are
    /// ignored. With showCount true, "5001,3,10" builds CreateItem(5001, 3, 10).
    /// </summary>
    public static List<ClientItemData> ParseItemList(string arrayString, bool showCount = false)
    {
        List<ClientItemData> items = new List<ClientItemData>();
        if (string.IsNullOrEmpty(arrayString))
        {
            return items;
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < strArray.Length; ++i)
        {
            string[] itemIdDur = strArray[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            uint itemId = 0;
            uint itemCount = 0;
            int itemHoldTime = 0;

            if (itemIdDur.Length != 0)
            {
                uint.TryParse(itemIdDur[0], out itemId);
            }

            if (showCount)
            {
                if (itemIdDur.Length > 1)
                {
                    uint.TryParse(itemIdDur[1], out itemCount);
                }

                if (itemIdDur.Length > 2)
                {
                    int.TryParse(itemIdDur[2], out itemHoldTime);
                }
            }

            // The overload chosen depends only on showCount, not on how many fields the entry has,
            // so a bare id with showCount true still passes count 0.
            ClientItemData itemInfo = !showCount ? ClientItemData.CreateItem(itemId) : ClientItemData.CreateItem(itemId, itemCount, itemHoldTime);

            items.Add(itemInfo);
        }

        return items;
    }

    /// <summary>
    /// Appends to rewards and never clears it, so repeated calls accumulate entries. A null list is
    /// replaced by a new empty one before the empty-string check, so after the call rewards is
    /// never null, even for empty input.
    /// </summary>
    public static void ParseRewardItems(this string arrayString, ref List<RewardItemElem> rewards)
    {
        if(rewards == null)
        {
            rewards = new List<RewardItemElem>();
        }

        if(string.IsNullOrEmpty(arrayString))
        {
            return;
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < strArray.Length; ++i)
        {
            string[] itemIdDur = strArray[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            uint itemId = 0;
            uint itemCount = 0;
            int itemHoldTime = 0;

            if (itemIdDur.Length != 0)
            {
                uint.TryParse(itemIdDur[0], out itemId);
            }

            if (itemIdDur.Length > 1)
            {
                uint.TryParse(itemIdDur[1], out itemCount);
            }

            if (itemIdDur.Length > 2)
            {
                int.TryParse(itemIdDur[2], out itemHoldTime);
            }

            RewardItemElem itemInfo = new RewardItemElem()
            {
                m_nItemID = itemId,
                m_nCount = itemCount,
                m_nMatune = itemHoldTime
            };

            rewards.Add(itemInfo);
        }
    }

    /// <summary>
    /// Parses one "id,count,holdTime" entry with no '|' handling. str must not be null, since Split
    /// is called on it directly. Missing fields stay 0, so "7" gives id 7, count 0, m_nMatune 0.
    /// </summary>
    public static RewardItemElem ParseRewardItem(this string str)
    {
        string[] itemIdDur = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        uint itemId = 0;
        uint itemCount = 0;
        int itemHoldTime = 0;

        if (itemIdDur.Length != 0)
        {
            uint.TryParse(itemIdDur[0], out itemId);
        }

        if (itemIdDur.Length > 1)
        {
            uint.TryParse(itemIdDur[1], out itemCount);
        }

        if (itemIdDur.Length > 2)
        {
            int.TryParse(itemIdDur[2], out itemHoldTime);
        }

        return new RewardItemElem()
        {
            m_nItemID = itemId,
            m_nCount = itemCount,
            m_nMatune = itemHoldTime
        };
    }

    /// <summary>
    /// Returns null, not an empty list, for null or empty input, so callers must check for null.
    /// Each entry is "currencyId,count". The id is parsed as a byte, so a value over 255 fails and
    /// becomes 0 before the cast to MallCurrencyType.
    /// </summary>
    public static List<CurrencyItem> ParseCurrencyItem(this string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;

        string[] strs = str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        List<CurrencyItem> result = new List<CurrencyItem>();

        for (int i = 0; i < strs.Length; i++)
        {
            string[] strings = strs[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            byte currencyID = 0;
            uint count = 0;

            if (strings.Length != 0)
            {
                byte.TryParse(strings[0], out currencyID);
            }

            if (strings.Length > 1)
            {
                uint.TryParse(strings[1], out count);
            }

            CurrencyItem item = new CurrencyItem()
            {
                currencyType = (MallCurrencyType)currencyID,
                count = count
            };

            result.Add(item);
        }

        return result;
    }

    


    /// <summary>
    /// Appends one Vector3 per '|' entry to posList, creating the list if null, and never clears
    /// it. Coordinates use the invariant culture, and missing ones stay 0, so "1.5,2|3,4,5" adds
    /// (1.5,2,0) and (3,4,5).
    /// </summary>
    public static void Parse3DPos(this string arrayString, ref List<Vector3> posList)
    {
        if(posList == null)
        {
            posList = new List<Vector3>();
        }

        if(string.IsNullOrEmpty(arrayString))
        {
            return;
        }

        string[] strArray = arrayString.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < strArray.Length; ++i)
        {
            string[] posStr = strArray[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            float posX = 0;
            float posY = 0;
            float posZ = 0;

            if (posStr.Length != 0)
            {
                float.TryParse(posStr[0], NumberStyles.Any, CultureInfo.InvariantCulture, out posX);
            }

            if (posStr.Length > 1)
            {
                float.TryParse(posStr[1], NumberStyles.Any, CultureInfo.InvariantCulture, out posY);
            }

            if (posStr.Length > 2)
            {
                float.TryParse(posStr[2], NumberStyles.Any, CultureInfo.InvariantCulture, out posZ);
            }

            Vector3 pos = new Vector3(posX, posY, posZ);
            posList.Add(pos);
        }
    }

    /// <summary>
    /// Reads a single "x,y,z" with no '|' split and always overwrites vec3. An empty string yields
    /// (0,0,0). A null string throws, since Split is called on it.
    /// </summary>
    public static void Parse3DPos(this string arrayString, ref Vector3 vec3)
    {
        string[] posStr = arrayString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        float posX = 0;
        float posY = 0;
        float posZ = 0;

        if (posStr.Length != 0)
        {
            float.TryParse(posStr[0], NumberStyles.Any, CultureInfo.InvariantCulture, out posX);
        }

        if (posStr.Length > 1)
        {
            float.TryParse(posStr[1], NumberStyles.Any, CultureInfo.InvariantCulture, out posY);
        }

        if (posStr.Length > 2)
        {
            float.TryParse(posStr[2], NumberStyles.Any, CultureInfo.InvariantCulture, out posZ);
        }

        vec3 = new Vector3(posX, posY, posZ);
    }

    /// <summary>
    /// The first match in pre-order is returned, but the search keeps walking and later matches
    /// overwrite target. If there is no match, target is left unchanged.
    /// </summary>
    /// <summary>Keeps the anchor clear of the screen's unsafe edges (SafeArea).</summary>
    public static SafeArea AddComponent(this Transform anchor, ESafeArea area, List<string> unsafeAreaPaths = null)
    {
        return SafeArea.AddComponent(anchor, area, unsafeAreaPaths);
    }

    /// <summary>
    /// Depth-first walk. When a node matches, the walk does not descend into that node's children,
    /// but the other branches are still searched and can replace target. A null or destroyed node,
    /// or an empty name, just returns.
    /// </summary>
    public static void FindChildRecursive(this Transform node, string name, ref Transform target)
    {
        if (!node || string.IsNullOrEmpty(name))
        {
            return;
        }

        if (node.name == name)
        {
            target = node;
            return;
        }

        IEnumerator etor = node.GetEnumerator();
        while (etor.MoveNext())
        {
            FindChildRecursive((Transform) etor.Current, name, ref target);
        }
    }

    /// <summary>
    /// Pre-order walk that adds every node whose name exactly equals any entry in names, the
    /// starting node included, and still descends into matched nodes, so nested matches are all
    /// collected. The list is appended to, not cleared.
    /// </summary>
    public static void FindChildrenRecursive(this Transform node, string[] names, ref List<Transform> list)
    {
        if (!node || names == null)
            return;

        if (list == null)
            list = new List<Transform>();

        // FindIndex returns -1 when no entry matches, so "> -1" means the name is in the array.
        if (Array.FindIndex(names, n => n == node.name) > -1)
        {
            list.Add(node);
        }

        IEnumerator etor = node.GetEnumerator();
        while (etor.MoveNext())
        {
            FindChildrenRecursive((Transform)etor.Current, names, ref list);
        }


    }

    /// <summary>
    /// Unlike the GameObject overload below, a null Transform or empty layer name throws instead of
    /// being ignored. The layer index is looked up once per node by name.
    /// </summary>
    public static void SetLayerRecursive(Transform trans, string layerName)
    {
        if (!trans || string.IsNullOrEmpty(layerName))
        {
            throw new ArgumentException("!trans || string.IsNullOrEmpty(layerName)");
        }

        trans.gameObject.layer = LayerMask.NameToLayer(layerName);

        IEnumerator etor = trans.GetEnumerator();
        while (etor.MoveNext())
        {
            SetLayerRecursive((Transform)etor.Current, layerName);
        }
    }

    /// <summary>
    /// Builds a new list from the currently equipped clothing and skips null slots, so its count
    /// can be lower than the slot count.
    /// </summary>
    public static List<ClientItemData> GetSelfEquip()
    {
        List<ClientItemData> totalList = new List<ClientItemData>();

        List<ClientItemData> listCurClothGmoup = CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth();
        for (int j = 0, cl = listCurClothGmoup.Count; j < cl; j++)
        {
            if (listCurClothGmoup[j] != null)
            {
                totalList.Add(listCurClothGmoup[j]);
            }
        }

        return totalList;
    }

    /// <summary>
    /// Asynchronous: onLoaded runs only when the asset finishes loading, from the Load callback. It
    /// gets both the texture and the ImageAssetItem so the caller can release the asset later, for
    /// example with UnLoadImage.
    /// </summary>
    public static void LoadItemIcon(this Item_t_item item, Action<Texture2D, ImageAssetItem> onLoaded)
    {
        string folder = "ItemIcon/";
        string iconName = CSingleton<ClientItem>.Singleton.GetItemIconName(item);

        var asset = new ImageAssetItem(folder, iconName, true);
        asset.Load(() =>
        {
            if (onLoaded != null)
                onLoaded(asset.TexObject, asset);
        });
    }

    

    /// <summary>
    /// Returns false when the item is not for sale or any currency is short. In that case nothing
    /// is sent. Returning true means only that the buy request was sent. onBought fires later, and
    /// only if the server reply has message code 0. The cart used (QuickBuyAndUse or Buy) is
    /// cleared and refilled with this single item first, so its totals cover only this purchase.
    /// </summary>
    public static bool QuickBuyItem(uint itemId, ushort count, ePriceType priceType, bool use, Action<byte, List<RewardItemElem>> onBought)
    {
        ClientGoodsData goodsData = CSingleton<ClientMall>.Singleton.GetGoodsByID(itemId);

        if(goodsData == null || goodsData.IsNotForSale)
        {
            Debug.LogError("此道具未加到商城配置中，id:  " + itemId);
            UIMessageMgr.ShowMessageTips(Localization.Get("此道具不是商品"));
            return false;
        }

        var shoppingCart_Goods = new ShoppingCart_Goods(goodsData, priceType);
        shoppingCart_Goods.m_BuyCount = count;

        OpenShoppingCartType shoppingCartType = use ? OpenShoppingCartType.QuickBuyAndUse : OpenShoppingCartType.Buy;
        // Clearing before adding keeps goods from an earlier cart of the same type out of the
        // price totals checked below.
        ShoppingCartData.Singleton.CleanData(shoppingCartType);
        var shoppCarGoodsDatas = ShoppingCartData.Singleton.GetGoodsByType(shoppingCartType);
        shoppCarGoodsDatas.Add(shoppingCart_Goods);

        // Totals must be calculated before the per-currency loop, because GetTotalPriceByType
        // reads the result of this call.
        ShoppingCartData.Singleton.CalculateAllPrice(shoppingCartType, false);

        // Walks every MallCurrencyType value except the Min and Max bounds. The first currency
        // that CheckCurrencyEnoughAndTurnBuy rejects aborts the purchase before any request is
        // sent.
        Array currencyTypes = Enum.GetValues(typeof (MallCurrencyType));
        for (int i = 0; i < currencyTypes.Length; i++)
        {
            MallCurrencyType currency = (MallCurrencyType)currencyTypes.GetValue(i);
            if (currency == MallCurrencyType.Min || currency == MallCurrencyType.Max)
            {
                continue;
            }

            uint totalPrice = ShoppingCartData.Singleton.GetTotalPriceByType(currency);

            if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(currency, totalPrice, false))
            {
                return false;
            }
        }


        // The wait indicator shown here is hidden in the response callback, not on this path, so
        // it stays up until the server replies.
        UIMessageMgr.ShowMsgWait(true, string.Empty);

        // Callback order: one analytics event per cart entry with its gem price, then the wait
        // indicator is hidden, then onBought fires on success.
        CSingleton<ClientMall>.Singleton.MallBuyGoods(shoppingCartType, r =>
        {
            {
                for (int i = 0; i < shoppCarGoodsDatas.Count; i++)
                {
                    AnalysisManager.FireBaseVirtual(AnalysisEventType.SPEND_VIRTUAL_SURRENCY, shoppCarGoodsDatas[i].m_DicPrice[MallCurrencyType.MallCurrencyType_Gem], "3", itemId.ToString());
                }
            }

            GameMsg_S2C_Mall_BuyRes ackMsg = r as GameMsg_S2C_Mall_BuyRes;
            UIMessageMgr.ShowMsgWait(false, string.Empty);
            if (onBought != null && ackMsg.m_nMsgCode == 0u)
                onBought(ackMsg.m_nBuyType, ackMsg.m_listGift);
        });

        return true;
    }

    /// <summary>
    /// 尝试获取道具价格，用于疾风提示
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="price"></param>
    /// <returns></returns>
    public static bool TryGetPrice(uint itemId, out uint price, out string icon)
    {
        // Both out values are set first, so on false the caller gets price 0 and icon null.
        price = 0;
        icon = null;
        ClientGoodsData goodsData = CSingleton<ClientMall>.Singleton.GetGoodsByID(itemId);

        if (goodsData == null || goodsData.IsNotForSale)
        {
            return false;
        }
        price = goodsData.FirstPrice.CurrentPrice;

        // Min and Max leave icon null while still returning true. A currency value not listed here
        // throws InvalidOperationException, so adding a MallCurrencyType member requires a case
        // here.
        switch (goodsData.CurrencyType)
        {
            case MallCurrencyType.MallCurrencyType_Gem:
                icon = "new/gem";
                break;
            case MallCurrencyType.MallCurrencyType_Pt:
                icon = "new/pt";
                break;
            case MallCurrencyType.MallCurrencyType_Gold:
                icon = "new/gold";
                break;
            case MallCurrencyType.MallCurrencyType_ActivePoint:
                icon = "activepoint";
                break;
            case MallCurrencyType.Min:
            case MallCurrencyType.Max:
                break;
            default:
                throw new InvalidOperationException("Unknown currencyType: " + goodsData.CurrencyType);
        }

        return true;
    }

    public static bool IsOpen(this eFuncOpenKey key)
    {
        return FuncOpenManager.Singleton.IsEnabled(key);
    }

    /// <summary>
    /// Maps gem, pt and gold to the same sprite names TryGetPrice uses. Any other consume type
    /// yields an empty string rather than null.
    /// </summary>
    public static string GetConsumeSpriteName(Config_t_consume.eConsumeItemType type)
    {
        string spName = null;
        switch (type)
        {
            case Config_t_consume.eConsumeItemType.Gem:
                spName = "new/gem";
                break;
            case Config_t_consume.eConsumeItemType.Pt:
                spName = "new/pt";
                break;
            case Config_t_consume.eConsumeItemType.Gold:
                spName = "new/gold";
                break;
            default:
                spName = "";
                break;
        }

        return spName;
    }

    /// <summary>
    /// Values run 1 to 12 in calendar order starting from Aquarius. GetConstellation builds its
    /// table by casting i + 1 and pairs it with its boundary table by index, so reordering or
    /// renumbering members shifts every result.
    /// </summary>
    public enum Constellation
    {
        Aquarius = 1,    //水瓶座
        Pisces = 2,//双鱼座
        Aries = 3,//白羊座
        Taurus = 4,//金牛座
        Gemini = 5,//双子座
        Cancer = 6,//巨蟹座
        Leo = 7,//狮子座
        Virgo = 8,//室女座
        Libra = 9,//天秤座
        Acrab = 10,//天蝎座
        Sagittarius = 11,//射手座
        Capricornus = 12,//摩羯座
    }

    /// <summary>
    /// The localization key is "Constellation_" plus the enum member name, e.g.
    /// "Constellation_Leo", so renaming a member changes the key looked up.
    /// </summary>
    public static string GetConstellationName(this Constellation constellation)
    {
        return Localization.Get("Constellation_" + constellation.ToString());
    }

    /// <summary>
    /// Expects an eight-digit integer laid out as year, month, day. 12345678 splits into 1234, 56
    /// and 78. Unparsable input becomes 0, so all three outputs are 0. The parts are not
    /// range-checked.
    /// </summary>
    public static void ParseBirthday(string strBirthday, out int year, out int month, out int date)
    {
        int birthday;
        int.TryParse(strBirthday, out birthday);

        year = birthday / 10000;

        int yearRemain = birthday % 10000;

        month = yearRemain / 100;
        date = yearRemain % 100;
    }

    /// <summary>
    /// Returns false when the role has no birthday string, and then fills the fixed fallback year,
    /// month and day written below so callers still get usable values.
    /// </summary>
    public static bool GetMyBirthday(out int year, out int month, out int day)
    {
        string birthday = CSingleton<ClientPlayer>.Singleton.RoleInfo.Birthday;

        if (!string.IsNullOrEmpty(birthday))
        {
            ParseBirthday(birthday, out year, out month, out day);
            return true;
        }

        year = 2000;
        month = day = 1;
        return false;
    }

    
    /// <summary>
    /// Encodes the date as month + day/100, e.g. month 3 day 25 gives 3.25. The loop looks for the
    /// interval [dTimeDots[i], dTimeDots[i+1]) that holds it; 3.25 is in [3.21, 4.21), index 2, so
    /// the result is Aries.
    /// </summary>
    public static Constellation GetConstellation(int birthMonth, int birthDate)
    {
        // January days before the 20th are moved to 13.xx so they fall into the last interval,
        // [12.22, 13.20). January 5 gives 13.05, so the result is Capricornus, the same as late
        // December.
        float timeDot = birthMonth == 1 && birthDate < 20 ? 13 + birthDate / 100f : birthMonth + birthDate / 100f;

        float[] dTimeDots = new float[] { 1.20f, 2.20f, 3.21f, 4.21f, 5.21f, 6.22f, 7.23f, 8.23f, 9.23f, 10.23f, 11.21f, 12.22f, 13.20f };
        Constellation[] constellations = new Constellation[12];
        for (int i = 0; i < constellations.Length; i++)
        {
            constellations[i] = (Constellation)(i + 1);
        }

        // Thirteen boundaries give twelve intervals, one per Constellation entry, matched by
        // index.
        for (int i = 0; i < dTimeDots.Length - 1; i++)
        {
            float dBeginDot = dTimeDots[i];
            float dEndDot = dTimeDots[i + 1];

            if (timeDot >= dBeginDot && timeDot < dEndDot)
            {
                return constellations[i];
            }
        }

        // Reached only when the value falls outside every interval, such as month 0 from a failed
        // ParseBirthday, or a month above 12.
        return Constellation.Acrab;
    }

    /// <summary>
    /// Anchors the given day at 05:00 and returns true while server time is less than one day past
    /// that anchor. A time on day D therefore counts as today until 05:00 on day D+1. Times later
    /// than server time also return true, because the difference is negative.
    /// </summary>
    public static bool IsToday(this DateTime time)
    {
        time = new DateTime(time.Year, time.Month, time.Day, 5, 0, 0);
        return (CSingleton<ClientPlayer>.Singleton.CurDtServerTime - time).TotalDays < 1;
    }

    /// <summary>
    /// A null or destroyed GameObject is silently ignored, unlike the string-layer overload above,
    /// which throws.
    /// </summary>
    public static void SetLayerRecursive(GameObject go, int layer)
    {
        if (go)
        {
            go.layer = layer;

            IEnumerator etor = go.transform.GetEnumerator();
            while (etor.MoveNext())
            {
                SetLayerRecursive(((Transform)etor.Current).gameObject, layer);
            }
        }
    }

    /// <summary>
    /// 当前屏幕对应的NGUI尺寸大小
    /// </summary>
    /// <value>The size of the NGU.</value>
    public static Vector2 NGUISize { get; private set; }

    /// <summary>
    /// 初始化NGUI尺寸大小，根据屏幕尺寸计算，确保高度为720
    /// </summary>
    public static void InitNGUISize()
    {
        // 1.77777778 equals 1280/720, the reference canvas aspect.
        var aspectRatio = (float) Screen.width/Screen.height;   // 宽高比
        var threshold = 1.77777778f;    // 阈值

        Vector2 guiSize = default (Vector2);
        // Wider screens keep height 720 and stretch width: 2340x1080 gives aspect 2.1667 and size
        // 1560x720. Narrower screens keep width 1280: 1024x768 gives 1280x960. The virtual canvas
        // is never smaller than 1280x720.
        if (aspectRatio > threshold)
        {
            guiSize.y = 720;                //只有当宽大于高的时候，才需要改变宽和高
            guiSize.x = guiSize.y*aspectRatio;
        }
        else
        {
            guiSize.x = 1280;
            guiSize.y = guiSize.x/aspectRatio;
        }

        NGUISize = guiSize;
    }

    /// <summary>
    /// 将屏幕坐标转换为NGUI坐标，转换后的原点为屏幕中心
    /// </summary>
    public static Vector3 TransformScreenPosToNGUIPos(Vector3 screenPos)
    {
        // NGUISize is zero until InitNGUISize runs, so calling this earlier maps every point to
        // (0,0). With NGUISize 1560x720 on a 2340x1080 screen, the screen corner (2340,1080)
        // becomes (780,360) and the screen centre becomes (0,0). The z of screenPos is dropped.
        var nguiSize = NGUISize;
        return new Vector3((screenPos.x/Screen.width - 0.5f)*nguiSize.x, (screenPos.y/Screen.height - 0.5f)*nguiSize.y);

    }

    /// <summary>
    /// Runs on the shared UI coroutine runner, so this returns before the model is ready. Wait for
    /// onFinished.
    /// </summary>
    public static void ShowSelfCharacter(this UICharacterTextureCtrl characterCtrl,System.Action onFinished)
    {
        IEnumerator iter = YieldShowSelfCharacter(characterCtrl, onFinished);
        UICoroutine.uiCoroutine.StartCoroutine(iter);
    }

    /// <summary>
    /// event目标中模型没有加载完成时，在事件时
    /// </summary>
    private static IEnumerator YieldShowSelfCharacter(UICharacterTextureCtrl characterCtrl, System.Action onFinished)
    {
        // An existing model is reused: it only gets a role camera if it lacks one, and onFinished
        // runs in the coroutine's first step without waiting a frame.
        var selfCharacter = characterCtrl.TargetPlayer;
        if (selfCharacter != null)
        {
            if (!selfCharacter.playerCamer)
            {
                selfCharacter.CreateRoleCamera();
            }
            characterCtrl.TargetPlayer = selfCharacter;
            if(onFinished != null)
            {
                onFinished();
            }
        }
        else
        {
            // isLoad is set only inside the load callback. The loop below polls it once per frame,
            // so onFinished runs only after that callback has fired and the model has been
            // assigned to characterCtrl.
            bool isLoad = false;
            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                CSingleton<ClientClothGroups>.Singleton.GetCurrentEquipedCloth(),
                result =>
            {
                isLoad = true;
                selfCharacter = result;
                selfCharacter.CreateRoleCamera();
                characterCtrl.TargetPlayer = selfCharacter;
            }, CSingleton<ClientSpirit>.Singleton.LeadingSpirit, true, true, true);

            while (!isLoad)
            {
                yield return null;
            }

            if(onFinished != null)
            {
                onFinished();
            }
        }
        
    }

    /// <summary>
    /// Same flow as ShowSelfCharacter, but the model wears the given items instead of the current
    /// equipment, and the leading spirit is passed only when showSpirit is true.
    /// </summary>
    public static void ShowSelfCharacterModelID(this UICharacterTextureCtrl characterCtrl, List<ClientItemData> items, bool showSpirit = false, System.Action onFinished = null)
    {
        IEnumerator iter = YieldShowSelfCharacterModelID(characterCtrl, items, showSpirit, onFinished);
        UICoroutine.uiCoroutine.StartCoroutine(iter);
    }

    /// <summary>
    /// event目标中模型没有加载完成时，在事件时
    /// </summary>
    private static IEnumerator YieldShowSelfCharacterModelID(UICharacterTextureCtrl characterCtrl, List<ClientItemData> items, bool showSpirit, System.Action onFinished)
    {
        var player = characterCtrl.TargetPlayer;
        if (player != null)
        {
            if (!player.playerCamer)
            {
                player.CreateRoleCamera();
            }
            characterCtrl.TargetPlayer = player;
            if (onFinished != null)
            {
                onFinished();
            }
        }
        else
        {
            bool isLoad = false;
            
            // Passing null for the spirit argument when showSpirit is false is how the spirit is
            // left out.
            AppInterface.GUIModule.ShowUIPlayer(CSingleton<ClientPlayer>.Singleton.RoleInfo.ModelID,
                items,
                result =>
                {
                    isLoad = true;
                    player = result;
                    player.CreateRoleCamera();
                    characterCtrl.TargetPlayer = player;
                }, showSpirit ? CSingleton<ClientSpirit>.Singleton.LeadingSpirit : null, true, true, true);

            while (!isLoad)
            {
                yield return null;
            }

            if (onFinished != null)
            {
                onFinished();
            }
        }
    }

    /// <summary>
    /// Destroys the UI model through the player manager by its number, then clears TargetPlayer.
    /// Clearing happens even when no model was set, so later Show calls always take the load path.
    /// </summary>
    public static void HideSelfCharacter(this UICharacterTextureCtrl characterCtrl)
    {
        if(characterCtrl.TargetPlayer != null)
        {
            AppInterface.GUIModule.PlayerManager.DestroyUICharacter(characterCtrl.TargetPlayer.number);
        }

        characterCtrl.TargetPlayer = null;
    }

    /// <summary>
    /// The int currency is narrowed to byte before the enum cast, so only its low 8 bits survive:
    /// 258 becomes 2. Both buttons use MsgBoxType.OKAndCancel. The two methods differ only in the
    /// event name they broadcast, and this one requires an explicit cancel callback.
    /// </summary>
    public static void ShowMsgBoxWithCurrency(string content,int currency,Common.Messenger.Callback ok, Common.Messenger.Callback cancel)
    {
        Common.Messenger.Messenger
               <MsgBoxType, string, MallCurrencyType, Common.Messenger.Callback, Common.Messenger.Callback>
               .Broadcast("ShowMsgBoxAndCurrency", MsgBoxType.OKAndCancel, content, (MallCurrencyType)(byte)currency, ok, cancel);
    }

    public static void ShowMsgBoxNewWithCurrency(string content, int currency, Common.Messenger.Callback ok, Common.Messenger.Callback cancel = null)
    {
        Common.Messenger.Messenger
               <MsgBoxType, string, MallCurrencyType, Common.Messenger.Callback, Common.Messenger.Callback>
               .Broadcast("ShowMsgBoxNewAndCurrency", MsgBoxType.OKAndCancel, content, (MallCurrencyType)(byte)currency, ok, cancel);
    }
    #region 表现层专用协议的错误码专用提示封装

    /// <summary>
    /// 通过ErrorCode获取对应的错误提示，根据本地化错误码员工机配表提示
    /// </summary>
    /// <param name="errorcode"></param>
    public static void ShowErrorCodeWnd(uint errorcode)
    {
        // The localization key is the decimal error code itself, e.g. error 1001 looks up "1001".
        UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get(errorcode.ToString()));

        return;
    }

    #endregion
    #region 资源加载
    /// <summary>
    /// 加载特效
    /// </summary>
    /// <param name="subfolder">文件夹名称</param>
    /// <param name="name">文件名</param>
    /// <param name="parent">父节点</param>
    /// <param name="isLocalPos">是否是局部坐标</param>
    /// <param name="pos">特效的坐标</param>
    /// <param name="act">加载完成回调</param>
    public static void LoadEffect(string subfolder, string name, Transform parent, bool isLocalPos, Vector3 pos, Action<EffectAssetItem, GameObject> act)
    {
        // 创建资源加载器，判断是否存在，依赖关系，资源类型都在内部进行，不必关心实现细节
        var assest = new EffectAssetItem(subfolder, name);
        // Everything below runs only after the asset has loaded. The instance is parented first,
        // then positioned, and rotation and scale are reset to identity and one, so the prefab's
        // own local rotation and scale are discarded.
        assest.Load(() => {
            var eff = GameObject.Instantiate(assest.Prefab, parent) as GameObject;
            if (isLocalPos)
                eff.transform.localPosition = pos;
            else
                eff.transform.position = pos;
            eff.transform.localRotation = Quaternion.identity;
            eff.transform.localScale = Vector3.one;
            eff.AddComponent<UIParticlesEffectAutoSort>();
            // Passing true includes inactive children, so skinned meshes that are disabled now
            // also get the layer.
            var skiners = eff.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for(int i = 0,j = skiners.Length;i < j;++i)
            {
                skiners[i].gameObject.layer = 8;
            }
            if (act != null)
                act(assest, eff);
        });
    }

    /// <summary>
    /// Unlike the overload above, position is not set, so the instance keeps the prefab's local
    /// position under parent. Skinned meshes take the parent's layer instead of a fixed one, and no
    /// particle auto-sort component is added.
    /// </summary>
    public static void LoadEffect(string subfolder, string name, Transform parent, Action<EffectAssetItem, GameObject> act)
    {
        // 创建资源加载器，判断是否存在，依赖关系，资源类型都在内部进行，不必关心实现细节
        var assest = new EffectAssetItem(subfolder, name);
        assest.Load(() => {
            var eff = GameObject.Instantiate(assest.Prefab, parent) as GameObject;
            eff.transform.localRotation = Quaternion.identity;
            eff.transform.localScale = Vector3.one;
            var skiners = eff.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            for (int i = 0, j = skiners.Length; i < j; ++i)
            {
                skiners[i].gameObject.layer = parent.gameObject.layer;
            }
            if (act != null)
                act(assest, eff);
        });
    }

    /// <summary>
    /// 释放特效
    /// </summary>
    /// <param name="assest"></param>
    /// <param name="go"></param>
    public static void UnLoadEffect(EffectAssetItem assest, GameObject go)
    {
        // The asset is released before the instance is destroyed. Either argument may be null and
        // is then skipped, so releasing a half-loaded effect is allowed.
        if (assest != null)
        {
            assest.Destroy();
            assest = null;
        }
        if (go != null)
        {
            GameObject.DestroyImmediate(go);
            go = null;
        }
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="subfolder"></param>
    /// <param name="name"></param>
    /// <param name="act"></param>
    /// <param name="ispng"></param>
    public static void LoadImage(string subfolder, string name, Action<ImageAssetItem> act, bool ispng = true, bool needLocalize = false)
    {
        // 创建资源加载器，判断是否存在，依赖关系，资源类型都在内部进行，不必关心实现细节
        var assest = new ImageAssetItem(subfolder, name, ispng, needLocalize);
        // act receives the loaded ImageAssetItem, which the caller keeps so it can pass it to
        // UnLoadImage later.
        assest.Load(() => {
            if (act != null)
                act(assest);
        });
    }

    /// <summary>
    /// 释放图片
    /// </summary>
    /// <param name="assest"></param>
    /// <param name="texture"></param>
    public static void UnLoadImage(ImageAssetItem assest, UITexture texture = null)
    {
        if (assest != null)
        {
            assest.Destroy();
            assest = null;
        }
        if (texture != null)
        {
            // Clearing mainTexture means the widget no longer points at the texture of the asset
            // just destroyed.
            texture.mainTexture = null;
        }
    }
    #endregion

    #region 性能调优
    /// <summary>
    /// Stores the current size first, then scales it for low-end devices (65%, so 1920x1080 becomes
    /// 1248x702) or mid-range devices (80%). Other levels keep the native size. A second call
    /// before ResetResolution records the already reduced size as the original.
    /// </summary>
    public static void SetResolution()
    {
        originalScreenWidth = Screen.width;
        originalScreenHeight = Screen.height;

        if (Device.SystemLevel.Level() == Device.SystemLevel.SysLevel.Low)
        {
            Screen.SetResolution((int)(Screen.width * 0.65f), (int)(Screen.height * 0.65f), true);
        }
        else if (Device.SystemLevel.Level() == Device.SystemLevel.SysLevel.Midding)
        {
            Screen.SetResolution((int)(Screen.width * 0.8f), (int)(Screen.height * 0.8f), true);
        }
    }

    public static void ResetResolution()
    {
        // A width of 0 means SetResolution never ran, so there is no stored size to restore.
        if(originalScreenWidth != 0)
        {
            Screen.SetResolution(originalScreenWidth, originalScreenHeight, true);
        }
    }
    #endregion

    #region 数数点（购买物品）玩家自身的消耗和购买物品ID的兜底记录
    /// <summary>
    /// 数数点（购买物品）玩家自身的消耗和购买物品ID的兜底记录
    /// </summary>
    public static List<BuyGoodsDataForStat> buyGoodsDataForStats = new List<BuyGoodsDataForStat>();
    #endregion
}

/// <summary>
/// 数数点玩家自身的消耗和购买物品ID的兜底记录
/// </summary>
public class BuyGoodsDataForStat
{
    public uint costCount;
    public uint buyItemIDs;
    /// <summary>
    /// Each new instance starts with currencyType1 at 3 unless it is assigned afterwards.
    /// </summary>
    public uint currencyType1 = 3;

    public BuyGoodsDataForStat()
    {
    }
}
