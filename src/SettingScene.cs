/*
 * Boot scene: Awake loads the parts and text tables, starts in-app billing with the Android
 * product ID on Android or the Apple one elsewhere, and plays background music; Start then creates
 * a persistent game camera, stores it in MainSystem.cam and switches to the title scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Mt.Sdk.PluginUtils;
using Mt.Sdk.Billing;

public class SettingScene : MonoBehaviour
{
    void Awake()
    {
        Table_Parts.Getins.Load();
        Table_Text.Getins.Load();

        List<string> list = new List<string>();
        if (Application.platform == RuntimePlatform.Android)
        {
            list.Add(INI.s_AndroidID);
        }else
        {
            list.Add(INI.s_AppleID);
        }

        IABManager.getInstance.OnInit(list);
        SoundManager.GetInstance().PlayBGM(0);
    }

	// Use this for initialization
	void Start () {
        GameObject go = Instantiate(Resources.Load("Prefab/GameCamera")) as GameObject;
        DontDestroyOnLoad(go);
        MainSystem.cam = go.transform.Find("Camera").GetComponent<MyCameraSetting>();
        MainSystem.cam.Init();

        ChangeSceneManager.Getins.ChangeScene("01.TitleScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

}
