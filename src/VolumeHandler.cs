/*
 * Drives two FMOD VCA volumes from decibel fields in the range −80 to +10. Start looks up the VCAs
 * by path. The slider handlers copy slider values into those fields, and Update converts them and
 * sets both VCA volumes every frame.
 */
using UnityEngine;
using FMODUnity;
using FMOD.Studio;
using UnityEngine.UI;
using System;

public class VolumeHandler : MonoBehaviour
{
    FMOD.Studio.EventInstance instance;
    FMOD.Studio.VCA SFXvca;
    FMOD.Studio.VCA Backgroundvca;

    [SerializeField] [Range(-80f, 10f)] float SFX_Volume;
    float SFXvolume;

    [SerializeField] [Range(-80f, 10f)] float Background_Volume;
    float Backgroundvolume;

    [SerializeField] Slider backVolumeSlider;
    [SerializeField] Slider SFXVolumeSlider;

    // Start is called before the first frame update
    void Start()
    {
        SFXvca = RuntimeManager.GetVCA("vca:/SFX");
        Backgroundvca = RuntimeManager.GetVCA("vca:/Background Music");
    }

    // Update is called once per frame
    void Update()
    {
        // Converts decibels to linear gain as 10^(dB/20): 0 dB gives 1, −20 dB gives 0.1, −80 dB
        // gives 0.0001, and +10 dB gives about 3.16.
        SFXvolume = Mathf.Pow(10, SFX_Volume / 20);
        SFXvca.setVolume(SFXvolume);

        Backgroundvolume = Mathf.Pow(10, Background_Volume / 20);
        Backgroundvca.setVolume(Backgroundvolume);
    }

    public void ChangeBackgroundVolume()
    {
        Background_Volume = backVolumeSlider.value;
    }

    public void ChangeSFXVolume()
    {
        SFX_Volume = SFXVolumeSlider.value;
    }
}
