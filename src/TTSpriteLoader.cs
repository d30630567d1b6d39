/*
 * Loads an image file into a point-filtered texture, premultiplies its colors by alpha and wraps
 * it in a sprite that covers the whole texture and is named after the file. A missing or
 * undecodable file gives null.
 */
using System.IO;
using UnityEngine;

public static class TTSpriteLoader {
    public static Sprite FromFile(string filePath) {
        // Defaults to 1 pixel per world unit and a centered pivot.
        return FromFile(filePath, 1f, new Vector2(0.5f, 0.5f));
    }

    public static Sprite FromFile(string filePath, float fPixelsPerUnit, Vector2 v2Pivot) {
        Texture2D texture = LoadTexture(filePath);
        if (!texture) {
            return null;
        }
        // Apply uploads the premultiplied pixels to the GPU, since SetPixels alone changes only
        // the CPU copy.
        texture.PremultiplyAlpha().Apply();
        Sprite sprite = Sprite.Create(texture, 
            new Rect(0,0,texture.width,texture.height),
            v2Pivot, fPixelsPerUnit);
        sprite.name = Path.GetFileNameWithoutExtension(filePath);
        return sprite;
    }

    public static Texture2D LoadTexture(string filePath) {
        // The 2x2 size is a placeholder: LoadImage replaces both size and contents when it decodes
        // the bytes.
        if (File.Exists(filePath)) {
            Texture2D texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            texture.PremultiplyAlpha();
            texture.filterMode = FilterMode.Point;
            if (texture.LoadImage(File.ReadAllBytes(filePath))) {
                return texture;
            }
        }
        return null;
    }
}

public static class TextureUtil {
    public static Texture2D PremultiplyAlpha(this Texture2D texture) {
        Color[] pixels = texture.GetPixels();
        for (int i = 0; i < pixels.Length; ++i) {
            pixels[i] = Premultiply(pixels[i]);
        }
        texture.SetPixels(pixels);
        return texture;
    }

    private static Color Premultiply(Color color) {
        // For example, (1, 0.5, 0, 0.5) becomes (0.5, 0.25, 0, 0.5), and alpha is unchanged.
        return new Color(color.r * color.a, color.g * color.a, color.b * color.a, color.a);
    }
}
