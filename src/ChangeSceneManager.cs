/*
 * Lazily creates a singleton that survives scene loads and changes scenes behind a fade. For a
 * Single load, ChangeScene's coroutine spawns a fade-in overlay from the UI/UI_Loading resource
 * and waits its delay plus duration before loading. One frame after loading, it spawns a fade-out
 * overlay. Additive loads skip both fades, and their wait is zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ChangeSceneManager : MonoBehaviour{
    private static ChangeSceneManager instance = null;
    public static ChangeSceneManager Getins {
        get {
            if(null == instance) {
                GameObject go = new GameObject("SceneManager");
                // Kept across loads so the coroutine started on it is not stopped when the old
                // scene is unloaded.
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ChangeSceneManager>();
            }
            return instance;
        }
    }

    public void ChangeScene(string _name, LoadSceneMode _mode = LoadSceneMode.Single) {
        StartCoroutine(SwitchScene(_name, _mode));
    }

    IEnumerator SwitchScene(string _name, LoadSceneMode _mode) {
        float time = 0;
        if (_mode == LoadSceneMode.Single){
            time = CreateFadeIn();
        }
        yield return new WaitForSeconds(time);
        Debug.Log("Change Scene");
        SceneManager.LoadScene(_name, _mode);
        // Waits one frame so the fade-out overlay is created after the new scene has loaded, not
        // in the scene being replaced.
        yield return null;
        if (_mode == LoadSceneMode.Single){
            CreateFadeOut();
        }
    }

    public float CreateFadeOut() {
        Debug.Log("CreateFadeOut");
        GameObject effect = Instantiate(Resources.Load("UI/UI_Loading")) as GameObject;
        effect.name = "FadeOut";
        TweenAlpha tween = effect.GetComponent<TweenAlpha>();
        UITexture[] img = effect.GetComponentsInChildren<UITexture>();
        for(int i = 0; i < img.Length; i++) {
            img[i].alpha = 1;
        }
        TweenAlpha.Begin(effect, tween.duration, tween.from, 0);

        return tween.delay + tween.duration;
    }

    public float CreateFadeIn() {
        Debug.Log("CreateFadeIn");
        GameObject effect = Instantiate(Resources.Load("UI/UI_Loading")) as GameObject;
        effect.name = "FadeIn";
        TweenAlpha tween = effect.GetComponent<TweenAlpha>();
        effect.GetComponent<UIPanel>().alpha = 0;
        tween.PlayForward();
        return tween.delay + tween.duration;
    }
}
