// Stand-in for Crosstales.RTVoice (RT-Voice text to speech): records each spoken line and each cut-off.
using UnityEngine;

namespace Crosstales.RTVoice
{
    public static class Speaker
    {
        // Returns the uid of the utterance.
        public static string Speak(string text, AudioSource source = null, Model.Voice voice = null, bool speakImmediately = true,
            float rate = 1f, float pitch = 1f, float volume = 1f, string outputFile = "")
        {
            Engine.Record("speak", text);
            return System.Guid.NewGuid().ToString();
        }

        // Cuts off the line being spoken.
        public static void Silence()
        {
            Engine.Record("silence", "");
        }
    }
}

namespace Crosstales.RTVoice.Model
{
    public class Voice
    {
    }
}
