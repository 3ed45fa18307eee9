/*
 * Sets every AudioSource on this object to the effect volume, using the shared
 * SetEffectVolumeVariables state. Start puts the stored "Effect volume", or zero once endRace is
 * set, into currentVolume and applies it, or zero while the game is paused. Update then re-applies
 * currentVolume each frame only while endRace or VolumeChanged is set.
 */
using UnityEngine;

public class SetEffectVolumeScript : MonoBehaviour
{
    AudioSource[] audio;
    Transform playerCar;
    RaceScriptNew raceScript;
    CarRace carRace;

    public static int VolumeCounter;

    void Start()
    {
        // VolumeCounter grows once per Start while VolumeChanged is set; once it passes 50 the flag
        // is cleared and the count starts again from zero.
        if (SetEffectVolumeVariables.VolumeChanged)
        {
            VolumeCounter++;
        }
        if(VolumeCounter > 50)
        {
            SetEffectVolumeVariables.VolumeChanged = false;
            VolumeCounter = 0;
        }
        if (!SetEffectVolumeVariables.endRace)
        {
            SetEffectVolumeVariables.currentVolume = PPC.GetFloat("Effect volume");
        }
        else
        {
            SetEffectVolumeVariables.currentVolume = 0;
        }
        audio = GetComponents<AudioSource>();
        if(audio == null)
        {
            return;
        }
        // Sources that start while paused stay silent until Update re-applies the volume, which
        // happens only while one of the flags is set.
        if (Time.timeScale == 0)
        {
            foreach (AudioSource source in audio)
            {
                source.volume = 0;
            }
        }
        else
        {
            foreach (AudioSource source in audio)
            {
                source.volume = SetEffectVolumeVariables.currentVolume;
            }
        }
    }

    void Update()
    {
        // Without either flag, the volume Start set is kept.
        if (SetEffectVolumeVariables.endRace || SetEffectVolumeVariables.VolumeChanged)
        {
            foreach (AudioSource source in audio)
            {
                source.volume = SetEffectVolumeVariables.currentVolume;
            }
        }
    }
}
