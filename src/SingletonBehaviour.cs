/*
 * Gives a MonoBehaviour type T a single lazily found instance. Instance searches the scene,
 * creates a GameObject named "__" plus the type name if none is found, and marks it
 * DontDestroyOnLoad. SetToDestroOnLoad opts out by destroying the object on the next scene load.
 * OnDestroy and OnApplicationQuit clear the static reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = (T)FindObjectOfType(typeof(T));

                if (m_instance == null)
                {
                    string goName = "__" + typeof(T).ToString();
                    GameObject tempGameObject = new GameObject(goName);
                    m_instance = tempGameObject.AddComponent<T>();
                }

                DontDestroyOnLoad(m_instance);
            }
            return m_instance;
        }
    }

    private static T m_instance = null;

    /// <summary>
    /// This method is empty, so calling Instance.Dummy() has only the effect of running the
    /// Instance getter.
    /// </summary>
    public void Dummy() { }

    public void SetToDestroOnLoad()
    {
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        try
        {
            Destroy(gameObject);
        }
        catch { }
    }

    void OnDestroy()
    {
        // Clearing the reference lets the next Instance call find or create a fresh one; a dead
        // object no longer answers scene loads.
        m_instance = null;
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    private void OnApplicationQuit()
    {
        m_instance = null;
    }
}
