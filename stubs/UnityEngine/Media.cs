// Plain stand-in for the Unity engine, which can't be had here: sound, animation, particles, the
// activity indicator and gizmos only record what was played or drawn; nothing is heard or seen.

namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle { Small }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { Engine.Record("play " + (clip == null ? "none" : clip.name)); }

        public void PlayOneShot(AudioClip clip) { Engine.Record("sound " + (clip == null ? "none" : clip.name)); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Record("sound " + (clip == null ? "none" : clip.name)); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            Engine.Record("anim " + gameObject.name + "." + animation);
            // Always true, even for a name with no clip; Unity returns false when the animation
            // can't be played.
            return true;
        }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Engine.Record("indicator " + style); }

        public static void StartActivityIndicator() { Engine.Record("indicator started"); }
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { Engine.Record("sphere " + center + " r" + radius); }
    }
}
