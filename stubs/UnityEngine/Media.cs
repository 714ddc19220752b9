// Stand-in for the game engine's audio, cameras, lines, particles, text meshes and GUI: nothing is
// heard or drawn; each keeps its state for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastOneShot;
        public bool isPlaying;
        public int oneShots;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            oneShots++;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class LineRenderer : Behaviour
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class TextMesh : Component
    {
    }

    public static class GUI
    {
        public static Color color;

        /// <summary>The labels of this frame.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text) => labels.Add(text);
    }
}
