/// <summary>
/// 언어별 enum
/// </summary>
public enum Language
{
    /// <summary>
    /// Member order is the column order in the text table, so reordering members changes which text
    /// is shown.
    /// </summary>
    KR = 0,
    EN,
    JP,
    CN,
    CN_B,
    FR,
    IT,
    TR,
    DE,
    ES,
    PT,
}

/// <summary>
/// 파츠 종류별 enum
/// </summary>
public enum ePARTS_TYPE
{
    /// <summary>
    /// Numbering starts at 1, so 0 or default matches no part type.
    /// </summary>
    Face = 1,
        Hair,
        Top,
        Bottom,
        Socks,
        Shoes,
        Accessory,
        Body,
        BG
}
