using UnityEngine;
using Common;

/// <summary>
/// Name-part rows: a surname and two given-name parts selected by an int key.
/// </summary>
[System.Serializable]
public class Item_t_name
{
  /// <summary>
  /// key int
  /// </summary>
  public int f_key;
  /// <summary>
  /// 姓 string
  /// </summary>
  public string f_name1;
  /// <summary>
  /// 名1 string
  /// </summary>
  public string f_name2;
  /// <summary>
  /// 名2 string
  /// </summary>
  public string f_name3;
}
