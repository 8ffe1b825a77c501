// Stand-in for the Unity engine's built-in components (renderers, Camera, Canvas, AudioSource): not
// Unity's code. Nothing is rendered; an AudioSource prints the clip it plays and keeps its place
// in the clip as time passes.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material current;
        public Material material
        {
            get => current ?? (current = new Material());
            set => current = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour { }

    /// <summary>Nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) { }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class AudioSource : Behaviour
    {
        float position;
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public float panStereo;
        public bool loop;
        public bool isPlaying { get; private set; }

        public int timeSamples
        {
            get => (int)position;
            set => position = clip == null ? 0 : System.Math.Min(value, clip.samples);
        }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Engine.Print($"music: {clip.name}");
        }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => Engine.Print($"sound: {oneShot.name}");

        // One frame of a 60 frames-a-second player.
        internal void Advance()
        {
            if (!isPlaying) return;
            position += clip.frequency * pitch / 60f;
            if (position < clip.samples) return;
            if (loop) position %= clip.samples;
            else { position = clip.samples; isPlaying = false; }
        }
    }
}
