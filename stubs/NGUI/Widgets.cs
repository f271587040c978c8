// Stand-in for NGUI's drawn things: UIRect, UIWidget and its UILabel, UISprite and UITexture, UIPanel and
// UIAtlas. Nothing is drawn; each keeps the state that the code sets and reads (text, sprite, colour, size,
// depth, clip region …), so the screen can be read back.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public abstract class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public int depth { get; set; }
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;

	// the widget's rectangle in its own space (left, bottom, right, top), pivot in the centre
	public Vector4 drawingDimensions { get { return new Vector4(-width * 0.5f, -height * 0.5f, width * 0.5f, height * 0.5f); } }

	// whole-pixel position and unit scale
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition, s = transform.localScale;
		transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
		transform.localScale = new Vector3(s.x < 0f ? -1f : 1f, s.y < 0f ? -1f : 1f, 1f);
	}
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ResizeFreely }

	string label = "";
	public string text { get { return label; } set { label = value ?? ""; } }
	public int fontSize { get; set; } = 16;
	public Font trueTypeFont { get; set; }
	public Overflow overflowMethod { get; set; }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
	Texture tex;
	public Material material { get; set; }
	public Texture mainTexture { get { return tex != null ? tex : material != null ? material.mainTexture : null; } set { tex = value; } }

	// the texture's own size
	public override void MakePixelPerfect()
	{
		Texture t = mainTexture;
		if (t != null) { width = t.width; height = t.height; }
		base.MakePixelPerfect();
	}
}

public class UIPanel : UIRect
{
	// how far the content has been scrolled (UIScrollView, UICenterOnChild); the clip region stays in place
	internal Vector3 clipOffset;

	public override float alpha { get; set; } = 1f;
	public int depth { get; set; }
	public Vector4 baseClipRegion { get; set; }
}

public class UIAtlas : MonoBehaviour
{
	Material mat;
	// an atlas always has its material (NGUI's shader); the missing art leaves it without a texture
	public Material spriteMaterial
	{
		get { if (mat == null) mat = new Material(Shader.Find("Unlit/Transparent Colored")); return mat; }
		set { mat = value; }
	}
}
