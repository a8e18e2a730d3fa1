/*
 * Drives the dress-up screen: Start wires NGUI buttons to OnButton, MenuButton and Close, then
 * AllClear dresses the character in defaults. Category buttons go through PartsButton, which
 * rebuilds a grid of item buttons for MainSystem.CurrentParts; item clicks reach SetCoordi, which
 * swaps sprites or spawns accessories for that current type. MenuButton handles full screen,
 * reset, save, the paged load list built by LoadSlot, and the two sliding menus, while Close
 * restores the layout, camera, load list and banner. State is shared through MainSystem and this
 * component's list and flag fields.
 */
using UnityEngine;
using System.Collections.Generic;
using Mt.Sdk.PluginUtils;
using Mt.Sdk.Billing;

public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Open/closed state of the two sliding menus; MenuButton picks each tween target from it and
    /// then flips it.
    /// </summary>
    bool partsListOpen = false;
    bool settingListOpen = false;
    /// <summary>
    /// True while the save-slot list is shown; MenuButton's Load case uses it to tell an open
    /// request from a slot pick.
    /// </summary>
    [System.NonSerialized]
    public bool SaveSlotOpen = false;
    /// <summary>
    /// Added to each new accessory's depth and then incremented, so later accessories draw above
    /// earlier ones.
    /// </summary>
    [System.NonSerialized]
    public int accessoryID = 0;

    /// <summary>
    /// Item buttons currently in the parts grid, destroyed and rebuilt each time a category is
    /// chosen.
    /// </summary>
    List<GameObject> partsUIList;
    /// <summary>
    /// Accessory objects on the character; SetCoordi caps its count at INI.AccessoryCount and
    /// AllClear destroys them and sets it to null.
    /// </summary>
    [System.NonSerialized]
    public List<GameObject> accList;
    /// <summary>
    /// Trash sprite shown while an accessory is pressed; its starting color is kept in defaultColor
    /// for SetImgColor.
    /// </summary>
    UISprite trashBox;
    Color defaultColor = Color.white;
    /// <summary>
    /// Save-slot buttons of the load list; null means LoadSlot must build them, and Close destroys
    /// them and nulls it.
    /// </summary>
    List<GameObject> loadSlotObj;

    GameObject leftUI, rightUI, closePopup;
    /// <summary>
    /// Zero-based page of the load list; each page shows INI.SaveSlotMax entries.
    /// </summary>
    int loadPage = 0;

	// Use this for initialization
	void Start () {
        
        // References go into MainSystem first because SetCoordi, Close and AllClear, called later,
        // find objects through them.
        MainSystem.GameManager = this;
        MainSystem.CharacterRoot = GameObject.Find("Character Root/Character");
        MainSystem.UIRoot = GameObject.Find("UI Root");

        trashBox = MainSystem.UIRoot.transform.Find("TrashBox").GetComponent<UISprite>();
        defaultColor = trashBox.color;

        UIButton[] partsBtns = MainSystem.UIRoot.transform.Find("UI/PartsList/Buttons").GetComponentsInChildren<UIButton>();
        // One delegate is shared by every parts button; NGUI's Add keeps a copy holding the
        // parameter set at that moment, so each button's click passes that button.
        EventDelegate eventDelegate = new EventDelegate(this, "OnButton");
        for (int i = 0; i < partsBtns.Length; i++)
        {
            eventDelegate.parameters[0] = new EventDelegate.Parameter(partsBtns[i].gameObject);
            EventDelegate.Add(partsBtns[i].onClick, eventDelegate);
        }

        // Menu buttons use the same shared-delegate pattern, routing to MenuButton with the
        // clicked object.
        UIButton[] menuBtns = MainSystem.UIRoot.transform.Find("SettingList/Buttons").GetComponentsInChildren<UIButton>();
        EventDelegate eventDelegate2 = new EventDelegate(this, "MenuButton");
        for (int i = 0; i < menuBtns.Length; i++)
        {
            eventDelegate2.parameters[0] = new EventDelegate.Parameter(menuBtns[i].gameObject);
            EventDelegate.Add(menuBtns[i].onClick, eventDelegate2);
        }

        // The two open buttons reuse eventDelegate2; MenuButton tells them apart by their object
        // names.
        UIButton partsOpen = MainSystem.UIRoot.transform.Find("UI/OpenPartsList").GetComponent<UIButton>();
        eventDelegate2.parameters[0] = new EventDelegate.Parameter(partsOpen.gameObject);
        EventDelegate.Add(partsOpen.onClick, eventDelegate2);

        UIButton settingOpen = MainSystem.UIRoot.transform.Find("OpenSettingList").GetComponent<UIButton>();
        eventDelegate2.parameters[0] = new EventDelegate.Parameter(settingOpen.gameObject);
        EventDelegate.Add(settingOpen.onClick, eventDelegate2);

        // Tapping the character's collider calls Close, which slides the UI back and restores the
        // camera.
        UIButton character = MainSystem.CharacterRoot.transform.parent.Find("Col").GetComponent<UIButton>();
        EventDelegate eventDelegate3 = new EventDelegate(this, "Close");
        EventDelegate.Add(character.onClick, eventDelegate3);

        MainSystem.UIRoot.transform.Find("SaveSlotList").gameObject.SetActive(false);

        accList = new List<GameObject>();

        // The UI camera is enabled and set to the full viewport, the same state Close restores
        // after full screen.
        Camera cam = MainSystem.UIRoot.GetComponentInChildren<Camera>();
        cam.enabled = true;
        cam.rect = new Rect(0, 0, 1, 1);

        // Saved outfits are loaded and the camera set up before AllClear applies the default parts
        // to the character.
        Utillity.LoadCoordination();
        MainSystem.cam.Init();
        AllClear();
    }

    /// <summary>
    /// Routes by the name prefix before '_': generated item buttons are named "PartsBtn_&lt;ID&gt;"
    /// and go to SetCoordi, all others are category buttons whose names must contain a '.'.
    /// </summary>
    public void OnButton(GameObject _obj)
    {
        string[] names = _obj.name.Split('_');
        if (names[0] == "PartsBtn")
        {
            ObjectButton(names);
        }
        else
        {
            PartsButton(_obj);
        }
    }

    void ObjectButton(string[] _names)
    {
        SetCoordi(_names);
    }

    /// <summary>
    /// Applies item _names[1], parsed as an int ID, to the part type in MainSystem.CurrentParts, so
    /// CurrentParts must be set first. Only a newly spawned accessory returns its transform; every
    /// other path returns null.
    /// </summary>
    public Transform SetCoordi(string[] _names)
    {
        // The node name is the enum value padded to two digits, a dot and the enum name; a value
        // of 7 named X would give "07.X".
        string objName = ((int)MainSystem.CurrentParts).ToString("00") + "." + MainSystem.CurrentParts.ToString();

        if (MainSystem.CurrentParts == ePARTS_TYPE.Accessory)
        {
            if(accList == null)
                accList = new List<GameObject>();

            // Below the limit a new accessory prefab is parented under the accessory node; at the
            // limit a text popup is shown instead and nothing is added.
            if (accList.Count < INI.AccessoryCount)
            {
                UISprite acc = (Instantiate(Resources.Load("UI/Accessory"), MainSystem.CharacterRoot.transform.Find(objName)) as GameObject).GetComponent<UISprite>();
                acc.spriteName = Table_Parts.Getins.GetImgName(int.Parse(_names[1]));
                acc.GetComponent<AccessoryMove>().SetDepth(acc.depth + accessoryID);
                accessoryID++;
                accList.Add(acc.gameObject);
                Utillity.SetID(int.Parse(_names[1]));
                SoundManager.GetInstance().PlayOneshot(1);
                // Offset by a random point in a circle whose radius is drawn from 0 to
                // INI.AccessoryRange, so repeated picks of one item land at scattered spots.
                acc.transform.localPosition += (Vector3)(Random.insideUnitCircle * Random.Range(0, INI.AccessoryRange));
                return acc.transform;
            }
            else
            {
                GameObject popup = Instantiate(Resources.Load("UI/UI_TextPopup")) as GameObject;
                popup.transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(2);

                UIButton closeBtn = popup.transform.Find("UI Root/BG").GetComponentInChildren<UIButton>();
                // The popup's close button calls Close with the popup itself, so Close destroys
                // it.
                EventDelegate eventDelegate = new EventDelegate(this, "Close");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(popup);
                EventDelegate.Add(closeBtn.onClick, eventDelegate);
                return null;
            }
        }
        else
        {
            SoundManager.GetInstance().PlayOneshot(2);
            UISprite cur;
            // The background node sits under Character Root rather than under the character, so it
            // is found from the scene root.
            if (MainSystem.CurrentParts == ePARTS_TYPE.BG)
            {
                cur = GameObject.Find("Character Root/" + objName).GetComponent<UISprite>();
            }
            else
            {
                cur = MainSystem.CharacterRoot.transform.Find(objName).GetComponent<UISprite>();
            }

            // Body items change only the sprite tint, taken from the row's body color; other types
            // swap the sprite name.
            if (MainSystem.CurrentParts == ePARTS_TYPE.Body)
            {
                cur.color = Table_Parts.Getins.pdic[int.Parse(_names[1])].body;
            }
            else
            {
                cur.spriteName = Table_Parts.Getins.GetImgName(int.Parse(_names[1]));
                // Hair is drawn in two layers: an image name N becomes N_T on this sprite and N_B
                // on its child named after this sprite plus "_B".
                if (MainSystem.CurrentParts == ePARTS_TYPE.Hair)
                {
                    string spriteName = cur.spriteName;
                    cur.spriteName = spriteName + "_T";
                    string str = "_B";
                    cur.transform.Find(cur.name + str).GetComponent<UISprite>().spriteName = spriteName + str;
                }
            }
            Utillity.SetID(int.Parse(_names[1]));
            return null;
        }
    }

    /// <summary>
    /// Handles category buttons; the text after the first '.' in the object name picks the
    /// category.
    /// </summary>
    void PartsButton(GameObject _obj)
    {
        SoundManager.GetInstance().PlayOneshot(2);
        // The Shop button opens a shop popup whose buttons all route to that popup's
        // ShopManager.ShopMenu with the clicked button.
        if (_obj.name.Split('.')[1] == "Shop")
        {
            GameObject popup = Instantiate(Resources.Load("UI/UI_ShopPopup")) as GameObject;
            popup.transform.Find("UI Root/Window/RemoveAds/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(100);
            popup.transform.Find("UI Root/Window/RemoveAds/text_price").GetComponent<UILabel>().text = Table_Text.Getins.Text(150);
            UIButton[] btns = popup.GetComponentsInChildren<UIButton>();
            EventDelegate eventDelegate = new EventDelegate(popup.GetComponent<ShopManager>(), "ShopMenu");
            for (int i = 0; i < btns.Length; i++)
            {
                eventDelegate.parameters[0] = new EventDelegate.Parameter(btns[i].gameObject);
                EventDelegate.Add(btns[i].onClick, eventDelegate);
            }
        }
        else
        {
            // Old grid buttons are destroyed before the list is replaced, so only one category's
            // items exist at a time.
            if (partsUIList != null)
            {
                for (int i = 0; i < partsUIList.Count; i++)
                {
                    Destroy(partsUIList[i].gameObject);
                }
                partsUIList.Clear();
                partsUIList = null;
            }
            partsUIList = new List<GameObject>();

            // Enum.Parse throws if the name part is not an ePARTS_TYPE name, so category button
            // names must match the enum exactly.
            MainSystem.CurrentParts = (ePARTS_TYPE)System.Enum.Parse(typeof(ePARTS_TYPE), _obj.name.Split('.')[1]);

            // At the rest position (8,0,0) the UI and character slide aside to open the list;
            // Close moves them back.
            if (MainSystem.CharacterRoot.transform.localPosition == new Vector3(8, 0, 0))
            {
                SoundManager.GetInstance().PlayOneshot(4);
                MainSystem.UIRoot.transform.Find("UI").localPosition = new Vector3(-180, 0, 0);
                MainSystem.CharacterRoot.transform.localPosition = new Vector3(-70, 0, 0);
            }

            GameObject obj = MainSystem.UIRoot.transform.Find("UI/List").gameObject;
            Transform grid = obj.transform.Find("Grid");
            Table_Parts p = Table_Parts.Getins;
            GameObject btnObj = null;

            // A running SpringPanel is disabled so it can't pull the grid away from the reset
            // scroll position set next.
            if (grid.GetComponent<SpringPanel>())
                grid.GetComponent<SpringPanel>().enabled = false;
            grid.GetComponent<UIPanel>().clipOffset = new Vector2(90, -390);
            grid.transform.localPosition = Vector3.zero;

            // Two columns: for i = 3 the button goes to column 3 % 2 = 1 and row 3 / 2 = 1, offset
            // from a margin of 28% of the list sprite width.
            int width = 2;
            for (int i = 0; i < p.pdic.Count; i++)
            {
                btnObj = Instantiate(Resources.Load("UI/UI_PartsBtn") as GameObject);
                btnObj.name = "PartsBtn_" + p.pdic[i].ID.ToString();

                btnObj.GetComponent<UIDragScrollView>().scrollView = obj.GetComponent<UIScrollView>();

                UISprite img = btnObj.transform.Find("Img").GetComponent<UISprite>();
                btnObj.transform.parent = grid;

                float per = obj.GetComponent<UISprite>().width * 0.28f;

                btnObj.transform.localPosition = new Vector3(per, -per) + new Vector3((img.width + 14.5f) * (i % width), -(img.height + 10) * (i / width), 0);
                btnObj.transform.rotation = Quaternion.identity;
                btnObj.transform.localScale = Vector3.one;

                EventDelegate eventDelegate = new EventDelegate(this, "OnButton");
                eventDelegate.parameters[0] = new EventDelegate.Parameter(btnObj.gameObject);
                EventDelegate.Add(btnObj.GetComponent<UIButton>().onClick, eventDelegate);

                // The color list ends at the first row whose body is Color.black, the PartsData
                // default, so only rows before it get buttons.
                if (MainSystem.CurrentParts == ePARTS_TYPE.Body)
                {
                    if (p.pdic[i].body == Color.black)
                    {
                        Destroy(btnObj);
                        break;
                    }
                    img.spriteName = "UI_SKIN";
                    img.color = p.pdic[i].body;
                }
                else
                {
                    string spriteName = p.GetImgName(p.pdic[i].ID);
                    // Rows with no image ("0" or null) get no button; a name missing from the
                    // atlas shows the UI_REMOVE sprite instead.
                    if (spriteName == "0" || spriteName == null)
                    {
                        Destroy(btnObj);
                        continue;
                    }
                    if (img.atlas.GetSprite(spriteName) != null)
                        img.spriteName = spriteName;
                    else
                        img.spriteName = "UI_REMOVE";
                }
                img.MakePixelPerfect();
                partsUIList.Add(btnObj);
            }
        }
    }

    /// <summary>
    /// Shared close handler for popups and the character tap: destroys obj when given, then
    /// restores the camera, layout, load list and banner, so MenuButton also calls it as a reset
    /// step before other actions.
    /// </summary>
    public void Close(GameObject obj)
    {
        if (obj != null)
        {
            Destroy(obj);
        }

        Camera cam = MainSystem.UIRoot.GetComponentInChildren<Camera>();
        cam.enabled = true;
        cam.rect = new Rect(0, 0, 1, 1);

        // The slide sound and move back happen only when the character is away from its rest
        // position.
        if (MainSystem.CharacterRoot.transform.localPosition != new Vector3(8, 0, 0))
        {
            SoundManager.GetInstance().PlayOneshot(4);
            MainSystem.UIRoot.transform.Find("UI").localPosition = Vector3.zero;
            MainSystem.CharacterRoot.transform.localPosition = new Vector3(8, 0, 0);
        }

        if (loadSlotObj != null)
        {
            foreach (GameObject go in loadSlotObj)
            {
                Destroy(go);
            }
            loadSlotObj = null;
        }

        MainSystem.UIRoot.transform.Find("SaveSlotList").gameObject.SetActive(false);
        SaveSlotOpen = false;
        GetComponent<AdsManager>().BannerShow();

    }

    /// <summary>
    /// Walks part types from value 1 up to the number of enum names, setting CurrentParts before
    /// each step because SetCoordi reads it.
    /// </summary>
    public void AllClear()
    {
        for (int i = 1; i <= System.Enum.GetNames(typeof(ePARTS_TYPE)).Length; i++)
        {
            MainSystem.CurrentParts = (ePARTS_TYPE)i;
            // Accessories are removed by destroying their objects and emptying the saved ID and
            // position lists; SetCoordi recreates accList on the next pick.
            if (MainSystem.CurrentParts == ePARTS_TYPE.Accessory)
            {
                if (accList != null)
                {
                    for (int j = 0; j < accList.Count; j++)
                    {
                        Destroy(accList[j].gameObject);
                    }
                    accList.Clear();
                    accList = null;
                }

                if (MainSystem.curCoordi.accessory != null)
                {
                    MainSystem.curCoordi.accessory.Clear();
                }
                if (MainSystem.curCoordi.accPos != null)
                {
                    MainSystem.curCoordi.accPos.Clear();
                }
            }
            else
            {
                // Each other type starts a fresh SaveData and applies the ID Utillity.GetID
                // returns for -1; SetCoordi reads only names[1], so the empty first entry is
                // unused.
                MainSystem.curCoordi = new SaveData();
                string[] names = new string[] { string.Empty, Utillity.GetID(-1).ToString() };
                SetCoordi(names);

            }
        }
    }


    /// <summary>
    /// Dispatches on the object name before '_'; save slots are named "Load_&lt;ID&gt;", so a slot
    /// click arrives as the Load case with the ID in names[1].
    /// </summary>
    public void MenuButton(GameObject obj)
    {
        TweenPosition tween = null;
        string[] names = obj.name.Split('_');
        switch (names[0])
        {
            // Close runs first, then the UI camera is turned off and the banner hidden; the next
            // Close call turns the camera back on.
            case "FullScreen":
                Close(null);
                Camera cam = MainSystem.UIRoot.GetComponentInChildren<Camera>();
                cam.enabled = false;
                GetComponent<AdsManager>().BannerHide();
                break;
            case "Reset":
                AllClear();
                Close(null);
                break;
            case "Setting":
                SettingPopup setObj = (Instantiate(Resources.Load("UI/UI_SettingPopup")) as GameObject).GetComponent<SettingPopup>();
                setObj.Init();
                break;
            case "Load":
                GameObject go = MainSystem.UIRoot.transform.Find("SaveSlotList").gameObject;

                // With the list open, the bare Load button returns without toggling, while a slot
                // stores its saved ID as CurrentSlot, opens the load popup and hides the list.
                if (SaveSlotOpen)
                {
                    if (names.Length == 1)
                        return;
                    MainSystem.CurrentSlot = int.Parse(names[1]);
                    
                    LoadPopup loadObj = (Instantiate(Resources.Load("UI/UI_LoadPopup")) as GameObject).GetComponent<LoadPopup>();
                    loadObj.Init();
                    go.SetActive(false);
                }
                else
                {
                    // Opening: Close clears old slots, paging restarts at 0 and the list shows
                    // only when LoadSlot finds data. Trace: with data, SaveSlotOpen becomes false
                    // and then flips to true; with none, it becomes true and then flips to false.
                    Close(null);
                    loadPage = 0;
                    bool value = LoadSlot();
                    if (value)
                        go.SetActive(true);

                    SaveSlotOpen = !value;
                }
                SaveSlotOpen = !SaveSlotOpen;

                break;
            case "Left":
                loadPage--;
                LoadSlot();

                break;
            case "Right":
                loadPage++;
                LoadSlot();
                break;
            case "Save":

                // At INI.SaveSlotCount saved outfits a text popup refuses the save; otherwise the
                // save popup opens.
                if (MainSystem.coordinateData.Count >= INI.SaveSlotCount)
                {
                    GameObject popup = Instantiate(Resources.Load("UI/UI_TextPopup")) as GameObject;
                    popup.transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(2);

                    UIButton closeBtn = popup.transform.Find("UI Root/BG").GetComponentInChildren<UIButton>();
                    EventDelegate eventDelegate = new EventDelegate(this, "Close");
                    eventDelegate.parameters[0] = new EventDelegate.Parameter(popup);
                    EventDelegate.Add(closeBtn.onClick, eventDelegate);
                }
                else
                {
                    SavePopup saveObj = (Instantiate(Resources.Load("UI/UI_SavePopup")) as GameObject).GetComponent<SavePopup>();
                    saveObj.Init();
                    Close(null);
                }
                break;
            case "OpenPartsList":
                // The tween component is added on first use and reused after that.
                tween = MainSystem.UIRoot.transform.Find("UI/PartsList/Buttons").gameObject.GetComponent<TweenPosition>();
                if (tween == null)
                    tween = MainSystem.UIRoot.transform.Find("UI/PartsList/Buttons").gameObject.AddComponent<TweenPosition>();
                SoundManager.GetInstance().PlayOneshot(5);
                // From is the current position, so toggling mid-animation continues from where the
                // panel is; opening targets zero, closing a fixed offset.
                if (partsListOpen)
                {
                    tween.from = tween.transform.localPosition;
                    tween.to = new Vector3(0, 24 * 27.5f, 0);
                }
                else
                {
                    tween.from = tween.transform.localPosition;
                    tween.to = Vector3.zero;
                }
                partsListOpen = !partsListOpen;
                // Duration grows with the button count, e.g. 6 buttons take 6 × INI.MenuOpenSpeed;
                // ResetToBeginning lets the finished tween play again.
                tween.duration = INI.MenuOpenSpeed * tween.GetComponentsInChildren<UIButton>().Length;
                tween.ResetToBeginning();
                tween.PlayForward();
                // The arrow image flips on each toggle to match the new direction.
                UISprite img = obj.transform.Find("Img").GetComponent<UISprite>();
                if (img.flip == UIBasicSprite.Flip.Nothing)
                    img.flip = UIBasicSprite.Flip.Vertically;
                else
                    img.flip = UIBasicSprite.Flip.Nothing;
                break;
            case "OpenSettingList":
                tween = MainSystem.UIRoot.transform.Find("SettingList/Buttons").gameObject.GetComponent<TweenPosition>();
                if (tween == null)
                    tween = MainSystem.UIRoot.transform.Find("SettingList/Buttons").gameObject.AddComponent<TweenPosition>();
                SoundManager.GetInstance().PlayOneshot(5);
                if (settingListOpen)
                {
                    tween.from = tween.transform.localPosition;
                    tween.to = new Vector3(0, -24 * 13.75f, 0);
                }
                else
                {
                    tween.from = tween.transform.localPosition;
                    tween.to = Vector3.zero;
                }
                settingListOpen = !settingListOpen;
                tween.duration = INI.MenuOpenSpeed * tween.GetComponentsInChildren<UIButton>().Length;
                tween.ResetToBeginning();
                tween.PlayForward();
                img = obj.transform.Find("Img").GetComponent<UISprite>();
                if (img.flip == UIBasicSprite.Flip.Nothing)
                    img.flip = UIBasicSprite.Flip.Vertically;
                else
                    img.flip = UIBasicSprite.Flip.Nothing;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fills the load list for loadPage and returns false, leaving it untouched, when there is no
    /// saved data; entry INI.SaveSlotMax * loadPage + i goes into slot i.
    /// </summary>
    bool LoadSlot()
    {
        //불러온 캐릭터 없을 때 return false;
        if (MainSystem.coordinateData.Count == 0)
        {
            return false;
        }

        //최초 실행시
        if (loadSlotObj == null)
        {
            // The Left and Right arrows are wired to MenuButton here, and one slot prefab is made
            // per position; positions without data are destroyed, so loadSlotObj holds only filled
            // slots.
            Transform SaveSlot = MainSystem.UIRoot.transform.Find("SaveSlotList").gameObject.transform;
            EventDelegate eventDelegate = new EventDelegate(this, "MenuButton");

            leftUI = SaveSlot.Find("Left").gameObject;
            eventDelegate.parameters[0] = new EventDelegate.Parameter(leftUI);
            EventDelegate.Add(leftUI.GetComponent<UIButton>().onClick, eventDelegate);

            rightUI = SaveSlot.Find("Right").gameObject;
            eventDelegate.parameters[0] = new EventDelegate.Parameter(rightUI);
            EventDelegate.Add(rightUI.GetComponent<UIButton>().onClick, eventDelegate);


            loadSlotObj = new List<GameObject>();
            for (int i = 0; i < INI.SaveSlotMax; i++)
            {
                GameObject go = Instantiate(Resources.Load("UI/UI_SaveSlot") as GameObject, SaveSlot);

                if (INI.SaveSlotMax * loadPage + i < MainSystem.coordinateData.Count)
                {
                    // Slots sit 130 units apart from x = -195; slot 2 lands at -195 + 260 = 65.
                    go.transform.localPosition = new Vector3(-195f, 0, 0) + Vector3.right * 130 * i;
                    SaveData data = MainSystem.coordinateData[INI.SaveSlotMax * loadPage + i];

                    go.transform.name = "Load_" + data.ID;
                    eventDelegate.parameters[0] = new EventDelegate.Parameter(go);
                    EventDelegate.Add(go.GetComponent<UIButton>().onClick, eventDelegate);
                    go.GetComponentInChildren<UILabel>().text = data.name;
                    // Each slot shows the saved name and the outfit's top image as its thumbnail.
                    go.transform.Find("Img").GetComponent<UISprite>().spriteName = Table_Parts.Getins.GetImgName(data.top, ePARTS_TYPE.Top);
                    loadSlotObj.Add(go);
                }
                else
                {
                    Destroy(go);
                }
            }
        }
        else //기존에 생성된 슬롯이 있을 때
        {
            // Later pages reuse the slots built earlier, relabeling those with data and hiding the
            // rest.
            for (int i = 0; i < INI.SaveSlotMax; i++)
            {
                if (INI.SaveSlotMax * loadPage + i < MainSystem.coordinateData.Count)
                {
                    loadSlotObj[i].SetActive(true);
                    SaveData data = MainSystem.coordinateData[INI.SaveSlotMax * loadPage + i];
                    loadSlotObj[i].transform.name = "Load_" + data.ID;
                    loadSlotObj[i].GetComponentInChildren<UILabel>().text = data.name;
                    loadSlotObj[i].transform.Find("Img").GetComponent<UISprite>().spriteName = Table_Parts.Getins.GetImgName(data.top, ePARTS_TYPE.Top);
                }
                else
                {
                    loadSlotObj[i].SetActive(false);
                }
            }
        }


        // Last page index: with 7 outfits and 4 slots per page, (7 - 1) / 4 = 1, so pages 0 and 1
        // exist.
        int maxPage = (MainSystem.coordinateData.Count - 1) / INI.SaveSlotMax;
        Debug.Log("maxnum : " + MainSystem.coordinateData.Count+" - "+maxPage);
        #region 방향표시
        // Arrows hide at the ends; on a single page both hide since loadPage is 0 and equals
        // maxPage.
        if (loadPage == maxPage)
        {
            rightUI.SetActive(false);
        }
        if (loadPage > 0 && !leftUI.activeSelf)
        {
            leftUI.SetActive(true);
        }
        if (loadPage == 0)
        {
            leftUI.SetActive(false);
        }
        if (loadPage < maxPage && !rightUI.activeSelf)
        {
            rightUI.SetActive(true);
        }
        #endregion


        return true;
    }

    /// <summary>
    /// Shows the trash box only while an accessory is being pressed, as tracked by
    /// AccessoryMove.isPress.
    /// </summary>
    void FixedUpdate()
    {
        if (AccessoryMove.isPress)
        {
            trashBox.gameObject.SetActive(true);
        }
        else
        {
            trashBox.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The Cancel button toggles a close popup, created on first press and then shown or hidden on
    /// later presses.
    /// </summary>
    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            if (closePopup == null)
            {
                closePopup = Instantiate(Resources.Load("UI/UI_ClosePopup")) as GameObject;
                closePopup.GetComponent<ClosePopup>().Init();
            }
            else if (closePopup.activeInHierarchy)
            {
                closePopup.SetActive(false);
            }
            else
            {
                closePopup.SetActive(true);
            }
        }
    }

    /// <summary>
    /// White while isTrigger is true, otherwise the color the trash box had at Start.
    /// </summary>
    public void SetImgColor(bool isTrigger)
    {
        if (isTrigger)
        {
            trashBox.color = Color.white;
        }
        else
        {
            trashBox.color = defaultColor;
        }
    }
}
