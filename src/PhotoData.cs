/*
 * Save record for one photo slot, keyed by groupNo and girlNo and stored as XML attributes. Values
 * are strings parsed on read; have defaults to "0", while the other two throw until they are set.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PhotoData
{
	private string mGroupNo;
	private string mGirlNo;
	private string mHave = "0";
	
	public PhotoData ()
	{
	}
	
	
	[XmlAttribute ("groupNo")]
	public int groupNo {
		set {
			mGroupNo = value.ToString ();
		}
		get {
			return int.Parse (mGroupNo);
		}
	}
	
	
	[XmlAttribute ("girlNo")]
	public int girlNo {
		set {
			mGirlNo = value.ToString ();
		}
		get {
			return int.Parse (mGirlNo);
		}
	}
	
	[XmlAttribute ("have")]
	public int have {
		set {
			mHave = value.ToString ();
		}
		get {
			return int.Parse (mHave);
		}
	}
}
