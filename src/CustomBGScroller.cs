/*
 * Makes a tiled sprite appear to scroll by widening it from a right pivot at paramX pixels per
 * second. Once it reaches double its starting width, it snaps back. The sprite is set up in a
 * coroutine a few frames after Start, and Update does nothing until then.
 */
using UnityEngine;

public class CustomBGScroller : MonoBehaviour
{
    private int fXStart;
    private float fWidth;
    private int fXWrap;
    private UISprite _sprite;


    public float paramX = 10f;

    public void Start()
    {
        StartCoroutine(crStart());
    }

    private System.Collections.IEnumerator crStart()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        _sprite = GetComponent<UISprite>();
        if (_sprite == null)
        {
            D.Log("CustomBGScroller: Missing Attached UISprite: {0}", name);
            yield break;
        }

        _sprite.MakePixelPerfect();
        _sprite.pivot = UIWidget.Pivot.Right;
        _sprite.type = UIBasicSprite.Type.Tiled;

        fXStart = _sprite.width;
        fWidth = fXStart;
        fXWrap = fXStart * 2;
    }

    private void Update()
    {
        if (_sprite == null)
            return;

        fWidth += (Time.deltaTime * paramX);

        _sprite.width = (int)fWidth;

        // Example: with a starting width of 256, it wraps at 512, which takes 25.6 seconds when
        // paramX is 10.
        if (fWidth >= fXWrap)
        {
            _sprite.width = fXStart;
            fWidth = fXStart;
        }
    }
}
