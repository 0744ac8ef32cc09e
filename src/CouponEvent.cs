/*
 * Reads a typed coupon code, upper-cases it and regroups it with dashes every four characters,
 * then passes it to CouponManager. An empty field shows a toast instead.
 */
using UnityEngine;
using System;

public class CouponEvent : EventManager {
	
	public UIInput mInputText ;
	
    void OnEnable()
    {
		mInputText.value = string.Empty;
	}
	
	public override void OnClick(GameObject gui)
	{
		if ("coupon_yes".Equals(gui.name)) {
			CheckCoupon();
		}
	}
	
	public void CheckCoupon()
	{
		if(!string.Empty.Equals(mInputText.value))
		{
			string strCoupon = mInputText.value.ToUpper().Replace("-",string.Empty);
			string strFormatCoupon = string.Empty;
			// Old dashes are stripped first, so abcd-1234ef becomes ABCD1234EF and then
			// ABCD-1234-EF. Codes of four characters or fewer pass unchanged.
			if(strCoupon.Length>8)
			{
				strFormatCoupon = strCoupon.Substring(0,4) + "-" + strCoupon.Substring(4,4)+ "-" + strCoupon.Substring(8,strCoupon.Length-8);
			}else if(strCoupon.Length>4){
				strFormatCoupon = strCoupon.Substring(0,4) + "-" + strCoupon.Substring(4,strCoupon.Length-4);
			}else{
				strFormatCoupon = strCoupon;
			}
			CouponManager.Instance.CouponCheck(strFormatCoupon);
		}
		else
		{
			Main.Instance.ShowToast(Localization.Get("text_208"));
		}
	}
}
