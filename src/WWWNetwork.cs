/*
 * Holds server request helpers and the response codes shared by network code. getServerTime is a
 * coroutine that requests GetServerTimer from ServerURL. It passes the unescaped body to the
 * callback only when the request has no error, so on failure the callback never runs. GetJsonField
 * reads one field from the first element of a response's Item array.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class WWWNetwork : ClassSingleton <WWWNetwork> {

	public int MsgCode;
	public string Msg;

	string ServerURL = "http://billing.game-server.example/";
	
	string CouponServerURL = "http://coupon.game-server.example/";
	
	/// <summary>
	///  현재 서버 타임
	/// </summary>
	/// <returns>The server time.</returns>
	/// <param name="callback">Callback.</param>
	public IEnumerator getServerTime(ServerTimeCallBack callback)
	{
		WWW www = new WWW(ServerURL+"GetServerTimer");
		// Yielding the WWW suspends the coroutine until the download finishes.
		yield return www;
		
		if(www.error == null )
		{
			string packet = Regex.Unescape(www.text);
			callback(packet);
		}
	}
	
	
	public delegate void ServerTimeCallBack(string packet);
	
	public enum MSGCODE
	{
		successed = 10000, 
		exception_api = 20000,
		disconnect_db = 30001,
		
		overlap_nickname = 10001, //닉네임 중복
		non_user = 10002, //존재하지않는 유저
		overlap_udid = 10003, //UDID 중복
		non_user_no = 10004, //존재하지 않는 유저번호
		non_rank_plan = 10005, //존재하는 랭킹 일정이 없음
		non_rank_data = 10006, //랭킹 데이터 얻기 실패
	}
	public static  bool networkFlag = true;
	
	public string GetJsonField(JSONObject json,string field)
	{
		string reStr = string.Empty;

		if(json == null || json["Item"]==null) 
		{
			Debug.LogError("Faild Format Json:"+field);
			return string.Empty;
		}
		JSONObject jsonData = json["Item"][0];
		if(jsonData!=null)
		{
			JSONObject jData = jsonData.GetField(field);
			if(jData!=null)
			{
				reStr = jData.str;
			}
		}
		// A missing first item, a missing field and an empty value all return "0". A null json or
		// an absent Item returns an empty string instead.
		if(string.IsNullOrEmpty(reStr))
		{
			reStr = "0";
		}
		return reStr;
	}

	public delegate void CheckNicknameCallBack(string packet,string nickname);
	
	public delegate void PacketCallBack(string packet);
	
	public delegate void CALLBACK(string packet,string stageType,int stageNo,int totalCount);
	
}
