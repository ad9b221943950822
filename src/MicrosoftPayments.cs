/*
 * Gates Microsoft purchases: Purchase returns null while a previous buy has not ended (isBuyEnd
 * false); otherwise it stores the order, sets timeBegin and iscanpaying, and returns an empty
 * string.
 */
using SeldaLor;
using System.Security.Cryptography;
using UnityEngine;

public class MicrosoftPayments {
    internal static bool iscanpaying = false;
    internal static bool isReporting = false;
    public static bool isBuyEnd = true;
    public  static bool timeBegin = false;
    public static MicrosoftPurchaseOrderInfo msOrderInfo;
    public static string Purchase(MicrosoftPurchaseOrderInfo orderInfo) {
        if (!isBuyEnd)
            return null;
        timeBegin = true;
        isBuyEnd = false;
        msOrderInfo = orderInfo; 
        Debug.Log(">>>>>>MSPayBegin");
        iscanpaying = true;
        return "";
    }
}
