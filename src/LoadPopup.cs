using UnityEngine;
using System;

public class LoadPopup : MonoBehaviour{
    /// <summary>
    /// The same delegate is added to every button with its parameter set to that button first;
    /// Add keeps a copy for each, so each button passes itself.
    /// </summary>
    public void Init() {
        UIButton[] btn = GetComponentsInChildren<UIButton>();
        EventDelegate interact = new EventDelegate(this, "MenuButton");

        for (int i = 0; i < btn.Length; i++) {
            interact.parameters[0] = new EventDelegate.Parameter(btn[i].gameObject);
            EventDelegate.Add(btn[i].onClick, interact);
        }

        var text = transform.Find("UI Root/Window/text").GetComponent<UILabel>();
        // Prepends the slot name to the label text that comes from the prefab.
        text.text = MainSystem.coordinateData[MainSystem.CurrentSlot].name + text.text;
    }

    void MenuButton(GameObject obj) {
        switch(obj.name) {
            case "Enter":
                Enter();
                break;
            case "Exit":
                Exit();
                break;
        }
    }

    void Enter() {
        MainSystem.GameManager.AllClear();

        // Parts are walked from 1 up to the enum's name count, so the values are expected to run
        // from 1 with no gaps.
        for (int i = 1; i <= Enum.GetNames(typeof(ePARTS_TYPE)).Length; i++) {
            MainSystem.CurrentParts = (ePARTS_TYPE)i;

            // names[0] stays empty. names[1] holds the slot's part ID for normal parts and is
            // replaced by each accessory's ID.
            string[] names = new string[] { string.Empty, Utillity.GetID(MainSystem.CurrentSlot).ToString() };
            if (MainSystem.CurrentParts == ePARTS_TYPE.Accessory) {
                // A slot with no accessory list simply skips accessories.
                if (MainSystem.coordinateData[MainSystem.CurrentSlot].accessory == null) continue;

                for (int j = 0; j < MainSystem.coordinateData[MainSystem.CurrentSlot].accessory.Count; j++) {
                    names[1] = MainSystem.coordinateData[MainSystem.CurrentSlot].accessory[j].ToString();
                    Transform accessory = MainSystem.GameManager.SetCoordi(names);
                    // Positions are read from accPos by the same index, so accPos must be at least
                    // as long as accessory.
                    accessory.localPosition = MainSystem.coordinateData[MainSystem.CurrentSlot].accPos[j];
                }
            } else {
                MainSystem.GameManager.SetCoordi(names);
            }
        }

        Exit();
    }

    void Exit() {
        Destroy(this.gameObject);
    }
}
