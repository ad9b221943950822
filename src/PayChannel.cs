/*
 * Fetches the payment options for one goods key from the pay-methods service and parses the XML
 * reply into a PayMethodMode list, the goods price and an optional OtherPayMethodMode. The
 * constructor does all the work, so the properties and goodPrice are ready when it returns. On an
 * empty reply they stay as an empty list, null and an empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;
using SeldaLor.Service;
public class PayChannel  {
    private Uri uri;
    private List<PayMethodMode> paymethods;
    OtherPayMethodMode otherPayMethod;

    public List<PayMethodMode> Paymethods {
        get {
            return paymethods;
        }
    }
    public OtherPayMethodMode OtherPayMethod {
        get {
            return otherPayMethod;
        }
    }

    string goodsId = "";
    string goodsKey = "";
    string comment = "";
    public string goodPrice = "";

    public PayChannel(string goodskey) {
        paymethods = new List<PayMethodMode>();
        // The request URL is the service base, then the login token as a path segment, then
        // goodskey and flag=3 as query parameters.
        uri = new Uri(UrlInvariant.GetPayMethods + "/" + SeldaLor.ZALRANEX.Token + "?goodskey=" + goodskey + "&flag=3");
        getUriFromXaml(uri.AbsoluteUri);
    }

    void getUriFromXaml(string ur) {
        string xmlStr = SeldaLor.ZALRANEX.GetPage(ur);
        if (!string.IsNullOrEmpty(xmlStr)) {
            XmlParse(xmlStr);
        } else {
            Debug.Log("获取支付方式失败！");
        }
    }

    void XmlParse(string xml) {
        Debug.Log(xml);
        XmlDocument xdoc = new XmlDocument();
        // A null resolver stops LoadXml from fetching external DTDs or entities named in the
        // reply.
        xdoc.XmlResolver = null;
        xdoc.LoadXml(xml);

        var selectSingleNode = xdoc.SelectSingleNode("ROOT"); // xdoc -> ( new Xml Node) -> selectSingleNode == 根节点
        var singleNode = selectSingleNode.SelectSingleNode("Goods");
        var oherPayment = selectSingleNode.SelectSingleNode("OtherPayment");

        // xml read goods ie price and id, key....
        this.goodsId = singleNode.Attributes["Id"].Value;
        this.goodsKey = singleNode.Attributes["Key"].Value;
        this.goodPrice = singleNode.SelectSingleNode("Price").InnerText.Trim();
        Debug.Log("goodsId" + goodsId + "      goodsKey" + goodsKey + "   Price" + goodPrice);

        // xml read item of payment
        var childList = selectSingleNode.SelectSingleNode("List").ChildNodes;
        foreach (XmlNode item in childList) {
            PayMethodMode methodMode = new PayMethodMode();
            methodMode.Name = item.Attributes["Name"].Value;
            methodMode.Icon = item.Attributes["Icon"].Value;
            methodMode.PaymentType = item.Attributes["PaymentType"].Value;
            methodMode.PaymentCode = item.Attributes["PaymentCode"].Value;
            methodMode.PaymentCountry = item.Attributes["PaymentCountry"].Value;
            paymethods.Add(methodMode);
        }
        Debug.Log("paymethods.Count:" + this.paymethods.Count);
        //因为这个xml的格式不会改变所以这样写没什么问题但是如果xml的格式变了就会报错

        if (oherPayment == null) return;
        otherPayMethod = new OtherPayMethodMode();
        otherPayMethod.Name = "otherPayMethod";
        // The Id attribute is stored as the icon, which PurchaseControl downloads as an image URL.
        otherPayMethod.Icon = oherPayment.Attributes["Id"].Value;

        var otherNumStr = oherPayment.Attributes["Num"].Value;
        int otherNum = 6;
        // TryParse sets its out value to 0 on failure, so the default of 6 has to be restored
        // here; "abc" gives 6 and "4" gives 4.
        if (!int.TryParse(otherNumStr, out otherNum))
            otherNum = 6;
        otherPayMethod.Num = otherNum;

        Debug.Log("otherNumStr:::" + otherNum);
  
    }
}
