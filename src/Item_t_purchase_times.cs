/*
 * Serializable table row: three uint fields, a string cost and a ushort currency type.
 */
using UnityEngine;
using Common;

[System.Serializable]
public class Item_t_purchase_times
{
  public uint f_PurchaseTimesID;
  public uint f_Value;
  public uint f_Times;
  /// <summary>
  /// 消耗代币 string
  /// </summary>
  public string f_MoneyQuantity;
  public ushort f_CurrencyType;
}
