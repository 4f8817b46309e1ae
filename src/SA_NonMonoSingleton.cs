/// <summary>
/// Lazily creates one shared T on first access and returns it afterward.
/// </summary>
public abstract class SA_NonMonoSingleton<T> where T : SA_NonMonoSingleton<T>, new() {
	
	private static T _Instance; 

	public static T Instance {
		get {
			if (_Instance == null) {
				 _Instance = new T();
			}
			
			return _Instance; 
		}
	}
}
