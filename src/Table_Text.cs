/*
 * Loads the text table from Resources into a dictionary that maps each text ID to one string per
 * Language value. Text returns the string for MainSystem.myLanguage. Getins gives the shared
 * instance, and Load must run on it before Text.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Table_Text
{
    /// <summary>
    /// 텍스트 테이블을 불러서 저장
    /// </summary>
    public Dictionary<int, string[]> pDic;

    public void Load()
    {
        if (pDic != null)
        {
            pDic.Clear();
            pDic = null;
        }

        pDic = new Dictionary<int, string[]>();

        string contents = string.Empty;

        TextAsset textAsset = (TextAsset)Resources.Load(INI.s_TextTable);
        contents = textAsset.text;

        string[] strArray = contents.Split('\n');
        ArrayList Contents = new ArrayList();

        foreach (string line in strArray)
        {
            Contents.Add(line);
        }

        // The first two lines are headers and are skipped.
        for (int i = 2; i < Contents.Count; i++)
        {
            contents = (string)Contents[i];
            contents = contents.Trim();

            if (contents.Length < 3)
            {
                continue;
            }

            int OffSetValue = 0;

            string[] Token = contents.Split(',');

            int id = int.Parse(Token[OffSetValue++]);

            // After the ID, a row must have one column per Language member, in enum order with KR
            // first. Cells write commas as '_' because ',' separates the columns.
            string[] langText = new string[System.Enum.GetNames(typeof(Language)).Length];

            for (int j = 0; j < langText.Length; j++)
                langText[j] = Token[OffSetValue++].Replace('_', ',');

            pDic.Add(id, langText);
        }
    }

    public string Text(int id)
    {
        // myLanguage must be between 0 and 10 to match Language; an unknown id throws
        // KeyNotFoundException.
        return pDic[id][MainSystem.myLanguage];
    }



    private static Table_Text instance = null;

    public static Table_Text Getins
    {
        get
        {
            if (instance == null)
            {
                instance = new Table_Text();
            }
            return instance;
        }
    }
}
