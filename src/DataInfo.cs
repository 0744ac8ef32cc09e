/*
 * Stores the parsed data tables, reached through ClassSingleton<DataInfo>.Instance, one list per
 * kind with a paired setter and getter. LookChange_Event, for instance, calls
 * DataPaser.getGirlData and then reads getGirlDataList, finding the heroine's record in it.
 */
using System.Collections.Generic;

/// <summary>
/// Holds the last table loaded of each kind. Every getter returns null until its setter has run.
/// </summary>
public class DataInfo : ClassSingleton<DataInfo> {

	List<DayData> dayDataList;
	List<DatePointData> datePointDataList;
	List<SkinshipBtnData> skinshipBtnDataList;
	/// <summary>
	/// Same record type as skinshipBtnDataList but held apart: each list has its own setter, so
	/// storing one leaves the other as it was.
	/// </summary>
	List<SkinshipBtnData> bikiniSkinshipBtnDataList;
	List<DialogTable> dialogTableList;
	List<GirlData> girlDataList;
	List<PhotoData> photoDataList;

	/// <summary>
	/// Keeps the caller's list itself, not a copy, so later edits to it or its records show through
	/// the getter; passing null returns the getter to null.
	/// </summary>
	public void setDayDataList(List<DayData> list) { dayDataList = list; }
	public List<DayData> getDayDataList() { return dayDataList; }

	public void setDatePointDataList(List<DatePointData> list) { datePointDataList = list; }
	public List<DatePointData> getDatePointDataList() { return datePointDataList; }

	public void setSkinshipBtnDataList(List<SkinshipBtnData> list) { skinshipBtnDataList = list; }
	public List<SkinshipBtnData> getSkinshipBtnDataList() { return skinshipBtnDataList; }

	public void setBikiniSkinshipBtnDataList(List<SkinshipBtnData> list) { bikiniSkinshipBtnDataList = list; }
	public List<SkinshipBtnData> getBikiniSkinshipBtnDataList() { return bikiniSkinshipBtnDataList; }

	public void setDialogTableList(List<DialogTable> list) { dialogTableList = list; }
	public List<DialogTable> getDialogTableList() { return dialogTableList; }

	public void setGirlDataList(List<GirlData> list) { girlDataList = list; }
	public List<GirlData> getGirlDataList() { return girlDataList; }

	public void setPhotoDataList(List<PhotoData> list) { photoDataList = list; }
	public List<PhotoData> getPhotoDataList() { return photoDataList; }
}
