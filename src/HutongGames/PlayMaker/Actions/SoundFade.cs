/*
 * A PlayMaker action that starts a fade-in or fade-out on the target's SoundBase and finishes at
 * once. SoundBase carries out the fade over time.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.Audio)]
	[Tooltip("BGM FadeIn or FadeOut")]
	public class SoundFade : FsmStateAction
	{
        [RequiredField]
        public FsmOwnerDefault gameObject;
                
		public InOut type;
        public float fadeSpan;

        /// <summary>
        /// Fetched on each OnEnter. It is null when the target has no SoundBase, and then both
        /// fades do nothing.
        /// </summary>
        SoundBase sound = null;

		public override void Reset()
		{
			type = InOut.FADE_IN;
			fadeSpan = 0.0f;
		}

        public override void OnEnter()
        {

            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			
			sound = go.GetComponent<SoundBase>();
				
            if (type == InOut.FADE_IN)
            {
                _FadeIn();
            }
            else
            {
                _FadeOut();
            }

            Finish();
        }

        void _FadeIn()
        {
            if (sound)
            {
                sound.fadeInStartVolume = 0.0f;
                // The fade-in rises from 0 to the AudioSource's current volume. If that volume is
                // already 0, the fade stays silent.
                sound.fadeInEndVolume = sound.audio.volume;
                sound.fadeInTime = fadeSpan;
                sound.FadeInStart();
            }
        }

        void _FadeOut()
        {
            if (sound)
            {
                // The fade-out falls from the current volume to 0 over fadeSpan.
                sound.fadeOutStartVolume = sound.audio.volume;
                sound.fadeOutEndVolume = 0.0f;
                sound.fadeOutTime = fadeSpan;
                sound.FadeOutStart(true);
            }
        }

        public enum InOut
        {
            FADE_IN = 0,
            FADE_OUT = 1,
        }

    }
}
