/*
 * Places a screen-space label over a role and fills in its name and flag. UpdatePos projects the
 * role's position through the main camera into pixels, using the rigidbody position when the role
 * has one and the transform position otherwise. ShowName sets the child text and picks a flag
 * sprite by country.
 */
using UnityEngine;
using UnityEngine.UI;

class ANameTitle:MonoBehaviour
{
    public ANameTitle() { }

    public void UpdatePos(AGameRole target)
    {
        Vector3 pos = target.transform.position;
        Rigidbody body = target.Movent.Rigidbody;
        if (body)
        {
            pos = body.position;
        }

        // The anchor rises by a unit up-and-forward vector times the role's world y scale; with
        // lossyScale.y 2 the offset is about (0, 1.41, 1.41).
        Vector3 viewPosition = Camera.main.WorldToViewportPoint(pos + (Vector3.up + Vector3.forward).normalized * target.TweenScale.transform.lossyScale.y);
        viewPosition = new Vector3(viewPosition.x * Screen.width, viewPosition.y * Screen.height, viewPosition.z);
        transform.position = viewPosition;
    }

    public void ShowName(NameTable _name)
    {
        GetComponentInChildren<Text>(true).text = _name.GetNameStr();
        switch (_name.countryType)
        {
            case CountryType.China:
                GetComponentInChildren<Image>(true).sprite = Resources.Load<Sprite>("Flags/china");
                break;
            case CountryType.Japan:
                GetComponentInChildren<Image>(true).sprite = Resources.Load<Sprite>("Flags/japan");
                break;
            case CountryType.Korea:
                GetComponentInChildren<Image>(true).sprite = Resources.Load<Sprite>("Flags/south_korea");
                break;
            // This case draws a random path from EUFlagNamePaths on every call. Country values
            // without a case leave the image unchanged.
            case CountryType.Americia:
                GetComponentInChildren<Image>(true).sprite =
                    Resources.Load<Sprite>("Flags/" + GameDefine.EUFlagNamePaths[Random.Range(0, GameDefine.EUFlagNamePaths.Length)]);
                break;
        }
     
     
    }
}
