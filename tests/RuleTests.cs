/*
 * Checks the rules under the features: the save file round trip, the text table's language
 * columns, slot paging, the accessory and save caps, the trash box while two accessories are held,
 * a start with ads removed, and the letterbox camera rects. The first two tests call Game.Fresh
 * and the static helpers directly. The others pass Game.Boot an action that lowers a cap, seeds
 * saves or sets the screen height before the game starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the game's features rest on.</summary>
public class RuleTests
{
    [Fact]
    public void SaveFile_KeepsAccessoriesWithTheirPlacesAndAnOutfitWithout()
    {
        Game.Fresh();
        MainSystem.coordinateData = new Dictionary<int, SaveData>
        {
            { 0, new SaveData { name = "With", hair = 3, top = 2, body = 1, bg = 4, accessory = new List<int> { 2, 5 }, accPos = new List<Vector2> { new Vector2(1.5f, -20.25f), new Vector2(-3, 4) } } },
            { 1, new SaveData { name = "Without" } },
        };
        // coordinateData is nulled after writing, so LoadCoordination must rebuild every outfit
        // from the file alone.
        Utillity.SaveSlot();
        MainSystem.coordinateData = null;
        Utillity.LoadCoordination();

        SaveData with = MainSystem.coordinateData[0], without = MainSystem.coordinateData[1];
        Assert.True(with.name == "With" && with.hair == 3 && with.top == 2 && with.body == 1 && with.bg == 4);
        Assert.Equal(new List<int> { 2, 5 }, with.accessory);
        // The positions are flattened into x, y pairs in order, so fractional values such as
        // -20.25 must survive the round trip.
        Assert.Equal(new[] { 1.5f, -20.25f, -3, 4 }, with.accPos.SelectMany(p => new[] { p.x, p.y }));
        // An outfit saved without accessories reads back with null lists, not empty ones.
        Assert.True(without.name == "Without" && without.accessory == null && without.accPos == null);
    }

    [Fact]
    public void TextTable_ReadsUnderscoreAsCommaInTheLanguagesColumn()
    {
        Game.Fresh();
        Table_Text.Getins.Load();
        MainSystem.myLanguage = (int)Language.EN;
        // The expected texts contain commas: an English sentence, a French price with a decimal
        // comma, and below them a Korean line.
        Assert.Equal("No more room, sorry.", Table_Text.Getins.Text(2));
        MainSystem.myLanguage = (int)Language.FR;
        Assert.Equal("0,99 €", Table_Text.Getins.Text(150));
        MainSystem.myLanguage = (int)Language.KR;
        Assert.Equal("게임을 종료할까요?", Table_Text.Getins.Text(5));
    }

    [Fact]
    public void SlotList_PagesFourAtATimeShowingOnlyTheArrowsThatLeadSomewhere()
    {
        Game.Boot(() => Game.Saved("A", "B", "C", "D", "E"));
        Game.Do("click " + Game.Menu + "Load");
        // Five saves take two pages. The first page shows four slots and only the Right arrow.
        // OrderBy makes the comparison independent of child order.
        Assert.Equal(new[] { "Load_0", "Load_1", "Load_2", "Load_3", "Right" }, Game.Children("UI Root/SaveSlotList").OrderBy(n => n));
        Game.Do("click UI Root/SaveSlotList/Right");
        // The second page holds the fifth outfit, E, as Load_4 with only the Left arrow.
        Assert.Equal(new[] { "Left", "Load_4" }, Game.Children("UI Root/SaveSlotList").OrderBy(n => n));
        Assert.Equal("E", Game.Text("UI Root/SaveSlotList/Load_4/Name"));
        Game.Do("click UI Root/SaveSlotList/Left");
        Assert.Equal(new[] { "Load_0", "Load_1", "Load_2", "Load_3", "Right" }, Game.Children("UI Root/SaveSlotList").OrderBy(n => n));
    }

    [Fact]
    public void AccessoryCap_RefusesOneMoreWithAPopupThatItsBackgroundCloses()
    {
        // The cap is lowered to one before boot, so the second pick is refused.
        Game.Boot(() => INI.AccessoryCount = 1);
        Game.Do("click " + Game.Parts + "07.Accessory", "click " + Game.Grid + "PartsBtn_2", "click " + Game.Grid + "PartsBtn_3");
        Assert.Single(MainSystem.GameManager.accList);
        Assert.Equal("No more room, sorry.", Game.Text("UI_TextPopup(Clone)/UI Root/Window/text"));
        Game.Do("click UI_TextPopup(Clone)/UI Root/BG");
        Assert.False(Game.Exists("UI_TextPopup(Clone)"));
    }

    [Fact]
    public void SaveCap_RefusesToSaveWhenTheSlotsAreFull()
    {
        // With one slot and one outfit already saved, Save shows the refusal instead of the save
        // popup.
        Game.Boot(() => { INI.SaveSlotCount = 1; Game.Saved("A"); });
        Game.Do("click " + Game.Menu + "Save");
        Assert.False(Game.Exists("UI_SavePopup(Clone)"));
        Assert.Equal("No more room, sorry.", Game.Text("UI_TextPopup(Clone)/UI Root/Window/text"));
    }

    [Fact]
    public void TrashBox_StaysWhileAnotherAccessoryIsHeldAfterOneMoreIsAdded()
    {
        Game.Boot();
        Game.Do("click " + Game.Parts + "07.Accessory", "click " + Game.Grid + "PartsBtn_2", "click " + Game.Grid + "PartsBtn_3");
        // The rename gives the second accessory its own path; the first is still reached through
        // Game.Accessory.
        MainSystem.GameManager.accList[1].name = "Second";
        // Both accessories are held, a third is added, and the first is released. The trash box
        // must stay while the second is still held.
        Game.Do("press " + Game.Accessory, "press " + Game.Body + "07.Accessory/Second", "click " + Game.Grid + "PartsBtn_4", "release " + Game.Accessory);
        Assert.NotNull(Game.Find("UI Root/TrashBox"));
        Game.Do("release " + Game.Body + "07.Accessory/Second");
        Assert.Null(Game.Find("UI Root/TrashBox"));
    }

    [Fact]
    public void GameStartedWithAdsRemoved_HasNoBannerAndItsViewsStillWork()
    {
        Game.Boot(toGame: false);
        // AdsRemove is set between the title and the game scene, so no banner is created. Full
        // screen and the part-grid shift must still undo correctly.
        AdsManager.AdsRemove = true;
        Game.Do("click TitleScene/BG", "click " + Game.Menu + "FullScreen");
        Assert.Null(Game.Banner);
        Assert.False(Game.Get<Camera>("UI Root/Camera").enabled);
        Game.Do("click Character Root/Col", "click " + Game.Parts + "02.Hair", "click Character Root/Col");
        Assert.True(Game.Get<Camera>("UI Root/Camera").enabled);
        Assert.Equal(new Vector3(8, 0, 0), MainSystem.CharacterRoot.transform.localPosition);
    }

    [Fact]
    public void Letterbox_KeepsTheViewBetweenTheBarsInEveryScene()
    {
        // At a screen height of 2400 the game camera covers y 0.1 to 0.9. The two BackScissor bars
        // sit at y 0 and 0.9, each 0.1 high, and their y values are rounded to three places before
        // the comparison.
        Game.Boot(() => Screen.height = 2400);
        Rect view = MainSystem.cam.GetComponent<Camera>().rect;
        Assert.Equal(0.1, view.y, 3);
        Assert.Equal(0.8, view.height, 3);
        Camera[] bars = Engine.Roots.Where(r => r.name == "BackScissor(Clone)").Select(r => r.GetComponent<Camera>()).ToArray();
        Assert.Equal(new[] { 0f, 0.9f }, bars.Select(b => (float)System.Math.Round(b.rect.y, 3)));
        Assert.All(bars, b => Assert.Equal(0.1, b.rect.height, 3));
    }
}
