using UnityEngine;

/// <summary>
/// Shows and hides the screens, which are its children, by name.
/// </summary>
class UIManager : MonoBehaviour
{
    private static UIManager instance;

    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public AUIBase GetUI(string name)
    {
        AUIBase ui = transform.Find(name).GetComponent<AUIBase>();
        ui.gameObject.SetActive(true);
        return ui;
    }

    /// <summary>
    /// With top set, the screen is also drawn above the others.
    /// </summary>
    public AUIBase GetUI(string name, bool top)
    {
        AUIBase ui = GetUI(name);
        if (top)
        {
            ui.transform.SetAsLastSibling();
        }
        return ui;
    }

    public void CloseUI(string name)
    {
        transform.Find(name).gameObject.SetActive(false);
    }
}
