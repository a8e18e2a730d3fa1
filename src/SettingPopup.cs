/*
 * Settings popup with sound sliders and close and quit buttons. Init labels the buttons from
 * Table_Text, sets both sliders from SoundManager's stored volumes, and routes the Close and Exit
 * buttons to Close with each button as the parameter. Exit builds a confirmation popup whose two
 * buttons call back into the same Close method. The switch therefore handles the buttons of both
 * popups by name.
 */
using UnityEngine;

public class SettingPopup : MonoBehaviour{
    GameObject exitPopup;

    UISlider efSlider;
    UISlider bgmSlider;

	public void Init () {
        transform.Find("UI Root/Window/Exit/Text").GetComponent<UILabel>().text = Table_Text.Getins.Text(0);
        transform.Find("UI Root/Window/Close/Text").GetComponent<UILabel>().text = Table_Text.Getins.Text(1);

        efSlider = transform.Find("UI Root/Window/EF").GetComponent<UISlider>();
        bgmSlider = transform.Find("UI Root/Window/BGM").GetComponent<UISlider>();

        // The sliders start at the stored volumes so that reopening the popup shows the current
        // levels.
        efSlider.value = SoundManager.GetInstance().efValue;
        bgmSlider.value = SoundManager.GetInstance().bgmValue;

        UIButton close = transform.Find("UI Root/Window/Close").GetComponentInChildren<UIButton>();

        EventDelegate interact = new EventDelegate(this, "Close");
        interact.parameters[0] = new EventDelegate.Parameter(close.gameObject);
        EventDelegate.Add(close.onClick, interact);

        UIButton exit = transform.Find("UI Root/Window/Exit").GetComponentInChildren<UIButton>();
        interact.parameters[0] = new EventDelegate.Parameter(exit.gameObject);
        EventDelegate.Add(exit.onClick, interact);
    }
    
    void Close(GameObject obj) {
        switch(obj.name) {
            case "Close":
                Destroy(this.gameObject);
                break;
            case "Exit":
                // The confirmation popup is a separate root object. It is kept in exitPopup so
                // ExitPopup_Exit can destroy it while the settings popup stays open.
                exitPopup = Instantiate(Resources.Load("UI/UI_ExitPopup")) as GameObject;
                exitPopup.transform.Find("UI Root/Window/text").GetComponent<UILabel>().text = Table_Text.Getins.Text(5);

                UIButton enter = exitPopup.transform.Find("UI Root/Window/ExitPopup_Enter").GetComponentInChildren<UIButton>();

                EventDelegate interact = new EventDelegate(this, "Close");
                interact.parameters[0] = new EventDelegate.Parameter(enter.gameObject);
                EventDelegate.Add(enter.onClick, interact);

                UIButton Exit = exitPopup.transform.Find("UI Root/Window/ExitPopup_Exit").GetComponentInChildren<UIButton>();
                interact.parameters[0] = new EventDelegate.Parameter(Exit.gameObject);
                EventDelegate.Add(Exit.onClick, interact);
                break;
            case "ExitPopup_Exit":
                Destroy(exitPopup);
                break;
            case "ExitPopup_Enter":
                Application.Quit();
                break;
        }
    }

    /// <summary>
    /// Only stores the effect volume. PlayOneshot reads it for each new sound, so sounds already
    /// playing keep their level.
    /// </summary>
    public void EFVolume(float value) {
        SoundManager.GetInstance().efValue = value;
    }

    public void BGMVolume(float value) {
        SoundManager.GetInstance().SetBGMVolume(value);
    }
}
