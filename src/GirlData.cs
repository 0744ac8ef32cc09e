/// <summary>
/// Save record for one girl, serialized as the XML attributes girlNo, buyLook and lookChange.
/// Values are kept as strings and parsed on every read, so reading a property that was never
/// assigned throws.
/// </summary>
public class GirlData
{
	private string	mGirlNo;
	private string 	mBuyLook;
	private string mLookChange;
	public GirlData ()
	{
	}
	
	[System.Xml.Serialization.XmlAttribute ("girlNo")]
	public int girlNo {
		set {
			mGirlNo = value.ToString ();
		}
		get {
			return int.Parse (mGirlNo);
		}
	}
	
	[System.Xml.Serialization.XmlAttribute ("buyLook")]
	public int buyLook {
		set {
			mBuyLook = value.ToString ();
		}
		get {
			return int.Parse (mBuyLook);
		}
	}
	
	[System.Xml.Serialization.XmlAttribute ("lookChange")]
	public int lookChange {
		set {
			mLookChange = value.ToString ();
		}
		get {
			return int.Parse (mLookChange);
		}
	}
}
