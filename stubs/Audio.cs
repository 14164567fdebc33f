// Stand-in for Unity 4's audio: an AudioSource prints what it starts and shows what it plays;
// nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Log(gameObject.name + " plays " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Log(gameObject.name + " plays " + clip.name + " once");
        }

        internal string Describe()
        {
            return "sound " + (isPlaying ? clip.name : "-") + (loop ? " loop" : "") + (mute ? " muted" : "") + (enabled ? "" : " off");
        }
    }

    public static class AudioListener
    {
        public static float volume = 1.0f;
    }
}
