/*
 * A purchase panel that loads the product's payment options through PayChannel once initPurchase
 * is called. It then either hands the order straight to the Microsoft store or shows one button
 * per method. Each button's name is its index into methodMode, and a click sends that entry by
 * SendMessage to MG_Purchase_Control. That method opens the store through ZALRANEX and destroys
 * the panel. Exit destroys the panel without buying, and OnDestroy ends the UI event mask.
 */
using UnityEngine;
using UnityEngine.UI;
using SeldaLor;
using Common;
using UnityGMClient.Network.Utility;

using System.Collections;

public class PurchaseControl : MonoBehaviour {
    // localization for price guid
    public Text OldguidePrice;
    public Text guide1Price;


    // for close the page
    public Button exitBtn;

    public GameObject payMethodBtnPrefab;
    public Transform group;

    //东亚 增加一个BD的pic
    // guide1 上下文本显示
    public Image BD;
    public Sprite pay1Pic;
    public Sprite pay2Pic;

    string productId;
    string productIdName;
    string productPrice;
    int productCount;    //购买数量
    string payDescription;
    string callBackId;
    /// <summary>
    /// Filled by initPurchase from PayChannel; PurchaseClick indexes into it, and SpawnMethodBtn
    /// may overwrite one slot with the other-methods entry.
    /// </summary>
    PayMethodMode[] methodMode;
    OtherPayMethodMode otherPayMethod;
    Button[] payMethodBtns;

    private void OnEnable() {
    }

    private void OnDestroy() {
        ZALRANEXConector.UIEventMaskEnd();
    }
    // Use this for initialization

    void Start() {
        // Overwrites any Inspector-assigned prefab with the one from the paymethodbtn bundle,
        // which SpawnMethodBtn clones.
        payMethodBtnPrefab = CSingleton<LoadLocalBundle>.Singleton.LoadBundle<GameObject>("paymethodbtn.u", "paymethodbtn");
        CSingleton<LoadLocalBundle>.Singleton.UnLoad("paymethodbtn.u");
        exitBtn.onClick.AddListener(Exit);
    }

    // Update is called once per frame
    void Update() {
        // Rebuilt every frame so that both the price set by initPurchase and any change of
        // language show up.
        guide1Price.text  =  LocalizationManager.GetInstance.GetValue("BDGoodsInfoguide1") + "  " + productPrice;
    }

    void SpawnMethodBtn(PayMethodMode[] payMethods) {
        // Up to four methods use the shorter background (336 high); five or more use the taller
        // one (420).
        if (payMethods.Length <= 4)
            {
                      BD.GetComponent<Image>().sprite = pay1Pic;
                      BD.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,336);
            }
        else 
            {
                BD.GetComponent<Image>().sprite = pay2Pic;
                BD.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 420);
         }

        // otherPayMethod is null when the XML had no OtherPayment; then every method gets a button.
        if (otherPayMethod == null || payMethods.Length <= otherPayMethod.Num) {
            for (int i = 0; i < payMethods.Length; i++) {
                GameObject btn = Instantiate(payMethodBtnPrefab, Vector3.zero, Quaternion.identity);

                StartCoroutine(GetMethodIcon(btn, payMethods[i].Icon));
                btn.name = i.ToString();
                // The lambda reads btn.name at click time; btn is declared inside the loop, so
                // each closure keeps its own button.
                btn.GetComponent<Button>().onClick.AddListener(() => {
                    PurchaseClick(btn.name);
                });
                if (group == null) return;
                btn.transform.parent = group.transform;
            }
        } else {
            // With more methods than Num, only the first Num - 1 methods get their own button and
            // the last slot becomes an other-methods button; with Num 6 and 8 methods, buttons 0
            // to 4 map to methods 0 to 4 and button 5 gets the other entry.
            for (int i = 0; i < otherPayMethod.Num - 1; i++) {
                GameObject btn = Instantiate(payMethodBtnPrefab, Vector3.zero, Quaternion.identity);

                StartCoroutine(GetMethodIcon(btn, payMethods[i].Icon));
                btn.name = i.ToString();
                btn.GetComponent<Button>().onClick.AddListener(() => {
                    PurchaseClick(btn.name);
                });
                if (group == null) return;
                btn.transform.parent = group.transform;
            }
            PayMethodMode mm = new PayMethodMode();
            mm.Name = otherPayMethod.Name;

            mm.PaymentCountry = methodMode[0].PaymentCountry;
            mm.Icon = otherPayMethod.Icon;
            // The two arrays are separate ToArray copies, so the replacement is written into each;
            // methodMode is the one PurchaseClick reads when button Num - 1 is pressed.
            methodMode[otherPayMethod.Num - 1] = mm;
            payMethods[otherPayMethod.Num - 1] = mm;
            GameObject btn1 = Instantiate(payMethodBtnPrefab, Vector3.zero, Quaternion.identity);

            StartCoroutine(GetMethodIcon(btn1, payMethods[otherPayMethod.Num - 1].Icon));
            btn1.name = (otherPayMethod.Num - 1).ToString();
            btn1.GetComponent<Button>().onClick.AddListener(() => {
                PurchaseClick(btn1.name);
            });
            if (group == null) return;
            btn1.transform.parent = group.transform;

        }

    }

    /// <summary>
    /// Downloads an icon from a URL and swaps it onto the button's Image only when the request
    /// reports no error; otherwise the prefab's image stays.
    /// </summary>
    IEnumerator GetMethodIcon(GameObject target, string uri) {
        WWW www = new WWW(uri);
        yield return www;
        if (www.isDone) {
            if (www.error == null) {
                Texture2D png = www.texture;
                www.LoadImageIntoTexture(png);
                // The sprite covers the whole texture, with its pivot at the bottom-left corner.
                Sprite icon = Sprite.Create(png, new Rect(0, 0, png.width, png.height), Vector2.zero);
                target.GetComponent<Image>().sprite = icon;
            }
        }



    }

    public void initPurchase(bool microsoftPay, string productId, int productCount, string payDescription, string callbackId) {
        this.productId = productId;
        this.payDescription = payDescription;
        this.productCount = productCount;
        this.callBackId = callbackId;
        // PayChannel fetches and parses everything in its constructor, so the list and price are
        // ready here for both branches.
        PayChannel payChannel = new PayChannel(productId);
        methodMode = payChannel.Paymethods.ToArray();
        this.productPrice = payChannel.goodPrice;

        if (microsoftPay) {
            MSPurchase(microsoftPay);
        } else {
            otherPayMethod = payChannel.OtherPayMethod;
            payMethodBtns = new Button[payChannel.Paymethods.Count];
            SpawnMethodBtn(payChannel.Paymethods.ToArray());
        }
    }

    public void PurchaseClick(string name) {
        Debug.Log("button::name::" + name);
        //调用MG充值页面
        SendMessage("MG_Purchase_Control", methodMode[int.Parse(name)]);
    }
    void MSPurchase(bool microsoftPay) {
        PayMethodMode mm = new PayMethodMode();
        mm.Name = "微软";
        mm.PaymentCode = "microsoft";
        // With no listed methods, the country falls back to CN.
        if (methodMode.Length != 0) {
            mm.PaymentCountry = methodMode[0].PaymentCountry;
        } else {
            mm.PaymentCountry = "CN";
        }
        mm.PaymentType = "S";
        StoreNavigationCommand storeNavigationCommand = new StoreNavigationCommand();
        storeNavigationCommand.DigitalGoodsKey = productId;
        storeNavigationCommand.DigitalGoodsCount = productCount;
        storeNavigationCommand.CallbackId = callBackId;
        storeNavigationCommand.Comment = payDescription;
        storeNavigationCommand.OpenMicrosoftPay = microsoftPay;
        ZALRANEX._Instance.OpenStore(storeNavigationCommand, mm);
        // The panel closes right after handing the order to the store, as MG_Purchase_Control also
        // does.
        Destroy(gameObject);
    }
    public void MG_Purchase_Control(PayMethodMode payMethodMode) {
        StoreNavigationCommand storeNavigationCommand = new StoreNavigationCommand();
        storeNavigationCommand.DigitalGoodsKey = productId;
        storeNavigationCommand.DigitalGoodsCount = productCount;
        storeNavigationCommand.CallbackId = callBackId;
        storeNavigationCommand.Comment = payDescription;
        storeNavigationCommand.OpenMicrosoftPay = false;
        ZALRANEX._Instance.OpenStore(storeNavigationCommand, payMethodMode);
        Destroy(gameObject);
    }
    public void Exit() {
        Destroy(gameObject);
    }
}
