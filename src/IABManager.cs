using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
#if UNITY_IPHONE
using UnityEngine.Purchasing.Security;
#elif UNITY_ANDROID
using UnityEngine.Purchasing.Security;
#endif

public class IABManager : MonoBehaviour, IStoreListener
{
    private static IABManager instance = null;
    public static IABManager getInstance
    {
        get
        {
            if (null == instance)
            {
                GameObject obj = Instantiate(Resources.Load("System/IABManager")) as GameObject;
                obj.name = "IABManager";
                DontDestroyOnLoad(obj);
                obj.transform.Find("Root").gameObject.SetActive(false);
                instance = obj.GetComponent<IABManager>();
            }
            return instance;
        }
    }

    public int m_ItemID { set; get; }

    GameObject m_obj;

    static IStoreController storeController;
    static IExtensionProvider extensionProvider;

    public List<string> m_ListProductID = new List<string>();

    private bool m_bInit = false;
    public void OnInit(List<string> _prodect)
    {
        Debug.Log("OnInit");

        m_ListProductID = _prodect;

        InitializePurchasing();

        m_bInit = true;
    }

    private bool IsInitialized()
    {
        Debug.Log("IsInitialized");
        return (storeController != null) && (extensionProvider != null);
    }

    Action<bool> m_pAction = null;
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("OnInitialized : PASS");

        storeController = sc;
        extensionProvider = ep;

        if (Application.platform != RuntimePlatform.Android)
        {
            List<Product> listProduct = new List<Product>();

            // When purchase complete store procduct who has receipt. 
            // A receipt helps to checking other problem 
            for (int i = 0; i < m_ListProductID.Count; ++i)
            {
                Product procudt = storeController.products.WithID(m_ListProductID[i]);

                if (procudt.hasReceipt && IsReceiptValid(procudt))
                {
                    AdsManager.AdsRemove = true;
                }
            }

            // App extension when developer interact 
            IAppleExtensions extensions = ep.GetExtension<IAppleExtensions>();

            // Important that store order arry
            extensions.SetStorePromotionOrder(listProduct);

            // Set visibility
            for (int i = 0; i < m_ListProductID.Count; ++i)
            {
                extensions.SetStorePromotionVisibility(storeController.products.WithID(m_ListProductID[i]), AppleStorePromotionVisibility.Default);
            }
        }
        else
        {
            for (int i = 0; i < m_ListProductID.Count; ++i)
            {
                Product procudt = storeController.products.WithID(m_ListProductID[i]);

                if (procudt.hasReceipt && IsReceiptValid(procudt))
                {
                    AdsManager.AdsRemove = true;
                }
            }
        }
    }

    public void InitializePurchasing()
    {
        Debug.Log("InitializePurchasing");

        if (IsInitialized())
        {
            return;
        }
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        string keyList = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            keyList = INI.s_AndroidID;
        }
        else
        {
            keyList = INI.s_AppleID;
        }

        foreach (string pair in m_ListProductID)
        {
            Debug.Log("problem to " + pair + " : " + new IDs
               {
                   { pair, AppleAppStore.Name},
                   { pair, GooglePlay.Name},
               });

            if (pair == keyList)
            {
                builder.AddProduct(pair, ProductType.NonConsumable, new IDs
               {
                   { pair, AppleAppStore.Name},
                   { pair, GooglePlay.Name},
               });
            }
            else
            {
                builder.AddProduct(pair, ProductType.Consumable, new IDs
               {
                   { pair, AppleAppStore.Name},
                   { pair, GooglePlay.Name},
               });
            }
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId, Action<bool> _collBack)
    {
        if (productId == "-")
        {
            Debug.Log("------------------------------------------is Test");

            return;
        }

        if (m_bInit == false)
        {
            return;
        }
        gameObject.transform.Find("Root").gameObject.SetActive(true);
        m_pAction = _collBack;

        Debug.Log("------------------------------------------BuyProductID");

        try
        {
            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);

                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                    storeController.InitiatePurchase(product);
                }
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void RestorePurchase()
    {
        Debug.Log("RestorePurchase");

        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            Debug.Log("IPhonePlayer");
            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("not IPhonePlayer");
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        if (!IsReceiptValid(args.purchasedProduct))
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Invalid receipt. Product: '{0}'", args.purchasedProduct.definition.id));

            if (m_pAction != null)
            {
                m_pAction(false);
            }

            m_pAction = null;

            gameObject.transform.Find("Root").gameObject.SetActive(false);

            return PurchaseProcessingResult.Complete;
        }

        // Find Procuct 

        foreach (string Pair in m_ListProductID)
        {
            Debug.Log(Pair);

            if (args.purchasedProduct.definition.id == Pair)
            {
                Debug.Log(Pair + "를 지급");

                if (m_pAction != null)
                {
                    m_pAction(true);
                }

                break;
            }
        }

        m_pAction = null;

        gameObject.transform.Find("Root").gameObject.SetActive(false);


        return PurchaseProcessingResult.Complete;
    }

    private bool IsReceiptValid(Product product)
    {
#if (UNITY_ANDROID || UNITY_IPHONE) && !UNITY_EDITOR
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try
        {
            var result = validator.Validate(product.receipt);

            foreach (IPurchaseReceipt receipt in result)
            {
                if (string.Equals(receipt.productID, product.definition.storeSpecificId, StringComparison.Ordinal))
                {
                    return true;
                }
            }

            return false;
        }
        catch (IAPSecurityException)
        {
            return false;
        }
#else
        return true;
#endif
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
           product.definition.storeSpecificId, failureReason));

        if (m_pAction != null)
        {
            m_pAction(false);
        }

        m_pAction = null;

        gameObject.transform.Find("Root").gameObject.SetActive(false);
    }

    public void IsPurchase(string inProductReceipt)
    {
        string keyList = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            keyList = INI.s_AndroidID;
        }
        else
        {
            keyList = INI.s_AppleID;
        }

#if UNITY_ANDROID && !UNITY_EDITOR

        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(inProductReceipt);

            foreach (var receipt in result)
            {
                if (string.Equals(receipt.productID, keyList, StringComparison.Ordinal))
                {
                    var google = receipt as GooglePlayReceipt;

                    if (google != null)
                    {
                        switch (google.purchaseState)
                        {
                            case GooglePurchaseState.Purchased:
                                {
                                    AdsManager.AdsRemove = true;
                                }
                                break;
                            case GooglePurchaseState.Cancelled:
                            case GooglePurchaseState.Refunded:
                                {
                                    AdsManager.AdsRemove = false;
                                }
                                break;
                        }
                    }
                }
            }
        }
        catch (IAPSecurityException)
        {
        }
#endif

    }
}
