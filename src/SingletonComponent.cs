/*
 * Gives a component type one shared instance: the cached one, else the first found in the scene,
 * else one created on a new GameObject named after the type.
 */
using UnityEngine;
using System.Linq;

public class SingletonComponent<T> : MonoBehaviour where T : Component {

	private static T instance;
	
	public static T Instance
	{
		get{
			if(instance){
				return instance;
			}
			instance = (FindSceneObjectsOfType(typeof(T)) as T[]).FirstOrDefault();
			if(instance){
				return instance;
			}
			else{
				var dataManager = new GameObject(typeof(T).ToString());
				instance = dataManager.AddComponent<T>();
				return instance;
			}
		}
	}

	void Awake()
	{
		this.Init();
	}

	protected virtual void Init()
	{}
}
