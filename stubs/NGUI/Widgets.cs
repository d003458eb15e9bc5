// Stand-ins for NGUI's widgets (the UI kit is not on these machines): UIWidget with its colour,
// alpha and size, UISprite, UILabel, UITexture, UIInput and UISpriteAnimation. The atlas art is
// missing, so MakePixelPerfect gives every sprite the one size of the blank placeholder.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public const int PlaceholderSize = 2;

    public string spriteName = "";
    public float fillAmount = 1f;

    public void MakePixelPerfect()
    {
        width = PlaceholderSize;
        height = PlaceholderSize;
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
}
