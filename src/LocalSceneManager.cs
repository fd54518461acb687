using System;
using UnityEngine;

/// <summary>
/// Holds the loaded arena and swaps it, behind the transition screen, for the one the save names.
/// </summary>
class LocalSceneManager : MonoBehaviour
{
    private static LocalSceneManager instance;

    public static LocalSceneManager Instance
    {
        get
        {
            return instance;
        }
    }

    [SerializeField]
    private GameObject[] scenes;

    private ScenePart currentScene;

    public ScenePart CurrentScene
    {
        get
        {
            return currentScene;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public void LoadScene(Action done)
    {
        UI_Tranist tranist = (UI_Tranist)UIManager.Instance.GetUI("UI_Tranist", true);
        tranist.TransitStart();
        if (currentScene)
        {
            Destroy(currentScene.gameObject);
        }
        currentScene = Instantiate(scenes[GameSave.Instance.CurrentSceneIndex], transform).GetComponent<ScenePart>();
        currentScene.gameObject.SetActive(true);
        done();
        tranist.TransitEnd();
    }
}
