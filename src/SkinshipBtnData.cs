/*
 * Button record whose five integer values each live as a decimal string and are parsed back on
 * every read.
 */
using UnityEngine;

public class SkinshipBtnData
{
    private string mGirlNo;
    public int girlNo
    {
        // The field is null until set, so an early read throws ArgumentNullException, as for every
        // property here.
        get { return int.Parse(mGirlNo); }
        set { mGirlNo = value.ToString(); }
    }
    private string mDay;
    public int day
    {
        get { return int.Parse(mDay); }
        set { mDay = value.ToString(); }
    }
    private string mBtnNo;
    public int btnNo
    {
        get { return int.Parse(mBtnNo); }
        set { mBtnNo = value.ToString(); }
    }
    private string mX;
    public int x
    {
        get { return int.Parse(mX); }
        set { mX = value.ToString(); }
    }
    private string mY;
    public int y
    {
        get { return int.Parse(mY); }
        set { mY = value.ToString(); }
    }
}
