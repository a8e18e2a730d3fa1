/*
 * Loads the parts table, a comma-separated text asset from Resources, into a dictionary of
 * PartsData keyed by ID. It then looks up the image name of one part kind for a given ID. A single
 * shared instance is reached through Getins, and Load must run on it before either GetImgName
 * overload, or pdic is still null. One overload takes the part kind from MainSystem.CurrentParts
 * and the other takes it as an argument.
 */
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class Table_Parts
{
    /// <summary>
    /// 파츠 데이터 저장용
    /// </summary>
    public Dictionary<int, PartsData> pdic;

    public void Load()
    {
        // Calling Load again discards every earlier row and rebuilds the table from the asset.
        if (pdic != null)
        {
            pdic.Clear();
            pdic = null;
        }

        pdic = new Dictionary<int, PartsData>();

        string contents = string.Empty;

        TextAsset textAsset = (TextAsset)Resources.Load(INI.s_PartsTable);
        contents = textAsset.text;

        string[] strArray = contents.Split('\n');
        ArrayList Contents = new ArrayList();

        foreach (string line in strArray)
        {
            Contents.Add(line);
        }

        // The first three lines are headers and are skipped. Trim also removes a trailing carriage
        // return left by splitting on '\n' alone. Lines shorter than three characters, such as a
        // final empty line, are ignored.
        for (int i = 3; i < Contents.Count; i++)
        {
            contents = (string)Contents[i];
            contents = contents.Trim();

            if (contents.Length < 3)
            {
                continue;
            }

            int OffSetValue = 0;

            // Each row holds ten columns in this order: ID, face, hair, top, bottom, socks, shoes,
            // accessory, body colour and background. A shorter row throws
            // IndexOutOfRangeException.
            string[] Token = contents.Split(',');

            PartsData partsdata = new PartsData();

            partsdata.ID = int.Parse(Token[OffSetValue++]);
            partsdata.face = Token[OffSetValue++];
            partsdata.hair = Token[OffSetValue++];
            partsdata.top = Token[OffSetValue++];
            partsdata.bottom = Token[OffSetValue++];
            partsdata.socks = Token[OffSetValue++];
            partsdata.shoes = Token[OffSetValue++];
            partsdata.accessory = Token[OffSetValue++];

            // The body colour is written as r_g_b in the 0-1 range with '.' for decimals, for
            // example 1_0.8_0.6, and read the same way whatever the device's locale. Without
            // '_' the colour keeps its default. Exactly two parts would throw.
            string[] t = Token[OffSetValue++].Split('_'); 

            if (t.Length > 1)
            {
                partsdata.body = new Color(float.Parse(t[0], CultureInfo.InvariantCulture), float.Parse(t[1], CultureInfo.InvariantCulture), float.Parse(t[2], CultureInfo.InvariantCulture));
            }

            partsdata.background = Token[OffSetValue++];

            // A repeated ID makes Dictionary.Add throw, which ends the whole load.
            pdic.Add(partsdata.ID, partsdata);
        }
    }

    public string GetImgName(int _id)
    {
        string imgName = null;

        // Body has no case here, so for Body, as for any other unlisted kind, the result is null.
        // An ID that is not in pdic throws KeyNotFoundException.
        switch (MainSystem.CurrentParts)
        {
            case ePARTS_TYPE.Face:
                imgName = pdic[_id].face;
                break;
            case ePARTS_TYPE.Hair:
                imgName = pdic[_id].hair;
                break;
            case ePARTS_TYPE.Top:
                imgName = pdic[_id].top;
                break;
            case ePARTS_TYPE.Bottom:
                imgName = pdic[_id].bottom;
                break;
            case ePARTS_TYPE.Socks:
                imgName = pdic[_id].socks;
                break;
            case ePARTS_TYPE.Shoes:
                imgName = pdic[_id].shoes;
                break;
            case ePARTS_TYPE.Accessory:
                imgName = pdic[_id].accessory;
                break;
            case ePARTS_TYPE.BG:
                imgName = pdic[_id].background;
                break;
        }

        return imgName;
    }

    /// <summary>
    /// Does the same lookup as the overload above, but for the part kind passed in rather than the
    /// current menu selection.
    /// </summary>
    public string GetImgName(int _id, ePARTS_TYPE _partsType)
    {
        string imgName = null;

        switch (_partsType)
        {
            case ePARTS_TYPE.Face:
                imgName = pdic[_id].face;
                break;
            case ePARTS_TYPE.Hair:
                imgName = pdic[_id].hair;
                break;
            case ePARTS_TYPE.Top:
                imgName = pdic[_id].top;
                break;
            case ePARTS_TYPE.Bottom:
                imgName = pdic[_id].bottom;
                break;
            case ePARTS_TYPE.Socks:
                imgName = pdic[_id].socks;
                break;
            case ePARTS_TYPE.Shoes:
                imgName = pdic[_id].shoes;
                break;
            case ePARTS_TYPE.Accessory:
                imgName = pdic[_id].accessory;
                break;
            case ePARTS_TYPE.BG:
                imgName = pdic[_id].background;
                break;
        }

        return imgName;
    }


    private static Table_Parts instance = null;

    /// <summary>
    /// Created empty on first access; Load fills it.
    /// </summary>
    public static Table_Parts Getins
    {
        get
        {
            if (instance == null)
            {
                instance = new Table_Parts();
            }
            return instance;
        }
    }
}
