using System;

/// <summary>
/// One row of TextAsset/NameFiles: ID, name and CountryType (its number), separated by commas.
/// </summary>
public class NameTable : ATableBase
{
    string name;

    public NameTable(string config)
    {
        string[] fields = config.Split(',');
        _ID = int.Parse(fields[0].Trim());
        name = fields[1].Trim();
        countryType = (CountryType)int.Parse(fields[2].Trim());
    }

    public string GetNameStr()
    {
        return name;
    }
}
