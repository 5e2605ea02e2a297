// A stand-in for the NGUI library: the widgets (UIWidget, UILabel, UISprite, UITexture) and atlas data; they keep their state, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;
    public bool autoResizeBoxCollider;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Size and place of a centre-pivoted widget whose bottom-left corner is at (x, y).
    public void SetRect(float x, float y, float width, float height)
    {
        this.width = Mathf.RoundToInt(width);
        this.height = Mathf.RoundToInt(height);
        transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color gradientTop = Color.white;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
    private UIAtlas mAtlas;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    // The atlas entry of spriteName; without an atlas, a placeholder of the sprite's own size.
    public UISpriteData GetAtlasSprite()
    {
        if (mAtlas != null) return mAtlas.GetSprite(spriteName);
        return new UISpriteData { name = spriteName, width = width, height = height };
    }
}

public class UITexture : UIWidget
{
    private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}

[Serializable]
public class UISpriteData
{
    public string name = "";
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    // The entry by name; a missing name gets a placeholder entry (64 x 64) that is kept.
    public UISpriteData GetSprite(string name)
    {
        UISpriteData data = spriteList.Find(s => s.name == name);
        if (data == null)
        {
            data = new UISpriteData { name = name, width = 64, height = 64 };
            spriteList.Add(data);
        }
        return data;
    }
}
