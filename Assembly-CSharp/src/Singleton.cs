/*
 * Instance returns the single component of type T, finding it in the scene or creating a new
 * GameObject that carries it and survives scene loads. Once OnApplicationQuit has run, Instance
 * returns null. Access is serialised with a lock that is shared per T.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static object _lock = new object();
	static bool applicationIsQuitting = false;
	
	private static T _instance;
	
	public static T Instance {
		get {
			if (applicationIsQuitting) {
				return null;
			}
			
			lock (_lock) {
				if (_instance == null) {
					_instance = (T)FindObjectOfType(typeof(T));
					
					if(FindObjectsOfType(typeof(T)).Length > 1){
						return _instance;
					}
					
					if (_instance == null) {
						GameObject singletonGo = new GameObject();
						_instance = singletonGo.AddComponent<T>();
						singletonGo.name = (typeof(T)).ToString();
						
						DontDestroyOnLoad(singletonGo);
					}
				}
				
				return _instance;
			}
		}
	}
	
	public void OnApplicationQuit () {
		applicationIsQuitting = true;
	}
}
