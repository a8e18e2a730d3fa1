/*
 * Runs the shop's remove-ads purchase. ShopMenu is the click handler keyed on button name.
 * RemoveAds either reports that ads are already removed or opens a nested purchase popup whose buy
 * button calls ShopMenu again as RemoveAds_Enter. That starts a purchase through IABManager,
 * closes the nested popup and hides the shop. CallBackAIB then shows a success or failure popup;
 * on success it also sets AdsManager.AdsRemove and calls RequestBanner, which destroys the current
 * banner and requests none.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour{
    GameObject openPopup;

    /// <summary>
    /// payStart is set when a purchase starts and is not cleared here, so this shop starts at most
    /// one purchase. paySuccess lets the success branch run only once.
    /// </summary>
    bool payStart = false;
    bool paySuccess = false;

    public void ShopMenu(GameObject obj) {
        switch(obj.name) {
            case "RemoveAds":
                if (AdsManager.AdsRemove) {
                    GameObject textPopup = Instantiate(Resources.Load("UI/UI_TextPopup")) as GameObject;
                    textPopup.transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(104);
                    UIButton close = textPopup.transform.Find("UI Root/BG").GetComponent<UIButton>();
                    EventDelegate interact = new EventDelegate(this, "Close");
                    interact.parameters[0] = new EventDelegate.Parameter(textPopup);
                    EventDelegate.Add(close.onClick, interact);
                    return;
                }
                else {
                    // Parented under this shop's window, so destroying the shop also removes it,
                    // while PopupClose destroys only this child.
                    openPopup = Instantiate(Resources.Load("UI/UI_RemoveAds"), transform.Find("UI Root/Window")) as GameObject;
                    EventDelegate interact = new EventDelegate(this, "ShopMenu");
                    UIButton buy = openPopup.transform.Find("Window/RemoveAds_Enter").GetComponent<UIButton>();
                    interact.parameters[0] = new EventDelegate.Parameter(buy.gameObject);
                    EventDelegate.Add(buy.onClick, interact);

                    EventDelegate popclose = new EventDelegate(this, "PopupClose");
                    UIButton Exit = openPopup.transform.Find("Window/RemoveAds_Exit").GetComponent<UIButton>();
                    EventDelegate.Add(Exit.onClick, popclose);
                }
                break;
            case "RemoveAds_Enter":
                Debug.Log("RemoveAds_Enter");
                if (!payStart) {
                    payStart = true;
                    paySuccess = false;

                    string data = string.Empty;
                    if (Application.platform == RuntimePlatform.Android) {
                        data = INI.s_AndroidID;
                    }
                    else {
                        data = INI.s_AppleID;
                    }
                    IABManager.getInstance.m_ItemID = 0;
                    IABManager.getInstance.BuyProductID(data, CallBackAIB);
                    PopupClose();
                    // The shop is deactivated rather than destroyed, so CallBackAIB can still run
                    // on it, and the result popup's Close destroys it afterwards.
                    gameObject.SetActive(false);
                }
                break;

            case "BG":
                Destroy(gameObject);
                break;

            default:
                break;
        }
    }

    void CallBackAIB(bool _isPurchase) {
        // Hides the purchase manager's Root child before the result popup is shown.
        IABManager.getInstance.transform.Find("Root").gameObject.SetActive(false);
        GameObject effect = Instantiate(Resources.Load("UI/UI_TextPopup")) as GameObject;
        int itemID = IABManager.getInstance.m_ItemID;
        if (_isPurchase && !paySuccess) {
            //구매처리
            paySuccess = true;
            AdsManager.AdsRemove = true;
            MainSystem.GameManager.GetComponent<AdsManager>().RequestBanner();
            effect.transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(102);  //결제 성공 표시
        }
        else {
            //구매 실패
            paySuccess = false;
            effect.transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(103);  //결제 실패 표시
        }

        UIButton yesBtn = effect.transform.Find("UI Root/BG").GetComponent<UIButton>();
        EventDelegate interact = new EventDelegate(this, "Close");
        interact.parameters[0] = new EventDelegate.Parameter(effect);
        EventDelegate.Add(yesBtn.onClick, interact);
    }

    /// <summary>
    /// Destroys the given popup and then the shop itself, so dismissing any message routed here
    /// also closes the shop.
    /// </summary>
    public void Close(GameObject obj) {
        if(obj != null) {
            Destroy(obj);
        }
        Destroy(gameObject);
    }

    public void PopupClose() {
        Destroy(openPopup);
        openPopup = null;
    }
}
