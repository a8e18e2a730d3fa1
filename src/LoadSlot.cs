/*
 * Turns a save-slot entry into a long-press delete control. Holding the press for more than 1.5
 * seconds opens a removal popup wired to Enter and Exit, shows the slot's name and hides the slot
 * list. Enter deletes that slot's data, saves the slots, and destroys both the popup and this
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadSlot : MonoBehaviour{
    float time = 1.5f;
    float curTime = 0;
    bool isPressed = false;
    GameObject removePopup;

	// Update is called once per frame
	void Update () {
        if(isPressed) {
            curTime += Time.deltaTime;
            if (curTime > time) {
                removePopup = Instantiate(Resources.Load("UI/UI_RemovePopup")) as GameObject;
                EventDelegate interact = new EventDelegate(this, "Enter");
                UIButton btn = removePopup.transform.Find("UI Root/Window/Enter").GetComponent<UIButton>();
                EventDelegate.Add(btn.onClick, interact);

                interact = new EventDelegate(this, "Exit");
                btn = removePopup.transform.Find("UI Root/Window/Exit").GetComponent<UIButton>();
                EventDelegate.Add(btn.onClick, interact);

                // The slot key is the part of the object's name after the first underscore, so a
                // name like Slot_2 gives key 2. Enter parses it the same way.
                string[] names = gameObject.name.Split('_');
                UILabel text = removePopup.GetComponentInChildren<UILabel>();
                text.text = MainSystem.coordinateData[int.Parse(names[1])].name + Table_Text.Getins.Text(3);

                // Cleared so the popup opens once per hold rather than on every later frame.
                isPressed = false;

                GameObject list = MainSystem.UIRoot.transform.Find("SaveSlotList").gameObject;
                MainSystem.GameManager.SaveSlotOpen = false;
                list.SetActive(false);
            }
        }
	}

    void OnPress(bool pressed) {
        if(pressed) {
            curTime = 0;
        }
        isPressed = pressed;
    }

    public void Enter() {
        string[] names = gameObject.name.Split('_');
        MainSystem.coordinateData.Remove(int.Parse(names[1]));
        Utillity.SaveSlot();
        Destroy(removePopup);
        Destroy(gameObject);
    }

    public void Exit() {
        Destroy(removePopup);
    }
}
