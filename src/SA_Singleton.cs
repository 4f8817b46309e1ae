using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	
	
	private static T _instance;
	private static bool applicationIsQuitting = false;
	

	[System.Obsolete("instance is deprectaed, plase use Instance instaed")]
	public static T instance {
		get {
			return Instance;
		}
	}

	public static T Instance {
		get {
			
			// Once the app quits, this returns null instead of creating a new object during
			// teardown.
			if (applicationIsQuitting) {
				return default(T);
			}
			
			if( _instance == null ) {
					
					
				_instance = FindObjectOfType( typeof( T ) ) as T;
					
				// A new GameObject is created only when no instance of T exists in the scene.
				if( _instance == null ) {

					GameObject Singleton = new GameObject ();
					_instance =  Singleton.AddComponent<T>();
						
					Singleton.name = _instance.GetType().Name;
				}
			}

			
				
			return _instance; 
		}
	}

	

	public static bool HasInstance {
		get {
			return !IsDestroyed;
		}
	}

	public static bool IsDestroyed {
		get {
		   if(_instance == null) {
				return true;
			} else {
				return false;
			}
		}
	}
	



	/// <summary>
	/// The destroyed instance is forgotten; the next Instance finds or creates another.
	/// </summary>
	protected virtual void OnDestroy() {
		_instance = default(T);
	}


	protected virtual void OnApplicationQuit() {
		_instance = default(T);
		applicationIsQuitting = true;
	}

}
