/*
 * Routes sound requests to MainMono's audio sources. SetCom, then Init, must run before any play,
 * stop or switch call, because Init builds the array of the five front sources those calls use.
 * Clips load by path from Resources: music is bg plus the index, and effects are the bare index.
 * An effect clip's name is therefore its index, and that is how StopIndex finds it. One-shot
 * effects take the first idle front source, while looping ones always take m_auFrontLoop and
 * replace whatever it was playing.
 */
using UnityEngine;

namespace proBrain2048
{
    /// <summary>
    /// Plays clips from Resources/Audio: the background music on m_auBG, effects on the first idle
    /// front source, looping effects on m_auFrontLoop. The switches mute the sources.
    /// </summary>
    public class AudioHandle
    {
        private MainMono Com;
        private AudioSource[] m_arrFront;

        public void SetCom(MainMono com)
        {
            Com = com;
        }

        public void Init()
        {
            __Init();
        }

        public void PlayBGIndex(int index)
        {
            __Play(Com.m_auBG, "Audio/bg" + index, true);
        }

        public void PlayIndex(int index, bool loop)
        {
            __PlayIndex(index, loop);
        }

        public void StopIndex(int index)
        {
            __StopIndex(index);
        }

        public void SwitchBgAudio(bool bo)
        {
            Com.m_auBG.mute = !bo;
        }

        public void SwitchAudio(bool bo)
        {
            foreach (AudioSource source in m_arrFront)
            {
                source.mute = !bo;
            }
            Com.m_auFrontLoop.mute = !bo;
        }

        public void RemoveAtAll()
        {
            Com.m_auBG.Stop();
            Com.m_auFrontLoop.Stop();
            foreach (AudioSource source in m_arrFront)
            {
                source.Stop();
            }
        }

        void __Init()
        {
            m_arrFront = new AudioSource[] { Com.m_auFront, Com.m_auFront2, Com.m_auFront3, Com.m_auFront4, Com.m_auFront5 };
            // A switch is off only when saved as "false", as PanelSetting reads it.
            SwitchBgAudio(PlayerPrefs.GetString("BGSoundSwitch") != "false");
            SwitchAudio(PlayerPrefs.GetString("FMouseSwitch") != "false");
        }

        void __PlayIndex(int index, bool loop)
        {
            if (loop)
            {
                __Play(Com.m_auFrontLoop, "Audio/" + index, true);
                return;
            }
            // With every front source busy, the first one is cut off.
            AudioSource idle = m_arrFront[0];
            foreach (AudioSource source in m_arrFront)
            {
                if (!source.isPlaying)
                {
                    idle = source;
                    break;
                }
            }
            __Play(idle, "Audio/" + index, false);
        }

        void __Play(AudioSource source, string path, bool loop)
        {
            // When nothing is found at the path, clip is left null here.
            source.clip = Resources.Load(path) as AudioClip;
            source.loop = loop;
            source.Play();
        }

        void __StopIndex(int index)
        {
            foreach (AudioSource source in m_arrFront)
            {
                // Matches by clip name, e.g. StopIndex(3) stops every source playing the clip
                // named 3, not only the first. Sources that are not playing are skipped before
                // their clip is read.
                if (source.isPlaying && source.clip.name == index.ToString())
                {
                    source.Stop();
                }
            }
            if (Com.m_auFrontLoop.isPlaying && Com.m_auFrontLoop.clip.name == index.ToString())
            {
                Com.m_auFrontLoop.Stop();
            }
        }
    }
}
