/*
 * Saves and loads the stored coordinations as a CSV file under Application.persistentDataPath. It
 * also reads or writes single part IDs on a coordination according to MainSystem.CurrentParts.
 * SaveCoordination adds MainSystem.curCoordi to MainSystem.coordinateData. SaveSlot then writes
 * every entry, and LoadCoordination rebuilds coordinateData from the file just written. CreateText
 * and LoadText do the raw line I/O. All state lives in MainSystem's static fields, so
 * LoadCoordination must have run before SaveCoordination, or before GetID is called with a slot
 * number.
 */
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Utillity : MonoBehaviour
{
    /// <summary>
    /// csv파일 생성 포멧
    /// </summary>
    /// <param name="kArray"></param>
    /// <param name="fileName"></param>
    public static void CreateText(ArrayList kArray, string fileName)
    {
        // The file is overwritten each time rather than appended to, and empty strings in kArray
        // are left out.
        string path = Application.persistentDataPath + "/" + fileName;

        StreamWriter Out = new StreamWriter(path, false, System.Text.Encoding.UTF8);

        foreach (string line in kArray)
        {
            if (line != string.Empty)
                Out.WriteLine(line);
        }

        Out.Flush();
        Out.Close();

        Debug.Log("CreateText : " + path);
    }

    /// <summary>
    /// 저장된 csv 읽전으로
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static ArrayList LoadText(string fileName)
    {
        string path = string.Empty;

        string str = string.Empty;

        path += Application.persistentDataPath + "/" + fileName;

        ArrayList kArray = new ArrayList();

        // A missing file gives an empty list, which LoadCoordination treats as no saved data.
        if (!File.Exists(path))
            return kArray;

        StreamReader sr = new StreamReader(path, System.Text.Encoding.UTF8);

        while ((str = sr.ReadLine()) != null)
        {
            kArray.Add(str);
        }

        sr.Close();

        Debug.Log("LoadText : " + path);

        return kArray;
    }
    /// <summary>
    /// 테스트룸에서 저장하기
    /// </summary>
    public static void SaveCoordination()
    {
        if (MainSystem.curCoordi == null)
        {
            MainSystem.curCoordi = new SaveData();
        }

        // Keys run from 0 to Count-1 after each save, because SaveSlot renumbers the IDs and
        // LoadCoordination keys by ID. That makes Count the next unused key.
        MainSystem.curCoordi.ID = MainSystem.coordinateData.Count;

        // Positions are read again from the scene's accessory objects in accList order. Without an
        // accList, the accessory IDs are cleared as well.
        MainSystem.curCoordi.accPos = new List<Vector2>();

        if (MainSystem.GameManager.accList != null)
        {
            foreach (GameObject obj in MainSystem.GameManager.accList)
            {
                MainSystem.curCoordi.accPos.Add(obj.transform.localPosition);
            }
        }
        else
        {
            MainSystem.curCoordi.accessory = null;
        }

        MainSystem.coordinateData.Add(MainSystem.coordinateData.Count, MainSystem.curCoordi);

        SaveSlot();
    }

    /// <summary>
    /// 좌표별 파츠 저장 
    /// </summary>
    public static void SaveSlot()
    {
        // After writing, the file is read back, so coordinateData holds new SaveData objects and
        // MainSystem.curCoordi is no longer one of the stored entries.
        ArrayList array = new ArrayList();
        // Three header rows are written: column types, column names and Korean labels.
        // LoadCoordination skips exactly these three.
        array.Add("int,string,int,int,int,int,int,int,string,int,int");
        array.Add("ID,name,face,hair,top,bottom,socks,shoes,accessory,body,background");
        array.Add("아이디,저장이름,얼굴,머리스타일,상의,하의,양말,신발,액세서리,몸,배경");

        string str = string.Empty;

        int index = 0;

        foreach (SaveData data in MainSystem.coordinateData.Values)
        {
            str = string.Empty;

            // IDs are rewritten as 0, 1, 2 in enumeration order, which keeps the keys dense after
            // the reload.
            data.ID = index++;

            // A full row looks like 0,Look,3,2,5,1,4,6,3_10.5`-20|5_0`4,1,2, which has eleven
            // columns.
            str = str + data.ID.ToString() + ",";
            // The name may hold commas: the loader gives it every column that the ten others leave.
            str = str + data.name + ",";
            str = str + data.face.ToString() + ",";
            str = str + data.hair.ToString() + ",";
            str = str + data.top.ToString() + ",";
            str = str + data.bottom.ToString() + ",";
            str = str + data.socks.ToString() + ",";
            str = str + data.shoes.ToString() + ",";

            string accStr = null;

            if (data.accessory != null)
            {
                for (int i = 0; i < data.accessory.Count; i++)
                {
                    // Each accessory is written as id_x`y and entries are joined by '|', for
                    // example 3_10.5`-20|5_0`4, with '.' for decimals whatever the device's locale.
                    // accPos needs at least as many entries as accessory.
                    accStr += data.accessory[i].ToString() + "_" + data.accPos[i].x.ToString(CultureInfo.InvariantCulture) + "`" + data.accPos[i].y.ToString(CultureInfo.InvariantCulture);
                    if (i != data.accessory.Count - 1)
                        accStr += "|";
                }
            }

            // With no accessories, accStr stays null and adds nothing. This leaves an empty
            // column, which the loader checks for.
            str = str + accStr + ",";
            str = str + data.body.ToString() + ",";
            str += data.bg.ToString();

            array.Add(str);
        }

        // csv생성
        CreateText(array
            , INI.s_CoordiSave);
        // 다시 불러오기
        LoadCoordination();
    }

    /// <summary>
    /// 좌표별 데이터 불러오기
    /// </summary>
    public static void LoadCoordination()
    {
        ArrayList array = LoadText(INI.s_CoordiSave);

        MainSystem.coordinateData = new Dictionary<int, SaveData>();

        if (array.Count != 0)
        {
            // Rows start after the three headers that SaveSlot writes. A non-numeric or short row
            // makes int.Parse or an index throw, which stops the load.
            for (int i = 3; i < array.Count; i++)
            {
                string str = (string)array[i];

                string[] parse = str.Split(',');

                int index = 0;

                SaveData tmp = new SaveData();
                tmp.ID = int.Parse(parse[index++]);
                // The name takes the columns left over by the ten fixed ones, so its commas stay.
                tmp.name = string.Join(",", parse, index, parse.Length - 10);
                index += parse.Length - 10;
                tmp.face = int.Parse(parse[index++]);
                tmp.hair = int.Parse(parse[index++]);
                tmp.top = int.Parse(parse[index++]);
                tmp.bottom = int.Parse(parse[index++]);
                tmp.socks = int.Parse(parse[index++]);
                tmp.shoes = int.Parse(parse[index++]);


                // An empty accessory column leaves accessory and accPos at SaveData's defaults.
                if (parse[index] == string.Empty)
                {
                    index++;
                }
                else
                {
                    string[] tempStr = parse[index++].Split('|');

                    tmp.accessory = new List<int>();
                    tmp.accPos = new List<Vector2>();

                    for (int k = 0; k < tempStr.Length; k++)
                    {
                        // Each entry is split on '_' and then on '`'. For example, 3_10.5`-20
                        // gives accessory 3 at (10.5, -20), parsed with the invariant culture to
                        // match how SaveSlot wrote it.
                        string[] t = tempStr[k].Split('_');
                        tmp.accessory.Add(int.Parse(t[0]));

                        string[] pos = t[1].Split('`');

                        tmp.accPos.Add(new Vector2(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture)));
                    }
                }

                tmp.body = int.Parse(parse[index++]);
                tmp.bg = int.Parse(parse[index++]);

                // Keys come from the stored IDs, so a repeated ID throws.
                MainSystem.coordinateData.Add(tmp.ID, tmp);
            }
        }
    }

    /// <summary>
    /// 해당 파츠 아이디 가져오기
    /// </summary>
    /// <param name="slotNum"></param>
    /// <returns></returns>
    public static int GetID(int slotNum)
    {
        SaveData data = null;

        // Slot -1 selects the coordination being edited, curCoordi. Any other value must be a key
        // of coordinateData, or KeyNotFoundException is thrown.
        if (slotNum == -1)
        {
            data = MainSystem.curCoordi;
        }
        else
        {
            data = MainSystem.coordinateData[slotNum];
        }

        int resId = 0;

        // Accessory has no single ID, so it falls to the default and returns 0, as does any
        // unlisted kind.
        switch (MainSystem.CurrentParts)
        {
            case ePARTS_TYPE.Face:
                resId = data.face;
                break;
            case ePARTS_TYPE.Hair:
                resId = data.hair;
                break;
            case ePARTS_TYPE.Top:
                resId = data.top;
                break;
            case ePARTS_TYPE.Bottom:
                resId = data.bottom;
                break;
            case ePARTS_TYPE.Socks:
                resId = data.socks;
                break;
            case ePARTS_TYPE.Shoes:
                resId = data.shoes;
                break;
            case ePARTS_TYPE.Body:
                resId = data.body;
                break;
            case ePARTS_TYPE.BG:
                resId = data.bg;
                break;
            default:
                resId = 0;
                break;
        }

        return resId;
    }

    /// <summary>
    /// 테스트룸 내부에 착용중인 파츠의 아이디 바꾸기
    /// </summary>
    /// <param name="id"></param>
    public static void SetID(int id)
    {
        if (MainSystem.curCoordi == null)
        {
            MainSystem.curCoordi = new SaveData();
        }

        // Each kind replaces its single ID except Accessory, which appends. Picking the same
        // accessory twice therefore stores it twice.
        switch (MainSystem.CurrentParts)
        {
            case ePARTS_TYPE.Face:
                MainSystem.curCoordi.face = id;
                break;
            case ePARTS_TYPE.Hair:
                MainSystem.curCoordi.hair = id;
                break;
            case ePARTS_TYPE.Top:
                MainSystem.curCoordi.top = id;
                break;
            case ePARTS_TYPE.Bottom:
                MainSystem.curCoordi.bottom = id;
                break;
            case ePARTS_TYPE.Socks:
                MainSystem.curCoordi.socks = id;
                break;
            case ePARTS_TYPE.Shoes:
                MainSystem.curCoordi.shoes = id;
                break;
            case ePARTS_TYPE.Accessory:
                if (MainSystem.curCoordi.accessory == null)
                    MainSystem.curCoordi.accessory = new List<int>();
                MainSystem.curCoordi.accessory.Add(id);
                break;
            case ePARTS_TYPE.Body:
                MainSystem.curCoordi.body = id;
                break;
            case ePARTS_TYPE.BG:
                MainSystem.curCoordi.bg = id;
                break;
            default:
                id = 0;
                break;
        }
    }
}
