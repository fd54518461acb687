/*
 * Base row for loaded tables: subclasses set _ID, which becomes the row's dictionary key.
 */
using UnityEngine;

public abstract class ATableBase
{
    protected int _ID;
    public int ID {
        get {
            return _ID;
        }
    }
    public CountryType countryType;

}
