/*
 * Runs Google in-app billing backed by a billing server that owns the product list and verifies
 * receipts. Init subscribes to billing events and starts InitProcess, which fetches the product
 * list, registers each product id with the billing client and connects. After setup, and after
 * each successful purchase, every purchase still in the inventory is sent for server verification.
 * On success PurchaseSucceedEvent fires for the matching Product and the item is consumed.
 * GetPurchasesList separately reads the user's bill log and passes its product ids to
 * GetPurchasesListSuccess. UserId must be set before the server calls that send it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class Day7InappManager : Day7SDK.Singleton<Day7InappManager>
{
    /// <summary>
    /// Holds each value as a string and parses on read, so setting product_cost to 1200 stores
    /// "1200" and reading gives 1200. Reading an int property that was never set calls
    /// int.Parse(null), which throws ArgumentNullException.
    /// </summary>
    public class Product
    {
        private string mProduct_idx;
        private string mProduct_id;
        private string mProduct_type;
        private string mProduct_cost;
        private string mProduct_give_cash;
        private string mProduct_bonus;

        public Product()
        {
        }
            
        public int product_idx
        {
            get { return int.Parse(mProduct_idx); }
            set { mProduct_idx = value.ToString(); }
        }

        public string product_id
        {
            get { return mProduct_id; }
            set { mProduct_id = value.ToString(); }
        }

        public int product_type
        {
            get { return int.Parse(mProduct_type); }
            set { mProduct_type = value.ToString(); }
        }

        public int product_cost
        {
            get { return int.Parse(mProduct_cost); }
            set { mProduct_cost = value.ToString(); }
        }

        public int product_give_cash
        {
            get { return int.Parse(mProduct_give_cash); }
            set { mProduct_give_cash = value.ToString(); }
        }

        public int product_bonus
        {
            get { return int.Parse(mProduct_bonus); }
            set { mProduct_bonus = value.ToString(); }
        }

    }

    /// <summary>
    /// Only successed counts as success. The three FAIL_BE_ORDER codes make PurchaseVerification
    /// consume the item and stop retrying.
    /// </summary>
    public enum MSGCODE
    {
        successed = 10000,

        exception_api = 20000,
        disconnect_db = 30001,

        overlap_nickname = 10001,
        non_user = 10002,
        overlap_udid = 10003,

        non_user_no = 10004,

        non_rank_plan = 10005,
        non_rank_data = 10006,

        FAIL_BE_ORDER_CANCEL = 40007,
        FAIL_BE_ORDER_REFUND = 40008,
        FAIL_BE_ORDER_ID = 40019
    }

    /// <summary>
    /// This is set at the end of InitProcess, right after Connect is called, not when the billing
    /// setup result arrives.
    /// </summary>
    private bool _isInited;

    [HideInInspector]
    public string UserId = string.Empty;

    /// <summary>
    /// Filled by InitProductList and used to map a verified SKU back to its Product.
    /// </summary>
    public List<Product> ProductList = new List<Product>();

    public string AndroidBase64PublicKey = string.Empty;

    private const string BillingServerURL = "https://billing.example/";

    /// <summary>
    /// Not invoked when the bill log is empty or every try fails.
    /// </summary>
    public System.Action<string[]> GetPurchasesListSuccess;

    public static event Action<Product> PurchaseSucceedEvent;
    public static event Action<string> RestoreSucceedEvent;

    private void Start()
    {
        Init();
    }
    public void Init()
    {
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        StartCoroutine(InitProcess());
    }
    /// <summary>
    /// A new purchase starts only while the inventory holds no purchases, so an unconsumed item
    /// blocks buying until verification consumes it.
    /// </summary>
    public void InappPurchase(string sku)
    {
        if (AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count == 0)
        {
            AndroidInAppPurchaseManager.Client.Purchase(sku);
        }
    }
    public void RestorePurchasedItem()
    {
    }

    public bool IsInited { get { return _isInited; ;} }

    /// <summary>
    /// Products are added and Connect is called even if all fetch tries failed, using whatever
    /// ProductList already held.
    /// </summary>
    IEnumerator InitProcess()
    {
        yield return StartCoroutine(InitProductList());

        foreach (Product _product in ProductList)
        {
            AndroidInAppPurchaseManager.Client.AddProduct(_product.product_id);
        }

        AndroidInAppPurchaseManager.Client.Connect(AndroidBase64PublicKey);

        _isInited = true;
    }

    /// <summary>
    /// Each try waits one second before its request, and every failure costs one of three tries. On
    /// success the list is replaced and the loop ends. If two requests fail and the third succeeds,
    /// about three seconds of waits pass. If all three fail, ProductList is left unchanged.
    /// </summary>
    IEnumerator InitProductList()
    {  
        int rebillCount = 3;

        while(rebillCount > 0)
        {
            yield return new WaitForSeconds(1);

            WWWForm form = new WWWForm();
            form.AddField("packageName", Application.identifier);

            WWW www = new WWW(BillingServerURL + "ProductList", form);
            yield return www;

            if(www.error != null)
            {
                Debug.Log("www connection error : " + www.error);
                rebillCount--;

                continue;
            }

            // Escape sequences in the response are turned into their characters before JSON
            // parsing.
            string br = Regex.Unescape(www.text);
            JSONObject jObjReturn = new JSONObject(br, -2, false, false);

            if (jObjReturn == null)
            {
                Debug.LogError("Failed Result:" + br);
                rebillCount--;
                continue;
            }

            // Item[0] is read before msgcode is checked, and GetJsonField reads msgcode from that
            // same element.
            JSONObject tempObj = jObjReturn["Item"][0];
            int msgCode = int.Parse(GetJsonField(jObjReturn, "msgcode"));

            if (msgCode != (int)MSGCODE.successed)
            {
                Debug.LogError("msgCode : " + msgCode);
                rebillCount--;
                continue;
            }

            JSONObject jsonProductList = tempObj["productlist"];
            ProductList.Clear();

            for (int i = 0; i < jsonProductList.Count; i++)
            {
                Product _product = new Product();
                // Numeric fields are read as JSON numbers and cast to int. product_id is read as a
                // string.
                _product.product_idx = (int)jsonProductList[i].GetField("product_idx").n;
                _product.product_id = jsonProductList[i].GetField("product_id").str;
                _product.product_type = (int)jsonProductList[i].GetField("product_type").n;
                _product.product_cost = (int)jsonProductList[i].GetField("product_cost").n;
                _product.product_give_cash = (int)jsonProductList[i].GetField("product_give_cash").n;
                _product.product_bonus = (int)jsonProductList[i].GetField("product_bonus").n;
                ProductList.Add(_product);
            }

            break;
        }
    }

    /// <summary>
    /// The caller must start this with StartCoroutine. It uses the same three-try, one-second-wait
    /// scheme as InitProductList.
    /// </summary>
    public IEnumerator GetPurchasesList()
    {
        int count = 3;

        while (count > 0)
        {
            yield return new WaitForSeconds(1);

            WWWForm form = new WWWForm();
            form.AddField("packageName", Application.identifier);
            form.AddField("user_id", UserId);
            form.AddField("os", "1");

            WWW www = new WWW(BillingServerURL + "UserBillLogList", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("www connection error : " + www.error);
                count--;

                continue;
            }

            string br = Regex.Unescape(www.text);
            JSONObject jObjReturn = new JSONObject(br, -2, false, false);

            if (jObjReturn == null)
            {
                Debug.LogError("Failed Result:" + br);
                count--;
                continue;
            }

            JSONObject tempObj = jObjReturn["Item"][0];
            int msgCode = int.Parse(GetJsonField(jObjReturn, "msgcode"));

            if (msgCode != (int)MSGCODE.successed)
            {
                Debug.LogError("msgCode : " + msgCode);
                count--;
                continue;
            }
                
            JSONObject jsonLogList = tempObj["billLogList"];

            if(jsonLogList != null && jsonLogList.Count > 0)
            {
                string[] restoredItems = new string[jsonLogList.Count];

                for (int i = 0; i < jsonLogList.Count; i++)
                {
                    restoredItems[i] = jsonLogList[i].GetField("product_id").str;
                }

                if(GetPurchasesListSuccess != null)
                {
                    GetPurchasesListSuccess(restoredItems);
                }
            }

            break;
        }
    }

    /// <summary>
    /// Reads a field from Item[0] as a string. A missing or empty field gives "0", so a missing
    /// msgcode parses to 0, which is not successed and costs a retry. When the JSON or its Item is
    /// null, string.Empty is returned instead.
    /// </summary>
    string GetJsonField(JSONObject json, string field)
    {
        string tmp = string.Empty;

        if (json == null || json["Item"] == null)
        {
            Debug.LogError("Faild Format Json:" + field);
            return string.Empty;
        }

        JSONObject tempObj = json["Item"][0];
        if (tempObj != null)
        {
            JSONObject fieldObj = tempObj.GetField(field);
            if (fieldObj != null)
                tmp = fieldObj.str;
        }

        if (string.IsNullOrEmpty(tmp))
            tmp = "0";

        return tmp;
    }

    /// <summary>
    /// Purchases are verified one at a time, with each verification finishing before the next
    /// starts.
    /// </summary>
    IEnumerator InventoryPurchaseVerification()
    {
        foreach (GooglePurchaseTemplate purchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
        {
            yield return StartCoroutine(PurchaseVerification(purchase.OriginalJson, purchase.SKU, purchase.OrderId));
        }
    }

    /// <summary>
    /// Unlike the other request loops, this sends the first request at once and waits one second
    /// only after a failure.
    /// </summary>
    IEnumerator PurchaseVerification(string jsonstring, string productId, string transactionId)
    {
        int count = 3;
        string code = "EN";                                         // 서버에 전송하는 언어 코드

        // Any language not listed here keeps "EN".
        switch (Application.systemLanguage) {
            case SystemLanguage.Korean: code = "KOR";   break;
            case SystemLanguage.English: code = "EN";   break;
            case SystemLanguage.Japanese: code = "JP";  break;
            case SystemLanguage.ChineseTraditional: code = "TW";    break;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified: code = "CH";     break;
        }

        while (count > 0)
        {
            WWWForm form = new WWWForm();
            form.AddField("json", jsonstring);
            form.AddField("code", code);
            form.AddField("user_id", UserId);
            form.AddField("udid", "NULL_ADID_ANDROID_USER");
            form.AddField("serverType", "0");
			form.AddField("os", "1");

            WWW www = new WWW(BillingServerURL + "v3/PurchaseVerification", form);
            yield return www;

            if (www.error != null)
            {
                Debug.Log("PurchaseVerification Error : " + www.error);
                count--;

                yield return new WaitForSeconds(1);
                continue;
            }

            string br = Regex.Unescape(www.text);
            JSONObject jObjReturn = new JSONObject(br, -2, false, false);

            if (jObjReturn == null)
            {
                Debug.LogError("Failed Result:" + br);
                count--;
                yield return new WaitForSeconds(1);
                continue;
            }

            int msgCode = int.Parse(GetJsonField(jObjReturn, "msgcode"));

            if (msgCode != (int)MSGCODE.successed)
            {
                Debug.LogError("msgCode :" + (int)msgCode);

                // These codes end verification with a consume and no success event, so the item no
                // longer blocks InappPurchase.
                if(msgCode == (int)MSGCODE.FAIL_BE_ORDER_CANCEL || msgCode == (int)MSGCODE.FAIL_BE_ORDER_REFUND
                    || msgCode == (int)MSGCODE.FAIL_BE_ORDER_ID)
                {
                    AndroidInAppPurchaseManager.Client.Consume(productId);
                    yield break;
                }

                // Any other failure code is retried. After three failures the purchase stays
                // unconsumed in the inventory and is verified again on the next purchase success
                // or billing setup.
                count--;
                yield return new WaitForSeconds(1);
                continue;
            }

            // Callback
            // 영수증 검증 성공시에만 Callback
            if(PurchaseSucceedEvent != null)
            {
                // The event fires once for each Product with a matching id. If none matches, no
                // event fires but the item is still consumed.
                foreach(Product _product in ProductList)
                {
                    if(_product.product_id.Equals(productId))
                        PurchaseSucceedEvent(_product);
                }
            }

            // Consume
            AndroidInAppPurchaseManager.Client.Consume(productId);

            break;
        }
    }

    /// <summary>
    /// The whole inventory is verified, not just the new purchase.
    /// </summary>
    private void OnProductPurchased(BillingResult result)
    {
        if (result.IsSuccess)
        {
            StartCoroutine(InventoryPurchaseVerification());
        }
    }
    /// <summary>
    /// Each failed consume immediately triggers another consume of the same SKU.
    /// </summary>
    private void OnProductConsumed(BillingResult result)
    {
        if (result.IsSuccess == false)
        {
            AndroidInAppPurchaseManager.Client.Consume(result.Purchase.SKU);
            return;
        }
    }
    private void OnBillingConnected(BillingResult result)
    {
        // Unsubscribing first means only one setup result is handled. On success, the code moves
        // on to fetching product details.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.IsSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
    }
    /// <summary>
    /// Once product details arrive, purchases left in the inventory from earlier sessions are
    /// verified.
    /// </summary>
    private void OnRetrieveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

        if (result.IsSuccess == false)
            return;

        if (AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count > 0)
        {
            StartCoroutine(InventoryPurchaseVerification());
        }
    }
}
