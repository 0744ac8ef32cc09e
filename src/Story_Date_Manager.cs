/*
 * Static fields carry story and date state across scenes. Start hides the ad icon, zeroes
 * game_play_script.heartScore and picks which entry of objects to show from flag. A value of 0 or
 * 1 shows that index and resets flag to 0, while 2 shows objects[1] and leaves flag as it is.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using DeviceKit;

public class Story_Date_Manager : MonoSingleton<Story_Date_Manager>
{
    static public bool prologue;
    static public int flag;
    static public bool goodByeFlag;
    static public bool eventFlag;
    static public bool endingFlag;
    static public bool specialDateFlag;
    static public int specialDateGirlNo;

    public int mClick_number;
    public bool dateFlag;

    public UI2DSprite playBg;

    public GameObject[] objects;


    void Start()
    {
        Day7ADLib.Instance.HideADMainIcon();
        // A story left with the phone's back key saved none of its points; none are carried in.
        game_play_script.heartScore = 0;

        // dateStageScript.DateStart sets flag to 1, so the next load of this scene shows
        // objects[1] once.
        if (Story_Date_Manager.flag < 2)
        {
            objects[Story_Date_Manager.flag].SetActive(true);
            Story_Date_Manager.flag = 0;
        }
        else if (Story_Date_Manager.flag == 2)
        {
            objects[1].SetActive(true);
        }
    }
}
