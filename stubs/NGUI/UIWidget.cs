// Stand-in for NGUI's UIWidget: holds its colour (alpha included), size, depth and pivot; no
// rendering. ResizeCollider fits a BoxCollider on the same object to the widget.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { Center, Left, Right }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth;
	[SerializeField] Pivot mPivot = Pivot.Center;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(0, value); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(0, value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	/// <summary>Width and height in the widget's own space.</summary>
	public Vector2 localSize => new Vector2(width, height);

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Snaps the widget to whole pixels: its local position is rounded. (Sizes come from
	/// atlases in NGUI; the stand-in has none, so the size stays.)</summary>
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}

	/// <summary>Sizes a BoxCollider on the same object to the widget's rectangle.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		float offsetX = 0f;
		if (mPivot == Pivot.Left) offsetX = width * 0.5f;
		else if (mPivot == Pivot.Right) offsetX = -width * 0.5f;
		box.center = new Vector3(offsetX, 0f, box.center.z);
		box.size = new Vector3(width, height, box.size.z);
	}
}
