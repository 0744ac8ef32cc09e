/*
 * Start runs an empty reader demo and a writing demo that only builds three XML paths.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;			//ライブラリ追加しました

public class StandAloneDemo : MonoBehaviour {
	
	// Use this for initialization
	void	Start(){
		StandaloneReaderDemo();
		WritingDemo();
	}
	
	public  void StandaloneReaderDemo(){
	}
	void    StandaloneUrlDemo(){
	}
	
	void	ShowMyDownloadedObjects( List<MyObject> myObjects ){
	}
	
	void    WritingDemo(){
		// Path.GetTempPath ends with a separator, so appending gives a full file path inside the
		// temp directory.
		string path1 = Path.GetTempPath() + "xUserStatus.xml";
		string path2 = Path.GetTempPath() + "xUserPuzzle.xml";
		string path3 = Path.GetTempPath() + "xUserCharacter.xml";
		
	}
}
