// Stand-in for Unity's textures, materials, audio, camera and physics components. Nothing is
// drawn, heard or simulated: a texture keeps the encoded bytes it was loaded from, an audio
// source tracks what it plays for the clip's length, a rigidbody records the forces it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal byte[] m_data = new byte[0];
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            m_data = data ?? new byte[0];
            return m_data.Length > 0;
        }

        /// <summary>Copies what the active RenderTexture holds.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            m_data = RenderTexture.active.m_data;
        }

        public byte[] EncodeToJPG()
        {
            return m_data;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            dest.m_data = source.m_data;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        public Material()
        {
        }

        public Material(Material source)
        {
            m_textures = new Dictionary<string, Texture>(source.m_textures);
        }

        public Texture mainTexture => GetTexture("_MainTex");

        public void SetTexture(string propertyName, Texture value)
        {
            m_textures[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return m_textures.TryGetValue(propertyName, out Texture tex) ? tex : null;
        }
    }

    public class MeshRenderer : Behaviour
    {
        public Material material = new Material();

        internal override Component CloneFor(GameObject owner)
        {
            MeshRenderer copy = (MeshRenderer)base.CloneFor(owner);
            copy.material = new Material(material);
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        /// <summary>The length comes from a PCM WAV file's header: data bytes over bytes a second.</summary>
        internal AudioClip(string name, byte[] wav)
        {
            this.name = name;
            int bytesPerSecond = BitConverter.ToInt32(wav, 28);
            length = bytesPerSecond > 0 ? (wav.Length - 44) / (float)bytesPerSecond : 0;
        }
    }

    public class AudioSource : Behaviour
    {
        float m_playedAt;
        bool m_playing;
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public bool isPlaying => m_playing && clip != null && (loop || Time.unscaledTime - m_playedAt < clip.length);

        public void Play()
        {
            m_playing = true;
            m_playedAt = Time.unscaledTime;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first enabled camera tagged MainCamera in the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (Component c in EngineHost.s_scene)
                {
                    if (c is Camera cam && cam.enabled && cam.tag == "MainCamera")
                    {
                        return cam;
                    }
                }
                return null;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        /// <summary>Recorded as one fixed step's change of velocity of a mass of 1; nothing moves the body.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity = velocity + force * EngineHost.FrameSeconds;
            }
        }
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }
}
