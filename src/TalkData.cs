/*
 * One dialogue entry with scene, sound, character, message and up to three choices. Every field is
 * a string; the int properties store value.ToString() and run int.Parse on each read, while the
 * string properties return the field unchanged.
 */
using UnityEngine;

public class TalkData
{
    public TalkData()
    { }

    /// <summary>
    /// Starts empty, so reading type before setting it throws FormatException; the same holds for
    /// every int property whose field starts as string.Empty.
    /// </summary>
    private string mType = string.Empty;//0:내레이션, 1:대화창, 2:리액션 : 3: 대화창배경 없는 대화/ 7: 즉시호감도변경
    public int type
    {
        get { return int.Parse(mType); }
        // Round trip: setting 7 stores "7", and the getter parses it back to 7.
        set { mType = value.ToString(); }
    }
    private string mAnimation = string.Empty;//0: none, 1: fadein, 2: fadeout, 3: fadein/fadeout
    public int animation
    {
        get { return int.Parse(mAnimation); }
        set { mAnimation = value.ToString(); }
    }
    private string mBgm = string.Empty;
    /// <summary>
    /// bgm, background and the other string properties return whatever was stored, empty until set.
    /// </summary>
    public string bgm
    {
        get { return mBgm; }
        // ToString on a string returns it unchanged; assigning null throws NullReferenceException
        // here.
        set { mBgm = value.ToString(); }
    }
    private string mSound = string.Empty;
    public int sound
    {
        // sound is numeric although bgm is a string, so it needs a parsable value before it is
        // read.
        get { return int.Parse(mSound); }
        set { mSound = value.ToString(); }
    }
    private string mBackground = string.Empty;
    public string background
    {
        get { return mBackground; }
        set { mBackground = value.ToString(); }
    }
    private string mBackground_title = string.Empty;
    public string background_title
    {
        get { return mBackground_title; }
        set { mBackground_title = value.ToString(); }
    }
    private string mName = string.Empty;
    public string name
    {
        get { return mName; }
        set { mName = value.ToString(); }
    }
    private string mCharacter = string.Empty;
    public string character
    {
        get { return mCharacter; }
        set { mCharacter = value.ToString(); }
    }
    private string mCharacter_face = string.Empty;
    public string character_face
    {
        get { return mCharacter_face; }
        set { mCharacter_face = value.ToString(); }
    }
    private string mCharacter_ani = string.Empty;
    public string character_ani
    {
        get { return mCharacter_ani; }
        set { mCharacter_ani = value.ToString(); }
    }
    private string mMessage = string.Empty;
    public string message
    {
        get { return mMessage; }
        set { mMessage = value.ToString(); }
    }
    /// <summary>
    /// The three choice slots share one shape: a message here, an int tag and an int point below,
    /// matched by the digit in their names.
    /// </summary>
    private string mSelect1_message = string.Empty;
    public string select1_message
    {
        get { return mSelect1_message; }
        set { mSelect1_message = value.ToString(); }
    }
    private string mSelect2_message = string.Empty;
    public string select2_message
    {
        get { return mSelect2_message; }
        set { mSelect2_message = value.ToString(); }
    }
    private string mSelect3_message = string.Empty;
    public string select3_message
    {
        get { return mSelect3_message; }
        set { mSelect3_message = value.ToString(); }
    }

    private string mSelect1_tag = string.Empty;
    public int select1_tag
    {
        get { return int.Parse(mSelect1_tag); }
        set { mSelect1_tag = value.ToString(); }
    }
    private string mSelect2_tag = string.Empty;
    public int select2_tag
    {
        get { return int.Parse(mSelect2_tag); }
        set { mSelect2_tag = value.ToString(); }
    }
    private string mSelect3_tag = string.Empty;
    public int select3_tag
    {
        get { return int.Parse(mSelect3_tag); }
        set { mSelect3_tag = value.ToString(); }
    }

    private string mSelect1_point = string.Empty;
    public int select1_point
    {
        get { return int.Parse(mSelect1_point); }
        set { mSelect1_point = value.ToString(); }
    }
    private string mSelect2_point = string.Empty;
    public int select2_point
    {
        get { return int.Parse(mSelect2_point); }
        set { mSelect2_point = value.ToString(); }
    }
    private string mSelect3_point = string.Empty;
    public int select3_point
    {
        get { return int.Parse(mSelect3_point); }
        set { mSelect3_point = value.ToString(); }
    }
    /// <summary>
    /// Unlike the fields above, tag and top_point start at "0", so reading them before any set
    /// returns 0.
    /// </summary>
    private string mTag = "0";
    public int tag
    {
        get { return int.Parse(mTag); }
        set { mTag = value.ToString(); }
    }
    private string mTop_point = "0";
    public int top_point
    {
        get { return int.Parse(mTop_point); }
        set { mTop_point = value.ToString(); }
    }
}
