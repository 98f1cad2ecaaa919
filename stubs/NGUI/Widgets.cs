// Stand-in for the NGUI widget kit: widgets and panels hold their alpha, size and anchors, and
// Localization holds its language files. There is no drawing and no layout.
using System;
using System.Globalization;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint : ICloneable
    {
        public float relative;
        public int absolute;
        public object Clone() { return MemberwiseClone(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0:0.###} {1:+0;-0}", relative, absolute); }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint { relative = 1 };
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint { relative = 1 };
}

public class UIPanel : UIRect { }

public class UIWidget : UIRect
{
    public float alpha = 1;
    public int width = 100, height = 100;

    /// <summary>Anchors the four sides to the target's edges.</summary>
    public void SetAnchor(Transform t)
    {
        leftAnchor = new AnchorPoint();
        rightAnchor = new AnchorPoint { relative = 1 };
        bottomAnchor = new AnchorPoint();
        topAnchor = new AnchorPoint { relative = 1 };
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class Localization : MonoBehaviour
{
    public static string language;
    public TextAsset[] languages;
}
