/*
 * Drives each player-facing feature end to end. Every test first calls Game.Boot (or Game.Fresh
 * for the store calls), sends player commands such as click, press, drag, release, type, slide,
 * wait and back as strings through Game.Do, and then checks sprites, texts, transforms,
 * MainSystem's outfit state and the save file. Scene paths are built from the Game.Body,
 * Game.Parts, Game.Grid, Game.Menu and Game.Accessory prefixes. State such as
 * MainSystem.curCoordi, AdsManager.AdsRemove and FakeStore.Paid is static and shared, so each test
 * sets up what it needs before asserting.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One test for each thing the game offers, each driven through the player's commands.</summary>
public class JobTests
{
    [Fact]
    public void StartGame_BootsThroughTheTitleIntoTheDressedGameScene()
    {
        // With toGame: false the boot stops at the title scene. The action given to Boot sets the
        // system language, which decides the Setting popup's text checked further down.
        Game.Boot(() => Application.systemLanguage = SystemLanguage.Japanese, toGame: false);
        AudioSource music = SoundManager.GetInstance().GetComponent<AudioSource>();
        // All three must hold together: the title scene's background music is the clip named
        // Music, set to loop and already playing.
        Assert.True(music.clip.name == "Music" && music.loop && music.isPlaying);
        Assert.NotNull(Game.Find("GameCamera(Clone)/Camera"));
        Assert.Equal("Title_2", Game.Sprite("TitleScene/Title"));
        // The fade-out has revealed the new scene.
        Assert.Equal(0, Game.Get<UIPanel>("FadeOut").alpha, 3);

        // Clicking the title background enters the game scene. After one wait step the fade panel
        // is back at alpha 0 and the character wears the default outfit.
        Game.Do("click TitleScene/BG", "wait 1");
        Assert.Equal(0, Game.Get<UIPanel>("FadeOut").alpha, 3);
        Assert.Equal("Face_0", Game.Sprite(Game.Body + "01.Face"));
        Assert.Equal("Hair_1_T", Game.Sprite(Game.Body + "02.Hair"));
        Assert.Equal("Hair_1_B", Game.Sprite(Game.Body + "02.Hair/02.Hair_B"));
        // Substring(3) drops the two-digit prefix and the dot, so "03.Top" expects the sprite
        // "Top_1".
        foreach (string part in new[] { "03.Top", "04.Bottom", "05.Socks", "06.Shoes" })
            Assert.Equal(part.Substring(3) + "_1", Game.Sprite(Game.Body + part));
        Assert.Equal(new Color(1, 0.87f, 0.77f), Game.Get<UISprite>(Game.Body + "08.Body").color);
        Assert.Equal("BG_6", Game.Sprite("Character Root/09.BG"));
        // The banner is already loaded and shown as soon as the game scene is up.
        Assert.True(Game.Banner.loaded && Game.Banner.shown);
        // The texts follow the system language.
        Game.Do("click " + Game.Menu + "Setting");
        Assert.Equal("閉じる", Game.Text("UI_SettingPopup(Clone)/UI Root/Window/Close/Text"));

        // A device whose locale writes decimals with ',' reads the same skin colour from the table.
        Game.Boot(() => CultureInfo.CurrentCulture = new CultureInfo("de-DE"));
        // The colour is read again after a boot under de-DE and must still be (1, 0.87, 0.77), so
        // the table's decimals are read the same way whatever the current culture is.
        Assert.Equal(new Color(1, 0.87f, 0.77f), Game.Get<UISprite>(Game.Body + "08.Body").color);
    }

    [Fact]
    public void BrowsePartType_FillsTheGridAndReplacesItWithTheNextType()
    {
        Game.Boot();
        // Opening a part type shifts the character 70 units to the left and the UI 180 units to
        // the left. Clicking the character later undoes both shifts.
        Game.Do("click " + Game.Parts + "03.Top");
        Assert.Equal(new Vector3(-70, 0, 0), MainSystem.CharacterRoot.transform.localPosition);
        Assert.Equal(new Vector3(-180, 0, 0), Game.Find("UI Root/UI").transform.localPosition);
        // ID 0 has no top; Top_7 is not in the atlas.
        Assert.Equal(new[] { "PartsBtn_1", "PartsBtn_2", "PartsBtn_3", "PartsBtn_4", "PartsBtn_5", "PartsBtn_6", "PartsBtn_7" }, Game.Children("UI Root/UI/List/Grid"));
        // Button names carry the item ID, so PartsBtn_6 shows Top_6.
        Assert.Equal("Top_6", Game.Sprite(Game.Grid + "PartsBtn_6/Img"));
        Assert.Equal("UI_REMOVE", Game.Sprite(Game.Grid + "PartsBtn_7/Img"));

        // Switching to Body replaces the grid rather than adding to it: the seven top buttons are
        // gone and only skin buttons 0 to 3 remain.
        Game.Do("click " + Game.Parts + "08.Body");
        // The skin list stops at the first row without a colour.
        Assert.Equal(new[] { "PartsBtn_0", "PartsBtn_1", "PartsBtn_2", "PartsBtn_3" }, Game.Children("UI Root/UI/List/Grid"));
        // Skin buttons share the UI_SKIN sprite and differ only by tint. ID 2 is tinted (0.87,
        // 0.68, 0.55), the same colour the body takes when that skin is worn.
        Assert.Equal("UI_SKIN", Game.Sprite(Game.Grid + "PartsBtn_2/Img"));
        Assert.Equal(new Color(0.87f, 0.68f, 0.55f), Game.Get<UISprite>(Game.Grid + "PartsBtn_2/Img").color);
    }

    [Fact]
    public void WearPart_PutsTheItemOnAndRecordsItsId()
    {
        Game.Boot();
        // Each pair of clicks opens a part type and wears item N from its grid: hair 3, skin 2 and
        // background 4.
        Game.Do("click " + Game.Parts + "02.Hair", "click " + Game.Grid + "PartsBtn_3",
            "click " + Game.Parts + "08.Body", "click " + Game.Grid + "PartsBtn_2",
            "click " + Game.Parts + "09.BG", "click " + Game.Grid + "PartsBtn_4");
        Assert.Equal("Hair_3_T", Game.Sprite(Game.Body + "02.Hair"));
        Assert.Equal("Hair_3_B", Game.Sprite(Game.Body + "02.Hair/02.Hair_B"));
        Assert.Equal(new Color(0.87f, 0.68f, 0.55f), Game.Get<UISprite>(Game.Body + "08.Body").color);
        Assert.Equal("BG_4", Game.Sprite("Character Root/09.BG"));
        // The worn IDs land in MainSystem.curCoordi, the record that saving writes out.
        Assert.True(MainSystem.curCoordi.hair == 3 && MainSystem.curCoordi.body == 2 && MainSystem.curCoordi.bg == 4);
    }

    [Fact]
    public void Accessories_AreAddedDraggedAndThrownIntoTheTrashBox()
    {
        Game.Boot();
        // Two accessory picks add two objects rather than one replacing the other.
        Game.Do("click " + Game.Parts + "07.Accessory", "click " + Game.Grid + "PartsBtn_2", "click " + Game.Grid + "PartsBtn_3");
        List<GameObject> accessories = MainSystem.GameManager.accList;
        Assert.Equal(2, accessories.Count);
        // The accessory added later is drawn above the earlier one.
        Assert.True(accessories[1].GetComponent<UISprite>().depth > accessories[0].GetComponent<UISprite>().depth);
        // Accessory IDs are recorded in the order they were picked.
        Assert.Equal(new List<int> { 2, 3 }, MainSystem.curCoordi.accessory);

        Vector3 start = accessories[0].transform.localPosition;
        // Pressing an accessory brings up the trash box. After a drag of (0, -30) the accessory's
        // localPosition still equals start.
        Game.Do("press " + Game.Accessory, "drag " + Game.Accessory + " 0 -30");
        Assert.Equal(start, accessories[0].transform.localPosition);
        Assert.NotNull(Game.Find("UI Root/TrashBox"));
        // A drag of (70, -370) takes the accessory over the trash box, which then turns white.
        Game.Do("drag " + Game.Accessory + " 70 -370");
        Assert.Equal(Color.white, Game.Get<UISprite>("UI Root/TrashBox").color);

        // Releasing over the trash box removes the first accessory (ID 2) from both accList and
        // curCoordi, leaves ID 3, and hides the trash box again.
        Game.Do("release " + Game.Accessory);
        Assert.Single(accessories);
        Assert.Equal(new List<int> { 3 }, MainSystem.curCoordi.accessory);
        Assert.Null(Game.Find("UI Root/TrashBox"));
    }

    [Fact]
    public void PanelsAndViews_SlideFlipGoFullScreenAndReset()
    {
        Game.Boot();
        // OpenPartsList toggles. The first click slides the buttons to zero and flips the arrow
        // vertically; the second click slides them back to (0, 660) and clears the flip.
        Game.Do("click UI Root/UI/OpenPartsList");
        Assert.Equal(Vector3.zero, Game.Find("UI Root/UI/PartsList/Buttons").transform.localPosition);
        Assert.Equal(UIBasicSprite.Flip.Vertically, Game.Get<UISprite>("UI Root/UI/OpenPartsList/Img").flip);
        Game.Do("click UI Root/UI/OpenPartsList", "click UI Root/OpenSettingList");
        Assert.Equal(new Vector3(0, 660, 0), Game.Find("UI Root/UI/PartsList/Buttons").transform.localPosition);
        Assert.Equal(UIBasicSprite.Flip.Nothing, Game.Get<UISprite>("UI Root/UI/OpenPartsList/Img").flip);
        Assert.Equal(Vector3.zero, Game.Find("UI Root/SettingList/Buttons").transform.localPosition);

        // Clicking the character's collider closes the open part grid: the character goes back to
        // (8, 0, 0) and the UI to zero.
        Game.Do("click " + Game.Parts + "02.Hair", "click Character Root/Col");
        Assert.Equal(new Vector3(8, 0, 0), MainSystem.CharacterRoot.transform.localPosition);
        Assert.Equal(Vector3.zero, Game.Find("UI Root/UI").transform.localPosition);

        // Full screen turns off the UI camera and hides the banner. A click on the character
        // brings both back.
        Game.Do("click " + Game.Menu + "FullScreen");
        Assert.False(Game.Get<Camera>("UI Root/Camera").enabled);
        Assert.False(Game.Banner.shown);
        Game.Do("click Character Root/Col");
        Assert.True(Game.Get<Camera>("UI Root/Camera").enabled && Game.Banner.shown);

        // Reset follows a hair change and an added accessory. The ?? lets the accessory list count
        // as cleared whether it ends up empty or null.
        Game.Do("click " + Game.Parts + "02.Hair", "click " + Game.Grid + "PartsBtn_3", "click " + Game.Parts + "07.Accessory", "click " + Game.Grid + "PartsBtn_2", "click " + Game.Menu + "Reset");
        Assert.Equal("Hair_1_T", Game.Sprite(Game.Body + "02.Hair"));
        Assert.Empty(Game.Children(Game.Body + "07.Accessory"));
        Assert.Empty(MainSystem.curCoordi.accessory ?? new List<int>());
    }

    [Fact]
    public void SaveOutfit_AppendsItToTheSaveFile()
    {
        Game.Boot();
        // The typed name holds a comma so that the save row's handling of it gets tested.
        Game.Do("click " + Game.Menu + "Save", "type Red, dress");
        Assert.Equal("Red, dress", Game.Text("UI_SavePopup(Clone)/UI Root/Window/Filename/text"));
        Game.Do("click UI_SavePopup(Clone)/UI Root/Window/Enter");
        Assert.Equal("Saved.", Game.Text("UI_TextPopup(Clone)/UI Root/Window/text"));
        // The name is written raw, commas included. After one save the file has four lines, and
        // index 3 is the new row.
        Assert.Equal("0,Red, dress,0,1,1,1,1,1,,0,6", File.ReadAllLines(Game.SaveFile)[3]);
        // The comma in the name survives the reload.
        Assert.True(MainSystem.coordinateData[0].name == "Red, dress" && MainSystem.coordinateData[0].top == 1);

        // Exit in the save popup closes it without writing, so the file stays at four lines.
        Game.Do("click UI_TextPopup(Clone)/UI Root/BG", "click " + Game.Menu + "Save", "type Other", "click UI_SavePopup(Clone)/UI Root/Window/Exit");
        Assert.False(Game.Exists("UI_SavePopup(Clone)"));
        Assert.Equal(4, File.ReadAllLines(Game.SaveFile).Length);
    }

    [Fact]
    public void LoadOutfit_DressesTheSavedOutfitWithItsAccessories()
    {
        // On a device whose locale writes decimals with ',', the accessory's place still comes back.
        Game.Boot(() => CultureInfo.CurrentCulture = new CultureInfo("de-DE"));
        // With nothing saved, Load opens no slot list.
        Game.Do("click " + Game.Menu + "Load");
        Assert.Null(Game.Find("UI Root/SaveSlotList"));

        Game.Do("click " + Game.Parts + "02.Hair", "click " + Game.Grid + "PartsBtn_3", "click " + Game.Parts + "07.Accessory", "click " + Game.Grid + "PartsBtn_2");
        // The accessory's place is kept so it can be compared after loading under the de-DE
        // culture.
        Vector3 place = MainSystem.GameManager.accList[0].transform.localPosition;
        // Resetting after the save puts hair back to 1, so the load that follows has something to
        // change.
        Game.Do("click " + Game.Menu + "Save", "type Look", "click UI_SavePopup(Clone)/UI Root/Window/Enter", "click UI_TextPopup(Clone)/UI Root/BG", "click " + Game.Menu + "Reset");

        Game.Do("click " + Game.Menu + "Load");
        // Each slot shows the outfit's name and a thumbnail of its top, here Top_1.
        Assert.Equal("Look", Game.Text("UI Root/SaveSlotList/Load_0/Name"));
        Assert.Equal("Top_1", Game.Sprite("UI Root/SaveSlotList/Load_0/Img"));
        Game.Do("click UI Root/SaveSlotList/Load_0");
        Assert.Equal("Look - load this outfit?", Game.Text("UI_LoadPopup(Clone)/UI Root/Window/text"));
        // Exit in the load confirmation leaves the reset outfit on.
        Game.Do("click UI_LoadPopup(Clone)/UI Root/Window/Exit");
        Assert.Equal("Hair_1_T", Game.Sprite(Game.Body + "02.Hair"));

        // Enter applies the saved outfit: hair 3 and accessory Acc_2 back at its saved place.
        Game.Do("click " + Game.Menu + "Load", "click UI Root/SaveSlotList/Load_0", "click UI_LoadPopup(Clone)/UI Root/Window/Enter");
        Assert.Equal("Hair_3_T", Game.Sprite(Game.Body + "02.Hair"));
        Assert.Equal(place, Game.Find(Game.Accessory).transform.localPosition);
        Assert.Equal("Acc_2", Game.Sprite(Game.Accessory));
    }

    [Fact]
    public void DeleteSavedOutfit_AfterHoldingItsSlot()
    {
        // The action seeds two saved outfits, A in slot 0 and B in slot 1, before boot.
        Game.Boot(() => Game.Saved("A", "B"));
        // Holding slot 1 through one wait step closes the list and asks whether to delete B.
        Game.Do("click " + Game.Menu + "Load", "press UI Root/SaveSlotList/Load_1", "wait 1");
        Assert.Null(Game.Find("UI Root/SaveSlotList"));
        Assert.Equal("B - delete this outfit?", Game.Text("UI_RemovePopup(Clone)/UI Root/Window/text"));
        Game.Do("click UI_RemovePopup(Clone)/UI Root/Window/Exit");
        Assert.False(Game.Exists("UI_RemovePopup(Clone)"));
        Assert.Equal(2, MainSystem.coordinateData.Count);

        // Deleting A leaves B as the only row, written as slot 0, so the file is back to four
        // lines.
        Game.Do("click " + Game.Menu + "Load", "press UI Root/SaveSlotList/Load_0", "wait 1", "click UI_RemovePopup(Clone)/UI Root/Window/Enter");
        string[] lines = File.ReadAllLines(Game.SaveFile);
        Assert.Equal(4, lines.Length);
        Assert.StartsWith("0,B,", lines[3]);
    }

    [Fact]
    public void Settings_SetTheVolumesAndQuit()
    {
        Game.Boot();
        const string window = "UI_SettingPopup(Clone)/UI Root/Window/";
        Game.Do("click " + Game.Menu + "Setting");
        Assert.Equal("Exit", Game.Text(window + "Exit/Text"));
        Assert.Equal("Close", Game.Text(window + "Close/Text"));
        // The BGM slider applies to the music source at once. The EF value shows up on the next
        // effect.
        Game.Do("slide " + window + "EF 0.25", "slide " + window + "BGM 0.5");
        Assert.Equal(0.5f, SoundManager.GetInstance().GetComponent<AudioSource>().volume);
        Game.Do("click " + window + "Close");
        Assert.False(Game.Exists("UI_SettingPopup(Clone)"));

        Game.Do("click " + Game.Parts + "02.Hair");
        // Clicking a part type plays a one-shot on the Effect source at the EF volume.
        Assert.Equal(0.25f, Game.Find("SoundManager(Clone)/Effect").GetComponent<AudioSource>().lastOneShotVolume);
        Game.Do("click " + Game.Menu + "Setting");
        // Reopening Setting shows the stored slider values rather than defaults.
        Assert.Equal(0.25f, Game.Get<UISlider>(window + "EF").value);
        Assert.Equal(0.5f, Game.Get<UISlider>(window + "BGM").value);

        Game.Do("click " + window + "Exit");
        Assert.Equal("Quit the game?", Game.Text("UI_ExitPopup(Clone)/UI Root/Window/text"));
        // ExitPopup_Exit only closes the question. ExitPopup_Enter sets Engine.QuitRequested.
        Game.Do("click UI_ExitPopup(Clone)/UI Root/Window/ExitPopup_Exit");
        Assert.False(Game.Exists("UI_ExitPopup(Clone)"));
        Game.Do("click " + window + "Exit", "click UI_ExitPopup(Clone)/UI Root/Window/ExitPopup_Enter");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackKey_ShowsAndHidesTheQuitQuestion()
    {
        Game.Boot();
        // Back opens the quit question, and a second back closes it again.
        Game.Do("back");
        Assert.Equal("Quit the game?", Game.Text("UI_ClosePopup(Clone)/UI Root/Window/text"));
        Game.Do("back");
        Assert.Null(Game.Find("UI_ClosePopup(Clone)"));
        Game.Do("back", "click UI_ClosePopup(Clone)/UI Root/Window/ExitPopup_Exit");
        Assert.False(Game.Exists("UI_ClosePopup(Clone)"));
        Game.Do("back", "click UI_ClosePopup(Clone)/UI Root/Window/ExitPopup_Enter");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Shop_RemovesAdsOnlyWhenTheStoreAnswersPaid()
    {
        Game.Boot();
        const string shop = "UI_ShopPopup(Clone)/UI Root/";
        const string panel = shop + "Window/UI_RemoveAds(Clone)/Window/";
        const string result = "UI_TextPopup(Clone)/UI Root/";
        Game.Do("click " + Game.Parts + "10.Shop");
        Assert.Equal("Remove ads", Game.Text(shop + "Window/RemoveAds/text"));
        // The shop lists remove-ads with its price text.
        Assert.Equal("$0.99", Game.Text(shop + "Window/RemoveAds/text_price"));
        // RemoveAds_Exit closes the remove-ads panel and leaves the shop open.
        Game.Do("click " + shop + "Window/RemoveAds", "click " + panel + "RemoveAds_Exit");
        Assert.Null(Game.Find(panel + "RemoveAds_Exit"));

        // FakeStore.Paid is not yet set, so the store answers unpaid. The banner stays and
        // AdsRemove stays false, and a click on the result's background closes both popups.
        Game.Do("click " + shop + "Window/RemoveAds", "click " + panel + "RemoveAds_Enter");
        Assert.Equal("Purchase failed.", Game.Text(result + "Window/text"));
        Assert.True(Game.Banner.shown && !AdsManager.AdsRemove);
        Game.Do("click " + result + "BG");
        Assert.False(Game.Exists("UI_ShopPopup(Clone)") || Game.Exists("UI_TextPopup(Clone)"));

        // Once the store answers paid, the purchase destroys the banner and sets AdsRemove.
        // Opening RemoveAds again then shows a text popup instead of the panel.
        FakeStore.Paid = true;
        Game.Do("click " + Game.Parts + "10.Shop", "click " + shop + "Window/RemoveAds", "click " + panel + "RemoveAds_Enter");
        Assert.Equal("Purchase complete.", Game.Text(result + "Window/text"));
        Assert.True(Game.Banner.destroyed && AdsManager.AdsRemove);
        Game.Do("click " + result + "BG", "click " + Game.Parts + "10.Shop", "click " + shop + "Window/RemoveAds");
        Assert.Equal("Ads are already removed.", Game.Text(result + "Window/text"));
        Game.Do("click " + result + "BG", "click " + shop + "BG");
        Assert.False(Game.Exists("UI_ShopPopup(Clone)") || Game.Exists("UI_TextPopup(Clone)"));
    }

    [Fact]
    public void StoreCalls_RegisterProductsBuyAndRestoreByPlatform()
    {
        // Game.Fresh starts without booting, and the platform is set to Android for the store
        // calls that follow.
        Game.Fresh();
        Application.platform = RuntimePlatform.Android;
        IABManager store = IABManager.getInstance;
        List<bool> answers = new List<bool>();
        // Before OnInit, buying gives no answer and the Root object stays inactive.
        store.BuyProductID(INI.s_AndroidID, answers.Add);
        Assert.Empty(answers);
        Assert.False(store.transform.Find("Root").gameObject.activeSelf);

        store.OnInit(new List<string> { INI.s_AndroidID, INI.s_AppleID });
        // storeController is a private static field, so it is read through reflection to check the
        // registered product types.
        FieldInfo controllerField = typeof(IABManager).GetField("storeController", BindingFlags.NonPublic | BindingFlags.Static);
        IStoreController controller = (IStoreController)controllerField.GetValue(null);
        Assert.Equal(ProductType.NonConsumable, controller.products.WithID(INI.s_AndroidID).definition.type);
        Assert.Equal(ProductType.Consumable, controller.products.WithID(INI.s_AppleID).definition.type);

        // An ID that was never registered gets no answer, even after the store is set to pay.
        store.BuyProductID("-", answers.Add);
        Assert.Empty(answers);
        FakeStore.Paid = true;
        store.BuyProductID(INI.s_AndroidID, answers.Add);
        Assert.Equal(new List<bool> { true }, answers);
        // A product found with a receipt at start removes ads.
        Assert.False(AdsManager.AdsRemove);
        // The same fake serves as both controller and extension provider. OnInitialized finds a
        // receipt and sets AdsRemove.
        store.OnInitialized(controller, (IExtensionProvider)controller);
        Assert.True(AdsManager.AdsRemove);

        // RestorePurchase logs a failure on Android and continues on iPhone, as the log text
        // shows.
        store.RestorePurchase();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Game.Log.ToString());
        Application.platform = RuntimePlatform.IPhonePlayer;
        store.RestorePurchase();
        Assert.Contains("RestorePurchases continuing: True", Game.Log.ToString());
    }
}
