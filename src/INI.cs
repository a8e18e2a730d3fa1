using UnityEngine;

public static class INI
{
    /// <summary>
    /// 각각의 파츠별 4분할시 드래그 거리
    /// </summary>
    public static float AccessoryDis = 50;
    /// <summary>
    /// 드래그 거리 초과시 제자리로
    /// </summary>
    public static float AccessoryRange = 50;
    /// <summary>
    /// 배치할 수 있는 최대 아이템 수
    /// </summary>
    public static int AccessoryCount = 100;
    /// <summary>
    /// 인벤의 슬롯 수
    /// </summary>
    public static int SaveSlotMax = 4;
    /// <summary>
    /// 아이템 파괴 슬롯 수
    /// </summary>
    public static int SaveSlotCount = 100;
    /// <summary>
    /// 메뉴 이동 시간
    /// </summary>
    public static float MenuOpenSpeed = .08f;
    /// <summary>
    /// Design width divided by height: 9 / 16 = 0.5625.
    /// </summary>
    public static float StandardRatio = 9f / 16f;

    /// <summary>
    /// The product ID equal to this platform's entry is registered as non-consumable; every other
    /// listed ID is registered as consumable.
    /// </summary>
    public static string s_AndroidID = "remove_ads";
    public static string s_AppleID = "000";

    public static string s_CoordiSave = "CoordinationData.csv";
    public static string s_TextTable = "Table/Text_Table";
    public static string s_PartsTable = "Table/Parts_Table";
}
