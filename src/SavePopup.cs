/*
 * Names and saves the current coordination. Init wires every child button to MenuButton and opens
 * the on-screen keyboard. KeyboardCheck copies the keyboard text into the filename label and
 * restarts itself while the keyboard stays active. Enter stores that label text as the
 * coordination's name, saves and reloads, shows a confirmation popup that GameManager's Close
 * dismisses, and destroys this popup.
 */
using UnityEngine;
using System.Collections;

public class SavePopup : MonoBehaviour{
    UILabel filename;
    TouchScreenKeyboard keyboard;

    public void Init() {
        UIButton[] btn = GetComponentsInChildren<UIButton>();
        EventDelegate interact = new EventDelegate(this, "MenuButton");

        for (int i = 0; i < btn.Length; i++) {
            // Each button is added with its own GameObject as the parameter, so MenuButton can
            // switch on the name of the button that was pressed.
            interact.parameters[0] = new EventDelegate.Parameter(btn[i].gameObject);
            EventDelegate.Add(btn[i].onClick, interact);
        }

        filename = transform.Find("UI Root/Window/Filename/text").GetComponent<UILabel>();
        keyboard = TouchScreenKeyboard.Open(filename.text);

        StartCoroutine(KeyboardCheck());
    }

    void MenuButton(GameObject obj) {
        switch (obj.name) {
            case "Filename":
                keyboard = TouchScreenKeyboard.Open(filename.text, TouchScreenKeyboardType.NamePhonePad);
                StartCoroutine(KeyboardCheck());
                break;
            case "Enter":
                Enter();
                break;
            case "Exit":
                Exit();
                break;
        }
    }

    IEnumerator KeyboardCheck() {
        filename.text = keyboard.text;
        // Each check starts a new coroutine instead of looping, so one chain of checks keeps
        // running until the keyboard closes.
        yield return new WaitForSeconds(Time.deltaTime);

        if (keyboard.active) {
            StartCoroutine(KeyboardCheck());
        }
    }

    void Enter() {
        if(MainSystem.curCoordi == null) {
            MainSystem.curCoordi = new SaveData();
        }

        Debug.Log("CurCoordi : " + MainSystem.curCoordi);
        Debug.Log("filename : " + filename.text);

        MainSystem.curCoordi.name = filename.text;

        Utillity.SaveCoordination();
        Utillity.LoadCoordination();

        GameObject effect = Instantiate(Resources.Load("UI/UI_TextPopup")) as GameObject;
        effect.transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(6);
        UIButton yesBtn = effect.transform.Find("UI Root/BG").GetComponentInChildren<UIButton>();
        EventDelegate interact = new EventDelegate(MainSystem.GameManager, "Close");
        interact.parameters[0] = new EventDelegate.Parameter(effect);
        EventDelegate.Add(yesBtn.onClick, interact);

        Exit();
    }

    void Exit() {
        Destroy(gameObject);
    }
}
