/*
 * Creates one T through Activator on the first Instance access and returns that same object
 * afterwards.
 */
using UnityEngine;

public class Singleton<T> {
	protected Singleton(){}
	private static T _instance;
	public static T Instance{
		get{
			if(_instance == null)
				_instance = (T)System.Activator.CreateInstance(typeof(T));	
			return _instance;
		}
	}	
}
