using UnityEngine;

/// <summary>
/// One payment method row from the List element of the pay-methods XML.
/// </summary>
public class PayMethodMode {
    /// <summary>
    /// 支付方式名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 支付icon
    /// </summary>
    public string Icon { get; set; }
    /// <summary>
    /// 支付类型
    /// </summary>
    public string PaymentType { get; set; }

    /// <summary>
    /// 支付国家
    /// </summary>
    public string PaymentCountry { get; set; }

    /// <summary>
    /// 支付方式code
    /// </summary>
    public string PaymentCode { get; set; }
}

/// <summary>
/// The "more methods" entry: Num is the button count the panel shows before folding the rest into
/// this one button, and Icon comes from the OtherPayment Id attribute.
/// </summary>
public class OtherPayMethodMode {
    public string Name { get; set; }
    /// <summary>Number of paymethod</summary>
    public int Num { get; set; }

   
    /// <summary>otherbtn  paymethod btn image link</summary>
    public string Icon { get; set; }
}
