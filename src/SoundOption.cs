/*
 * Shows the stored music and effect volumes on two sliders, applies each slider change to its
 * audio category right away, and saves the last values to Prefs only when saveVolumeData is
 * called.
 */
using UnityEngine;

public class SoundOption : MonoSingleton<SoundOption>
{
	public UISlider mBgmSlider;
	public UISlider mEffectSlider;
	
	/// <summary>
	/// Held until saveVolumeData; each stays 1 if its slider callback never ran.
	/// </summary>
	private	float mBgmVolume 	= 1;
	private float mEffectVolume = 1;

	void Start () {
		float bgmVolume 	= Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY);
		float effectVolume 	= Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY);
		
		mBgmSlider.value = bgmVolume;
		mEffectSlider.value = effectVolume;
	}

	/// <summary>
	/// Applies the stored Bgm and Effect volumes to their categories.
	/// </summary>
	public static void setVolume(){
		float bgmVolume 	= Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY);
		float effectVolume 	= Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY);
		
		AudioController.SetCategoryVolume("Bgm", bgmVolume);
		bindEffectVolume(effectVolume);
	}
	
	public void saveVolumeData(){
		Prefs.setPrefsFloat(Prefs.BGM_VOLUME_KEY, mBgmVolume);
		Prefs.setPrefsFloat(Prefs.EFFECT_VOLUME_KEY, mEffectVolume);
	}

	/// <summary>
	/// Slider callback that changes the volume live without saving it.
	/// </summary>
	public void bgmVolume(float value){
		mBgmVolume = value;
		AudioController.SetCategoryVolume("Bgm", value);
	}
	
	public void effectVolume(float value){
		mEffectVolume = value;
		bindEffectVolume(value);
	}

	private static void bindEffectVolume(float value){
		AudioController.SetCategoryVolume("Effect", value);
	}
}
