/*
 * Title screen: Start picks a language index from the system language (Korean 0, Japanese 2,
 * anything else 1), stores it and shows the matching title sprite; the first TouchBG call loads
 * the game scene, and istouch makes later calls do nothing.
 */
using UnityEngine;

public class TitleScene : MonoBehaviour
{
    bool istouch = false;
	// Use this for initialization
	void Start () {
        MainSystem.cam.Init();
        int sys = 1;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                sys = 0;
                break;
            case SystemLanguage.Japanese:
                sys = 2;
                break;
        }
        MainSystem.myLanguage = sys;
        UISprite title = transform.Find("Title").GetComponent<UISprite>();
        title.spriteName = "Title_" + (sys < 3 ? sys : 1);
        title.MakePixelPerfect();
    }

    public void TouchBG()
    {
        if (!istouch)
        {
            istouch = true;
            ChangeSceneManager.Getins.ChangeScene("02.GameScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }

    }
}
