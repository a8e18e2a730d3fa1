/*
 * Plain data holders: PartsData is one parts-table row with an ID, per-slot image names and a body
 * color (black when unset); SaveData is one saved outfit, storing part IDs, accessory IDs and
 * their positions.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PartsData
{
    public int ID;
    public string face;
    public string hair;
    public string top;
    public string bottom;
    public string socks;
    public string shoes;
    public string accessory;
    public string background;
    public Color body = Color.black;
}

public class SaveData
{
    public int ID;
    public string name = string.Empty;
    public int face;
    public int hair = 1;
    public int top = 1;
    public int bottom = 1;
    public int socks = 1;
    public int shoes = 1;
    public int bg = 6;
    public List<int> accessory;
    public List<Vector2> accPos;
    public int body;
}
