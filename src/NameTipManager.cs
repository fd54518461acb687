/*
 * Keeps one on-screen name label per role, in a dictionary keyed by role. Each label is cloned
 * from a template and placed under the "UI_Tip" UI. Awake sets the static Instance, so callers
 * must run after it.
 */
using System.Collections.Generic;
using UnityEngine;

class NameTipManager : MonoBehaviour
{
    private static NameTipManager instance;

    public static NameTipManager Instance
    {
        get
        {
            return instance ;
        }
    }

    //克隆克隆体
    [SerializeField]
    private GameObject cloneTitle;

    Dictionary<AGameRole, ANameTitle> NameDict = new Dictionary<AGameRole, ANameTitle>(); 

    private void Awake()
    {
        instance = this;
    }

    public ANameTitle AddNameTitle(AGameRole role)
    {  
       ANameTitle t = Instantiate(cloneTitle, UIManager.Instance.GetUI("UI_Tip").transform).GetComponent<ANameTitle>();
        t.gameObject.SetActive(true);
        // Adding a role that already has a label throws here, after the clone has already been
        // made.
        NameDict.Add(role, t);
        UpdateMyTips(role);
        return t;
   


    }
    public void RemoveNameTitle(AGameRole role)
    {
        // For a role without a label the lookup throws, and the empty catch turns that into a
        // no-op.
        try
        {
            Destroy(NameDict[role].gameObject);
            NameDict.Remove(role);
        }
        catch (System.Exception)
        {
           
        }
       

    }




    public  void UpdateMyTips(AGameRole role)
    {
        if (NameDict.ContainsKey(role))
        {
            NameDict[role].UpdatePos(role);
        } 
    }



    private void LateUpdate()
    {
    }

     


}
