using UnityEngine;

public class ClosePopup : MonoBehaviour{
    /// <summary>
    /// One EventDelegate is shared by both buttons. Its single parameter is set again for the
    /// second button; Add keeps a copy for each, so each button passes itself to Close.
    /// </summary>
    public void Init() {
        transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(5);

        EventDelegate interact = new EventDelegate(this, "Close");

        UIButton enter = transform.Find("UI Root/Window/ExitPopup_Enter").GetComponentInChildren<UIButton>();
        interact.parameters[0] = new EventDelegate.Parameter(enter.gameObject);
        EventDelegate.Add(enter.onClick, interact);

        UIButton Exit = transform.Find("UI Root/Window/ExitPopup_Exit").GetComponentInChildren<UIButton>();
        interact.parameters[0] = new EventDelegate.Parameter(Exit.gameObject);
        EventDelegate.Add(Exit.onClick, interact);
    }

    /// <summary>
    /// Behaviour is chosen by the clicked button's GameObject name, so the prefab names must match
    /// these cases.
    /// </summary>
    void Close(GameObject obj) {
        switch (obj.name) {
            case "ExitPopup_Exit":
                DestroyImmediate(this.gameObject);
                break;
            case "ExitPopup_Enter":
                Application.Quit();
                break;
        }
    }
}
