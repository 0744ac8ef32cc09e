/*
 * Keeps a stack of named scenes loaded additively and runs the transitions between them. Callers
 * queue a request through Action, which records it only while no action is running. Update then
 * turns the queued request into the current action and starts ActionProcess, which reshapes the
 * stack and hands the old and new top to ChangeScene. ChangeScene fades, unloads or hides the old
 * scene, shows or loads the new one, passes data, and finally clears both actions so the next
 * request can start. Pressing Escape queues a back-key action, which is forwarded to the top
 * scene's BCScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BCSceneManager : MonoBehaviour 
{
	/// <summary>
	/// ACTION_NONE marks idle in _currentAction and "nothing queued" in _nextAction; Update starts
	/// a new action only when both conditions allow it.
	/// </summary>
	public enum ACTION {
		ACTION_NONE,
		ACTION_BACKKEY,
		ACTION_PUSH,
		ACTION_PUSHFORADD,
		ACTION_INSERT,
		ACTION_REPLACE,
		ACTION_REFRESH,
		ACTION_POP,
		ACTION_POPFORNAME,
	}

	#region SceneInfo
	/// <summary>
	/// The getter looks up a GameObject whose name equals the scene name, and repeats the lookup on
	/// every access while none is cached. A loaded scene's root object must carry the scene name
	/// for BackPressed, AddLayer and StartWithData to reach it.
	/// </summary>
	public class SceneInfo {
		public string name;

		GameObject _scene;
		public GameObject scene {
			get {
				if(_scene == null) {
					_scene = GameObject.Find(name);
				}

				return _scene;
			}
			set {
				_scene = value;
			}
		}
	}
	#endregion

	#region Callback
	/// <summary>
	/// The fade delegates are coroutines; ChangeScene waits on each one, passing a null object and
	/// mFadeInOutDuration.
	/// </summary>
	public delegate IEnumerator OnFadeInOut(GameObject obj, float duration);
	public OnFadeInOut onFadeIn { get; set; }
	public OnFadeInOut onFadeOut { get; set; }
	
	public delegate void OnSceneChanged(string newSceneName);
	/// <summary>
	/// Called after the new scene is loaded or reactivated, and before any data is handed to it.
	/// </summary>
	public OnSceneChanged onSceneChanged { get; set; }
	
	public delegate void OnNotification();
	/// <summary>
	/// Raised when a pop is requested while the stack holds fewer than two scenes.
	/// </summary>
	public event System.Action Exit;
	public event System.Action<string> SceneChageStart;
	public event System.Action<string> SceneChageEnd;
	#endregion

	#region Singleton design pattern
	static BCSceneManager _instance;
	/// <summary>
	/// Reuses any BCSceneManager in the scene. Otherwise it adds the component to a GameObject
	/// named after the class, creating that object if needed.
	/// </summary>
	public static BCSceneManager Instance {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		get {
			if(_instance == null) {
				_instance = (BCSceneManager)FindObjectOfType(typeof(BCSceneManager));
				
				if(_instance == null) {
					string ClassName = typeof(BCSceneManager).ToString();
					GameObject manager = GameObject.Find(ClassName);
					
					if(manager == null) {
						manager = new GameObject();
						manager.name = ClassName;
					}
					
					_instance = manager.AddComponent<BCSceneManager>();
				}
			}
			
			return _instance;
		}
	}
	#endregion
	
	/// <summary>
	/// sceneChageStartDelay.
	/// </summary>
	public float sceneChageStartDelay = 1f;

	/// <summary>
	/// When true, ChangeScene calls Resources.UnloadUnusedAssets after it removes or hides a
	/// previous scene.
	/// </summary>
	public bool resourceAutoUnLoad = true;

	// Current action.
	ACTION _currentAction;
	// Next action.
	ACTION _nextAction;
	
	/// <summary>
	/// Set only by the four-argument Action overload and read only by ACTION_INSERT, as the entry
	/// to unwind the stack down to.
	/// </summary>
	string _oldSceneName;
	string _nextSceneName;
	Dictionary<string, object> _nextData;
	// Scene Stacks.
	Stack<SceneInfo> _sceneManager = new Stack<SceneInfo>();

	/// <summary>
	/// Set only by the first Action overload; the four-argument overload keeps whatever duration
	/// was set before.
	/// </summary>
	float mFadeInOutDuration;
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Back is queued only when idle and the stack is non-empty, because the back-key case
			// peeks at the top entry.
			if(_currentAction == ACTION.ACTION_NONE && _sceneManager.Count > 0) {
				SetBackKeyAction();
			}
		}
		
		// A queued action becomes current only after the running one has reset _currentAction to
		// NONE.
		if(ACTION.ACTION_NONE != _nextAction) {
			if(ACTION.ACTION_NONE == _currentAction) {
				_currentAction = _nextAction;
				_nextAction = ACTION.ACTION_NONE;
				StartCoroutine(ActionProcess());
			}
		}
	}

	/// <summary>
	/// Returns without queuing while loading, talking, the play screen is blocked or in its
	/// prologue, or the tutorial flag is set. With a LookChange_Event present, sceneFlag 0 queues
	/// back and sceneFlag 1 requests a replace; any other value does nothing.
	/// </summary>
	public void SetBackKeyAction() 
	{
		if (FindObjectOfType<Load_Asset>()) {									//読み込み中
			return;
		}
		if (FindObjectOfType<Talk_Event>() && FindObjectOfType<Talk_Event>().talkEventFlag) {	//会話中
			return;
		}
		if (FindObjectOfType<game_play_script>()) {						//ポートレイト画面
			if(game_play_script.Instance.btnClick_off) {
				return;
			}
			if(Story_Date_Manager.prologue) return;
		}
		if (FindObjectOfType<HomeScript>() && HomeScript.tutorialFlag) {	//ゲーム開始直後
			return;
		}
		if (FindObjectOfType<LookChange_Event>()){
			if(LookChange_Event.sceneFlag == 0){
				LookChange_Event.sceneFlag = 0;
				_nextAction = ACTION.ACTION_BACKKEY;
			}else if(LookChange_Event.sceneFlag == 1){
				LookChange_Event.sceneFlag = 0;
				Story_Date_Manager.flag = 0;
				Load_Asset.sceneFlagNo = 1;
				Instance.Action(
					BCSceneManager.ACTION.ACTION_REPLACE,"scene_load_asset",null,0.5f
					);
			}
			return;
		}
		//それ以外の画面場合
		_nextAction = ACTION.ACTION_BACKKEY;
	}

	/// <summary>
	/// Only the name is stored; the scene object is resolved lazily through SceneInfo.scene.
	/// </summary>
	SceneInfo PushScene(string sceneName)
	{
		SceneInfo scene = new SceneInfo();
		scene.name = sceneName;
		_sceneManager.Push(scene);
		return scene;
	}

	// Managements sequence.
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	IEnumerator ActionProcess()
	{
		// Every path ends with _currentAction at NONE: either directly in error or back-key
		// branches, or at the end of ChangeScene. Otherwise Update would never start another
		// action.
		switch(_currentAction)
		{
		case ACTION.ACTION_BACKKEY:
		{
			// No transition runs here, so the action clears at once; BackPressed may queue the
			// next request itself.
			_currentAction = ACTION.ACTION_NONE;
			SceneInfo peek = _sceneManager.Peek();
			peek.scene.GetComponent<BCScene>().BackPressed();
			break;
		} case ACTION.ACTION_PUSH:
		case ACTION.ACTION_PUSHFORADD:
		{
			// Duplicate names are refused because every lookup goes by name. Example: stack [A],
			// push B → [B,A]. ChangeScene(A,B) unloads A for PUSH and only hides it for
			// PUSHFORADD.
			if(IsContainsScene(_nextSceneName)) {
				Debug.LogError(string.Format("[{0}] is already in use.", _nextSceneName));
				_currentAction = ACTION.ACTION_NONE;
				break;
			}
			
			// 遷移元.
			SceneInfo peek = null;
			if(_sceneManager.Count > 0) peek = _sceneManager.Peek();
			
			// 新しいステージをpush.
			SceneInfo peekNew = PushScene(_nextSceneName);
			// 次のシーンのロード処理開始.
			yield return StartCoroutine(ChangeScene(peek, peekNew, _nextData));
			break;
		} case ACTION.ACTION_INSERT: {
			// Example, with the top listed first: [D,C,B,A], old B, new E. D and C are destroyed
			// and popped, then E is pushed, giving [E,B,A]. The original top D goes to
			// ChangeScene.
			if(IsContainsScene(_oldSceneName)) {
				SceneInfo originalPeek = _sceneManager.Peek();
				while(_sceneManager.Count > 0) {
					SceneInfo scene = _sceneManager.Peek();
					if(scene.name.Equals(_oldSceneName)) break;
					// 遷移先にシーンをinsertするため、以前のシーンは削除.
					if(scene.scene != null) {
						Destroy(scene.scene);
						scene.scene = null;
					}
					_sceneManager.Pop();
				}
				
				// 新しいステージをpush.
				SceneInfo peekNew = PushScene(_nextSceneName);
				// 次のシーンのロード処理開始.
				yield return StartCoroutine(ChangeScene(originalPeek, peekNew, _nextData));
			} else {
				Debug.LogError(string.Format("can not find [{0}].", _nextSceneName));
				_currentAction = ACTION.ACTION_NONE;
				break;
			}
			break;
		} case ACTION.ACTION_REPLACE: {
			if(IsContainsScene(_nextSceneName)) {
				Debug.LogError(string.Format("[{0}] is already in use.", _nextSceneName));
				_currentAction = ACTION.ACTION_NONE;
				break;
			}
			
			// 入換え先.
			SceneInfo peek = null;
			// The top is popped so the new scene takes its slot; on an empty stack there is no
			// previous scene to unload.
			if(_sceneManager.Count > 0) peek = _sceneManager.Pop();
			
			// 遷移元.
			SceneInfo push = PushScene(_nextSceneName);
			// 次のシーンのロード処理開始.
			yield return StartCoroutine(ChangeScene(peek, push, _nextData));
			break;
		} case ACTION.ACTION_REFRESH: {
			if(_sceneManager.Count > 0) {
				// The new scene name takes the place of the old top: the popped scene is unloaded
				// and the new one loaded.
				SceneInfo pop = _sceneManager.Pop();
				// 遷移先シーンをpush.
				SceneInfo push = PushScene(_nextSceneName);
				// 次のシーンのロード処理開始.
				yield return StartCoroutine(ChangeScene(pop, push, _nextData));
			} else {
				Debug.LogError("_sceneManager empty.");
				_currentAction = ACTION.ACTION_NONE;
				break;
			}
			break;
		} case ACTION.ACTION_POP: {
			// At least two entries are needed because the entry below becomes the target. Example:
			// [C,B,A] → C is unloaded and B becomes the top.
			if(_sceneManager.Count > 1) {
				
				// ポップ.
				SceneInfo pop = null;
				if(_sceneManager.Count > 0) pop = _sceneManager.Pop();
				
				// 遷移先シーンをSeek.
				SceneInfo nextScene = _sceneManager.Peek();
				// 次のシーンのロード処理開始.
				yield return StartCoroutine(ChangeScene(pop, nextScene, _nextData));
			} else {
				if(Exit != null) {
					Exit();
				}
				_currentAction = ACTION.ACTION_NONE;
				break;
			}
			break;
		} case ACTION.ACTION_POPFORNAME: {
			// The target must be on the stack but not on top. Example: [D,C,B,A] to B. D is popped
			// and later unloaded by ChangeScene, C is destroyed and popped, and B stays as the new
			// top.
			if(IsContainsScene(_nextSceneName) && !CurrentScene().name.Equals(_nextSceneName)) {
				
				SceneInfo popOne = _sceneManager.Pop();
				
				// ポップ.
				SceneInfo nextScene = null;
				SceneInfo peek = null;
				do {
					peek = _sceneManager.Peek();
					if(peek.name.Equals(_nextSceneName)) {
						nextScene = peek;
						break;
					}
					
					// 遷移先にシーンをinsertするため、以前のシーンは削除.
					if(peek.scene != null) {
						Destroy(peek.scene);
						peek.scene = null;
					}
					_sceneManager.Pop();
				} while(_sceneManager.Count > 0);
				
				// 次のシーンのロード処理開始.
				yield return StartCoroutine(ChangeScene(popOne, nextScene, _nextData));
				break;
			} else {
				Debug.LogError(string.Format("can not find [{0}].", _nextSceneName));
				_currentAction = ACTION.ACTION_NONE;
				break;
			}
		} default: {
			break;
		}
		}
	}

	public void AddLayerForCurrentScene(BCLayer layer)
	{
		// Does nothing on an empty stack or when the top scene's object cannot be found.
		if(_sceneManager.Count <= 0) return;
		
		SceneInfo peekScene = _sceneManager.Peek();
		if(peekScene.scene != null) {
			peekScene.scene.GetComponent<BCScene>().AddLayer(layer);
		}
	}

	public SceneInfo CurrentScene()
	{
		// Stack.Peek throws InvalidOperationException when the stack is empty.
		return _sceneManager.Peek();
	}
	
	public int SceneCount()
	{
		return _sceneManager.Count;
	}

	public bool IsContainsScene(string sceneName) {
		// Enumerates from top to bottom, comparing names exactly.
		foreach(SceneInfo scene in _sceneManager) {
			if(scene.name.Equals(sceneName)) return true;
		}
		return false;
	}

	public void LogStack()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Names are printed top first, following Stack enumeration order.
		foreach(SceneInfo scene in _sceneManager) {
			sb.Append(scene.name + " ");
		}
		
		Debug.Log(sb.ToString());
	}
	
	/// <summary>
	/// Action the specified action, sceneName and datas.
	/// </summary>
	/// <param name="action">Action.</param>
	/// <param name="sceneName">SceneName.</param>
	/// <param name="datas">Datas.</param>
	public bool Action(ACTION action, string sceneName = null, Dictionary<string, object> datas = null, float duration=0.5f)
	{
		// A request made while an action runs is refused with false. A queued request that has not
		// started yet is overwritten by a later call, because only _currentAction is checked.
		if(_currentAction == ACTION.ACTION_NONE) {
			_nextSceneName = sceneName;
			_nextData = datas;
			_nextAction = action;
			mFadeInOutDuration = duration;
			return true;
		} else {
			return false;
		}
	}

	public bool Action(ACTION action, string oldSceneName, string sceneName, Dictionary<string, object> datas = null)
	{
		if(_currentAction == ACTION.ACTION_NONE) {
			_oldSceneName =  oldSceneName;
			_nextSceneName = sceneName;
			_nextData = datas;
			_nextAction = action;
			return true;
		} else {
			return false;
		}
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	IEnumerator ChangeScene(SceneInfo peekScene, SceneInfo newScene, Dictionary<string, object> datas = null)
	{
		if(SceneChageStart != null) {
			SceneChageStart(newScene.name);
		}
		
		// For fadeIn.
		if(onFadeIn != null)
		{
			yield return StartCoroutine(onFadeIn(null, mFadeInOutDuration));
		}
		
		// For delete.
		if(peekScene != null)
		{
			// PUSHFORADD keeps the old scene as a hidden object, so a later pop can show it again.
			// The other actions unload it by name and drop the cached object, so it must be
			// reloaded later.
			switch(_currentAction) {
			case ACTION.ACTION_PUSH:
			case ACTION.ACTION_INSERT:
			case ACTION.ACTION_REPLACE:
			case ACTION.ACTION_REFRESH:
			case ACTION.ACTION_POP:
			case ACTION.ACTION_POPFORNAME:
				UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(peekScene.name);
				peekScene.scene = null;
				break;
			case ACTION.ACTION_PUSHFORADD:
				peekScene.scene.SetActive(false);
				break;
			default: break;
			}
			
			// Unload array resources.
			if(resourceAutoUnLoad)
			{
				// The unload is started without waiting for it to finish.
				Resources.UnloadUnusedAssets();
			}
		}
		
		// An object still cached here (one hidden by PUSHFORADD) is just reactivated. Otherwise
		// the scene is loaded additively and the coroutine waits frame by frame until loading is
		// done.
		if(newScene.scene != null) {
			// 非表示状態→表示状態.
			newScene.scene.SetActive(true);
		} else {
			// For load sceen.
			AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(newScene.name, UnityEngine.SceneManagement.LoadSceneMode.Additive);
			// Waitting load end.
			while ( !async.isDone ) {
				yield return new WaitForEndOfFrame();
			}
		}
		
		// For create.
		if(onSceneChanged != null)
		{
			onSceneChanged(newScene.name);
		}
		
		// Requires a BCScene on the new scene's root object.
		if(datas != null) {
			// I pass you the data.
			newScene.scene.GetComponent<BCScene>().StartWithData(datas);
		}
		
		// For fadeOut.
		if(onFadeOut != null)
		{
			yield return StartCoroutine(onFadeOut(null, mFadeInOutDuration));
		}
		
		if(SceneChageEnd != null) {
			SceneChageEnd(newScene.name);
		}
		
		// Initialize.
		_nextData = null;
		// Clearing both actions here is what lets Update start the next queued request.
		_nextSceneName = string.Empty;
		_nextAction = ACTION.ACTION_NONE;
		_currentAction = ACTION.ACTION_NONE;
	}
}
