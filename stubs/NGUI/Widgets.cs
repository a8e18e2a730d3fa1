// Stand-in for the NGUI widgets the scripts use (sprites, labels, panels, scroll views); NGUI itself is not rebuilt.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Vertically }

    public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>The placeholder atlas holds names only, so the widget keeps its size.</summary>
    public void MakePixelPerfect() { }
}

public class UITexture : UIBasicSprite { }

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

/// <summary>The placeholder atlas: sprite names only.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();

    /// <summary>Null for a name the atlas lacks.</summary>
    public UISpriteData GetSprite(string name) { return spriteNames.Contains(name) ? new UISpriteData() : null; }
}

public class UISpriteData { }

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
    public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour { }
