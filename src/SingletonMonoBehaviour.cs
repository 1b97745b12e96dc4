/*
 * Gives each subclass a static Instance that is found in the scene on first use, and removes extra
 * copies on Awake.
 */
using UnityEngine;
 
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance; 
 
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
 
                if (instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
 
            return instance;
        }
    }
    //MonoBehaviourを継承させるとコンストラクタがpublicになるのでAwakeを使います
    protected void Awake()
    {
        CheckInstance();
    }
 
    protected bool CheckInstance()
    {
        // Instance caches the first object that FindObjectOfType returns. Any other copy destroys
        // its own component, not its GameObject.
        if (this == Instance)
            return true;
 
        Destroy(this);
        return false;
    }
}
