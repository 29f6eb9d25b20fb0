// Plain stand-in for the Unity engine, which can't be had here: GUI elements with screen hit
// tests, and GUI draws recorded for the host to print. Textures are blank placeholders.

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum FontStyle { Normal, Bold }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class GUIElement : Behaviour
    {
        /// <summary>True when the object is active and the point lies in its screen rect: the
        /// transform position as a fraction of the screen, plus a GUITexture's pixelInset.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            var texture = this as GUITexture;
            var inset = texture == null ? new Rect() : texture.pixelInset;
            var rect = new Rect(transform.position.x * Screen.width + inset.x, transform.position.y * Screen.height + inset.y, inset.width, inset.height);
            return gameObject.active && rect.Contains(screenPosition);
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = Color.gray;
        public Rect pixelInset;
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public int fontSize;
        public FontStyle fontStyle;
    }

    public static class GUI
    {
        public static Color backgroundColor;

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
        {
            Engine.draws.Add((image == null ? "none" : image.name) + " " + position);
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Engine.draws.Add("rotate " + angle.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " about " + pivotPoint);
        }
    }
}
