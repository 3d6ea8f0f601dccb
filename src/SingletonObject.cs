/*
 * Finds a T in the scene on first access and caches it. If there is none, it logs an error and
 * searches again on the next access.
 */
using UnityEngine;

public class SingletonObject<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;
	public static T Instance{
		get{
			//在场景中查找该组件
			if(_instance == null){
				_instance = (T)FindObjectOfType(typeof(T));
				if(_instance == null)
					Debug.LogError(typeof(T) + "is null");
			}
			return _instance;
		}
	}
}
