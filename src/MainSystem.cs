using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nothing here initialises itself: coordinateData stays null until LoadCoordination runs, and
/// curCoordi stays null until SetID or SaveCoordination creates it.
/// </summary>
public static class MainSystem
{
    /// <summary>
    /// 메인 게임씬
    /// </summary>
    public static GameScene GameManager;
    /// <summary>
    /// 현재 선택중인 슬롯
    /// </summary>
    public static int CurrentSlot;

    public static GameObject UIRoot;
    public static GameObject CharacterRoot;
    /// <summary>
    /// UI의 파츠 슬롯 저장된 데이터
    /// </summary>
    public static Dictionary<int, SaveData> coordinateData;
    /// <summary>
    /// 테스트룸 내부의 코디 저장
    /// </summary>
    public static SaveData curCoordi;
    public static MyCameraSetting cam;
    /// <summary>
    /// 언어설정
    /// </summary>
    public static int myLanguage = 0;
    /// <summary>
    /// 화면 출력용 라벨
    /// </summary>
    public static UILabel debugText;
    /// <summary>
    /// 마지막으로 선택한 파츠 메뉴
    /// </summary>
    public static ePARTS_TYPE CurrentParts = ePARTS_TYPE.Face;
}
