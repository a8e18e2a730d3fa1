using UnityEngine;

/// <summary>
/// Persistent sound singleton with one looping BGM source and one child source for one-shot
/// effects.
/// </summary>
public class SoundManager : MonoBehaviour {
    private static SoundManager instance = null;
    //배경음 플레이어와 이펙트음 플레이어 2개 필요
    static AudioSource myAudio;
    static AudioSource efAudio;

    //사운드 리스트 - 각 사운드를 관리할 수 있는 배열
    public AudioClip[] sounds;
    public float efValue = 1;
    public float bgmValue = 1;

    //싱글톤 생성
    //static변수가 선언되있기 때문에 다른 컴포넌트에서 method에 접근하기 쉽다.
    public static SoundManager GetInstance() {
        if(instance == null) {
            // Created lazily from Resources on first access and kept across scene loads.
            instance = (Instantiate(Resources.Load("Prefab/SoundManager")) as GameObject).GetComponent<SoundManager>();
            DontDestroyOnLoad(instance);
            myAudio = instance.GetComponent<AudioSource>();
            efAudio = instance.transform.Find("Effect").GetComponent<AudioSource>();
        }

        return instance;
    }

    //배경음 사운드 재생
    public void PlayBGM(int id) {
        myAudio.clip = sounds[id];
        myAudio.loop = true;
        myAudio.volume = bgmValue;
        myAudio.Play();
    }

    //이펙트음 사운드 재생
    public void PlayOneshot(int id) {
        // The id indexes the sounds array, so it must be within its length.
        efAudio.PlayOneShot(sounds[id], efValue);
    }

    public void AllStop() {
        myAudio.Stop();
    }

    /// <summary>
    /// The stored value also applies to the next PlayBGM call.
    /// </summary>
    public void SetBGMVolume(float value) {
        bgmValue = value;
        myAudio.volume = bgmValue;
    }
}
