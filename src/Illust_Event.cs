/*
 * Handles taps on an illustration screen. Taps on touch points play a random voice line and show
 * its caption, and the save button writes the shown illustration out through ScreenshotManager.
 * OnClick routes by the tapped object's parent name or its own name. soundPlay builds one key that
 * names both the audio item and the caption text, then starts ShowSoundTextToast. That coroutine
 * keeps soundPlayFlag true for the clip's length, so touch taps are ignored until the line ends.
 */
using System.Collections;
using UnityEngine;

public class Illust_Event : EventManager
{
    public GameObject object_illust;
    public GameObject playScript;

    public GameObject voiceToast;
    private bool soundPlayFlag;

    #region NativeShare
    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static event from calling this
        // handler while the object is inactive.
        ScreenshotManager.OnImageSaved += ImageSaved;
    }

    private void OnDisable()
    {
        ScreenshotManager.OnImageSaved -= ImageSaved;
        // The toast coroutine stops with the object, so its flag and toast are cleared here.
        soundPlayFlag = false;
        voiceToast.SetActive(false);
    }
    #endregion NativeShare

    public override void OnClick(GameObject gui)
    {
        //터치보이스
        if ("touch1".Equals(gui.transform.parent.name) || "touch2".Equals(gui.transform.parent.name) || "touch3".Equals(gui.transform.parent.name) || "touch4".Equals(gui.transform.parent.name) || "touch5".Equals(gui.transform.parent.name))
        {
            //play중일때는 소리가 들어가지 않도록
            if (soundPlayFlag)
            {
                return;
            }

            // The girl number is the parent name's last character, so "touch3" gives 3; only a
            // single digit is read.
            int girlNo = int.Parse(gui.transform.parent.name.Substring(gui.transform.parent.name.Length -1,1));
            soundPlay(girlNo , gui.name);
        }
		else if (gui.name.Equals("illust_save"))
        {
            //@ Screenshot Manager로 Android OS Native기능으로 이미지 저장
            string photoName = object_illust.GetComponent<UI2DSprite>().sprite2D.name;
            // The texture is looked up through Main by the displayed sprite's name, and that same
            // name becomes the saved file's name.
            ScreenshotManager.SaveImage(MonoSingleton<Main>.Instance.getPhotoSprite(photoName).texture, photoName, "png", "jpg");
            MonoSingleton<Main>.Instance.ShowToast(Localization.Get("text_113"));
        }
    }


    #region NativeShare
    private void ImageSaved(string path)
    {
    }
    #endregion NativeShare

    private void soundPlay(int girlNo,string touchPoint)
    {
        int soundType = Main.random.Next(1, 4);

        // For girl 2, a touch object named "x" and a variant of 3, the key is
        // "girl2_date_x_sound_3"; the same key is used for playEffect, Localization and the audio
        // item lookup.
        string soundName = Strings.sbBuilder().AppendFormat("girl{0}_date_{1}_sound_{2}", girlNo, touchPoint, soundType).ToString();

        MonoSingleton<Main>.Instance.playEffect(soundName);

        // The toast is hidden before its label changes so that the coroutine can show it again
        // with the new caption.
        voiceToast.SetActive(false);
        voiceToast.transform.GetChild(1).GetComponent<UILabel>().text = Localization.Get(soundName);
        StartCoroutine(ShowSoundTextToast(soundName));
    }


    private IEnumerator ShowSoundTextToast(string soundName)
    {
        soundPlayFlag = true;
        voiceToast.SetActive(true);
        // The wait lasts as long as the first sub-item clip of the audio item named by the key,
        // which is how long taps stay blocked.
        yield return new WaitForSeconds(AudioController.GetAudioItem(soundName).subItems[0].Clip.length);
        voiceToast.SetActive(false);
        soundPlayFlag = false;
    }

    //터치사운드후 잠시 재생 못하게.
    private IEnumerator delayPlaySound(float delay)
    {
        soundPlayFlag = true;
        yield return new WaitForSeconds(delay);
        soundPlayFlag = false;
    }
}
